using System;

namespace Jalnetro.Components.Common.WindowTypes
{
    /// <summary>
    /// Names the window that has focus and what kind of window it is.
    /// </summary>
    public class WindowTypeEventArgs : EventArgs
    {
        public IntPtr WindowHandle { get; set; }

        public FocusWindowType WindowType { get; set; }
    }
}
