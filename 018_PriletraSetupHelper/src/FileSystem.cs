/*
 * Opens the Windows shell folder picker through P/Invoke and returns the chosen file-system path,
 * or null when the dialog is cancelled or the selection has no path. A callback preselects the
 * optional start folder once the dialog reports that it has initialized. The delegate is kept
 * alive until the blocking dialog call returns, so the native function pointer to it stays valid
 * while the dialog can still call it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Priletra.Setup.Helper;

public static class FileSystem
{
    public static string BrowseForFolder(string? defaultDir = null)
    {
        BrowseCallbackProc callback = (hwnd, uMsg, lParam, lpData) =>
        {
            if (uMsg == 1 && !string.IsNullOrEmpty(defaultDir)) // BFFM_INITIALIZED
                SendMessage(hwnd, 0x0467, (nint)1, defaultDir); // BFFM_SETSELECTIONW
            return 0;
        };
        BROWSEINFO bi = new BROWSEINFO
        {
            lpszTitle  = "Wählen Sie ein Verzeichnis aus:",
            ulFlags    = 0x00000001, // BIF_RETURNONLYFSDIRS
            pszDisplayName = new string('\0', 260), // MAX_PATH buffer for the display name
            lpfn = Marshal.GetFunctionPointerForDelegate(callback)
        };
        nint pidl = SHBrowseForFolder(ref bi);
        // Without this the delegate could be collected during SHBrowseForFolder, while the dialog
        // still calls through lpfn.
        GC.KeepAlive(callback);
        if (pidl != nint.Zero)
        {
            // 260 characters matches the MAX_PATH buffer that SHGetPathFromIDList writes into.
            StringBuilder sb = new StringBuilder(260);
            if (SHGetPathFromIDList(pidl, sb))
                return sb.ToString();
        }
        return null;
    }

    private struct BROWSEINFO
    {
        public nint hwndOwner;
        public nint pidlRoot;
        public string pszDisplayName;
        public string lpszTitle;
        public uint ulFlags;
        public nint lpfn;
        public int lParam;
        public nint iImage;
    }

    private delegate int BrowseCallbackProc(nint hwnd, uint uMsg, nint lParam, nint lpData);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern nint SendMessage(nint hWnd, uint msg, nint wParam, string lParam);

    [DllImport("shell32.dll")]
    private static extern nint SHBrowseForFolder(ref BROWSEINFO lpbi);

    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    private static extern bool SHGetPathFromIDList(nint pidl, StringBuilder pszPath);
}
