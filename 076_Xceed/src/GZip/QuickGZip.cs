/*
 * Static entry points for single-file gzip work: compress one disk path into a gzip file, extract
 * an entry into a folder, remove an entry, or read the contained item. Each public path ends in an
 * overload that verifies the license and clears the user data in the shared QuickGZipCompression,
 * then wraps the disk file in a GZipArchive. Progress callbacks are stored as user data under the
 * "ByteProgression" and "ItemProgression" keys, and the static event handlers read them back. Both
 * the compression helper and the item-list folder live in static fields, so each call replaces the
 * state left by the previous one. A FileSystemException is rethrown wrapped in a
 * QuickGZipException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xceed.FileSystem;
using Xceed.FileSystem.Quick;
using Xceed.Utils.Licensing;

namespace Xceed.GZip
{
  public static class QuickGZip
  {
    /// <summary>
    /// Shared helper that holds callback user data and builds item lists; every operation clears
    /// its user data first.
    /// </summary>
    private static QuickGZipCompression m_gzipCompression = new QuickGZipCompression();
    /// <summary>
    /// The byte percents are given twice: once for the current item and once across all files.
    /// </summary>
    public delegate void ByteProgressionCallback(string currentItemName, long currentItemBytesProcessed, long currentItemTotalBytes, byte currentItemPercent, long allFilesBytesProcessed, long allFilesTotalBytes, byte allFilesPercent, object userParams);
    /// <summary>
    /// Setting abort to true is copied onto the current item-list folder, which cancels the copy in
    /// progress.
    /// </summary>
    public delegate void ItemProgressionCallback(string currentItemName, long itemsProcessed, long totalItemsCount, byte totalItemsPercent, ref bool abort, object userParams);

    public static void GZip(string gzipFileName, string fileToGZip)
    {
      // The short form replaces existing files by default.
      QuickGZip.GZip(gzipFileName, true, fileToGZip);
    }

    public static void GZip(string gzipFileName, bool replaceExistingFiles, string fileToGZip)
    {
      // No callbacks, so no progress handlers are attached.
      QuickGZip.GZip(gzipFileName, replaceExistingFiles, null, null, null, fileToGZip);
    }

    public static void GZip(string gzipFileName, bool replaceExistingFiles, QuickGZip.ByteProgressionCallback byteProgressionCallback, QuickGZip.ItemProgressionCallback itemProgressionCallback, object userParams, string fileToGZip)
    {
      Licenser.VerifyLicense(FeatureID.QuickGZip);
      // Clearing the user data here keeps callbacks from an earlier call from firing for this one.
      m_gzipCompression.ResetUserData();

      try
      {
        // These checks sit inside the try, but ArgumentNullException is not a FileSystemException,
        // so it reaches the caller unwrapped.
        if (gzipFileName == null)
          throw new ArgumentNullException("gzipFileName");

        if (fileToGZip == null)
          throw new ArgumentNullException("fileToGZip");

        FileSystemEvents events = new FileSystemEvents();
        // A handler is attached only when a callback is given, and the matching user data is
        // stored so that the handler can find it.
        if (byteProgressionCallback != null)
        {
          events.ByteProgression += OnByteProgression;
          m_gzipCompression.AddUserData("ByteProgression", new object[] { byteProgressionCallback, userParams });
        }

        if (itemProgressionCallback != null)
        {
          events.ItemProgression += OnItemProgression;
          m_gzipCompression.AddUserData("ItemProgression", new object[] { itemProgressionCallback, userParams });
        }

        AbstractFile archiveFile = new DiskFile(gzipFileName);
        // This static setting is changed before the archive is built, and the same value is passed
        // on below as multipleFilesAllowed.
        GZipArchive.AllowMultipleFiles = false;
        GZipArchive gzipArchive = new GZipArchive(events, null, archiveFile);

        // All archive changes happen inside an AutoBatchUpdate scope that ends when this block
        // exits.
        using (new AutoBatchUpdate(gzipArchive))
        {
          // Excludes any item with the gzip file's own name, so an output file that lies among the
          // sources is not added to itself.
          NotFilter filter = new NotFilter(new NameFilter(archiveFile.Name));
          bool multipleFilesAllowed = GZipArchive.AllowMultipleFiles;
          List<FileSystemItem> itemsToAdd = m_gzipCompression.CreateItemListFromPaths(gzipArchive, true, new string[] { fileToGZip }, multipleFilesAllowed, filter);

          List<FileSystemItem> fileItemsToAdd = new List<FileSystemItem>();
          // A folder matched by the path is expanded into all of its files (GetFiles(true)), so
          // only files reach the archive.
          foreach (FileSystemItem item in itemsToAdd)
          {
            if (item is AbstractFolder)
              fileItemsToAdd.AddRange(((AbstractFolder)item).GetFiles(true));
            else
              fileItemsToAdd.Add(item);
          }
          
          // Kept in a static field so that OnItemProgression can set AbortCurrentOperation on it.
          mg_multipleItemListFolder = new MultipleItemListFolder(fileItemsToAdd, false);

          mg_multipleItemListFolder.CopyFilesTo(events, null, gzipArchive, true, replaceExistingFiles, filter);
        }
      }
      catch (FileSystemException ex)
      {
        throw new QuickGZipException("An error occurred while adding files to the gzip file.", ex);
      }
    }

    public static void Ungzip(string gzipFileName, string destinationFolder, string fileToUngzip)
    {
      QuickGZip.Ungzip(gzipFileName, destinationFolder, true, fileToUngzip);
    }

    public static void Ungzip(string gzipFileName, string destinationFolder, bool replaceExistingFiles, string fileToUngzip)
    {
      QuickGZip.Ungzip(gzipFileName, destinationFolder, replaceExistingFiles, null, null, null, fileToUngzip);
    }

    public static void Ungzip(string gzipFileName, string destinationFolder, bool replaceExistingFiles, QuickGZip.ByteProgressionCallback byteProgressionCallback, QuickGZip.ItemProgressionCallback itemProgressionCallback, object userParams, string fileToUngzip)
    {
      Licenser.VerifyLicense(FeatureID.QuickGZip);
      m_gzipCompression.ResetUserData();

      // This is set before the try block, so it changes even when validation below throws.
      GZipArchive.AllowMultipleFiles = true;

      try
      {
        // Unlike GZip, an empty string is also rejected here, and it too raises
        // ArgumentNullException.
        if (string.IsNullOrEmpty(gzipFileName))
          throw new ArgumentNullException("gzipFileName");

        if (string.IsNullOrEmpty(destinationFolder))
          throw new ArgumentNullException("destinationFolder");

        if ((fileToUngzip == null) || (fileToUngzip.Length == 0))
          throw new ArgumentNullException("fileToUngzip");

        DiskFile diskFile = new DiskFile(gzipFileName);
        // A missing archive raises ArgumentException rather than a wrapped file-system error.
        if (!diskFile.Exists)
          throw new ArgumentException("The gzip file must exist.", "gzipFileName");

        FileSystemEvents events = new FileSystemEvents();
        if (byteProgressionCallback != null)
        {
          events.ByteProgression += OnByteProgression;
          m_gzipCompression.AddUserData("ByteProgression", new object[] { byteProgressionCallback, userParams });
        }

        if (itemProgressionCallback != null)
        {
          events.ItemProgression += OnItemProgression;
          m_gzipCompression.AddUserData("ItemProgression", new object[] { itemProgressionCallback, userParams });
        }

        GZipArchive gzipArchive = new GZipArchive(events, null, diskFile);
        DiskFolder destinationDiskFolder = new DiskFolder(destinationFolder);

        using (new AutoBatchUpdate(gzipArchive))
        {
          NotFilter filter = new NotFilter(new NameFilter(diskFile.Name));
          // Turns the requested path into a separator plus its file name; for example, "dir\a.txt"
          // becomes "\a.txt" when the separator is '\'.
          string flatternedFilePath = FlattenFilePaths(fileToUngzip);
          mg_multipleItemListFolder = new MultipleItemListFolder(m_gzipCompression.CreateItemListFromPaths(gzipArchive, false, new string[] { flatternedFilePath }, true, filter), false);

          // Extraction uses the "*.*" mask instead of the NotFilter built above.
          mg_multipleItemListFolder.CopyFilesTo(events, null, destinationDiskFolder, true, replaceExistingFiles, "*.*");
        }
      }
      catch (FileSystemException ex)
      {
        throw new QuickGZipException("An error occurred while extracting files from the gzip file.", ex);
      }
    }

    public static void Remove(string gzipFileName, string fileToRemove)
    {
      Licenser.VerifyLicense(FeatureID.QuickGZip);
      m_gzipCompression.ResetUserData();

      GZipArchive gzipArchive = null;

      try
      {
        if (gzipFileName == null)
          throw new ArgumentNullException("gzipFileName");

        if (fileToRemove == null)
          throw new ArgumentNullException("fileToRemove");

        DiskFile diskFile = new DiskFile(gzipFileName);
        if (!diskFile.Exists)
          throw new ArgumentException("The gzip must exist.", "gzipFileName");

        // Built without an events object, so no progress callbacks are raised during removal.
        gzipArchive = new GZipArchive(diskFile);

        using (new AutoBatchUpdate(gzipArchive))
        {
          m_gzipCompression.RemoveFiles(gzipArchive, true, new string[] { fileToRemove });
        }
      }
      catch (FileSystemException ex)
      {
        throw new QuickGZipException("An error occurred while removing files from the gzip file.", ex);
      }
    }

    public static QuickGZipItem GetGZipContents(string gzipFileName)
    {
      Licenser.VerifyLicense(FeatureID.QuickGZip);
      m_gzipCompression.ResetUserData();

      try
      {
        if (gzipFileName == null)
          throw new ArgumentNullException("gzipFileName");

        DiskFile diskFile = new DiskFile(gzipFileName);
        if (!diskFile.Exists)
          throw new ArgumentException("The gzip must exist.", "gzipFileName");

        GZipArchive gzipArchive = new GZipArchive(diskFile);

        // All files are listed recursively, but only the first is returned as the item.
        AbstractFile[] gzipedFile = gzipArchive.GetFiles(true, "*.*");
        if (gzipedFile.Length > 0)
          return new QuickGZipItem((GZippedFile)gzipedFile[0]);

        return null; //If the file is empty, there is no item (malformed gzip file).
      }
      catch (FileSystemException ex)
      {
        throw new QuickGZipException("An error occurred while removing files from the gzip file.", ex);
      }
    }

    private static void OnByteProgression(object sender, ByteProgressionEventArgs e)
    {
      // The user data is always present here, because this handler is attached only after the data
      // was stored.
      object[] data = (object[])m_gzipCompression.GetUserData("ByteProgression");
      QuickGZip.ByteProgressionCallback callback = (QuickGZip.ByteProgressionCallback)data[0];
      object userParams = data[1];

      callback(e.CurrentItem.FullName, e.CurrentFileBytes.Processed, e.CurrentFileBytes.Total, e.CurrentFileBytes.Percent,
                                       e.AllFilesBytes.Processed, e.AllFilesBytes.Total, e.AllFilesBytes.Percent, userParams);
    }

    private static void OnItemProgression(object sender, ItemProgressionEventArgs e)
    {
      object[] data = (object[])m_gzipCompression.GetUserData("ItemProgression");
      QuickGZip.ItemProgressionCallback callback = (QuickGZip.ItemProgressionCallback)data[0];
      object userParams = data[1];

      // The flag starts false on every event, so the abort request always reflects the callback's
      // latest answer.
      bool isAbortRequested = false;
      callback(e.CurrentItem.FullName, e.AllItems.Processed, e.AllItems.Total, e.AllItems.Percent, ref isAbortRequested, userParams);
      mg_multipleItemListFolder.AbortCurrentOperation = isAbortRequested;
    }

    private static string FlattenFilePaths(string fileFullPath)
    {
      // If Path throws, for example on invalid characters, the empty string is returned.
      string removableFolder = string.Empty;

      try
      {
        char directorySeparator = Path.DirectorySeparatorChar;
        removableFolder = directorySeparator + Path.GetFileName(fileFullPath);
      }
      catch (Exception)
      {
      }

      return removableFolder;
    }

    /// <summary>
    /// Set by GZip and Ungzip, and read by OnItemProgression to pass on abort requests.
    /// </summary>
    private static MultipleItemListFolder mg_multipleItemListFolder;

    private static QuickGZipItem ConvertToQuickGZipItem(AbstractQuickActionItem item)
    {
      return (QuickGZipItem)item;
    }
  }
}
