using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Jalnetro.Components.ClipboardMonitor
{
    /// <summary>
    /// Copies the selection of the window that has focus through the clipboard.
    /// </summary>
    public static class ClipboardHelper
    {
        /// <summary>
        /// Empties the clipboard, sends Ctrl+C to the window that has focus (windowHandle names it:
        /// it has focus when reading is asked for), and waits up to timeoutMilliseconds for text.
        /// Returns the text, or null when none comes.
        /// </summary>
        public static string CopySelected(int timeoutMilliseconds, IntPtr windowHandle)
        {
            Clipboard.Clear();
            SendKeys.SendWait("^c");
            Stopwatch waited = Stopwatch.StartNew();
            do
            {
                if (Clipboard.ContainsText())
                {
                    return Clipboard.GetText();
                }
                Thread.Sleep(10);
            }
            while (waited.ElapsedMilliseconds < timeoutMilliseconds);
            return null;
        }
    }
}
