/*
 * Reaches a running Word instance from a window handle through the accessibility API and exposes
 * the active document's selection as a text range. Initialise must run first, because
 * TextRangeFromSelection reads the document it stores. IsTextSelected then builds on
 * TextRangeFromSelection.
 */
using System;
using Microsoft.Office.Interop.Word;
using Jalnetro.Components.Logger;
using Jalnetro.Components.WindowsAPI;
using WordApp = Microsoft.Office.Interop.Word.Application;

namespace Jalnetro.Components.Documents.MSWord
{
    internal class MSWordDocument : IDocument<Range>
    {
        /// <summary>
        /// Handle passed to AccessibleObjectFromWindow to reach Word's object model.
        /// </summary>
        private IntPtr _windowHandle;
        private Document _MSWordDoc;
        private WordApp _MSWordApp;
        private Jalnetro.Components.Logger.ILogger Logger = Jalnetro.Components.Logger.Logger.Current.Get(typeof(MSWordDocument));

        public MSWordDocument(IntPtr windowHandle)
        {
            _windowHandle = windowHandle;
        }

        public bool Initialise()
        {
            bool initialised = false;
            try
            {
                int tryNumber = 0;
                _MSWordApp = null;
                // At most 10 tries, and each pass that finds no open document uses one. The loop
                // ends early once ActiveDocument is stored. Any exception ends all tries, and
                // Initialise returns false.
                while (tryNumber < 10)
                {
                    if (_MSWordApp != null)
                    {
                        if (_MSWordApp.Documents.Count > 0)
                        {
                            _MSWordDoc = _MSWordApp.ActiveDocument;
                            initialised = true;
                            break;
                        }
                        else
                            tryNumber++;
                    }
                    else
                    {
                        // 0xFFFFFFFF - 15 is 0xFFFFFFF0, which is -16 as a signed object id. It
                        // asks for the window's native object model, not its accessible object.
                        uint OBJID_NATIVEOM = 0Xffffffff - 15;
                        Guid IID_IDispatch = new Guid("{00020400-0000-0000-C000-000000000046}");
                        Object wordObject = null;
                        int status = NativeMethods.AccessibleObjectFromWindow(_windowHandle, OBJID_NATIVEOM, ref IID_IDispatch, ref wordObject);
                        // A negative HRESULT is a failure. On success the object is a Word Window,
                        // and its Application is the running instance.
                        if (status >= 0)
                        {
                            _MSWordApp = ((Microsoft.Office.Interop.Word.Window)wordObject).Application;
                            _MSWordDoc = _MSWordApp.Documents.Count > 0 ? _MSWordApp.ActiveDocument : null;
                        }
                        if (_MSWordApp.Documents.Count > 0)
                        {
                            _MSWordDoc = _MSWordApp.ActiveDocument;
                            initialised = true;
                            break;
                        }
                        else
                            tryNumber++;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Problem getting active Word Document", e);

            }
            return initialised;
        }

        public IDocumentTextRange<Range> TextRangeFromSelection(bool newDocument)
        {
            // The newDocument flag is ignored. _MSWordDoc must have been set by Initialise.
            return new MSWordDocumentTextRange(_MSWordDoc.Application.Selection.Range);
        }
        public bool IsTextSelected(IntPtr activeChildWindow)
        {
            // Whether text is selected is decided by the wrapped range's own IsTextSelected.
            IDocumentTextRange<Range> range = this.TextRangeFromSelection(true);
            if (range != null)
                return range.IsTextSelected();
            return false;
        }
    }
}
