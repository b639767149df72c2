using Aspose.Pdf;
using System.IO;
using System.Text.Json;

namespace Priletra.clip.Common;

/// <summary>
/// What a session keeps of an open document in its temp folder (restore.json) so that it reopens after a restart;
/// written from DocumentProcessorBase.CreatePreviewAsnyc and RestoredDocument.
/// </summary>
public class RestoreModel
{
    public bool HasChanges { get; set; }
    public string OriginFilePath { get; set; }
    public string Title { get; set; }
    public PdfFormat? Format { get; set; }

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
