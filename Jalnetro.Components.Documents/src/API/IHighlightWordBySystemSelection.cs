/*
 * Lets a range highlight one word, given as TextSectionInfo, by system selection.
 */
using Jalnetro.Components.Common.Text;

namespace Jalnetro.Components.Documents.API
{
    internal interface IHighlightWordBySystemSelection
    {
        void HighlightWordBySystemSelection(TextSectionInfo text);
    }
}
