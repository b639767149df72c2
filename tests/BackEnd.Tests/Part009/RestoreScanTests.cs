using Priletra.clip.Common;

namespace BackEnd.Tests.Part009;

/// <summary>
/// The scan App.RestoreSession runs at the start (RestoreModel.SessionDocuments): the documents earlier sessions left
/// below the temp root (a folder per session, in it a folder per document). Reopening them as pages needs WPF.
/// </summary>
public class RestoreScanTests : IDisposable
{
    private readonly string root = Directory.CreateTempSubdirectory("clip-restore").FullName;

    public void Dispose() => Directory.Delete(root, true);

    private string Dokument(string session, string name, string? restore, int pdfBytes)
    {
        var dir = Directory.CreateDirectory(Path.Combine(root, session, name)).FullName;
        if (restore != null) File.WriteAllText(Path.Combine(dir, "restore.json"), restore);
        if (pdfBytes >= 0) File.WriteAllBytes(Path.Combine(dir, "file.pdf"), new byte[pdfBytes]);
        return dir;
    }

    [Fact]
    public void EarlierSessionsGiveTheirCompleteDocumentsAndTheRestIsDeleted()
    {
        var ganz = Dokument("4711", "a", "{}", 10);
        var leer = Dokument("4711", "b", "{}", 0);
        var ohneRestore = Dokument("4712", "c", null, 10);
        var manipulations = Dokument("4712", "manipulations", null, -1);
        var jetzt = Dokument("4713", "d", "{}", 10);
        var geloescht = new List<string>();

        var gefunden = RestoreModel.SessionDocuments(root, Path.Combine(root, "4713"), false, geloescht.Add).ToArray();

        Assert.Equal([Path.Combine(ganz, "restore.json")], gefunden);
        Assert.Equal(new[] { leer, ohneRestore, manipulations }.Order(), geloescht.Order());
        Assert.True(Directory.Exists(jetzt));
    }

    [Fact]
    public void IgnoringOldSessionsDeletesEveryDocumentOfThem()
    {
        var ganz = Dokument("4711", "a", "{}", 10);
        var geloescht = new List<string>();

        var gefunden = RestoreModel.SessionDocuments(root, Path.Combine(root, "4713"), true, geloescht.Add).ToArray();

        Assert.Empty(gefunden);
        Assert.Equal([ganz], geloescht);
    }
}
