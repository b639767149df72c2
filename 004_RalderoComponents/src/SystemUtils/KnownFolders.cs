using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Raldero.Components.SystemUtils
{
    /// <summary>
    /// The Windows known folders by their ids (SHGetKnownFolderPath). Off Windows a folder is
    /// looked up below the user's profile under its English name.
    /// </summary>
    public static class KnownFolders
    {
        [Flags]
        public enum KnownFolderFlags : uint
        {
            None = 0,
            DontVerify = 0x00004000,
            NoAlias = 0x00001000,
            NoAppcontainerRedirection = 0x00010000,
        }

        public static readonly Guid Downloads = new("374DE290-123F-4565-9164-39C4925E467B");

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out string pszPath);

        /// <summary> The path of the folder; DefaultUser asks for the default user's folder instead of the current user's. </summary>
        public static string GetPath(Guid FolderId, KnownFolderFlags Flags, bool DefaultUser)
        {
            if (OperatingSystem.IsWindows())
            {
                int hr = SHGetKnownFolderPath(FolderId, (uint)Flags, DefaultUser ? new IntPtr(-1) : IntPtr.Zero, out string path);
                Marshal.ThrowExceptionForHR(hr);
                return path;
            }

            if (FolderId == Downloads)
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            throw new PlatformNotSupportedException("Known folder " + FolderId + " is not mapped off Windows.");
        }
    }
}
