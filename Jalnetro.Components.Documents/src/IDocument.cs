/*
 * Document model that initialises itself, reports whether text is selected, and gives the
 * selection as a typed text range.
 */
using System;

namespace Jalnetro.Components.Documents
{
    public interface IDocument<T>
    {
        bool Initialise();

        bool IsTextSelected(IntPtr activeChildWindow);

        /// <summary>
        /// DocumentHandler always passes false for newDocument.
        /// </summary>
        IDocumentTextRange<T> TextRangeFromSelection(bool newDocument);
    }
}
