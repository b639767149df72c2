using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Priletra.Setup.Helper;

public static class FileSystem
{
    /// <summary>
    /// Shows the shell folder dialog and returns the chosen file-system path, or null when the
    /// dialog is cancelled or the selection has no path.
    /// </summary>
    public static string BrowseForFolder(string? defaultDir = null)
    {
        BROWSEINFO bi = new BROWSEINFO
        {
            lpszTitle  = "Wählen Sie ein Verzeichnis aus:",
            ulFlags    = 0x00000001, // BIF_RETURNONLYFSDIRS
            pszDisplayName = defaultDir
        };
        nint pidl = SHBrowseForFolder(ref bi);
        if (pidl != nint.Zero)
        {
            // 260 characters is MAX_PATH, the buffer size SHGetPathFromIDList expects to write
            // into.
            StringBuilder sb = new StringBuilder(260);
            if (SHGetPathFromIDList(pidl, sb))
                return sb.ToString();
        }
        return null;
    }

    /// <summary>
    /// Field order and types mirror the native layout, so reordering fields breaks the call.
    /// </summary>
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

    [DllImport("shell32.dll")]
    private static extern nint SHBrowseForFolder(ref BROWSEINFO lpbi);

    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    private static extern bool SHGetPathFromIDList(nint pidl, StringBuilder pszPath);
}
