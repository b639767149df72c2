/*
 * Brings another process's main window to the front: it looks the process up by id and passes its
 * main window handle to the user32 SetForegroundWindow call.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Raldero.Components.SystemUtils
{
	[SupportedOSPlatform("windows")]
	public class Windows
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Aktiviert ein Prozessfenster anhand der Prozess-Id.
		/// </summary>
		public static void AppActivate(int ProcessId)
        {
            try
            {
                // GetProcessById throws when no process has this id, and the catch below rethrows
                // it, so the caller gets that exception.
                Process p = Process.GetProcessById(ProcessId);
                if (p != null)
                {
                    // The bool result is discarded, so a refused activation goes unreported.
                    SetForegroundWindow(p.MainWindowHandle);
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
