/*
 * Declares user32.dll calls that bring a window to the foreground, give it keyboard focus and send
 * it a message, waiting for the reply.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalnetro.Components.WindowsAPI
{
    /// <summary>
    /// Window calls into user32.dll.
    /// </summary>
    public static class WindowsApi
    {
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    }
}
