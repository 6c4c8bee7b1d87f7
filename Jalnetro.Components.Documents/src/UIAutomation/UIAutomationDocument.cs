using System;
using System.Windows.Automation;
using System.Windows.Automation.Text;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Logger;
using Jalnetro.Components.WindowsAPI;

namespace Jalnetro.Components.Documents.UIAutomation
{
    /// <summary>
    /// Document backed by the managed UI Automation client; the window handle goes to the base
    /// class, and the close callback is kept to be raised once the window goes away.
    /// </summary>
    internal abstract class UIAutomationDocument : UIAWindow, IDocument<TextPatternRange>, IDisposable
    {
        private EventHandler<IntPtr> WindowClosedHandler;
        public UIAutomationDocument(IntPtr windowHandle, EventHandler<IntPtr> windowClosed) : base(windowHandle)
        {
            WindowClosedHandler += windowClosed;
        }

        public void Dispose()
        {
            this.StopListeningToEvents();
        }

        public virtual bool Initialise()
        {
            if (this.IsWindowElementValid())
            {
                this.StartListeningToEvents();
                // Subscribed only when the window element is valid; otherwise Initialise returns
                // false, as no close events will arrive.
                WindowClosed += (sender, args) =>
                {
                    this.Dispose();
                    // Listening is stopped before the owner is told, and the owner receives the
                    // window handle in place of the event arguments.
                    WindowClosedHandler.Invoke(sender, _windowHandle);
                };
                return true;
            }
            return false;
        }

        public bool IsTextSelected(IntPtr activeChildWindow)
        {
            // Add some delay to allow the text selection form Qt apps to
            // return data when TextRangeFromSelection is called below.
            WindowsApi.SetForegroundWindow(_windowHandle);
            WindowsApi.SetFocus(_windowHandle);
            // The window is brought forward and focused first, then given 100 ms, because some
            // applications only report their selection once they have focus.
            System.Threading.Thread.Sleep(100);
            IDocumentTextRange<TextPatternRange> txtSelectionRange = this.TextRangeFromSelection(true);
            return txtSelectionRange != null && txtSelectionRange.IsTextSelected();
        }

        public IDocumentTextRange<TextPatternRange> TextRangeFromSelection(bool newDocument)
        {
            //Get the TextPatternRange from the current TextSelection provider
            PropertyCondition condition = new PropertyCondition(AutomationElement.IsTextPatternAvailableProperty, true);
            // Get the selection range from the current backgound window, or from the first control
            // in it that holds the text; null when there is none, or it has no selection.
            var currentElement = _automationRootElement.FindFirst(TreeScope.Subtree, condition);
            var pattern = currentElement?.GetCurrentPattern(TextPattern.Pattern) as TextPattern;
            var sel = pattern?.GetSelection();
            // Only the first selection range is used; with several disjoint selections the rest
            // are ignored, and newDocument has no effect here.
            return sel?.Length > 0 ? new UIAutomationDocumentTextRange(sel[0]) : null;
        }
    }
}
