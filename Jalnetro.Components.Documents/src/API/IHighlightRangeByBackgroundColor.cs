/*
 * Lets a text range paint its background in one of the HighlightRangeColor values.
 */
using Jalnetro.Components.Common.Enums;

namespace Jalnetro.Components.Documents.API
{
    interface IHighlightRangeByBackgroundColor
    {
        void HighlightRangeByBackgroundColor(HighlightRangeColor highlightRangeColor);
    }
}
