using System;
using System.Diagnostics;
using Interop.UIAutomationClient;
using Jalnetro.Components.Logger;
using Jalnetro.Components.WindowsAPI;

namespace Jalnetro.Components.Documents.UIAutomationCOM
{
    /// <summary>
    /// Document backed by the UI Automation COM client; it follows the focused element rather than
    /// being fixed to the window handle.
    /// </summary>
    internal class UIAutomationCOMDocument : IDocument<IUIAutomationTextRange>
    {
        private IUIAutomation _UIAutomation;

        // Wind32 handle of this document
        private IntPtr _windowHandle;
        private IUIAutomationElement _automationElement;

        private int _processID;

        /// <summary>
        /// Get the appropriate IUIAutomation class from the "cuiautomation" library direct from Microsoft, as there are fundamental problems with the interop package on windows 7
        /// </summary>
        /// <returns>IUIAutomation interface</returns>
        private Interop.UIAutomationClient.IUIAutomation GetUIAutomationInterface()
        {
            if (IsWindows7())
            {
                return new Interop.UIAutomationClient.CUIAutomationClass();
            }
            else
            {
                return new Interop.UIAutomationClient.CUIAutomation8Class();
            }
        }

        private bool IsWindows7()
        {
            // Version 6.1 is Windows 7; newer systems get the CUIAutomation8 object.
            return Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1;
        }
        public UIAutomationCOMDocument(IntPtr windowHandle)
        {
            _windowHandle = windowHandle;
        }

        public bool Initialise()
        {
            // create the IUIAutomation instance appropriate for current window
            this._UIAutomation = GetUIAutomationInterface();

            // Get the root Element for the window represented by the _hWnd
            this._automationElement = _UIAutomation.ElementFromHandle(_windowHandle);

            // Check to make sure that the handle passed in actually represents something that we can interrogate.
            if (_UIAutomation.CompareElements(this._automationElement, _UIAutomation.GetFocusedElement()) == 0 && this._automationElement.CurrentProcessId != Process.GetCurrentProcess().Id)
            {
                // When the window's own element is not focused and belongs to another process, the
                // focused element is used instead and its process remembered.
                _automationElement = _UIAutomation.GetFocusedElement();
                _processID = _automationElement.CurrentProcessId;
            }
            return true;
        }

        public IDocumentTextRange<IUIAutomationTextRange> TextRangeFromSelection(bool newDocument)
        {
            // The tracked element is replaced by the focused one only when focus lies outside this
            // process and the tracked element still belongs to the remembered process, so focus
            // moving to this tool's own windows keeps the target.
            if (_UIAutomation.CompareElements(_automationElement, _UIAutomation.GetFocusedElement()) == 0)
            {
                var procid = _UIAutomation.GetFocusedElement().CurrentProcessId;

                if (procid != Process.GetCurrentProcess().Id)
                {
                    if (_processID == _automationElement.CurrentProcessId)
                    {
                        _automationElement = _UIAutomation.GetFocusedElement();
                        _processID = _automationElement.CurrentProcessId;
                    }
                }
            }

            int patternId = UIA_PatternIds.UIA_TextPatternId;

#pragma warning disable CS0618 // Type or member is obsolete
            IUIAutomationTextPattern textPattern = (IUIAutomationTextPattern)_automationElement.GetCurrentPattern(patternId);
#pragma warning restore CS0618 // Type or member is obsolete
            // A null pattern means the element exposes no text, and callers treat the null result
            // as nothing selected.
            if (textPattern == null)
                return null;
            IUIAutomationTextRangeArray selArray = textPattern.GetSelection();
            IUIAutomationTextRange txtRange = selArray.GetElement(0);            
            // The document and its ranges are both over text ranges, so no cast is needed.
            return new UIAutomationCOMDocumentTextRange(txtRange, _windowHandle);
        }
        public bool IsTextSelected(IntPtr activeChildWindow)
        {
            IDocumentTextRange<IUIAutomationTextRange> range = this.TextRangeFromSelection(true);
            if(range != null)
                return range.IsTextSelected();
            return false;
        }
    }
}
