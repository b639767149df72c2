/*
 * Serves as the abstract base for archive processors. Subclasses build the tree of directory and
 * file entries and try to open selected files. The base class records where the archive came from,
 * either as a path on disk or as virtual file data, and owns a lazily created temp directory and
 * file path. Entry icons come from FileIconService, which caches icon bytes per extension. Dispose
 * marks the processor uninitialized and queues deletion of the temp directory on the UI
 * dispatcher.
 */
using DevExpress.Pdf.Native;

using Priletra.clip.Controller;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;


namespace Priletra.clip.Common.BaseClasses;


public abstract class ArchiveProcessorBase : ProcessorBase
{
    public abstract IEnumerable<OpeningError> TryOpeningFiles(params TreeFile[] files);


    /// <summary>
    /// Determines whether the entry belongs to a directory or subfolder and provides the necessary information.
    /// </summary>
    public interface ITreeEntry
    {
        string ParentFullName { get; }
        string Name { get; }
        string FullName { get; }
        string Extension { get; }
    }


    /// <summary>
    /// FullName defaults to empty and Extension to the literal "directory", so a directory needs
    /// only its parent and name.
    /// </summary>
    public record TreeDirectory(string ParentFullName, string Name, string FullName = "", string Extension = "directory") : ITreeEntry;

    public record TreeFile(
         string ParentFullName,
         string Name,
         string FullName,
         string Extension,
         ulong CompressedSize,
         ulong UnCompressedSize,
         string Comment = null,
         bool IsEncrypted = false)
        : ITreeEntry
    {
        public string Password { get; set; }

        /// <summary>
        /// The icon is looked up on every access at 32 pixels square, but FileIconService caches by
        /// extension, so disk work happens only on the first request for each extension.
        /// </summary>
        public byte[] Icon => FileIconService.Instance.GetIcon(Path.GetExtension(Name), 32);
    }


    public ulong CompressedSize { get; protected set; }
    public ulong UnCompressedSize { get; protected set; }

    public VirtualFileDataObject.FileData OrgFileData { get; protected set; }


    protected string OrgFilePath;


    public abstract IEnumerable<ITreeEntry> CreateTree();


    public record OpeningError(TreeFile File, LoadErrorEnum Error);


    protected ArchiveProcessorBase()
        : base()
    {
    }

    /// <summary>
    /// Copied from the static ArchiveTempFileName when the instance is constructed, so reassigning
    /// the static later affects only processors created afterwards.
    /// </summary>
    public override string TempFileName { get; } = ArchiveTempFileName;


    public static string ArchiveTempFileName = "arc";


    /// <summary>
    /// Sets up a disk-based source and also records the path in the recent-files list, which
    /// SetFileData does not do for in-memory data.
    /// </summary>
    public void SetPath(string filepath)
    {
        Filename = Path.GetFileName(filepath);
        OrgFilePath = filepath;
        UpdateLatestFilesList(filepath);
    }

    public void SetFileData(VirtualFileDataObject.FileData fileData)
    {
        Filename = Path.GetFileName(fileData.Name);
        OrgFileData = fileData;
    }

    public string SetTempFile(string filename)
    {
        Filename = Path.GetFileName(filename);
        // Both ??= assignments run only while the value is null, so later calls reuse the first
        // temp directory and file path and change only Filename.
        TempDirectoryPath ??= CreateTempPath();
        return TempFilepath ??= Path.Combine(TempDirectoryPath, TempFileName);
    }


    public virtual async Task InitAsync(string password)
    {
        (this as ILoadOptions)?.SetPassword(password);
        await InitAsync();
    }


    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // On the finalizer path the method returns right after base cleanup, so the UI dispatcher
        // is never touched from the finalizer thread.
        if (disposing == false)
        {
            return;
        }
        IsInitialized = false;

        // Deletion is queued at SystemIdle so it runs after pending UI work, and TempDirectoryPath
        // is read now and passed as the argument.
        System.Windows.Application.Current.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.SystemIdle,
            new Action<string>(MainController.Instance.Delete), TempDirectoryPath);
    }
}


/// <summary>
/// Provides functions for icons for various file formats.
/// </summary>
public class FileIconService : IPdfFileIconService
{
    /// <summary>
    /// The static cache is shared by every caller and keyed by the exact extension string passed
    /// in.
    /// </summary>
    private static readonly Dictionary<string, byte[]> IconCache = new();
    private static readonly System.Drawing.ImageConverter Converter = new();
    private static FileIconService _Instance;



    /// <summary>
    /// Created lazily on first access and reused afterwards.
    /// </summary>
    public static FileIconService Instance => _Instance ??= new();


    /// <summary>
    /// Returns the bytes of the icon in the required size.
    /// </summary>
    public byte[] GetIcon(string fileExtension, int iconDimension)
    {
        if (IconCache.TryGetValue(fileExtension, out var iconBytes))
        {
            return iconBytes;
        }

        // An empty file with the wanted extension is created and closed so the associated-icon
        // lookup has a real file to inspect.
        var tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + "." + fileExtension);
        using var fileStream = File.Create(tempPath);
        fileStream.Close();
        var icon = System.Drawing.Icon.ExtractAssociatedIcon(tempPath);
        if (icon is null)
        {
            // A null result is not cached, so a later call for the same extension tries again.
            return null;
        }

        using System.Drawing.Bitmap iconBitmap = icon.ToBitmap();
        using System.Drawing.Bitmap scaledIcon = new(iconBitmap, new System.Drawing.Size(iconDimension, iconDimension));
        // ImageConverter turns the scaled bitmap into encoded image bytes, which are cached and
        // returned.
        byte[] rawData = Converter.ConvertTo(scaledIcon, typeof(byte[])) as byte[];
        IconCache.Add(fileExtension, rawData);
        File.Delete(tempPath);
        return rawData;
    }
}
