using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Raldero.Components.SystemUtils
{
    [SupportedOSPlatform("windows")]
    public class Windows
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(nint hWnd);

        /// <summary>
        /// Activate the given process by id if it has a visible window
        /// </summary>
        /// <param name="ProcessId">The process id</param>
        public static void AppActivate(int ProcessId)
        {
            try
            {
                // Throws ArgumentException when no process has this id.
                Process P = Process.GetProcessById(ProcessId);
                if (P != null)
                {
                    // MainWindowHandle is zero for a process without a main window. Windows may
                    // also refuse to change the foreground window.
                    SetForegroundWindow(P.MainWindowHandle);
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
