/*
 * Provides data access for test result entries: it loads Testergebnisse rows, wraps them in view
 * models carrying the Markierungen, and creates, duplicates and fetches entities by overriding
 * members of the generic base controller. Loading takes rows of Tn.ID plus those of any active
 * registration and flags the foreign ones. The edit view model is built with category suggestions
 * gathered across the current client. A separate command turns one result into a documentation
 * entry dialog, and it saves only when the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Threading.Tasks;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Content.Doku.Testergebnisse.ViewModels;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Controller;
using Priletra.life.Identity;
using static Priletra.life.MainModule;
using Raldero.Infrastructure.Messages;
using Priletra.life.Managers.Permissions;
using DevExpress.Mvvm;

namespace Priletra.life.Content.Doku.Testergebnisse.Controller;
using TestergebnisViewModel = Priletra.life.Content.Doku.Testergebnisse.ViewModels.TestergebnisViewModel;

using Testergebnisse = Priletra.life.data.EntityClasses.Testergebnisse;

public class TestergebnisseDataController : EntryBaseDataControllerBase<Testergebnisse, TestergebnisViewModel, TestergebnisEditViewModel>
{
    public TestergebnisseDataController(Teilnahmeverlauf tn, Func<IDialogService> getDialogAction) : base(tn, getDialogAction)
    {
    }

    protected override string EntitySingularName => "Testergebnis";
    protected override string EntityPluralName => "Testergebnisse";
    protected override string EditViewTypeName => "TestergebnisEditView";
    protected override string ViewPermissionId => "49566F05-B9F1-403C-9359-9844DA02D43C";
    protected override string EditPermissionId => "F39A4C9A-2A6F-4872-97D5-35270EDB2BBC";
    protected override string DeletePermissionId => "7203AEA9-A511-461D-9D88-BAEF7FB6748F";
    protected override string CopyToTnPermissionId => "3747C6B8-2431-49E6-BE7F-7D5D40F17BFC";

    /// <summary>
    /// Not an override; StartCopyToVe checks it together with ViewPermissionId.
    /// </summary>
    protected string CopyToVePermissionId => "8A3AD047-562C-4F3E-90DD-4A45FC72878B";

    /// <summary>
    /// A null list of active IDs becomes empty, so only the Tn.ID match remains. Example: Tn.ID 5
    /// and active IDs [7, 9] load rows of 5, 7 and 9, and only the rows of 7 and 9 get true as the
    /// last argument.
    /// </summary>
    protected override async Task<TestergebnisViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
    {
        MainModule.TeilnehmerOperations.GetActiveRegistrationIDs();
        var activeTvIds = MainModule.TeilnehmerOperations.GetActiveRegistrationIDs() ?? [];
        int tnId = Tn.ID;

        // ToArrayAsync materializes the rows before the context is disposed, so the projection
        // below runs in memory.
        await using var db = ConnectionManager.NewDataContext("Testergebnisse-LoadData");
        var data = await db.Testergebnisse
            .AsNoTracking()
            .AsSplitQuery()
            .Where(t => t.TeilnahmeverlaufID == tnId || activeTvIds.Contains(t.TeilnahmeverlaufID))
            .ToArrayAsync();

        // Rows of other registrations are marked as such (last argument).
        return data.Select(t =>
        new TestergebnisViewModel(t, Markierungen, false, tnId != t.TeilnahmeverlaufID)).ToArray();
    }

    /// <summary>
    /// Only stages the insert in the given context; no SaveChanges happens here.
    /// </summary>
    internal override void AddObject(QlDataContext db, Testergebnisse item)
    {
        db.Testergebnisse.Add(item);
    }

    /// <summary>
    /// With a template the work is delegated to DuplicateItemAsync, which ignores the true it
    /// receives. Without one, an empty entity bound to Tn.ID is created.
    /// </summary>
    internal override async Task<TestergebnisViewModel> CreateNewItemAsync(TestergebnisViewModel template, object parameter = null)
    {
        if (template != null)
            return await DuplicateItemAsync(template, true);

        return new TestergebnisViewModel(new Testergebnisse { TeilnahmeverlaufID = Tn.ID }, Markierungen);
    }

    internal override TestergebnisViewModel CreateItem(Testergebnisse item)
    {
        return new TestergebnisViewModel(item, Markierungen);
    }

    /// <summary>
    /// TeilnahmeverlaufID comes from Tn.ID, not from the template, so a copy of another
    /// registration's row belongs to the current one. No ID is copied, and Handlungsbedarf is
    /// constructed anew from the template's value.
    /// </summary>
    internal override Task<TestergebnisViewModel> DuplicateItemAsync(TestergebnisViewModel template, object parameter)
    {
        return Task.FromResult(new TestergebnisViewModel(new Testergebnisse
        {
            TeilnahmeverlaufID = Tn.ID,
            Bezeichnung = template.Bezeichnung,
            Datum = template.Datum,
            Kategorie = template.Kategorie,
            Testurteil = template.Testurteil,
            Testwert = template.Testwert,
            Handlungsbedarf = new HandlungsbedarfType(template.Handlungsbedarf),
        }, Markierungen));

    }

    /// <summary>
    /// The suggestions cover distinct, non-empty categories of all non-deleted rows whose order
    /// belongs to the current client, not only this registration's rows.
    /// </summary>
    internal override async Task<TestergebnisEditViewModel> CreateEditItem(TestergebnisViewModel item)
    {
        await using var db = ConnectionManager.NewDataContext("CreateEditItem");

        var mandantId = IdentityManager.ClientId;

        var kategorien = await db.Testergebnisse
            .AsNoTracking()
            .Where(t =>
                t.Teilnahmeverlauf.Auftrag.MandantenID == mandantId &&
                !t.TechDaten.Geloescht &&
                !string.IsNullOrEmpty(t.Kategorie))
            .Select(t => t.Kategorie)
            .Distinct()
            .ToArrayAsync();

        return new TestergebnisEditViewModel(item, kategorien);
    }

    internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db)
    {
        return await MainModule.Queries.GetMarkierungenForTestergebnissePage(db, IdentityManager.ClientId).ToArrayAsync();
    }

    /// <summary>
    /// SingleAsync throws when no row, or more than one row, matches the id.
    /// </summary>
    internal override Task<Testergebnisse> GetSingleAsync(QlDataContext db, long id)
    {
        return db.Testergebnisse.SingleAsync(t => t.ID == id);
    }

    internal async void StartCopyToVe(TestergebnisViewModel item)
    {
        // When the check fails, the method returns before logging or building any text.
        if (!PermissionManager.ProtectCommand(ViewPermissionId, CopyToVePermissionId, false)) return;

        Log.Info($"{this.GetType().Name}::{nameof(StartCopyToVe)} - Id {item.Id}");

        // Falls back to Bezeichnung when Kategorie is null or empty. Example: Bezeichnung
        // "Hörtest", empty Kategorie, Testurteil "gut" and no Testwert give thema "Hörtest" and
        // eintrag "Hat bei dem Test Hörtest das Testurteil 'gut'  erhalten.", with a double space
        // because mitWert is empty.
        var thema = string.IsNullOrEmpty(item.Kategorie) ? item.Bezeichnung : item.Kategorie;
        string mitWert = item.Testwert != null ? $"mit dem Testwert '{item.Testwert.Value}'" : "";
        var eintrag = $"Hat bei dem Test {item.Bezeichnung} das Testurteil '{item.Testurteil}' {mitWert} erhalten.";

        await CopyToDokuDialog(item.TeilnahmeverlaufId, thema, eintrag, item.TagLinks);
    }

    private async Task CopyToDokuDialog(int teilnahmeverlaufId, string thema, string eintrag, IList<EntryBaseCategoryLinks> tagLinks)
    {
        var dialog = GetDialogAction();
        var editItem = new EintragÜbernahmeViewModel();
        // The view model has to be filled before it is handed to the dialog.
        await editItem.CreateVeDataItemAsync(teilnahmeverlaufId, thema, eintrag, tagLinks);
        var result = dialog.ShowDialog(
                new List<UICommand> { OkDialogCommand, CancelDialogCommand },
                "Dokumentationseintrag hinzufügen",
                "EintragEditView",
                editItem);

        // Only OK persists the entry through UpdateItemAsync; Cancel only logs, and any other
        // result does nothing.
        switch ((MessageResult)result.Id)
        {
            case MessageResult.OK:
                Log.Info($"{this.GetType().Name}::{nameof(CopyToDokuDialog)} ACCEPTED - Id {editItem.SelectedEntry.DbEntry.ID}");
                await editItem.UpdateItemAsync();
                break;
            case MessageResult.Cancel:
                Log.Info($"{this.GetType().Name}::{nameof(CopyToDokuDialog)} CANCELED");
                break;
            default:
                break;
        }
    }
}
