/*
 * Lets a text range show its highlight by becoming the system selection.
 */
namespace Jalnetro.Components.Documents.API
{
    internal interface IHighlightRangeBySystemSelection
    {
        void HighlightRangeBySystemSelection();
    }
}
