using System;
using System.Windows;
using System.Windows.Automation.Text;
using Jalnetro.Components.Documents.Documents;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;
using Jalnetro.Components.WindowsAPI;

namespace Jalnetro.Components.Documents.UIAutomation
{
    internal class UIAutomationDocumentTextRange : IDocumentTextRange<TextPatternRange>
    {
        protected TextPatternRange _range;
        public UIAutomationDocumentTextRange(TextPatternRange range)
        {
            this._range = range;
        }
        public TextPatternRange TextRange
        {
            get { return _range; }
        }

        public bool AreStartAndEndPointsAtSamePosition()
        {
            // True for an empty range, such as a bare caret.
            return this.TextRange.CompareEndpoints(TextPatternRangeEndpoint.Start, this.TextRange, TextPatternRangeEndpoint.End) == 0;
        }

        public IDocumentTextRange<TextPatternRange> Duplicate()
        {
             // A clone, so moving the copy leaves this one where it is.
             return new UIAutomationDocumentTextRange(this.TextRange.Clone());
        }

        public IDocumentTextRange<TextPatternRange> ExpandToParagraph()
        {
            // The range is changed in place and the returned wrapper shares it.
            this.TextRange.ExpandToEnclosingUnit(TextUnit.Paragraph);
            return new UIAutomationDocumentTextRange(this.TextRange);
        }

        public string GetText()
        {
            // -1 asks for the whole range with no length limit.
            return this.TextRange.GetText(-1);
        }

        public bool IsAtStartOfDocument()
        {
            // Works on a clone so this range is left untouched; zero units moved means nothing
            // precedes the start.
            return this.TextRange.Clone().MoveEndpointByUnit(TextPatternRangeEndpoint.Start, TextUnit.Character, -1) == 0;
        }

        /// <summary>
        /// Determine if the end of the document has been reached.  This checks if we can move the range down one character.
        /// </summary>
        /// <returns>True if the end of the document has been reached, otherwise false</returns>
        public bool IsAtEndOfDocument()
        {
            var testRange = this.TextRange.Clone();
            // Collapses the clone to its end point, so the test starts from where this range
            // finishes.
            testRange.MoveEndpointByRange(TextPatternRangeEndpoint.Start, testRange, TextPatternRangeEndpoint.End);
            // if we canot move by one, then the range must be at the end
            return testRange.Move(TextUnit.Character, 1) == 0;
        }

        public void MoveEndPointByCharacter(DocumentTextRangeEndPoint rangeEndPoint, int count)
        {
           TextPatternRangeEndpoint endpoint = ConvertEndPoint(rangeEndPoint);
            // Move the point down/up the needed number of characters
            this.TextRange.MoveEndpointByUnit(endpoint, TextUnit.Character, count);
        }

        /// <summary>
        /// Moves the selection to the next paragraph, including empty new-line paragraphs.
        /// </summary>
        /// <returns>True if the seletion could be moved to the next paragraph and not already at the end of the document.</returns>
        public bool MoveToNextParagraph()
        {
            this.TextRange.ExpandToEnclosingUnit(TextUnit.Paragraph);
            // Copy of the paragraph the range stands in, used afterwards to tell whether any
            // movement took place.
            var paragraphRange = this.TextRange.Clone(); // Store the paragraph's start for comparison.
            // Collapse the range forward to the start of then next paragraph
            this.TextRange.MoveEndpointByRange(TextPatternRangeEndpoint.Start, this.TextRange, TextPatternRangeEndpoint.End);
            // Move past the carriage return (2 chars), move start point forwards a character to allow for empty lines
            MoveEndPointByCharacter(DocumentTextRangeEndPoint.End, 1);
            // After collapsing to the paragraph end, the end moves one character before the start
            // so the range never inverts, and the step onto the next character makes an empty line
            // count as a paragraph of its own.
            MoveEndPointByCharacter(DocumentTextRangeEndPoint.Start, 1);

            // Expand the ranges end point to the end of the paragraph to walk to the next paragraph.
            this.TextRange.ExpandToEnclosingUnit(TextUnit.Paragraph);

            // Unchanged start means the walk could not go further, as at the last paragraph.
            return this.TextRange.CompareEndpoints(TextPatternRangeEndpoint.Start, paragraphRange, TextPatternRangeEndpoint.Start) != 0;
        }

        /// <summary>
        /// Moves the selection to the previous paragraph, including empty new-line paragraphs.
        /// </summary>
        /// <returns>True if the selection could be moved to the previous paragraph and not already at the start of the document.</returns>
        public bool MoveToPreviousParagraph()
        {
            this.TextRange.ExpandToEnclosingUnit(TextUnit.Paragraph);
            var paragraphRange = this.TextRange.Clone();
            // Collapse the range forward to the start of the current paragraph
            this.TextRange.MoveEndpointByRange(TextPatternRangeEndpoint.End, this.TextRange, TextPatternRangeEndpoint.Start);
            // Move past the carriage return (2 chars), move start point forwards a character to allow for empty lines
            MoveEndPointByCharacter(DocumentTextRangeEndPoint.Start, -1);
            // Mirror of the forward walk: the start moves back before the end so the range stays
            // ordered, stepping onto the previous paragraph's final character.
            MoveEndPointByCharacter(DocumentTextRangeEndPoint.End, -1);

            // Expand the ranges start point to the start of the paragraph.
            this.TextRange.ExpandToEnclosingUnit(TextUnit.Paragraph);

            // Compares start points only, so false means the range was already in the first
            // paragraph.
            return this.TextRange.CompareEndpoints(TextPatternRangeEndpoint.Start, paragraphRange, TextPatternRangeEndpoint.Start) != 0;
        }

        public void SetCaratAtStart()
        {
            TextPatternRange range = this.TextRange.Clone();
            // Collapses a clone to the start so the caret moves without altering this range.
            range.MoveEndpointByRange(TextPatternRangeEndpoint.End, this.TextRange, TextPatternRangeEndpoint.Start);
            // round trip to backgound text control
            range.Select();
        }

        public void SetEndPoint(DocumentTextRangeEndPoint rangeEndPoint, IDocumentTextRange<TextPatternRange> referenceRange, DocumentTextRangeEndPoint referenceRangeEndPoint)
        {
            var startOrEnd = ConvertEndPoint(rangeEndPoint);
            var refStartOrEnd = ConvertEndPoint(referenceRangeEndPoint);
            this.TextRange.MoveEndpointByRange(startOrEnd, referenceRange.TextRange, refStartOrEnd);
        }

        private TextPatternRangeEndpoint ConvertEndPoint(DocumentTextRangeEndPoint rangeEndPoint)
        {
            TextPatternRangeEndpoint startOrEnd = TextPatternRangeEndpoint.Start;
            if (rangeEndPoint == DocumentTextRangeEndPoint.End)
                startOrEnd = TextPatternRangeEndpoint.End;
            return startOrEnd;
        }

        public void HighlightRange(HighlightRangeType highlightType, string highlightColor)
        {
            if (highlightType == HighlightRangeType.HighlightRangeBySystemSelection)
                this.TextRange.Select();
        }

        public void HighlightWord(HighlightWordType highlightType, TextSectionInfo text)
        {
            if (highlightType == HighlightWordType.HighlightWordBySystemSelection)
                this.HighlightWordBySystemSelection(text);
        }

        public void HighlightWordBySystemSelection(TextSectionInfo text)
        {
            // Don't have any support for highlighting words
        }

        public void HighlightRangeBySystemSelection(TextSectionInfo text)
        {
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
            TextPatternRange wordRange = this.TextRange.Clone();
            wordRange.MoveEndpointByRange(TextPatternRangeEndpoint.End, wordRange, TextPatternRangeEndpoint.Start);
            wordRange.MoveEndpointByUnit(TextPatternRangeEndpoint.End, TextUnit.Character, word.Index + word.Length);
            wordRange.MoveEndpointByUnit(TextPatternRangeEndpoint.Start, TextUnit.Character, word.Index);
            wordRange.Select();
        }

        public bool IsTextSelected()
        {
            // If the range is null, the comparison yields true, so a missing range counts as
            // selected.
            return this.TextRange?.CompareEndpoints(TextPatternRangeEndpoint.Start, this.TextRange, TextPatternRangeEndpoint.End) != 0;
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
            this.TextRange?.Select();
        }

        public void ExpandToWord()
        {
            TextRange.ExpandToEnclosingUnit(TextUnit.Word);
        }

        public bool IsInternalWindow(IntPtr hWnd)
        {
            return this.TextRange.GetEnclosingElement().Current.NativeWindowHandle == hWnd.ToInt32();
        }

        /// <summary>
        /// Collapses the range to its start, moves it by one unit, and selects it.
        /// </summary>
        public bool MoveEndPointBySectionType(TextSectionType sectionType, Direction direction)
        {
            TextUnit unit = sectionType == TextSectionType.Word ? TextUnit.Word : TextUnit.Paragraph;
            int count = (int)direction;
            if (sectionType == TextSectionType.Sentence)
            {
                // UI Automation has no sentence unit: the sentences come from the paragraph's text,
                // and past its first or last one the range moves on by paragraph.
                TextPatternRange paragraph = this.TextRange.Clone();
                paragraph.ExpandToEnclosingUnit(TextUnit.Paragraph);
                string paragraphText = paragraph.GetText(-1);
                paragraph.MoveEndpointByRange(TextPatternRangeEndpoint.End, this.TextRange, TextPatternRangeEndpoint.Start);
                int caret = paragraph.GetText(-1).Length;
                int? sentenceStart = DocumentBase.SectionStartFrom(paragraphText, caret, sectionType, direction);
                if (sentenceStart != null)
                {
                    unit = TextUnit.Character;
                    count = sentenceStart.Value - caret;
                }
            }
            this.TextRange.MoveEndpointByRange(TextPatternRangeEndpoint.End, this.TextRange, TextPatternRangeEndpoint.Start);
            if (this.TextRange.Move(unit, count) == 0)
                return false;
            this.TextRange.Select();
            return true;
        }
    }
}
