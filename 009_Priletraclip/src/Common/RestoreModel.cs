using Aspose.Pdf;
using System.IO;
using System.Text.Json;

namespace Priletra.clip.Common;

/// <summary>
/// What a session keeps of an open document in its temp folder (restore.json) so that it reopens after a restart;
/// written from DocumentProcessorBase.CreatePreviewAsnyc, RestoredDocument and App.RestoreSession (which scans for them).
/// </summary>
public class RestoreModel
{
    public bool HasChanges { get; set; }
    public string OriginFilePath { get; set; }
    public string Title { get; set; }
    public PdfFormat? Format { get; set; }

    /// <summary>
    /// The restore files of the documents in the session's temp folder (a folder per document), oldest first, so
    /// pages reopen in their creation order. A document folder is restored only if it holds both the restore file
    /// and a non-empty document file; otherwise (and every one when ignore is set) it is handed to delete.
    /// </summary>
    public static IEnumerable<string> SessionDocuments(string tempFolder, bool ignore, Action<string> delete)
    {
        foreach (var tempSubDir in new DirectoryInfo(tempFolder).GetDirectories().OrderBy(x => x.CreationTimeUtc))
        {
            if (ignore)
            {
                delete(tempSubDir.FullName);
                continue;
            }

            FileInfo jsonFileInfo = tempSubDir.EnumerateFiles(DocumentProcessorBase.RestoreFileName, SearchOption.TopDirectoryOnly).FirstOrDefault();
            FileInfo tempFileInfo = tempSubDir.EnumerateFiles(DocumentProcessorBase.DocumentTempFileName, SearchOption.TopDirectoryOnly).FirstOrDefault();

            if ((jsonFileInfo != null && jsonFileInfo.Exists) && (tempFileInfo != null && tempFileInfo.Exists) && tempFileInfo?.Length > 0)
            {
                yield return jsonFileInfo.FullName;
            }
            else
            {
                delete(tempSubDir.FullName);
            }
        }
    }

    public async Task SaveAsync(string path)
    {
        await using var stream = File.Create(path);
        await JsonSerializer.SerializeAsync(stream, this);
    }

    /// <summary>
    /// The model saved at path, or null when it is missing or unreadable.
    /// </summary>
    public static async Task<RestoreModel> LoadAsync(string path)
    {
        try
        {
            await using var stream = File.OpenRead(path);
            return await JsonSerializer.DeserializeAsync<RestoreModel>(stream);
        }
        catch (Exception ex) when (ex is IOException or JsonException or UnauthorizedAccessException)
        {
            return null;
        }
    }
}
