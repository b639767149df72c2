/*
 * Opens an archive file, lists its entries as a tree and extracts the selected entries into
 * temporary files that other processors then open. InternalInitAsync first writes any in-memory
 * source data to a temp file, then asks ArchiveFactory for an archive object and records the
 * outcome in LoadError. CreateTree and TryOpeningFiles yield nothing useful until that step has
 * set InternalArchive. CreateTree adds up the compressed and uncompressed sizes as it is
 * enumerated, so the totals are complete only once it has been read to the end. TryOpeningFiles
 * extracts each chosen entry to one shared temp path and moves it into a new processor's temp
 * file.
 */
using Aspose.Zip;
using Newtonsoft.Json;
using Priletra.clip.Common.BaseClasses;
using Priletra.clip.Interfaces;
using Priletra.clip.Models;
using Priletra.clip.ViewModels;
using Priletra.connect.core.Models;
using Priletra.connect.DataClient;
using System.IO;

namespace Priletra.clip.Controller.Documents;

public class ArchiveProcessor : ArchiveProcessorBase, IFileLoader, Interfaces.ILoadOptions
{
    /// <summary>
    /// Hides the base class's list with `new`. Besides the multi-entry formats it names
    /// single-stream compressors such as gz, bz2, xz, lz and z.
    /// </summary>
    public new static string[] Extensions => ["zip", "tar", "rar", "7z", "gz", "bz2", "lz", "xz", "z"];
    public static new int Priority => 500;

    /// <summary>
    /// Shared fallback password. An entry's own Password takes precedence over it when extracting.
    /// </summary>
    string? Password = null;
    /// <summary>
    /// Stays null when loading fails, which makes CreateTree yield nothing and TryOpeningFiles skip
    /// every file.
    /// </summary>
    IArchive? InternalArchive = null;

    public void SetPassword(string? password)
    {
        Password = password;
    }

    protected override async Task InternalInitAsync()
    {
        try
        {
            // Source data that arrived as a stream is spilled to disk, because the archive is
            // opened by path below.
            if (OrgFileData != null)
            {
                if (TempFilepath == null)
                {
                    TempFilepath = Path.Combine(TempDirectoryPath, TempFileName);
                }

                await using FileStream newFile = new(TempFilepath, FileMode.Create);
                await OrgFileData.Data.CopyToAsync(newFile);

                // The stream is closed explicitly so the copied bytes are flushed before
                // GetArchive reads the file. The `await using` would only dispose it at the end of
                // the try block.
                newFile.Close();
                OrgFileData.Data.Close();

                // Cleared because the source stream is now closed, so a later init goes straight
                // to opening the temp file.
                OrgFileData = null;
            }

            // The temp copy wins over the original path. OrgFilePath is assumed to be set whenever
            // no temp file exists.
            var Archive = ArchiveFactory.GetArchive(TempFilepath ?? OrgFilePath!);
            // A null result means no supported format matched the file.
            if (Archive != null)
            {
                InternalArchive = Archive;
                LoadError = LoadErrorEnum.None;
            }
            else
                LoadError = LoadErrorEnum.WrongFormat;
        }
        catch (InvalidDataException)
        {
            // Thrown for corrupt or unrecognised archive data, so it is reported as a wrong format
            // rather than an unknown error.
            LoadError = LoadErrorEnum.WrongFormat;
        }
        catch (Exception)
        {
            LoadError = LoadErrorEnum.Unknown;
        }
    }

    /// <summary>
    /// Lazy iterator. The first item is always a root directory named after the archive, followed
    /// by one node per entry.
    /// </summary>
    public override IEnumerable<ITreeEntry>? CreateTree()
    {
        if (InternalArchive == null)
            yield break;

        yield return new TreeDirectory(null, Filename);
        // Reset on every enumeration so that enumerating again does not double the totals.
        CompressedSize = 0;
        UnCompressedSize = 0;

        switch (InternalArchive)
        {
            // A single-file archive yields one file with zero sizes at the root (empty dirpath). A
            // generic "File.bin" name is replaced by the archive name minus its last extension,
            // e.g. "data.csv.gz" gives "data.csv".
            case IArchiveFileEntry archiveEntry:
                var name = archiveEntry.Name;
                if (archiveEntry.Name == "File.bin")
                    name = Path.GetFileNameWithoutExtension(Filename);
                yield return new TreeFile("", name, name, Path.GetExtension(name).TrimStart('.'), 0, 0);
                yield break;
            case Archive Archive:
                foreach (ArchiveEntry item in Archive.Entries)
                {
                    // Trailing separators are trimmed so directory entries split cleanly. For
                    // example, "docs/sub/" becomes "docs/sub", which gives filename "sub" and
                    // dirpath "docs/".
                    var query = item.Name.TrimEnd(Path.AltDirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                    var filename = Path.GetFileName(query);
                    var dirpath = query.Substring(0, query.Length - filename.Count());
                    CompressedSize += item.CompressedSize;
                    UnCompressedSize += item.UncompressedSize;

                    if (item.IsDirectory)
                        yield return new TreeDirectory(dirpath, filename, item.Name);
                    else
                        yield return new TreeFile(dirpath, filename, item.Name, Path.GetExtension(item.Name).TrimStart('.'), item.CompressedSize, item.UncompressedSize, item.Comment, item is ArchiveEntryEncrypted);
                }
                yield break;
            // Tar stores entries uncompressed, so Length counts as both the compressed and the
            // uncompressed size.
            case Aspose.Zip.Tar.TarArchive Archive:
                foreach (Aspose.Zip.Tar.TarEntry item in Archive.Entries)
                {
                    var query = item.Name.TrimEnd(Path.AltDirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                    var filename = Path.GetFileName(query);
                    var dirpath = query.Substring(0, query.Length - filename.Count());
                    CompressedSize += (ulong)item.Length;
                    UnCompressedSize += (ulong)item.Length;

                    if (item.IsDirectory)
                        yield return new TreeDirectory(dirpath, filename, item.Name);
                    else
                        yield return new TreeFile(dirpath, filename, item.Name, Path.GetExtension(item.Name).TrimStart('.'), (ulong)item.Length, (ulong)item.Length);
                }
                yield break;
            case Aspose.Zip.SevenZip.SevenZipArchive Archive:
                foreach (Aspose.Zip.SevenZip.SevenZipArchiveEntry item in Archive.Entries)
                {
                    var query = item.Name.TrimEnd(Path.AltDirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                    var filename = Path.GetFileName(query);
                    var dirpath = query.Substring(0, query.Length - filename.Count());
                    CompressedSize += item.CompressedSize;
                    UnCompressedSize += item.UncompressedSize;

                    if (item.IsDirectory)
                        yield return new TreeDirectory(dirpath, filename, item.Name);
                    else
                        yield return new TreeFile(dirpath, filename, item.Name, Path.GetExtension(item.Name).TrimStart('.'), item.CompressedSize, item.UncompressedSize, null, item is Aspose.Zip.SevenZip.SevenZipArchiveEntryEncrypted);
                }
                yield break;
            case Aspose.Zip.Rar.RarArchive Archive:
                foreach (Aspose.Zip.Rar.RarArchiveEntry item in Archive.Entries)
                {
                    var query = item.Name.TrimEnd(Path.AltDirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                    var filename = Path.GetFileName(query);
                    var dirpath = query.Substring(0, query.Length - filename.Count());
                    CompressedSize += item.CompressedSize;
                    UnCompressedSize += item.UncompressedSize;

                    if (item.IsDirectory)
                        yield return new TreeDirectory(dirpath, filename, item.Name);
                    else
                        yield return new TreeFile(dirpath, filename, item.Name, Path.GetExtension(item.Name).TrimStart('.'), item.CompressedSize, item.UncompressedSize, null, item is Aspose.Zip.Rar.RarArchiveEntryEncrypted);
                }
                yield break;
        }
        // Any other archive type produces only the root directory.
        yield break;
    }

    /// <summary>
    /// Lazy iterator. Password errors are yielded as they are met, and OpenProcessors runs only
    /// when the caller enumerates to the end.
    /// </summary>
    public override IEnumerable<OpeningError> TryOpeningFiles(params TreeFile[] files)
    {
        List<Common.ProcessorBase> info = new();
        foreach (TreeFile file in files)
        {
            // Entries that no processor can handle are skipped silently.
            if (!MainController.Instance.HasProcessor(file.FullName) || InternalArchive == null)
                continue;

            // An encrypted entry with no password available is reported straight away, without
            // trying to extract it.
            if (file.IsEncrypted && Password == null && file.Password == null)
            {
                yield return new OpeningError(file, LoadErrorEnum.IncorrectPassword);
                continue;
            }

            // Every entry is extracted to this same path and then moved away, so the name is
            // reused on each pass.
            var outputFile = Path.Combine(TempDirectoryPath, "tempfile");
            var error = LoadErrorEnum.None;
            try
            {
                // Single-stream archives extract their only content, whichever file was chosen.
                switch (InternalArchive)
                {
                    case Aspose.Zip.Gzip.GzipArchive Archive:
                        Archive.Extract(outputFile);
                        break;
                    case Aspose.Zip.Bzip2.Bzip2Archive Archive:
                        Archive.Extract(outputFile);
                        break;
                    case Aspose.Zip.Xz.XzArchive Archive:
                        Archive.Extract(outputFile);
                        break;
                    case Aspose.Zip.Lzip.LzipArchive Archive:
                        Archive.Extract(outputFile);
                        break;
                    case Aspose.Zip.Z.ZArchive Archive:
                        Archive.Extract(outputFile);
                        break;
                    case Aspose.Zip.Archive Archive:
                        // The entry is matched by its full path inside the archive, as stored in
                        // TreeFile.FullName by CreateTree.
                        var entry1 = Archive?.Entries?.FirstOrDefault(x => x.Name.Equals(file.FullName));
                        if (entry1 == null)
                            break;

                        entry1.Extract(outputFile, file.Password ?? Password);
                        break;
                    case Aspose.Zip.Rar.RarArchive Archive:
                        var entry2 = Archive?.Entries?.FirstOrDefault(x => x.Name.Equals(file.FullName));
                        if (entry2 == null)
                            break;

                        entry2.Extract(outputFile, file.Password ?? Password);
                        break;
                    case Aspose.Zip.SevenZip.SevenZipArchive Archive:
                        var entry3 = Archive?.Entries?.FirstOrDefault(x => x.Name.Equals(file.FullName));
                        if (entry3 == null)
                            break;

                        entry3.Extract(outputFile, file.Password ?? Password);
                        break;
                    case Aspose.Zip.Tar.TarArchive Archive:
                        var entry4 = Archive?.Entries?.FirstOrDefault(x => x.Name.Equals(file.FullName));
                        if (entry4 != null)
                            entry4.Extract(outputFile);
                        break;
                }

                // The target processor is chosen from the entry's short file name and extension.
                var Daten = MainController.Instance.GenerateProcessorByFilename(file.Name);

                // A processor that cannot take a temp file is not opened.
                if (Daten is not IFileLoader loader)
                    continue;

                // The loader supplies the destination path. Moving the file there frees the shared
                // "tempfile" name for the next entry.
                var path = loader.SetTempFile(file.Name);
                File.Move(outputFile, path);
                info.Add(Daten);
            }
            catch (InvalidDataException)
            {
                error = LoadErrorEnum.IncorrectPassword;
            }
            catch (ArgumentNullException)
            {
                error = LoadErrorEnum.IncorrectPassword;
            }
            if (error == LoadErrorEnum.IncorrectPassword)
                yield return new OpeningError(file, LoadErrorEnum.IncorrectPassword);

        }
        // All successfully extracted files are opened in one call, after every error has been
        // yielded.
        MainController.Instance.OpenProcessors([..info]);
        yield break;
    }

    /// <summary>
    /// With disposing false nothing is released here, not even by the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (!disposing)
            return;
        this.InternalArchive?.Dispose();
        base.Dispose(disposing);
    }
}
