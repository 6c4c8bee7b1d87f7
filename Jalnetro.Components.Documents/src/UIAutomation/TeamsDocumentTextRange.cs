/*
 * Wraps a Teams element's text selection as an array of UI Automation ranges and hands nearly
 * every call to a UIAutomationDocumentTextRange over the first of them. With no element, no
 * TextPattern or no selection, the array is empty, the wrapper is null and each query returns a
 * fixed answer. The events that ChangeSelection raises let UIAWindow, through
 * OnSelectionProcessed, ignore the selection changes made in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Automation.Text;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Documents.API;

namespace Jalnetro.Components.Documents.UIAutomation
{
    /// <summary>
    /// The selection of a Teams element, as its spans; every member works on the first span, but
    /// GetText, which gives the text of all of them. Members that change the live selection raise
    /// SelectionProcessed with true before and false after.
    /// </summary>
    internal class TeamsDocumentTextRange : IDocumentTextRange<TextPatternRange[]>, IDisposable
    {
        private readonly TextPatternRange[] _ranges;
        private readonly UIAutomationDocumentTextRange _firstRange;

        public event EventHandler<SelectionProcessEventArgs> SelectionProcessed;

        /// <summary>
        /// A null element, a missing TextPattern or no selection support all leave the range empty.
        /// </summary>
        public TeamsDocumentTextRange(AutomationElement element)
            : this(element != null && element.TryGetCurrentPattern(TextPattern.Pattern, out object pattern) ? GetSelections((TextPattern)pattern).ToArray() : new TextPatternRange[0])
        {
        }

        private TeamsDocumentTextRange(TextPatternRange[] ranges)
        {
            _ranges = ranges;
            _firstRange = ranges.Length > 0 ? new UIAutomationDocumentTextRange(ranges[0]) : null;
        }

        public TextPatternRange[] TextRange => _ranges;

        /// <summary>
        /// The element's selection; empty where the element supports none.
        /// </summary>
        public static List<TextPatternRange> GetSelections(TextPattern textPattern)
        {
            // Checked first so that an element without selection support gives an empty list.
            if (textPattern.SupportedTextSelection == SupportedTextSelection.None)
            {
                return new List<TextPatternRange>();
            }
            return textPattern.GetSelection().ToList();
        }

        private void ChangeSelection(Action change)
        {
            SelectionProcessed?.Invoke(this, new SelectionProcessEventArgs(true));
            try
            {
                change();
            }
            finally
            {
                // Raised in finally so that a listener which set a flag on true clears it even
                // when the change throws.
                SelectionProcessed?.Invoke(this, new SelectionProcessEventArgs(false));
            }
        }

        /// <summary>
        /// With no span, the range counts as collapsed and at both the start and the end of the
        /// document, while the moves and IsTextSelected give false.
        /// </summary>
        public bool AreStartAndEndPointsAtSamePosition() => _firstRange?.AreStartAndEndPointsAtSamePosition() ?? true;

        public IDocumentTextRange<TextPatternRange[]> ExpandToParagraph()
        {
            _firstRange?.ExpandToParagraph();
            // The first span is expanded in place, so the returned range shares this array and
            // sees the change; it has no SelectionProcessed subscribers of its own.
            return new TeamsDocumentTextRange(_ranges);
        }

        /// <summary>
        /// A maxLength of -1 reads each span whole; spans are joined with no separator, and no span
        /// gives an empty string.
        /// </summary>
        public string GetText() => string.Concat(_ranges.Select(range => range.GetText(-1)));

        public bool IsAtStartOfDocument() => _firstRange?.IsAtStartOfDocument() ?? true;

        public bool IsAtEndOfDocument() => _firstRange?.IsAtEndOfDocument() ?? true;

        public void MoveEndPointByCharacter(DocumentTextRangeEndPoint rangeEndPoint, int count) => _firstRange?.MoveEndPointByCharacter(rangeEndPoint, count);

        public void HighlightRange(HighlightRangeType highlightRangeType, string highlightColor) => ChangeSelection(() => _firstRange?.HighlightRange(highlightRangeType, highlightColor));

        public void RemoveRangeHighlight() => ChangeSelection(() => _firstRange?.RemoveRangeHighlight());

        public bool MoveToPreviousParagraph() => _firstRange?.MoveToPreviousParagraph() ?? false;

        public bool MoveToNextParagraph() => _firstRange?.MoveToNextParagraph() ?? false;

        public void SetEndPoint(DocumentTextRangeEndPoint rangeEndPoint, IDocumentTextRange<TextPatternRange[]> referenceRange, DocumentTextRangeEndPoint referenceRangeEndPoint)
        {
            // Only the first span of referenceRange is used, so it must hold at least one.
            _firstRange?.SetEndPoint(rangeEndPoint, new UIAutomationDocumentTextRange(referenceRange.TextRange[0]), referenceRangeEndPoint);
        }

        public void HighlightWord(int wordNumber) => ChangeSelection(() => _firstRange?.HighlightWord(wordNumber));

        public bool IsTextSelected() => _firstRange?.IsTextSelected() ?? false;

        public void RemoveAllHighlights() => ChangeSelection(() => _firstRange?.RemoveAllHighlights());

        public bool IsEndOfDocument() => _firstRange?.IsEndOfDocument() ?? true;

        public void Select() => ChangeSelection(() => _firstRange?.Select());

        public void ExpandToWord() => _firstRange?.ExpandToWord();

        public bool IsInternalWindow(IntPtr hWnd) => _firstRange?.IsInternalWindow(hWnd) ?? false;

        public bool MoveEndPointBySectionType(TextSectionType sectionType, Direction direction)
        {
            bool moved = false;
            // Written to a captured local because ChangeSelection takes an Action and returns
            // nothing; no span gives false.
            ChangeSelection(() => moved = _firstRange?.MoveEndPointBySectionType(sectionType, direction) ?? false);
            return moved;
        }

        public IDocumentTextRange<TextPatternRange[]> Duplicate()
        {
            // Every span is cloned, so moving the copy leaves these spans where they are;
            // subscribers are not carried over.
            return new TeamsDocumentTextRange(_ranges.Select(range => range.Clone()).ToArray());
        }

        public void Dispose()
        {
            // Drops the subscribers only; the spans are kept.
            SelectionProcessed = null;
        }
    }
}
