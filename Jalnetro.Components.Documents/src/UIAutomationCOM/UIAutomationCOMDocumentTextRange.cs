using System;
using System.Text.RegularExpressions;
using Interop.UIAutomationClient;
using Jalnetro.Components.Documents.Documents;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;
using Jalnetro.Components.WindowsAPI;

namespace Jalnetro.Components.Documents.UIAutomationCOM
{
    /// <summary>
    /// Range wrapper that also keeps the window handle so the caret reset can message the control
    /// directly.
    /// </summary>
    internal class UIAutomationCOMDocumentTextRange : IDocumentTextRange<IUIAutomationTextRange>
    {
        private IUIAutomationTextRange _range;
        IUIAutomationTextRange _highlightWordRange;
        IntPtr _handle = IntPtr.Zero;

        public UIAutomationCOMDocumentTextRange(IUIAutomationTextRange range, IntPtr handle)
        {
            _range = range;
            _handle = handle;
        }
        public IUIAutomationTextRange TextRange
        {
            get { return _range; }
        }

        public bool AreStartAndEndPointsAtSamePosition()
        {
            return this._range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, this._range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End) == 0;
        }

        public IDocumentTextRange<IUIAutomationTextRange> Duplicate()
        {
            // A clone, so the duplicate moves independently.
            return new UIAutomationCOMDocumentTextRange(this._range.Clone(), _handle);
        }

        public IDocumentTextRange<IUIAutomationTextRange> ExpandToParagraph()
        {
            _range.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);
            // The range is expanded in place and the new wrapper shares it.
            return new UIAutomationCOMDocumentTextRange(_range, _handle);
        }

        public string GetText()
        {
            string text = this._range.GetText(-1);
            // Trailing 0x07 characters are removed, and any left beyond index 1 become spaces.
            text = text?.TrimEnd('\x7');
            if (text?.IndexOf('\x7') > 1)
            {
                text = text.Replace('\x7', ' ');
            }
            // If text is null after GetText, this throws rather than returning null.
            // A single line break is kept; two or more are all flattened to spaces, so
            // "a\r\nb\r\nc" becomes "a b c".
            if (Regex.Matches(text, "\r\n").Count > 1)
                text = text.Replace("\r\n", " ");
            return text;
        }

        public bool IsAtStartOfDocument()
        {
            // Moving a clone's start back one character; zero moved means the start of the
            // document.
            return this._range.Clone().MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, TextUnit.TextUnit_Character, -1) == 0;
        }

        /// <summary>
        /// Determine if the end of the document has been reached.  This checks if we can move the range down one character.
        /// </summary>
        /// <returns>True if the end of the document has been reached, otherwise false</returns>
        public bool IsAtEndOfDocument()
        {
            var testRange = this._range.Clone();
            // Collapses the clone to its end before testing a forward step.
            testRange.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, testRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End);
            // if we canot move by one, then the range must be at the end
            return testRange.Move(TextUnit.TextUnit_Character, 1) == 0;
        }

        public void MoveEndPointByCharacter(DocumentTextRangeEndPoint rangeEndPoint, int count)
        {
           TextPatternRangeEndpoint endpoint = ConvertEndPoint(rangeEndPoint);
            // Move the point down/up the needed number of characters
            this._range.MoveEndpointByUnit(endpoint, TextUnit.TextUnit_Character, count);
        }

        /// <summary>
        /// Moves the selection to the next paragraph, including empty new-line paragraphs.
        /// </summary>
        /// <returns>True if the seletion could be moved to the next paragraph and not already at the end of the document.</returns>
        public bool MoveToNextParagraph()
        {
            this._range.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);
            var paragraphRange = this._range.Clone(); // Store the paragraph's start for comparison.
            // Collapse the range forward to the start of then next paragraph
            this._range.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, this._range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_End);
            // Move past the carriage return (2 chars), move start point forwards a character to allow for empty lines
            MoveEndPointByCharacter(DocumentTextRangeEndPoint.End, 1);
            // End moves before start so the range never becomes inverted while stepping over the
            // break.
            MoveEndPointByCharacter(DocumentTextRangeEndPoint.Start, 1);

            // Expand the ranges end point to the end of the paragraph to walk to the next paragraph.
            this._range.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);

            // An unchanged start shows the range could not advance.
            return this._range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, paragraphRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start) != 0;
        }

        /// <summary>
        /// Moves the selection to the previous paragraph, including empty new-line paragraphs.
        /// </summary>
        /// <returns>True if the selection could be moved to the previous paragraph and not already at the start of the document.</returns>
        public bool MoveToPreviousParagraph()
        {
            this._range.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);
            var paragraphRange = this._range.Clone();
            // Collapse the range forward to the start of the current paragraph
            this._range.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, this._range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
            // Move past the carriage return (2 chars), move start point forwards a character to allow for empty lines
            MoveEndPointByCharacter(DocumentTextRangeEndPoint.Start, -1);
            // Start moves back first so it stays before the end.
            MoveEndPointByCharacter(DocumentTextRangeEndPoint.End, -1);

            // Expand the ranges start point to the start of the paragraph.
            this._range.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);

            return this._range.CompareEndpoints(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, paragraphRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start) != 0;
        }

        public void SetCaratAtStart()
        {
            Interop.UIAutomationClient.IUIAutomationTextRange range = this._range.Clone();
            range.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, this._range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
            // round trip to backgound text control
            range.Select();
            const uint EM_SETSEL = 0xB7;
            // EM_SETSEL with 0 and 0 sets the caret to offset zero in an edit control, after the
            // automation selection has been moved to the range start.
            WindowsApi.SendMessage(_handle, EM_SETSEL, IntPtr.Zero, IntPtr.Zero);
        }

        public void SetEndPoint(DocumentTextRangeEndPoint rangeEndPoint, IDocumentTextRange<IUIAutomationTextRange> referenceRange, DocumentTextRangeEndPoint referenceRangeEndPoint)
        {
            var startOrEnd = ConvertEndPoint(rangeEndPoint);
            var refStartOrEnd = ConvertEndPoint(referenceRangeEndPoint);
            this._range.MoveEndpointByRange(startOrEnd, referenceRange.TextRange, refStartOrEnd);
        }

        private TextPatternRangeEndpoint ConvertEndPoint(DocumentTextRangeEndPoint rangeEndPoint)
        {
            TextPatternRangeEndpoint startOrEnd = TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start;
            if (rangeEndPoint == DocumentTextRangeEndPoint.End)
                startOrEnd = TextPatternRangeEndpoint.TextPatternRangeEndpoint_End;
            return startOrEnd;
        }

        public void HighlightRange(HighlightRangeType highlightType, string highlightColor)
        {
            if (highlightType == HighlightRangeType.HighlightRangeBySystemSelection)
                this._range.Select();
        }

        /// <summary>
        /// Clear all highlightes or selections.
        /// </summary>
        public void RemoveRangeHighlight()
        {
           SetCaratAtStart();
        }

        /// <summary>
        /// Selects the word that bookmark wordNumber marks in this range's text.
        /// </summary>
        public void HighlightWord(int wordNumber)
        {
            var word = DocumentBase.FindBookmarkedWord(GetText(), wordNumber);
            if (word == null)
                return;
            _highlightWordRange = this._range.Clone();
            _highlightWordRange.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, _highlightWordRange, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
            _highlightWordRange.MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, TextUnit.TextUnit_Character, word.Index + word.Length);
            _highlightWordRange.MoveEndpointByUnit(TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start, TextUnit.TextUnit_Character, word.Index);
            _highlightWordRange.Select();
        }

        public bool IsTextSelected()
        {
            return !AreStartAndEndPointsAtSamePosition();
        }

        /// <summary>
        /// Highlights here are selections, so taking them off leaves the caret at the start.
        /// </summary>
        public void RemoveAllHighlights()
        {
            RemoveRangeHighlight();
        }

        public bool IsEndOfDocument()
        {
            return IsAtEndOfDocument();
        }

        public void Select()
        {
            TextRange.Select();
        }

        public void ExpandToWord()
        {
            TextRange.ExpandToEnclosingUnit(TextUnit.TextUnit_Word);
        }

        public bool IsInternalWindow(IntPtr hWnd)
        {
            return _handle == hWnd;
        }

        /// <summary>
        /// Collapses the range to its start, moves it by one unit, and selects it.
        /// </summary>
        public bool MoveEndPointBySectionType(TextSectionType sectionType, Direction direction)
        {
            TextUnit unit = sectionType == TextSectionType.Word ? TextUnit.TextUnit_Word : TextUnit.TextUnit_Paragraph;
            int count = (int)direction;
            if (sectionType == TextSectionType.Sentence)
            {
                // UI Automation has no sentence unit: the sentences come from the paragraph's text,
                // and past its first or last one the range moves on by paragraph.
                IUIAutomationTextRange paragraph = this._range.Clone();
                paragraph.ExpandToEnclosingUnit(TextUnit.TextUnit_Paragraph);
                string paragraphText = paragraph.GetText(-1);
                paragraph.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, this._range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
                int caret = paragraph.GetText(-1).Length;
                int? sentenceStart = DocumentBase.SectionStartFrom(paragraphText, caret, sectionType, direction);
                if (sentenceStart != null)
                {
                    unit = TextUnit.TextUnit_Character;
                    count = sentenceStart.Value - caret;
                }
            }
            this._range.MoveEndpointByRange(TextPatternRangeEndpoint.TextPatternRangeEndpoint_End, this._range, TextPatternRangeEndpoint.TextPatternRangeEndpoint_Start);
            if (this._range.Move(unit, count) == 0)
                return false;
            this._range.Select();
            return true;
        }
    }
}
