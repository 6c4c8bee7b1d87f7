/*
 * Caret-based reading and highlighting that DocumentHandler implements: get the previous or next
 * section, or the text from the caret to the sentence end, highlight a spoken word or the current
 * selection, and remove that highlight.
 */
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;

namespace Jalnetro.Components.Documents.API
{
    public interface IDocumentHandlerFromCaretHighlighting
    {
        TextData GetPreviousSectionFromCarat(SelectionType selectionType, bool forSpeaking);
        TextData GetNextSectionFromCarat(SelectionType selectionType, bool forSpeaking);
        TextData GetTextFromCaratToSentEnd();
        void HighlightWord(HighlightWordType highlightWordType, TextSectionInfo textSection);
        void HighlightRange(HighlightRangeType highlightRangeType, HighlightRangeColor highlightRangeColor = HighlightRangeColor.None, byte R = 0, byte G = 0, byte B = 0);

        void RemoveRangeHighlight();
    }
}
