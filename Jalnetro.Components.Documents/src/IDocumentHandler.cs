/*
 * Speech-reading operations for one named document: get text at the selection or caret, step to
 * the previous or next section, highlight ranges and words, and clear highlights. It also reports
 * the end of the document, window ownership and allowed features.
 */
using System;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;

namespace Jalnetro.Components.Documents
{
    public interface IDocumentHandler
    {
        string Name { get; }
        bool Initialise();
        string GetTextForSpeech(SelectionType selectionType);
        TextData GetSectionFromCarat(SelectionType selectionType);
        void HighlightCurrentRange();
        void HighlightWord(int wordNumber);
        bool IsTextSelected(IntPtr activeChildWindow);
        void RemoveAllHighlights();
        bool IsEndOfDocument();
        string GetPreviousRange(SelectionType selectionType, bool forSpeaking);
        string GetNextRange(SelectionType selectionType, bool forSpeaking);
        bool IsInternalWindow(IntPtr hWnd);
        bool IsFeatureAllowed(SpeechIntegrationFeatures feature);
        /// <summary>
        /// DocumentHandler calls this each time it highlights and passes the returned string on as
        /// the highlight colour.
        /// </summary>
        Func<string> GetHighlightBackColorFn { get; set; }
    }
}
