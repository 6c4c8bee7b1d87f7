/*
 * Operations on one range of text in a document whose native range type is T. They cover reading
 * text, expanding to a word or paragraph, moving or setting endpoints, moving by section or
 * paragraph, selecting, duplicating, highlighting and end-of-document checks. DocumentHandler
 * builds every section lookup and highlight from these calls.
 */
using System;
using Jalnetro.Components.Common.Enums;

namespace Jalnetro.Components.Documents
{
    public interface IDocumentTextRange<T>
    {
        T TextRange { get; }

        bool AreStartAndEndPointsAtSamePosition();

        IDocumentTextRange<T> ExpandToParagraph();
        string GetText();

        bool IsAtStartOfDocument();

        bool IsAtEndOfDocument();

        /// <summary>
        /// DocumentHandler passes negative counts to move an endpoint backwards.
        /// </summary>
        void MoveEndPointByCharacter(DocumentTextRangeEndPoint rangeEndPoint, int count);

        void HighlightRange(HighlightRangeType highlightRangeType, String highlightColor);

        void RemoveRangeHighlight();

        bool MoveToPreviousParagraph();
        bool MoveToNextParagraph();

        void SetEndPoint(DocumentTextRangeEndPoint rangeEndPoint, IDocumentTextRange<T> referenceRange, DocumentTextRangeEndPoint referenceRangeEndPoint);

        void HighlightWord(int wordNumber);

        bool IsTextSelected();

        void RemoveAllHighlights();

        bool IsEndOfDocument();

        void Select();

        void ExpandToWord();

        bool IsInternalWindow(IntPtr hWnd);

        bool MoveEndPointBySectionType(TextSectionType sectionType, Direction direction);

        IDocumentTextRange<T> Duplicate();
    }
}
