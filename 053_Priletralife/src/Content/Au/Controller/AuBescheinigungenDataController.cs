/*
 * Loads, creates, duplicates and edits AU certificates (AnwesenheitAUB) for one participation
 * record together with the records it follows, and links each certificate to a scan file kept by
 * AuFileManager under the certificate's id. LoadDataCoreAsync walks the FolgeVonID chain, reads
 * the undeleted certificates of all those records, checks which of them have a stored file, and
 * wraps each in a view model flagged when it belongs to an earlier record. New and duplicated
 * certificates are always attached to the current record, and a duplicate starts its period the
 * day after the template's period ends. After an edit is saved, UpdateItemSuccessful stores any
 * newly chosen file and sets HasScan before the base logic runs. StartCopyToVe turns a certificate
 * into a documentation entry that the user confirms in a dialog.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;

using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;

using Priletra.life.Content.Au.Manager;
using Priletra.life.Content.Au.ViewModels;
using Priletra.life.Content.Doku;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Models.Documents;

namespace Priletra.life.Content.Au.Controller;

/// <summary>
/// Stellt den Seiten-Controller für AU-Bescheinigungen dar.
/// </summary>
public class AuBescheinigungenDataController(Teilnahmeverlauf tn, Func<IDialogService> getDialogAction) : EntryBaseDataControllerBase<AnwesenheitAUB, AuBescheinigungViewModel, AuBescheinigungEditViewModel>(tn, getDialogAction)
{
    protected override string EntitySingularName => "AU-Bescheinigung";
    protected override string EntityPluralName => "AU-Bescheinigungen";

    protected override string EditViewTypeName => "AuBescheinigungEditView";

    // welche Rechte-IDs sind f´r die Operationen relevant (Sichtweite und/oder Veränderungsmöglichkeit)
    protected override string ViewPermissionId => "49E75A92-1244-4555-B95D-7E33FE19CBCD";
    protected override string EditPermissionId => "324AD447-3184-4AB8-AF2A-7EF51676A95D";
    protected override string DeletePermissionId => "60A87A4A-9131-4986-A161-E49E2F9151C0";

    /// <summary>
    /// Not an override of the base permissions; StartCopyToVe checks it together with
    /// ViewPermissionId.
    /// </summary>
    protected string CopyToVePermissionId => "1021E835-7166-4E75-A086-D572380928F4";

    protected override async Task<AuBescheinigungViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
    {
        // A fresh context serves this whole load and is disposed when the method returns.
        await using QlDataContext db = ConnectionManager.NewDataContext(nameof(LoadDataCoreAsync));

        AnwesenheitAUB[] auBescheinigungen = await GetItemsAsync(db);

        int[] activeTnIds = await GetActiveTnIdsAsync(db);

        long[] auIds = [.. auBescheinigungen.Select(d => d.ID)];

        AuFileManager fileManager = AuFileManager.Instance;
        // An id lands here only if the library returns a file for it; for ids 5 and 7 with a file
        // stored only for 7, this gives [7], so only certificate 7 gets hasScan true.
        long?[] scans = [.. auIds.Where(id => fileManager.GetFile(id) != null).Select(id => (long?)id)];

        int tnId = Tn.ID;

        // isVorgängerTn is true when the certificate belongs to an earlier record in the chain
        // rather than the current one; every loaded item is created editable.
        AuBescheinigungViewModel[] items = [.. auBescheinigungen.Select(x => new AuBescheinigungViewModel(x, Markierungen,
            hasScan: scans.Contains(x.ID),
            isReadOnly: false,
            isVorgängerTn: tnId != x.TeilnahmeverlaufID))];

        return items;
    }

    /// <summary>
    /// The certificates of this participation and of the ones it follows, not deleted.
    /// </summary>
    private async Task<AnwesenheitAUB[]> GetItemsAsync(QlDataContext db)
    {
        int[] tnIds = await GetActiveTnIdsAsync(db);
        // Entities are read without change tracking, and rows flagged deleted in TechDaten are
        // skipped.
        return await db.AnwesenheitAUB.AsNoTracking().Where(a => tnIds.Contains(a.TeilnahmeverlaufID) && !a.TechDaten.Geloescht).ToArrayAsync();
    }

    /// <summary>
    /// This participation and the ones before it, followed back through FolgeVonID.
    /// </summary>
    private async Task<int[]> GetActiveTnIdsAsync(QlDataContext db)
    {
        // The list starts with the current record so a chain pointing back to it stops at once.
        List<int> ids = [Tn.ID];
        // Each step issues one query for the next FolgeVonID; the walk stops on a null link, on a
        // record not found (SingleOrDefaultAsync yields null), or on an id already collected, so a
        // cycle cannot loop forever. Example: record 30 follows 20, 20 follows 10, 10 follows
        // nothing, which gives [30, 20, 10].
        for (int? prev = Tn.FolgeVonID; prev is int id && !ids.Contains(id); prev = await db.Teilnahmeverlauf.Where(t => t.ID == id).Select(t => t.FolgeVonID).SingleOrDefaultAsync())
            ids.Add(id);
        return [.. ids];
    }

    internal override void AddObject(QlDataContext db, AnwesenheitAUB item)
    {
        db.AnwesenheitAUB.Add(item);
    }

    internal override Task<AuBescheinigungViewModel> CreateNewItemAsync(AuBescheinigungViewModel? template, object? parameter = null)
    {
        // When a template is given, the new item is built as a follow-up of it instead of a blank
        // first certificate.
        if (template is not null)
        {
            return DuplicateItemAsync(template, parameter);
        }

        // A blank item counts as a first certificate dated today, with the submission time set to
        // now.
        return Task.FromResult(new AuBescheinigungViewModel(new()
        {
            TeilnahmeverlaufID = Tn.ID,
            KindKrank = false,
            Erstbescheinigung = true,
            Datum = DateTime.Now.Date,
            Eingereicht = DateTime.Now
        }, Markierungen, hasScan: false, isReadOnly: false, isVorgängerTn: false));
    }

    internal override AuBescheinigungViewModel CreateItem(AnwesenheitAUB item)
    {
        // Items wrapped here never report a scan, whatever the library holds for them.
        return new AuBescheinigungViewModel(item, Markierungen, hasScan: false, isReadOnly: false, isVorgängerTn: false);
    }

    internal override Task<AuBescheinigungViewModel> DuplicateItemAsync(AuBescheinigungViewModel template, object? parameter)
    {
        // Only the issuer and child details are carried over; the copy is marked as a follow-up
        // certificate and gets today's dates rather than the template's.
        AnwesenheitAUB newItem = new()
        {
            TeilnahmeverlaufID = Tn.ID,
            KindKrank = template.KindKrank,
            Erstbescheinigung = false,
            Aussteller = template.Aussteller,
            KindName = template.KindName,
            Datum = DateTime.Now.Date,
            Eingereicht = DateTime.Now,
        };

        // The new period starts the day after the old one ends, so a period ending on the last day
        // of a month makes the next one start on the first of the following month; with no end
        // date the start keeps the entity's default.
        if (template.Zeitraum.Bis is not null)
        {
            newItem.Zeitraum.Von = template.Zeitraum.Bis.Value.AddDays(1);
        }

        return Task.FromResult(new AuBescheinigungViewModel(newItem, Markierungen, hasScan: false, isReadOnly: false, isVorgängerTn: false));
    }

    internal override Task<AuBescheinigungEditViewModel> CreateEditItem(AuBescheinigungViewModel item)
    {
        // Id 0 marks an item that has not been saved yet, so no file can be stored under it and
        // the library is not queried.
        if (item.Id != 0)
        {
            DirectoryEntryFile? auFile = AuFileManager.Instance.GetFile(item.Id);

            return Task.FromResult(new AuBescheinigungEditViewModel(item, Tn.EmawAktiv, auFile));
        }

        return Task.FromResult(new AuBescheinigungEditViewModel(item, Tn.EmawAktiv, null));
    }

    protected override Task<bool> UpdateItemSuccessful(bool isAdding, AuBescheinigungEditViewModel editItem)
    {
        // HasScan ends up true whenever HasNewFile is set, whichever of the cases below ran.
        if (editItem.HasNewFile)
        {
            switch (editItem.SelectedFile)
            {
                case FileInfo fi:
                    // The local path comes from FilePath, not from the FileInfo itself;
                    // AuFileManager creates the library entry under the certificate id or
                    // overwrites the one already there.
                    AuFileManager.Instance.AddFile(editItem.Data.Id, editItem.FilePath);
                    break;

                case OnlineDirectoryEntryFile of:
                    AuFileManager.Instance.AddFile(editItem.Data.Id, of);
                    break;
            }

            editItem.Data.HasScan = true;
        }
        else
        {
            // Without a new file, the scan state the edit view model holds is carried back to the
            // list item.
            editItem.Data.HasScan = editItem.HasScan;
        }

        return base.UpdateItemSuccessful(isAdding, editItem);
    }

    internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db)
    {
        // The markers come from the page query scoped to the current client id.
        return await MainModule.Queries.GetMarkierungenForAUBescheinigungenPage(db, Identity.IdentityManager.ClientId).ToArrayAsync();
    }

    internal override Task<AnwesenheitAUB> GetSingleAsync(QlDataContext db, long id)
    {
        // SingleAsync throws when no certificate or more than one has this id.
        return db.AnwesenheitAUB.SingleAsync(a => a.ID == id);
    }

    internal async void StartCopyToVe(AuBescheinigungViewModel item)
    {
        // Both the view right and the copy right are required; when the check fails, nothing is
        // logged and no dialog opens.
        if (!Managers.Permissions.PermissionManager.ProtectCommand(ViewPermissionId, CopyToVePermissionId))
        {
            return;
        }

        Log.Info($"{GetType().Name}::{nameof(StartCopyToVe)} - Id {item.Id}");

        string thema = "Teilnahmeunterbrechung";
        // The date in the text falls back from issue date to submission date to the record's
        // creation date.
        string eintrag = $"Es wurde am {item.Ausstellungsdatum?.ToShortDateString() ?? item.Eingereicht?.ToShortDateString() ?? item.TechDaten.ErstelltDatum.ToShortDateString()} für den Zeitraum {item.Zeitraum} die Arbeitsunfähigkeit bescheinigt.";

        // The entry goes to the certificate's own participation record, which can be an earlier
        // one in the chain rather than the current record.
        await CopyToDokuDialog(item.TeilnahmeverlaufId, thema, eintrag, item.TagLinks);
    }

    /// <summary>
    ///  Öffnet den Dialog zur Eingabe oder Bearbeitung eines Dokumentationseintrags.
    /// </summary>
    /// <param name="eintrag">Der zu bearbeitende Dokumentationseintrag.</param>
    private async Task CopyToDokuDialog(int teilnahmeverlaufId, string thema, string eintrag, IList<EntryBaseCategoryLinks> tagLinks)
    {
        // The dialog service is fetched through the delegate at the moment it is needed.
        IDialogService dialog = GetDialogAction();

        EintragÜbernahmeViewModel editItem = new();

        await editItem.CreateVeDataItemAsync(teilnahmeverlaufId, thema, eintrag, tagLinks);

        // Only OK persists the prepared entry through UpdateItemAsync; Cancel is only logged, and
        // any other result does nothing.
        MessageResult result = (MessageResult)dialog.ShowDialog([OkDialogCommand, CancelDialogCommand], "Dokumentationseintrag hinzufügen", "EintragEditView", editItem).Id;

        switch (result)
        {
            case MessageResult.OK:
                Log.Info($"{GetType().Name}::{nameof(CopyToDokuDialog)} ACCEPTED - Id {editItem.SelectedEntry.DbEntry.ID}");
                await editItem.UpdateItemAsync();
                break;

            case MessageResult.Cancel:
                Log.Info($"{GetType().Name}::{nameof(CopyToDokuDialog)} CANCELED");
                break;
        }
    }
}
