/*
 * Loads, creates, copies and post-processes practical activity entries (Praktika) for the current
 * participation, or for an overview that is keyed by a company contact or by participations plus a
 * period. Loading goes from an entity query to view models, then to batched lookups of company and
 * contact-person records, then, in overview mode only, to participant names and main addresses,
 * and last to the matching Berufsfeld. InitializeDataAsync must fill the shared Berufsfelder array
 * first, because the load, edit and update paths all read it. Other methods turn an entry into a
 * documentation entry, a reminder appointment, a document or an EMAW message.
 */
using Raldero.Infrastructure.Messages;
using System.Linq.Expressions;
using System.Runtime.Caching;
using DevExpress.Data.Internal;
using DevExpress.Mvvm;
using DevExpress.XtraScheduler;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Priletra.Build;
using Priletra.emaw.Core;
using Priletra.life.Content;
using Priletra.life.Content.Doku.Praktika.Models;
using Priletra.life.Content.Doku.Praktika.ViewModels;
using Priletra.life.Content.Emaw;
using Priletra.life.Documents;
using Priletra.life.Infrastructure;
using Priletra.life.Queries;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Helpers;
using Priletra.life.emawUi;
using Priletra.life.Infrastructure.Timers;
using Priletra.life.Management;
using Priletra.Resources;
using Priletra.context.Setup;
using static Priletra.life.Identity.IdentityManager;
using Raldero.Components.Dialogs;
using Ql.Shared.DataAccess;
using Priletra.Navigator;
using Raldero.Infrastructure;
using QlLib;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Options;
using Priletra.life.Management.Import;
using Priletra.life.Content.Assessment.ViewModels;
using Priletra.life.Types.Emaw.Nachrichten.Definitions;
using Raldero.Types.Models;
using Priletra.life.Controls;
using Priletra.life.Population.Models;
using Priletra.life.Content.Doku.Gruppen.Controller;
using Priletra.life.Population.Models.Reporting;
using Priletra.life.Infrastructure.Referate;
using Priletra.life.Models.Documents.Kosten;
using Priletra.life.Managers.Permissions;
using Priletra.life.Types.Identity;

namespace Priletra.life.Content.Doku.Praktika.Controller;

/// <summary>
/// Hands the participation and the dialog-service factory to the generic entry controller base,
/// typed on the Praktika entity and its list and edit view models.
/// </summary>
public class TätigkeitenDataController(data.EntityClasses.Teilnahmeverlauf tn, Func<IDialogService> getDialogAction)
    : EntryBaseDataControllerBase<data.EntityClasses.Praktika, TätigkeitViewModel, TätigkeitEditViewModel>(tn,
        getDialogAction)
{
    /// <summary>
    /// Set only by the contact-based overview load and kept until the next such load; the other
    /// load paths leave it unchanged.
    /// </summary>
    internal int? CurrentContactId;

    /// <summary>
    /// Stays null until InitializeDataAsync runs; ApplyBerufsfelder, CreateEditItem and
    /// UpdateItemSuccessful all read it.
    /// </summary>
    internal BerufsfeldViewModel[] Berufsfelder { get; set; }

    protected override string EntitySingularName => "Praktische Tätigkeit";
    protected override string EntityPluralName => "Praktische Tätigkeiten";
    protected override string EditViewTypeName => "TätigkeitEditView";
    /// <summary>
    /// Fixed GUID strings returned to the base class through these overrides.
    /// </summary>
    protected override string ViewPermissionId => "351C087C-D03A-4E98-9EF7-52B1A8C11917";
    protected override string EditPermissionId => "BCED3979-A57E-4E7C-A7A9-0C19EE95C425";
    protected override string DeletePermissionId => "B8275D02-D53D-4C78-BB44-8449A556ED02";
    protected override string CopyToTnPermissionId => "6C0B4F64-00BB-4283-A33D-CAD9B67C42A5";

    /// <summary>
    /// Has two modes: an overview load when the message carries an OverviewLoadParameter, and
    /// otherwise a load of every active registration of the current participant.
    /// </summary>
    protected override async Task<TätigkeitViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
    {
        await using var db = ConnectionManager.NewDataContext();

        if (parameter.Parameters is OverviewLoadParameter ovPar)
        {
            data.EntityClasses.Praktika[] items;
            // A contact ID takes precedence, so TnvIds and Period are ignored whenever ContactId
            // is set.
            if (ovPar.ContactId != null)
            {
                items = await LoadPraktikaAsync(db, ovPar.ContactId.Value);
            }
            else
            {
                items = await LoadPraktikaAsync(db, ovPar.TnvIds, ovPar.Period);
            }

            // Overview items are created without the read-only flag.
            var dataItems = items.Select(x => new TätigkeitViewModel(x, Markierungen)).ToArray();
            await LoadBetriebsDataAsync(db, dataItems);
            // Only the overview path adds participant names and main addresses, because those rows
            // can come from different participants.
            await ApplyAdditionalOverviewDataAsync(db, dataItems);
            
            ApplyBerufsfelder(dataItems);
            return dataItems;
        }
        else
        {
            // Entries of all active registrations are loaded, but only those belonging to the
            // current participation (Tn.ID) stay editable; the rest are marked read-only.
            var tnIds = MainModule.TeilnehmerOperations.GetActiveRegistrationIDs();
            var tnId = Tn.ID;
            var items = await LoadPraktikaAsync(db, tnIds);
            var dataItems = items
                .Select(x => new TätigkeitViewModel(x, Markierungen, isReadOnly: tnId != x.TeilnahmeverlaufID))
                .ToArray();
            await LoadBetriebsDataAsync(db, dataItems);
            ApplyBerufsfelder(dataItems);
            return dataItems;
        }
    }

    /// <summary>
    /// Looks up each item's Berufsfeld by ID; SingleOrDefault leaves it null when the ID is not in
    /// the list (for example a deleted or other-client Berufsfeld) and throws if the list held the
    /// ID twice.
    /// </summary>
    private void ApplyBerufsfelder(TätigkeitViewModel[] dataItems)
    {
        foreach (var item in dataItems)
        {
            if (item.BerufsfeldId.HasValue)
            {
                item.Berufsfeld = Berufsfelder.SingleOrDefault(x => x.ID == item.BerufsfeldId);
            }
        }
    }

    /// <summary>
    /// Runs exactly two queries however many items there are, one for companies and one for contact
    /// persons, and then matches the results in memory; items without an ID are skipped.
    /// </summary>
    private async Task LoadBetriebsDataAsync(QlDataContext db, TätigkeitViewModel[] dataItems)
    {
        var contactIds = dataItems.Where(x => x.BetriebId.HasValue).Select(x => x.BetriebId.Value).ToArray();
        var contactApIds = dataItems.Where(x => x.BetriebAnsprechpartnerId.HasValue)
            .Select(x => x.BetriebAnsprechpartnerId.Value).ToArray();

        // Loaded without tracking, because the records are only copied into view models and never
        // saved through this context.
        var contacts = await db.Kontakte.AsNoTracking().Where(x => contactIds.Contains(x.ID)).ToArrayAsync();
        var contactAps = await db.KontakteAnsprechpartner.AsNoTracking().Where(x => contactApIds.Contains(x.ID))
            .ToArrayAsync();

        foreach (var item in dataItems)
        {
            if (item.BetriebId.HasValue)
            {
                item.ApplyBetrieb(contacts.SingleOrDefault(x => x.ID == item.BetriebId.Value));
            }

            if (item.BetriebAnsprechpartnerId.HasValue)
            {
                item.ApplyBetriebAnsprechpartner(
                    contactAps.SingleOrDefault(x => x.ID == item.BetriebAnsprechpartnerId.Value));
            }
        }
    }

    /// <summary>
    /// Both callers run this after LoadBetriebsDataAsync, so Betrieb and BetriebAnsprechpartner
    /// have been applied before the address loaders write into them.
    /// </summary>
    private async Task ApplyAdditionalOverviewDataAsync(QlDataContext db, TätigkeitViewModel[] dataItems)
    {
        await LoadTnDisplayTextsAsync(db, dataItems);
        await LoadBetriebKaAdressenAsync(db, dataItems);
        await LoadBetriebApKaAdressenAsync(db, dataItems);
    }

    private async Task LoadTnDisplayTextsAsync(QlDataContext db, TätigkeitViewModel[] dataItems)
    {
        // Distinct IDs keep the query small when many entries share one participation; each result
        // row is then copied to every item with that ID.
        var teilnahmeverlaufIds = dataItems.Select(x => x.TeilnahmeverlaufId).Distinct().ToArray();
        var result = await db.Teilnahmeverlauf
            .Where(x => teilnahmeverlaufIds.Contains(x.ID))
            .Select(x => new
            {
                ID = x.ID, Name = x.Teilnehmer.Name, Zeitraum = x.Zeitraum
            })
            .ToArrayAsync();

        foreach (var item in result)
        {
            foreach (var dataItem in dataItems.Where(x => x.TeilnahmeverlaufId == item.ID))
            {
                // The name is formatted as first name followed by last name; items whose
                // participation was not found keep their previous text.
                dataItem.TeilnehmerAnzeigename = $"{item.Name.ToString(NameType.NameFormat.VornameNachname)}";
                dataItem.TeilnehmerZeitraum = item.Zeitraum.ToString();
            }
        }
    }

    /// <summary>
    /// Fetches only addresses flagged as main address for the referenced companies and passes each
    /// one on its own to every item that references that company.
    /// </summary>
    private async Task LoadBetriebKaAdressenAsync(QlDataContext db, TätigkeitViewModel[] dataItems)
    {
        var contactIds = dataItems.Where(x => x.BetriebId.HasValue).Select(x => x.BetriebId.Value).ToArray();
        var result = await db.FirmenAdressen.Where(x => x.IstHauptanschrift && contactIds.Contains(x.FirmaId))
            .ToArrayAsync();

        foreach (var item in result)
        {
            foreach (var dataItem in dataItems.Where(x => x.BetriebId.HasValue && x.BetriebId.Value == item.FirmaId))
            {
                dataItem.Betrieb.ReadAddressData([item]);
            }
        }
    }

    /// <summary>
    /// Does the same as the company address loader, but for contact persons, matched by PersonID.
    /// </summary>
    private async Task LoadBetriebApKaAdressenAsync(QlDataContext db, TätigkeitViewModel[] dataItems)
    {
        var contactApIds = dataItems.Where(x => x.BetriebAnsprechpartnerId.HasValue)
            .Select(x => x.BetriebAnsprechpartnerId.Value).ToArray();
        var result = await db.PersonenAdressen.Where(x => x.IstHauptanschrift && contactApIds.Contains(x.PersonID))
            .ToArrayAsync();

        foreach (var item in result)
        {
            foreach (var dataItem in dataItems.Where(x =>
                         x.BetriebAnsprechpartnerId.HasValue && x.BetriebAnsprechpartnerId.Value == item.PersonID))
            {
                dataItem.BetriebAnsprechpartner.ReadAddressData([item]);
            }
        }
    }

    /// <summary>
    /// Praktika are stored in the shared EntryBase set, so the query narrows by type and
    /// eager-loads Categories for tag handling.
    /// </summary>
    private IQueryable<data.EntityClasses.Praktika> PraktikaQuery(QlDataContext db) => db.EntryBase.OfType<data.EntityClasses.Praktika>().Include("Categories");
    private IQueryable<data.EntityClasses.Praktika> PraktikaByTnIdsQuery(QlDataContext db, int[] tnIds) => PraktikaQuery(db).Where(x => tnIds.Contains(x.TeilnahmeverlaufID));
    /// <summary>
    /// Keeps entries whose period overlaps the requested one, treating a missing start or end as
    /// open. Example: an entry with no start and an end before ovPPeriod.Start is excluded, while
    /// one with neither bound is always included.
    /// </summary>
    private Task<data.EntityClasses.Praktika[]> LoadPraktikaAsync(QlDataContext db, int[] tnIds, TimeInterval ovPPeriod)
    {
        return PraktikaByTnIdsQuery(db, tnIds).Where(x => 
                (x.Zeitraum.Von == null || x.Zeitraum.Von <= ovPPeriod.End) &&
                (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= ovPPeriod.Start)).ToArrayAsync();
    }

    private Task<data.EntityClasses.Praktika[]> LoadPraktikaAsync(QlDataContext db, int[] tnIds) =>
        PraktikaByTnIdsQuery(db, tnIds).ToArrayAsync();
    
    /// <summary>
    /// Besides querying, this records the contact as CurrentContactId and excludes entries flagged
    /// as deleted.
    /// </summary>
    private Task<data.EntityClasses.Praktika[]> LoadPraktikaAsync(QlDataContext db, int contactId)
    {
        CurrentContactId = contactId;

        return PraktikaQuery(db)
            .Where(x => x.BetriebID.HasValue && x.BetriebID.Value == contactId 
                                             && !x.TechDaten.Geloescht)
            .ToArrayAsync();
    }

    /// <summary>
    /// New entries go through the EntryBase set, matching how PraktikaQuery reads them.
    /// </summary>
    internal override void AddObject(QlDataContext db, data.EntityClasses.Praktika item)
    {
        db.EntryBase.Add(item);
    }

    /// <summary>
    /// With a template this delegates to DuplicateItemAsync as a partial copy (false), so status
    /// and original period are not taken over; without one it returns an empty entity linked to the
    /// current participation when there is one.
    /// </summary>
    internal override async Task<TätigkeitViewModel> CreateNewItemAsync(TätigkeitViewModel template,
        object? parameter = null)
    {
        if (template != null)
        {
            return await DuplicateItemAsync(template, false);
        }

        var item = new data.EntityClasses.Praktika();

        if (Tn != null)
        {
            item.TeilnahmeverlaufID = Tn.ID;
        }

        return new TätigkeitViewModel(item, Markierungen);
    }

    internal override TätigkeitViewModel CreateItem(data.EntityClasses.Praktika item)
    {
        return new TätigkeitViewModel(item, Markierungen);
    }

    /// <summary>
    /// The edit model receives the preloaded Berufsfeld list and the Auftragstyp for its
    /// selections.
    /// </summary>
    internal override Task<TätigkeitEditViewModel> CreateEditItem(TätigkeitViewModel item)
    {
        return Task.FromResult(new TätigkeitEditViewModel(Berufsfelder, Auftragstyp, item));
    }

    /// <summary>
    /// The parameter is cast straight to bool: true copies status and the original period, while
    /// false keeps today's date as the start.
    /// </summary>
    internal override Task<TätigkeitViewModel> DuplicateItemAsync(TätigkeitViewModel template, object? parameter)
    {
        var copyComplete = (bool)parameter;

        // The copy belongs to the current participation when one is set, and otherwise to the
        // template's participation.
        var item = new data.EntityClasses.Praktika()
        {
            TeilnahmeverlaufID = Tn?.ID ?? template.TeilnahmeverlaufId,
            Berufsfeld = template.BerufsfeldId,
            Eigenschaften = template.OriginalItem.Eigenschaften,
            Sichtbarkeit = (int)template.Sichtbarkeit,
            Name = template.Name,
            Zeitraum = new ZeitraumType(DateTime.Now.Date),
            Bezeichnung = template.Bezeichnung,
            Bemerkungen = template.Bemerkungen,
            Anbieter = template.Anbieter,
            BetriebID = template.BetriebId,
            BetriebAnsprechpartnerID = template.BetriebAnsprechpartnerId,
            Beurteilung = template.Beurteilung,
            Arbeitszeit = template.Arbeitszeit,
            Art = (int)template.Art,
            Betrag = template.Betrag,
            BetragEinheit = (int?)template.BetragEinheit,
            BetragMaE = template.BetragMaE,
            BetragFaktor = template.BetragFaktor,
            Inhalte = template.Inhalte,
            Ziel = template.Ziel,
        };

        // A complete copy overwrites the default period with a copy of the template's original
        // period.
        if (copyComplete)
        {
            item.Status = (int?)template.Status;
            item.Zeitraum =  new ZeitraumType(template.Zeitraum.OriginalItem);
        }

        // Categories are copied as new link rows that carry only the CategoryID, so the copy does
        // not share link entities with the template.
        foreach (var tagLink in template.TagLinks)
        {
            item.Categories.Add(new EntryBaseCategoryLinks()
            {
                CategoryID = tagLink.CategoryID
            });
        }

        return Task.FromResult(new TätigkeitViewModel(item, Markierungen));
    }

    /// <summary>
    /// Refreshes the display data of the edited item in a fresh context and always reports success.
    /// </summary>
    protected override async Task<bool> UpdateItemSuccessful(bool isAdding, TätigkeitEditViewModel editItem)
    {
        await using var db = ConnectionManager.NewDataContext();

        await LoadBetriebsDataAsync(db, new[] { editItem.Data });

        // A null Tn marks the overview context, which also needs participant text and main
        // addresses.
        if (Tn == null)
        {
            await ApplyAdditionalOverviewDataAsync(db, new[] { editItem.Data });
        }

        // Also runs when the ID was cleared but an old Berufsfeld remains, so FindBerufsfeld
        // resets it to null.
        if (editItem.Data.Berufsfeld != null || editItem.Data.BerufsfeldId.HasValue)
        {
            editItem.Data.Berufsfeld = FindBerufsfeld(editItem.Data.BerufsfeldId);
        }

        return true;

        BerufsfeldViewModel FindBerufsfeld(int? berufsfeld)
        {
            if (berufsfeld == null)
                return null;
            return Berufsfelder.SingleOrDefault(x => x.ID == editItem.Data.BerufsfeldId.Value);
        }
    }

    /// <summary>
    /// After saving, the company and contact-person records are fetched one by one; when an ID is
    /// null, the previously applied record is left as it is.
    /// </summary>
    protected override async Task SaveChangesSuccessful(bool isAdding, TätigkeitViewModel item)
    {
        await using var db = ConnectionManager.NewDataContext();

        if (item.BetriebId != null)
        {
            var entity = await db.Kontakte.AsNoTracking().SingleOrDefaultAsync(x => x.ID == item.BetriebId.Value);
            item.ApplyBetrieb(entity);
        }

        if (item.BetriebAnsprechpartnerId != null)
        {
            var entity = await db.KontakteAnsprechpartner.AsNoTracking()
                .SingleOrDefaultAsync(x => x.ID == item.BetriebAnsprechpartnerId.Value);
            item.ApplyBetriebAnsprechpartner(entity);
        }
    }

    /// <summary>
    /// A single read-only entry in the selection blocks the whole deletion, and a message is shown
    /// instead of the base confirmation.
    /// </summary>
    protected override Task<bool> RequestDeletionAsync(TätigkeitViewModel[] itemsToDelete)
    {
        if (itemsToDelete.Any(x => x.IsReadOnly))
        {
            Msg.Show(EntityPluralName, "Vorgang nicht möglich",
                "In Ihrer Auswahl befinden sich Einträge die nicht gelöscht werden dürfen, da diese schreibgeschützt sind.<br/><br/>Ändern Sie ihre Auswahl und wiederholen Sie den Vorgang.");
            return Task.FromResult(false);
        }
        else
        {
            return base.RequestDeletionAsync(itemsToDelete);
        }
    }

    /// <summary>
    /// Chooses a follow-up date: if the entry has already started, the end date is used, or
    /// tomorrow when there is none; otherwise the start date is used, or the end date or tomorrow
    /// when the start is missing.
    /// </summary>
    internal override async Task StartAddReminderAppointment(TätigkeitViewModel item)
    {
        await using var db = ConnectionManager.NewDataContext();

        DateTime targetDate;
        // Example: start yesterday and no end gives tomorrow; start next week gives that start
        // date; no start and no end gives tomorrow.
        if (item.Zeitraum.Von != null && DateTime.Now.Date > item.Zeitraum.Von)
        {
            targetDate = item.Zeitraum.Bis ?? DateTime.Now.Date.AddDays(1);
        }
        else
        {
            targetDate = item.Zeitraum.Von != null
                ? item.Zeitraum.Von.Value
                : item.Zeitraum.Bis ?? item.Zeitraum.Von ?? DateTime.Now.Date.AddDays(1);
        }

        // The company's main address, when found, is added as the last paragraph of the body.
        FirmenAdressen? o = null;
        if (item.BetriebId.HasValue)
        {
            o = await db.FirmenAdressen
                .SingleOrDefaultAsync(x => x.FirmaId == item.BetriebId.Value && x.IstHauptanschrift);
        }


        // The subject carries the entry's creation date and its creator in upper case, separated
        // by a pipe.
        var subject = $"Eintrag vom {item.TechDaten.ErstelltDatum.ToShortDateString()}|" +
                      $"{item.TechDaten.ErstelltUser.ToUpper()} zur praktischen Tätigkeit \"{item.Bezeichnung}\"";
        var title = $"Wv.: Prakt. Tätigkeit \"{item.Bezeichnung}\" {Tn.Teilnehmer.Name.ToString(NameType.NameFormat.VornameNachname)}";
        var bodyHtml = $"<p>{Tn.Teilnehmer.Name.ToString(NameType.NameFormat.VornameNachname)}</p>" +
                       $"{(string.IsNullOrWhiteSpace(Tn?.Auftrag?.Anzeigename) ? string.Empty : $"<p>{Tn.Auftrag.Anzeigename}</p>")}" +
                       $"Tätigkeit: {item.Ziel}" +
                       $"{(item.Berufsfeld != null ? $"<p>Berufsfeld: {item.Berufsfeld.Bezeichnung}</p>" : string.Empty)}" +
                       $"{(item.Betrieb != null ? $"<p>{item.Betrieb.DisplayName}</p>" : string.Empty)}" +
                       $"{(o != null ? $"<p>{o.Anschrift}</p>" : string.Empty)}";

        // The entry ID is narrowed to int for the appointment link.
        AddReminderAppointment((int)item.Id, AppointmentParticipantTypes.Praktikum, subject, targetDate, title,
            bodyHtml);
    }

    /// <summary>
    /// Berufsfelder are set before base.InitializeDataAsync runs, so they are present for anything
    /// that base initialisation triggers.
    /// </summary>
    internal override async Task InitializeDataAsync()
    {
        await using var db = ConnectionManager.NewDataContext();
        // Only Berufsfelder that are not deleted and belong to the current client are loaded,
        // sorted by Bezeichnung for display.
        var berufsfelder = await db.Berufsfelder.AsNoTracking()
            .Where(g => g.TechDaten.Geloescht == false && g.MandantID == ClientId)
            .OrderBy(g => g.Bezeichnung)
            .ToArrayAsync();

        Berufsfelder = berufsfelder.Select(x => new BerufsfeldViewModel(x)).ToArray();

        await base.InitializeDataAsync();
    }

    internal override async Task<data.EntityClasses.EntryCategories[]> GetMarkierungenAsync(QlDataContext db)
    {
        return await MainModule.Queries.GetMarkierungenForTätigkeiten(db, ClientId).ToArrayAsync();
    }

    /// <summary>
    /// SingleAsync throws when no entry, or more than one, has this ID.
    /// </summary>
    internal override Task<data.EntityClasses.Praktika> GetSingleAsync(QlDataContext db, long id)
    {
        return db.Praktika.Include("Categories").SingleAsync(b => b.ID == id);
    }

    /// <summary>
    /// Builds the documentation text from the type's display name as topic and a participation
    /// sentence, then appends the assessment on new lines only when it is not blank.
    /// </summary>
    internal async void StartCopyToDoku(TätigkeitViewModel item)
    {
        Log.Info($"{GetType().Name}::{nameof(StartCopyToDoku)} - Id {item.Id}");
        var thema = EnumHelper<PraktikaArtEnum>.GetDisplayName(item.Art);
        var eintrag = 
            $"Hat an der praktischen Tätigkeit '{item.Bezeichnung}' im Zeitraum {item.Zeitraum} teilgenommen.";

        if (!string.IsNullOrWhiteSpace(item.Beurteilung))
        {
            eintrag += $"{Environment.NewLine}" +
                       $"Ergebnis/Beurteilung:{Environment.NewLine}" +
                       $"{item.Beurteilung}";
        }

        await CopyToDokuDialog(item.TeilnahmeverlaufId, thema, eintrag, item.TagLinks);
    }
    
    /// <summary>
    /// OK saves the prepared entry through UpdateItemAsync; Cancel only logs, and any other result
    /// does nothing.
    /// </summary>
    private async Task CopyToDokuDialog(int teilnahmeverlaufId, string thema, string eintrag, IList<EntryBaseCategoryLinks> tagLinks)
    {
        var dialog = GetDialogAction();
        var editItem = new EintragÜbernahmeViewModel();

        await editItem.CreateVeDataItemAsync(teilnahmeverlaufId, thema, eintrag, tagLinks);

        switch ((MessageResult)dialog.ShowDialog(dialogCommands: [OkDialogCommand, CancelDialogCommand],
                    title: "Dokumentationseintrag hinzufügen", viewModel: editItem, documentType: "EintragEditView").Id)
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

    /// <summary>
    /// Opens the document wizard for this entry's ID as a dialog.
    /// </summary>
    internal void StartCreateDocument(TätigkeitViewModel item)
    {
        var wizard = new DocumentCreatorWizardWindow(new DocumentCreatorParameter(item.Id));
        wizard.ShowDialog(false);
    }
    
    /// <summary>
    /// Requires the EMAW creation right for the activities page; only two send types are handled,
    /// and any other send type throws NotSupportedException.
    /// </summary>
    internal void StartSendEmawMessage(TätigkeitViewModel item, EmawSendTypes sendType)
    {
        if (PermissionManager.AllowCommand(nameof(Views.TätigkeitenPage),
                "Emaw_NEW",
                PageRightZuständigkeitart.Teilnehmer))
        {
            EmawWizardWindow wizard;

            switch (sendType)
            {
                case EmawSendTypes.MitteilungPraktikumsverguetung:

                    // The compensation message receives the period and the amount as its
                    // parameters.
                    wizard = new EmawWizardWindow(Tn, sendType, [item.Zeitraum, item.Betrag]);
                    break;

                case EmawSendTypes.Mitteilung:

                    // The general message receives a single prefilled text block, and the company
                    // line stays empty when no Betrieb is set.
                    var parameters = new string[]
                    {
                        $"Informationen zum Praktikum"
                        + $"{Environment.NewLine}"
                        + $"{Environment.NewLine}"
                        + $"TN führt ein Praktikum durch:"
                        + $"{Environment.NewLine}"
                        + $"Zeitraum: {item.Zeitraum}"
                        + $"{Environment.NewLine}"
                        + item.Bezeichnung
                        + $"{Environment.NewLine}"
                        + $"{(item.Betrieb != null ? "im Betrieb " + item.Betrieb.DisplayName : string.Empty)}"
                        + $"{Environment.NewLine}"
                    };
                    wizard = new EmawWizardWindow(Tn, sendType, parameters);
                    break;

                default:
                    throw new NotSupportedException($"SendType \"{sendType}\" is not supported!");
            }


            // The confirmation appears only when the wizard returns true; a cancelled or closed
            // wizard shows nothing.
            if (wizard.ShowDialog(false) == true)
                Msg.ShowThread("EMAW-Nachricht versenden", Priletra.life.Resources.Strings.NachrichtErfolgreichErstellt,
                    Priletra.life.Resources.Strings.NachrichtErfolgreichErstelltDetails, icon: MsgIcons.Send);
        }
        else
        {
            Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle,
                "Keine Berechtigung",
                $"Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.",
                icon: MsgIcons.Warning);
        }
    }
}
