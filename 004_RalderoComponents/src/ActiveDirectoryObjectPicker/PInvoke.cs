/*
 * Declares native Kernel32 and ole32 entry points for locking and unlocking global memory handles
 * and for releasing an STGMEDIUM storage medium.
 */
using System;
using System.Runtime.InteropServices;

namespace Raldero.Components.ActiveDirectoryObjectPicker
{
  class PInvoke
  {
    [DllImport("Kernel32.dll", SetLastError = true)]
    public static extern IntPtr GlobalLock(IntPtr hMem);

    [DllImport("Kernel32.dll", SetLastError = true)]
    public static extern bool GlobalUnlock(IntPtr hMem);

    [DllImport("ole32.dll")]
    internal static extern void ReleaseStgMedium([In] ref STGMEDIUM pmedium);
  }
}
