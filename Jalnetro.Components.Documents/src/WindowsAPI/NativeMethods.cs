using System;
using System.Runtime.InteropServices;

namespace Jalnetro.Components.WindowsAPI
{
    /// <summary>
    /// Accessibility calls into oleacc.dll.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// Gets the object that a window gives for objectId, as the interface riid names; a
        /// negative result is a failure.
        /// </summary>
        [DllImport("oleacc.dll")]
        public static extern int AccessibleObjectFromWindow(IntPtr hwnd, uint objectId, ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] ref object ppvObject);
    }
}
