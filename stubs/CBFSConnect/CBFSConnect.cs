// Stand-in for Callback Technologies' CBFS Connect (namespace CBFS_Connect), not served here. A kernel driver is not
// rebuilt: storage, mounting points and media are only kept as state, so the callers' code runs; no kernel request
// ever arrives, so the file-system callbacks are never raised. Only the members that Priletra.drive calls.
using System;
using System.Collections.Generic;

namespace CBFS_Connect
{
    public enum CBStorageType
    {
        stDisk = 0,
        stVirtualDisk = 3,
    }

    public enum CBNotifyFileAction
    {
        naAdded = 1,
        naRemoved = 2,
        naModified = 3,
        caAdded = naAdded,
        caRemoved = naRemoved,
        caModified = naModified,
        fanAdded = naAdded,
        fanRemoved = naRemoved,
        FileAdded = naAdded,
        FileChanged = naModified,
        FileWritten = naModified,
    }

    /// <summary>Error a callback hands back to the driver; ErrorCode is the Win32 code.</summary>
    public class ECBFSConnectError : Exception
    {
        // ERROR_INTERNAL_ERROR
        public uint ErrorCode { get; } = 1359;

        public ECBFSConnectError(string message) : base(message) { }
        public ECBFSConnectError(uint errorCode) : base($"CBFS error {errorCode}") { ErrorCode = errorCode; }
        public ECBFSConnectError(string message, uint errorCode) : base(message) { ErrorCode = errorCode; }
    }

    public class CBFileInfo
    {
        public string FileName { get; set; }
        public IntPtr UserContext { get; set; }
    }

    public class CBHandleInfo
    {
        public IntPtr UserContext { get; set; }
    }

    public class CBDirectoryEnumerationInfo
    {
        public IntPtr UserContext { get; set; }
    }

    public delegate void CbFsEvent(CBFSConnect Sender);
    public delegate void CbFsGetVolumeSizeEvent(CBFSConnect Sender, ref long TotalAllocationUnits, ref long AvailableAllocationUnits);
    public delegate void CbFsGetVolumeLabelEvent(CBFSConnect Sender, ref string VolumeLabel);
    public delegate void CbFsSetVolumeLabelEvent(CBFSConnect Sender, string VolumeLabel);
    public delegate void CbFsGetVolumeIdEvent(CBFSConnect Sender, ref uint VolumeID);
    public delegate void CbFsCreateFileEvent(CBFSConnect Sender, string FileName, uint DesiredAccess, uint FileAttributes, uint ShareMode, CBFileInfo FileInfo, CBHandleInfo HandleInfo);
    public delegate void CbFsFileHandleEvent(CBFSConnect Sender, CBFileInfo FileInfo, CBHandleInfo HandleInfo);
    public delegate void CbFsFileEvent(CBFSConnect Sender, CBFileInfo FileInfo);
    public delegate void CbFsGetFileInfoEvent(CBFSConnect Sender, string FileName, ref bool FileExists, ref DateTime CreationTime, ref DateTime LastAccessTime, ref DateTime LastWriteTime, ref DateTime ChangeTime, ref long EndOfFile, ref long AllocationSize, ref long FileId, ref uint FileAttributes, ref uint NumberOfLinks, ref string ShortFileName, ref string RealFileName);
    public delegate void CbFsEnumerateDirectoryEvent(CBFSConnect Sender, CBFileInfo DirectoryInfo, CBHandleInfo HandleInfo, CBDirectoryEnumerationInfo DirectoryEnumerationInfo, string Mask, int Index, bool Restart, ref bool FileFound, ref string FileName, ref string ShortFileName, ref DateTime CreationTime, ref DateTime LastAccessTime, ref DateTime LastWriteTime, ref DateTime ChangeTime, ref long EndOfFile, ref long AllocationSize, ref long FileId, ref uint FileAttributes);
    public delegate void CbFsCloseDirectoryEnumerationEvent(CBFSConnect Sender, CBFileInfo DirectoryInfo, CBDirectoryEnumerationInfo DirectoryEnumerationInfo);
    public delegate void CbFsSetSizeEvent(CBFSConnect Sender, CBFileInfo FileInfo, long Size);
    public delegate void CbFsSetFileAttributesEvent(CBFSConnect Sender, CBFileInfo FileInfo, CBHandleInfo HandleInfo, DateTime CreationTime, DateTime LastAccessTime, DateTime LastWriteTime, DateTime ChangeTime, uint FileAttributes);
    public delegate void CbFsCanFileBeDeletedEvent(CBFSConnect Sender, CBFileInfo FileInfo, CBHandleInfo HandleInfo, ref bool CanBeDeleted);
    public delegate void CbFsRenameOrMoveFileEvent(CBFSConnect Sender, CBFileInfo FileInfo, string NewFileName);
    public delegate void CbFsReadWriteFileEvent(CBFSConnect Sender, CBFileInfo FileInfo, long Position, byte[] Buffer, int BytesToTransfer, ref int BytesTransferred);
    public delegate void CbFsIsDirectoryEmptyEvent(CBFSConnect Sender, CBFileInfo DirectoryInfo, string DirectoryName, ref bool IsEmpty);
    public delegate void CbFsFsctlEvent(CBFSConnect Sender, CBFileInfo FileInfo, uint Code, IntPtr InputBuffer, uint InputBufferLength, IntPtr OutputBuffer, uint OutputBufferLength, ref uint BytesReturned);

    public class CBFSConnect
    {
        private readonly List<string> mountingPoints = new List<string>();
        private bool mediaMounted;

        public CBStorageType StorageType { get; set; }
        public uint StorageCharacteristics { get; set; }
        public string FileSystemName { get; set; }
        public bool CallAllOpenCloseCallbacks { get; set; }
        public bool CaseSensitiveFileNames { get; set; }
        public bool MetaDataCacheEnabled { get; set; }
        public bool SerializeCallbacks { get; set; }
        public bool ParallelProcessingAllowed { get; set; }
        public bool ChangeTimeAttributeSupported { get; set; }
        public uint MinWorkerThreadCount { get; set; }
        public uint MaxWorkerThreadCount { get; set; }
        public long MaxFileSize { get; set; }
        public uint MaxReadWriteBlockSize { get; set; }
        public ushort SectorSize { get; set; } = 512;

        /// <summary>True from CreateStorage until DeleteStorage.</summary>
        public bool StoragePresent { get; private set; }

        public CbFsEvent OnMount;
        public CbFsEvent OnUnmount;
        public CbFsEvent OnStorageEjected;
        public CbFsGetVolumeSizeEvent OnGetVolumeSize;
        public CbFsGetVolumeLabelEvent OnGetVolumeLabel;
        public CbFsSetVolumeLabelEvent OnSetVolumeLabel;
        public CbFsGetVolumeIdEvent OnGetVolumeId;
        public CbFsCreateFileEvent OnCreateFile;
        public CbFsCreateFileEvent OnOpenFile;
        public CbFsFileHandleEvent OnCloseFile;
        public CbFsFileHandleEvent OnCleanupFile;
        public CbFsGetFileInfoEvent OnGetFileInfo;
        public CbFsEnumerateDirectoryEvent OnEnumerateDirectory;
        public CbFsCloseDirectoryEnumerationEvent OnCloseDirectoryEnumeration;
        public CbFsSetSizeEvent OnSetAllocationSize;
        public CbFsSetSizeEvent OnSetEndOfFile;
        public CbFsSetSizeEvent OnSetValidDataLength;
        public CbFsSetFileAttributesEvent OnSetFileAttributes;
        public CbFsCanFileBeDeletedEvent OnCanFileBeDeleted;
        public CbFsFileEvent OnDeleteFile;
        public CbFsFileEvent OnFlushFile;
        public CbFsRenameOrMoveFileEvent OnRenameOrMoveFile;
        public CbFsReadWriteFileEvent OnReadFile;
        public CbFsReadWriteFileEvent OnWriteFile;
        public CbFsIsDirectoryEmptyEvent OnIsDirectoryEmpty;
        public CbFsFsctlEvent OnFsctl;

        public void CreateStorage()
        {
            if (StoragePresent)
                throw new ECBFSConnectError("Storage already created", 183);
            StoragePresent = true;
        }

        public void DeleteStorage()
        {
            mountingPoints.Clear();
            mediaMounted = false;
            StoragePresent = false;
        }

        /// <summary>
        /// Flags and AuthenticationId are ignored, and the name is only appended to the list. The
        /// library uses them to choose the kind of mounting point and, where given, the logon
        /// session it belongs to.
        /// </summary>
        public void AddMountingPoint(string MountingPoint, uint Flags, object AuthenticationId)
        {
            if (!StoragePresent)
                throw new ECBFSConnectError("No storage", 21);
            mountingPoints.Add(MountingPoint);
        }

        public void DeleteMountingPoint(int Index)
        {
            mountingPoints.RemoveAt(Index);
        }

        /// <summary>Marks the media as mounted and raises OnMount; no volume appears in the system.</summary>
        public void MountMedia(int Timeout)
        {
            // Timeout is ignored here. The library takes it as the time a callback may take to
            // answer before the request fails.
            if (!StoragePresent)
                throw new ECBFSConnectError("No storage", 21);
            mediaMounted = true;
            OnMount?.Invoke(this);
        }

        /// <summary>Marks the media as unmounted and raises OnUnmount, as the library does after an unmount.</summary>
        public void UnmountMedia(bool ForceUnmount)
        {
            // ForceUnmount is ignored. The library uses it to unmount even while handles to files
            // on the volume are still open.
            if (!mediaMounted)
                throw new ECBFSConnectError("Media not mounted", 21);
            mediaMounted = false;
            OnUnmount?.Invoke(this);
        }

        /// <summary>Reports a change to the system; no kernel is there to tell, so it only says whether storage exists.</summary>
        public bool NotifyDirectoryChange(string FileName, CBNotifyFileAction Action, bool Wait)
        {
            return StoragePresent;
        }

        /// <summary>Only valid inside a callback raised by a kernel request; none arrives here.</summary>
        public bool GetOriginatorProcessName(ref string ProcessName)
        {
            return false;
        }

        // The driver's setup calls of 018's QDriver. No kernel driver is installed on this machine, so the
        // module reads as absent, and installing or removing one is refused: a driver is not rebuilt.
        public static void GetModuleStatus(string ProductName, uint Module, ref bool Installed, ref int DriverTypeId, ref int Version, ref SERVICE_STATUS Status)
        {
            // Only Installed is written. DriverTypeId, Version and Status keep whatever values the
            // caller passed in, while the library fills them with the module's type, version and
            // service state.
            Installed = false;
        }

        public static void Install(string CabFileName, string ProductName, string PathToInstall, bool SupportPnP, uint ModulesToInstall, ref uint RebootNeeded)
        {
            throw new ECBFSConnectError("The CBFS Connect stand-in installs no kernel driver", 1);
        }

        public static void Uninstall(string CabFileName, string ProductName, string InstalledPath, ref uint RebootNeeded)
        {
            throw new ECBFSConnectError("The CBFS Connect stand-in removes no kernel driver", 1);
        }
    }

    /// <summary>The state of the driver's service, as GetModuleStatus hands it back.</summary>
    public struct SERVICE_STATUS
    {
    }
}
