/*
 * Checks RestoreModel.SessionDocuments, which walks the per-document subfolders of a session
 * folder, yields the restore.json path of each document that can be reopened and passes every
 * other folder to a delete callback. Dokument builds one such folder with an optional restore.json
 * and an optional file.pdf of a given size, so each test sets up exactly the cases it asserts on.
 */
using Priletra.clip.Common;

namespace BackEnd.Tests.Part009;

/// <summary>
/// The scan App.RestoreSession runs at the start (RestoreModel.SessionDocuments) over the session's temp folder
/// (MainController.GetTempFolder, a folder per document). Reopening them as pages needs WPF.
/// </summary>
public class RestoreScanTests : IDisposable
{
    private readonly string session = Directory.CreateTempSubdirectory("clip-restore").FullName;

    public void Dispose() => Directory.Delete(session, true);

    private string Dokument(string name, string? restore, int pdfBytes)
    {
        var dir = Directory.CreateDirectory(Path.Combine(session, name)).FullName;
        if (restore != null) File.WriteAllText(Path.Combine(dir, "restore.json"), restore);
        // A negative size writes no PDF at all, while zero writes an empty one, which the scan
        // treats as incomplete.
        if (pdfBytes >= 0) File.WriteAllBytes(Path.Combine(dir, "file.pdf"), new byte[pdfBytes]);
        return dir;
    }

    [Fact]
    public void TheSessionsCompleteDocumentsAreGivenAndTheRestIsDeleted()
    {
        var ganz = Dokument("a", "{}", 10);
        var leer = Dokument("b", "{}", 0);
        var ohneRestore = Dokument("c", null, 10);
        var manipulations = Dokument("manipulations", null, -1);
        var geloescht = new List<string>();

        var gefunden = RestoreModel.SessionDocuments(session, false, geloescht.Add).ToArray();

        Assert.Equal([Path.Combine(ganz, "restore.json")], gefunden);
        // Only the folder with both restore.json and a non-empty PDF is returned; the empty PDF,
        // the missing restore.json and the folder with neither are deleted. Both sides are
        // ordered, so the order of the callbacks does not matter.
        Assert.Equal(new[] { leer, ohneRestore, manipulations }.Order(), geloescht.Order());
    }

    [Fact]
    public void IgnoringTheSessionDeletesEveryDocumentOfIt()
    {
        var ganz = Dokument("a", "{}", 10);
        var geloescht = new List<string>();

        // With the ignore flag set, even a complete document is deleted and nothing is returned.
        var gefunden = RestoreModel.SessionDocuments(session, true, geloescht.Add).ToArray();

        Assert.Empty(gefunden);
        Assert.Equal([ganz], geloescht);
    }
}
