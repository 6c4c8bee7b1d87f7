using System;
using System.Threading;
using System.Windows.Automation;
using Jalnetro.Components.Documents.API;
using Jalnetro.Components.Logger;

namespace Jalnetro.Components.Documents.UIAutomation
{
    /// <summary>
    /// A window reached through the managed UI Automation client: finds its element, listens for
    /// the window closing and for its text selection changing, and keeps the selection changes that
    /// a range makes itself apart from the user's.
    /// </summary>
    internal abstract class UIAWindow : IDisposable
    {
        protected IntPtr _windowHandle;
        protected IntPtr _activeChildWindow;
        protected AutomationElement _automationRootElement;
        private readonly ManualResetEventSlim _selectionChanged = new ManualResetEventSlim(false);
        private readonly AutomationEventHandler _windowClosedHandler;
        private readonly AutomationEventHandler _selectionChangedHandler;
        private bool _listening;
        private bool _rangeIsSelecting;
        private readonly ILogger Logger = Jalnetro.Components.Logger.Logger.Current.Get(typeof(UIAWindow));

        public event EventHandler WindowClosed;

        protected UIAWindow(IntPtr windowHandle)
        {
            _windowHandle = windowHandle;
            _windowClosedHandler = (sender, args) => WindowClosed?.Invoke(this, EventArgs.Empty);
            _selectionChangedHandler = (sender, args) =>
            {
                if (!_rangeIsSelecting)
                {
                    _selectionChanged.Set();
                }
            };
            try
            {
                _automationRootElement = AutomationElement.FromHandle(windowHandle);
            }
            catch (Exception ex)
            {
                Logger.Error("No UI Automation element for the window", ex);
            }
        }

        public virtual bool Initialise()
        {
            return true;
        }

        /// <summary>
        /// False when the window had no element, or its element has gone.
        /// </summary>
        public bool IsWindowElementValid()
        {
            try
            {
                return _automationRootElement != null && _automationRootElement.Current.ProcessId != 0;
            }
            catch (ElementNotAvailableException)
            {
                return false;
            }
        }

        public void StartListeningToEvents()
        {
            if (_listening || _automationRootElement == null)
            {
                return;
            }
            Automation.AddAutomationEventHandler(WindowPattern.WindowClosedEvent, _automationRootElement, TreeScope.Element, _windowClosedHandler);
            Automation.AddAutomationEventHandler(TextPattern.TextSelectionChangedEvent, _automationRootElement, TreeScope.Subtree, _selectionChangedHandler);
            _listening = true;
        }

        public void StopListeningToEvents()
        {
            if (!_listening)
            {
                return;
            }
            _listening = false;
            try
            {
                Automation.RemoveAutomationEventHandler(WindowPattern.WindowClosedEvent, _automationRootElement, _windowClosedHandler);
                Automation.RemoveAutomationEventHandler(TextPattern.TextSelectionChangedEvent, _automationRootElement, _selectionChangedHandler);
            }
            catch (Exception ex)
            {
                Logger.Error("Problem removing the UI Automation event handlers", ex);
            }
        }

        /// <summary>
        /// Keeps the child window that has focus, and waits up to timeoutMilliseconds for a
        /// selection change of the user's that has not yet arrived.
        /// </summary>
        public void WaitForTextSelectionReady(IntPtr activeChildWindow, int timeoutMilliseconds)
        {
            _activeChildWindow = activeChildWindow;
            _selectionChanged.Wait(timeoutMilliseconds);
            _selectionChanged.Reset();
        }

        /// <summary>
        /// While a range changes the selection itself, the selection-changed events are not the user's.
        /// </summary>
        protected void OnSelectionProcessed(object sender, SelectionProcessEventArgs e)
        {
            _rangeIsSelecting = e.IsSelectionStarted;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            StopListeningToEvents();
        }
    }
}
