/*
 * Each public notifier funnels into Notify, which passes paths as Unicode strings and does nothing
 * off Windows. The disk query takes DriveInfo off Windows and the native call on Windows, filling
 * the same three ref values in both cases.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Priletra.life.drive
{
    /// <summary>
    /// Windows calls the drive makes: the session the program runs in (pipe callers must name it), the free space of
    /// a disk, and the shell notifications that make Explorer show a drive, a folder or a size anew. The shell
    /// notifications exist only on Windows; elsewhere there is no Explorer to tell.
    /// </summary>
    internal static class APIFunctions
    {
        private const int SHCNE_RENAMEITEM = 0x1;
        private const int SHCNE_DRIVEREMOVED = 0x80;
        private const int SHCNE_DRIVEADD = 0x100;
        private const int SHCNE_UPDATEDIR = 0x1000;
        private const int SHCNE_RENAMEFOLDER = 0x20000;
        private const int SHCNE_FREESPACE = 0x40000;
        /// <summary>
        /// The path flag matches CharSet.Unicode on the import, so the shell reads dwItem1 and
        /// dwItem2 as wide-character paths.
        /// </summary>
        private const uint SHCNF_PATHW = 0x5;
        private const uint SHCNF_FLUSHNOWAIT = 0x3000;

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern void SHChangeNotify(int wEventId, uint uFlags, string dwItem1, string dwItem2);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetDiskFreeSpaceExW")]
        private static extern bool GetDiskFreeSpaceExNative(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        /// <summary>
        /// This is read anew from the current process on each access.
        /// </summary>
        public static uint SessionID => (uint)Process.GetCurrentProcess().SessionId;

        public static bool GetDiskFreeSpaceEx(string Directory, ref ulong FreeBytesAvailable, ref ulong TotalNumberOfBytes, ref ulong TotalNumberOfFreeBytes)
        {
            // This branch returns true without a failure result, so any error from DriveInfo
            // surfaces as an exception rather than false.
            if (!OperatingSystem.IsWindows())
            {
                var drive = new System.IO.DriveInfo(Directory);
                FreeBytesAvailable = (ulong)drive.AvailableFreeSpace;
                TotalNumberOfBytes = (ulong)drive.TotalSize;
                TotalNumberOfFreeBytes = (ulong)drive.TotalFreeSpace;
                return true;
            }
            // SetLastError is set on the import, so after a false return the reason can be read
            // with Marshal.GetLastWin32Error.
            return GetDiskFreeSpaceExNative(Directory, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);
        }

        public static void SizeChanged(string Path) => Notify(SHCNE_FREESPACE, Path, null);

        public static void DriveAdded(string Path) => Notify(SHCNE_DRIVEADD, Path, null);

        public static void DriveRemoved(string Path) => Notify(SHCNE_DRIVEREMOVED, Path, null);

        public static void PathChanged(string Path) => Notify(SHCNE_UPDATEDIR, Path, null);

        /// <summary>
        /// Both the old and the new path go to the shell, so Explorer can update the entry in
        /// place.
        /// </summary>
        public static void PathRenamed(string OldPath, string NewPath) => Notify(SHCNE_RENAMEFOLDER, OldPath, NewPath);

        public static void FileRenamed(string OldPath, string NewPath) => Notify(SHCNE_RENAMEITEM, OldPath, NewPath);

        private static void Notify(int EventId, string Item1, string Item2)
        {
            // Off Windows the event is dropped silently, so callers need no platform check of
            // their own.
            if (OperatingSystem.IsWindows())
                SHChangeNotify(EventId, SHCNF_PATHW | SHCNF_FLUSHNOWAIT, Item1, Item2);
        }
    }
}
