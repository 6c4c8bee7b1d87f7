/*
 * Callback shape for a Win32 hook procedure, taking a code, wParam and lParam and returning an
 * integer.
 */
using System;

namespace Jalnetro.Components.Documents
{
    public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);
}
