/*
 * Managed copy of the Win32 GUITHREADINFO structure, holding a GUI thread's active, focus,
 * capture, menu-owner, move-size and caret windows plus the caret rectangle.
 */
using System;
using System.Drawing;

namespace Jalnetro.Components.Documents
{
    public struct GUITHREADINFO
    {
        public int cbSize;
        public int flags;
        public IntPtr hwndActive;
        public IntPtr hwndFocus;
        public IntPtr hwndCapture;
        public IntPtr hwndMenuOwner;
        public IntPtr hwndMoveSize;
        public IntPtr hwndCaret;
        public Rectangle rcCaret;
    }
}
