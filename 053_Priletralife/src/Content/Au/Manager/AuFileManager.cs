/*
 * Gives one shared access point to the internal document library that holds AU certificate scans,
 * where each file is found in the library's root node by the certificate id. Open, print, mail and
 * delete look the file up first; print and mail show a message when it is missing, delete does
 * nothing. Adding takes either a local path or an online file and either creates a new entry or
 * overwrites the existing one. When opening finds no file, a repair step looks for an undeleted
 * document row linked to that id in the current client's AU category, moves it under the root
 * node, refreshes the library and tries to open it again. Clear drops the shared instance so the
 * next access builds a new library.
 */
using DevExpress.XtraRichEdit.Model.History;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;

namespace Priletra.life.Content.Au.Manager;

public class AuFileManager
{
    /// <summary>
    /// Shared by every caller through Instance until Clear resets it.
    /// </summary>
    private static AuFileManager? instance;

    /// <summary>
    /// Each instance builds its own library object over the main database connection.
    /// </summary>
    private readonly OnlineDokumentenBibliothek auLibrary = new("AUBlib", MainModule.DbConnectionString, "[intern] AUBecheinigungen_(AU-Bescheinigungen)", Raldero.Types.Enums.InterneBibliotheksarten.AUBescheinigungen);

    public AuFileManager()
    {
        // Throws whenever an instance already exists, so direct construction fails once Instance
        // has been used; Instance only constructs while the field is null.
        if (instance is not null)
        {
            throw new InvalidOperationException("This class is a singleton.");
        }
    }

    public static AuFileManager Instance => instance ??= new AuFileManager();

    public static void Clear()
    {
        // The next call to Instance then creates a new library object.
        instance = null;
    }

    public DirectoryEntryFile? GetFile(long auId)
    {
        // Only the library's root node is searched for the id.
        return auLibrary.DirectoryRootTreeNode.GetFile(auId);
    }

    public void OpenFile(long auId)
    {
        DirectoryEntryFile? file = GetFile(auId);

        if (file is not null)
        {
            file.Open();
        }
        else // fix evt wrongly set PathID
        {
            // Runs without being awaited, so this method returns before the repair finishes, and
            // nothing is shown when no matching document is found.
            FixAubFilePathAsync(auId);
        }
    }

    private async void FixAubFilePathAsync(long auId)
    {
        await using QlDataContext db = ConnectionManager.NewDataContext(nameof(FixAubFilePathAsync));

        Dokumente? scan = await db.Dokumente.FirstOrDefaultAsync(d =>
            d.LinkID == auId &&
            d.TechDaten.Geloescht == false &&
            d.Pfad.Dokumentkategorien.KategorieArt == (int)Raldero.Types.Enums.InterneBibliotheksarten.AUBescheinigungen &&
            d.Pfad.Dokumentkategorien.MandantenId == Priletra.life.Identity.IdentityManager.ClientId);

        if (scan is not null)
        {
            // Putting the document under the root node is what lets GetFile find it afterwards.
            scan.PfadId = auLibrary.DirectoryRootTreeNode.ID;
            await db.SaveChangesAsync();

            // The library is refreshed before the retry so the moved document can be found.
            auLibrary.MustRefreshContext();

            OpenFile(auId);
        }
    }

    public void PrintFile(long auId)
    {
        DirectoryEntryFile? file = GetFile(auId);

        if (file is not null)
        {
            file.Print();
        }
        else
        {
            Msg.Show("AU-Bescheinigung bearbeiten", Strings.TopDruckenNichtMöglich, "Die abgelegte Datei wurde noch nicht gespeichert. Speichern Sie diesen Eintrag um auf die Datei wieder zuzugreifen.", MsgButtons.OK);
        }
    }

    public void MailFile(long auId)
    {
        DirectoryEntryFile? file = GetFile(auId);

        if (file is not null)
        {
            file.Mail();
        }
        else
        {
            Msg.Show("AU-Bescheinigung bearbeiten", "Senden nicht möglich", "Die abgelegte Datei wurde noch nicht gespeichert. Speichern Sie diesen Eintrag um auf die Datei wieder zuzugreifen.", MsgButtons.OK);
        }
    }

    public void DeleteFile(long auId)
    {
        DirectoryEntryFile? file = GetFile(auId);

        file?.Delete();
    }

    public void AddFile(long auId, string filePath)
    {
        DirectoryEntryFile? file = GetFile(auId);

        if (file is null)
        {
            CreateFile(auId, filePath);
        }
        else
        {
            UpdateFile(file, filePath);
        }
    }

    public void AddFile(long auId, OnlineDirectoryEntryFile of)
    {
        DirectoryEntryFile? file = GetFile(auId);

        if (file is null)
        {
            TreeNode node = auLibrary.DirectoryRootTreeNode;
            string filePath = of.Bezeichnung;

            using MemoryStream ms = of.ToStream();
            // The entry is named after the file-name part of Bezeichnung and keyed by the
            // certificate id.
            node.CreateFile(ms, Path.GetFileName(filePath), auId);
        }
        else
        {
            using MemoryStream ms = of.ToStream();
            file.FillWithStream(ms);
        }
    }

    private void CreateFile(long dataId, string filePath)
    {
        TreeNode node = auLibrary.DirectoryRootTreeNode;

        using FileStream fs = new(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
        node.CreateFile(fs, Path.GetFileName(filePath), dataId);
    }

    private void UpdateFile(DirectoryEntryFile file, string filePath)
    {
        using FileStream fs = new(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
        file.FillWithStream(fs);
    }
}
