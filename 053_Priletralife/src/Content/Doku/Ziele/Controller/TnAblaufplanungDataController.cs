/*
 * Loads, creates and synchronizes the planning steps (MassnahmeplanungTn rows) of one registration
 * and wraps them in PlanungsschrittViewModel objects for the base controller's list logic. Loading
 * reads the order's competences, may copy template rows from a BvB predecessor, reads the live
 * rows, then adds central template sections the registration still lacks. Rows with a
 * TechDaten.V5ID count as templates, and that ID ties them to the central sections. Users can also
 * append a chosen Ablaufplan's sections with optional chained periods, or copy steps to other
 * registrations. Failed saves repeat while the user picks Retry.
 */
using LehrpläneInhalte = Priletra.life.data.EntityClasses.LehrpläneInhalte;
using Teilnahmeverlauf = Priletra.life.data.EntityClasses.Teilnahmeverlauf;
using ZeitraumType = Priletra.life.data.ValueTypeClasses.ZeitraumType;
using AuftraegeTypen = Priletra.life.data.EntityClasses.AuftraegeTypen;
using EntryCategories = Priletra.life.data.EntityClasses.EntryCategories;
using DevExpress.Mvvm;
using Raldero.Components.Dialogs;
using Raldero.connect.core;
using Raldero.connect.core.Clients;
using MassnahmeplanungTn = Priletra.life.data.EntityClasses.MassnahmeplanungTn;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Content.Ablaufpläne;
using Priletra.life.Content.Ziele;
using Priletra.life.Identity;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life.Content.Doku.Ziele.Controller;

public partial class TnAblaufplanungDataController : EntryBaseDataControllerBase<MassnahmeplanungTn, PlanungsschrittViewModel, PlanungsschrittEditViewModel>
{
    /// <summary>
    /// Competences of the registration's order, filled by LoadDataCoreAsync and handed to every
    /// edit view model; CreateEditItem depends on a prior load having set it.
    /// </summary>
    Priletra.life.Managers.KompetenzModel[]? Kompetenzen;

    public TnAblaufplanungDataController(Teilnahmeverlauf tn, Func<IDialogService?> getDialogAction) : base(tn, getDialogAction)
    {
    }

    /// <summary>
    /// True only for the three BvB order types; EnsureBvbOptionAsync copies predecessor templates
    /// only when this holds.
    /// </summary>
    public bool IsBvB => Auftragstyp is Raldero.Types.Enums.Auftragstyp.BvBM or Raldero.Types.Enums.Auftragstyp.BvIC or Raldero.Types.Enums.Auftragstyp.BvIP;

    #region  EntryBaseDataControllerBase

    protected override string EntitySingularName => "Planungsschritt";
    protected override string EntityPluralName => "Planungsschritte";

    protected override string EditViewTypeName => nameof(PlanungsschrittEditView);
    /// <summary>
    /// The View, Edit and CopyToTn IDs are passed to PermissionManager by the Start methods below
    /// before any change is made.
    /// </summary>
    protected override string ViewPermissionId => "53A22C38-7B05-41F4-8C56-012871AC2A95";
    protected override string EditPermissionId => "8DA8BF94-448D-4CB1-9F2B-9C5F5C30969A";
    protected override string DeletePermissionId => "3A29058C-8C7E-4487-BDA4-2B381B8CF770";
    protected override string CopyToTnPermissionId => "89831C5D-03DD-4100-A5E5-03C1360F795E";

    /// <summary>
    /// Markings are read for the client ID of the current identity, not per registration.
    /// </summary>
    internal override async Task<EntryCategories[]> GetMarkierungenAsync(QlDataContext db) => await MainModule.Queries.GetMarkierungenForTnAblaufplanung(db, Identity.IdentityManager.ClientId).ToArrayAsync();

    internal override async Task<MassnahmeplanungTn?> GetSingleAsync(QlDataContext db, long id)
    {
        // SingleAsync throws when no row or more than one row matches the ID, so this path returns
        // an entity or fails rather than returning null.
        MassnahmeplanungTn? dbItem = await db.MassnahmeplanungTn
                                       .SingleAsync(p => p.ID == id);

        return dbItem;
    }

    protected override async Task<PlanungsschrittViewModel[]> LoadDataCoreAsync(LoadEventMessage parameter)
    {
        // A fresh context per load, disposed at the end, so entities here are not shared with
        // other operations.
        await using QlDataContext db = ConnectionManager.NewDataContext();
        Teilnahmeverlauf activeTn = Tn;
        int tnId = activeTn.ID;

        // Requires the registration to have an order; a null AuftragID throws here before anything
        // else is loaded.
        Kompetenzen = await Managers.AufträgeManager.LoadKompetenzenAsync(activeTn.AuftragID!.Value);

        // Runs before the main query so any rows it copies from a predecessor are saved first and
        // then read with the rest.
        await EnsureBvbOptionAsync(activeTn, db);

        MassnahmeplanungTn[] dbItems = await GetAblaufplanungTnQuery(db, tnId).ToArrayAsync();
        // Returns only the template rows it newly created; existing templates are already in
        // dbItems, so concatenating adds no duplicates.
        MassnahmeplanungTn[] templateItems = await EnsureTemplatesAsync(db, dbItems, tnId);

        // New templates are appended after existing rows. The last flag compares each row's
        // registration with tnId; every row here was filtered by or created with tnId, so it comes
        // out false.
        PlanungsschrittViewModel[] items = dbItems.Concat(templateItems).ToArray().Select(d => new PlanungsschrittViewModel(d, Markierungen, false, tnId != d.TeilnahmeverlaufID)).ToArray();

        return items;
    }

    internal override void AddObject(QlDataContext db, MassnahmeplanungTn item) => db.MassnahmeplanungTn.Add(item);

    internal override async Task<PlanungsschrittViewModel> CreateNewItemAsync(PlanungsschrittViewModel template, object? parameter = null)
    {
        PlanungsschrittViewModel item;

        // A bool parameter signals a duplicate of the given template; any other call builds an
        // empty step for the active registration.
        if (template is not null && parameter is bool copyLuv)
        {
            item = await DuplicateItemAsync(template, copyLuv);
        }
        else
        {
            MassnahmeplanungTn dbItem = new MassnahmeplanungTn()
            {
                TeilnahmeverlaufID = MainModule.TeilnehmerOperations.GetActiveRegistration().ID,
            };

            item = CreateItem(dbItem);
        }

        return item;
    }

    /// <summary>
    /// Wraps an entity with the current markings; used for new, duplicated and template-based items
    /// alike.
    /// </summary>
    internal override PlanungsschrittViewModel CreateItem(MassnahmeplanungTn item) => new PlanungsschrittViewModel(item, Markierungen, false, false);

    internal override Task<PlanungsschrittViewModel> DuplicateItemAsync(PlanungsschrittViewModel template, object parameter)
    {
        // Throws if the parameter is not a bool; CreateNewItemAsync only calls here after testing
        // that.
        bool copyLuv = (bool)parameter;

        // Fields are copied one by one into a new entity so the copy gets its own ID when saved;
        // Zeitraum is built as a new ZeitraumType from the template's period.
        MassnahmeplanungTn dbItem = new MassnahmeplanungTn()
        {
            TeilnahmeverlaufID = MainModule.TeilnehmerOperations.GetActiveRegistration().ID,
            KompetenzID = template.KompetenzId,
            Bemerkungen = template.Bemerkungen,
            Eigenschaften = template.OriginalItem.Eigenschaften,
            Sichtbarkeit = (int)template.Sichtbarkeit,
            Inhalt = template.Inhalt,
            Methoden = template.Methoden,
            Name = template.Name,
            Status = (int)template.Status,
            Thema = template.Thema,
            Zeitraum = new ZeitraumType(template.Zeitraum)
        };
        // Only when copyLuv is false are the LuV flag and V5ID carried over; with true both stay
        // at the entity's defaults, so the copy is not linked to a central section.
        if(!copyLuv)
        {
            dbItem.LuvSichtbar = template.LuvSichtbar;
            dbItem.TechDaten.V5ID = template.TechDaten.V5ID;
        }

        return Task.FromResult(CreateItem(dbItem));
    }

    internal override async Task<PlanungsschrittEditViewModel> CreateEditItem(PlanungsschrittViewModel item)
    {
        await using QlDataContext db = ConnectionManager.NewDataContext();
        // Distinct topics of the item's registration, non-deleted rows only, offered as choices in
        // the edit view; AsNoTracking since these are only read.
        string[] themen = await GetAblaufplanungTnQuery(db, item.TeilnahmeverlaufId)
            .AsNoTracking()
            .Select(a => a.Thema)
            .Distinct()
            .ToArrayAsync();

        return new PlanungsschrittEditViewModel(item, Kompetenzen!, themen);
    }

    #endregion

    /// <summary>
    /// Soft-deleted rows (Geloescht) are excluded; Categories is included so the view models can
    /// show markings.
    /// </summary>
    private IQueryable<MassnahmeplanungTn> GetAblaufplanungTnQuery(QlDataContext db, int tnId) => db.MassnahmeplanungTn.Include("Categories")
        .Where(x => x.TeilnahmeverlaufID == tnId && x.TechDaten.Geloescht == false);

    /// <summary>
    /// Matches central template sections to existing rows by V5ID, creating missing ones and, with
    /// updateItems, overwriting Thema, Inhalt and LuvSichtbar of matched ones. Rows whose V5ID no
    /// section carries any more are offered for deletion or unlinking. Returns the newly created
    /// rows after a successful save, otherwise an empty array.
    /// </summary>
    private async Task<MassnahmeplanungTn[]> EnsureTemplatesAsync(QlDataContext db, MassnahmeplanungTn[] existingItems, int tnId, bool updateItems = false)
    {
        // Templates are requested per order type, so without one nothing can be matched and no
        // changes are made.
        if (!Auftragstyp.HasValue)
        {
            Log.Warn("TnAblaufplanungDataController::EnsureTemplatesAsync() - Auftragstyp fehlt.");
            return [];
        }

        // The app version string is sent as the first request argument alongside the order type
        // number.
        string requestDate = App.Info.Version.ToString();
        using Raldero.connect.core.Clients.QlCentralDataClient client = Identity.IdentityManager.GetCentralDataClient();
        // A null result skips all changes and returns an empty array.
        AblaufplanungTnTemplate? ablaufplanungTemplate = await client.GetAblaufplanungTemplateAsync<AblaufplanungTnTemplate>(requestDate, (int)Auftragstyp.Value);
        if (ablaufplanungTemplate is not null)
        {
            List<MassnahmeplanungTn> newItems = new(), handledItems = new();
            foreach (AbschnittTemplate item in ablaufplanungTemplate.Ablaufplan.Abschnitte)
            {
                // SingleOrDefault throws if two loaded rows share a section's V5ID, so each
                // section may be linked at most once per registration.
                MassnahmeplanungTn? existingItem = existingItems.SingleOrDefault(x => x.TechDaten.V5ID == item.Id);

                if (existingItem is null)
                {
                    MassnahmeplanungTn dbItem = new()
                    {
                        TeilnahmeverlaufID = tnId,
                        Thema = item.Thema,
                        Inhalt = item.Inhalt,
                        LuvSichtbar = item.IsInLuvSichtbar
                    };

                    // Queries the database, not the loaded list, so it also sees soft-deleted
                    // rows; a template the user deleted is therefore not created again.
                    if (db.MassnahmeplanungTn.Any(x =>
                        x.TeilnahmeverlaufID == tnId
                        && x.TechDaten.V5ID == item.Id))
                    {
                        Log.Warn($"TnAblaufplanungDataController::EnsureTemplatesAsync()-Vorlage mit Id {item.Id} existiert bereits in der Datenbank. Es wird keine neue Vorlage angelegt.");
                        continue;
                    }

                    dbItem.TechDaten.V5ID = item.Id;
                    db.MassnahmeplanungTn.Add(dbItem);
                    newItems.Add(dbItem);
                }
                else if (updateItems)
                {
                    existingItem.Thema = item.Thema;
                    existingItem.Inhalt = item.Inhalt;
                    existingItem.LuvSichtbar = item.IsInLuvSichtbar;
                }

                // Collects the matched row for the obsolete check below; for newly created
                // sections existingItem is null, and sections skipped by continue are not
                // recorded.
                handledItems.Add(existingItem);
            }

            // vorhandene Vorlagen, die nicht mehr in den existierenden Abschnitten sind
            MassnahmeplanungTn[] obsoleteTemplates = existingItems.Where(x => x.TechDaten.V5ID.HasValue && !handledItems.Any(y => y == x)).ToArray();
            // Example: existing rows with V5IDs 1, 2 and 3 against sections 1 and 2 leave the row
            // with V5ID 3 as obsolete and listed in the prompt.
            if (obsoleteTemplates.Any())
            {
                string inhalte = string.Join("<br/>", obsoleteTemplates.Select(x => x.Inhalt));
                MsgResult result = Msg.Show("Ablaufplanung", "Änderung der Vorgaben", $"Durch die BA wurden Änderungen an Förderzielbereichen und den Inhalten der LuV vorgenommen. Die das Entfernen folgender Planungsschritte zur Folge haben:<br/><br/>{inhalte}" +
                                            $"<br/><br/>Sollen die Planungsschritte gelöscht oder nur aus der LuV entfernt werden?<br/>Wenn Sie die Planungsschritte behalten, können Sie diese nachträglich immer noch löschen.",
                    new MsgCustomButtons { Button1Content = "Löschen", Button2Content = "Behalten", Button3Content = "Später entscheiden", MsgButtons = MsgButtons.YesNoCancel },
                    MsgIcons.Question,
                    MsgResult.Cancel);

                // Cancel leaves the rows untouched, so the same question comes back on the next
                // load.
                if (result != MsgResult.Cancel)
                {
                    foreach (MassnahmeplanungTn item in obsoleteTemplates)
                    {
                        if (result == MsgResult.Yes)
                        {
                            // Yes soft-deletes the row through its TechDaten rather than removing
                            // it from the table.
                            item.TechDaten.DeletedNow();
                        }
                        else
                        {
                            // nur aus der LuV entfernen
                            item.LuvSichtbar = false;
                            // Clearing V5ID turns the row into an ordinary step, so later syncs no
                            // longer treat it as obsolete.
                            item.TechDaten.V5ID = null;
                        }
                    }
                }
            }

            // The loop repeats the save only while the user answers Retry; any other answer leaves
            // the loop and the method returns an empty array.
            bool saveError = false;
            do
            {
                try
                {
                    await db.SaveChangesAsync();
                    if (newItems.Any())
                    {
                        // Refreshes the assignment cache for the registration only when rows were
                        // added.
                        UpdateZuordnungenCache(Tn.ID);
                    }
                    return newItems.ToArray();
                }
                catch (Exception ex)
                {
                    Log.Error(ex, $"TnAblaufplanungDataController::EnsureTemplatesAsync()-Exception: {ex.Message}");
                    saveError = Msg.Show("Ablaufplanung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                        MsgButtons.OK | MsgButtons.Cancel | MsgButtons.AbortRetryIgnore,
                        MsgIcons.Error,
                        MsgResult.Retry,
                        ex) == MsgResult.Retry;
                }
            }
            while (saveError);
        }
        return [];
    }

    internal async Task<PlanungsschrittViewModel[]> StartAddByAblaufplanAsync()
    {
        // Write access to the view and the edit command are both required before the dialog opens.
        if (!Managers.Permissions.PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, ViewPermissionId))
            return [];
        if (!Managers.Permissions.PermissionManager.ProtectCommand(ViewPermissionId, EditPermissionId))
            return [];

        // Ablaufplan auswählen
        var result = Dialog.ShowSelectDialog<IAblaufplanViewModel>(typeof(AblaufplänePage), "Ablaufplan auswählen");
        // Null means the user closed the selection dialog without choosing a plan.
        if (result is null)
            return [];

        // prüfen ob ablaufplan Inhalte hat
        if (!await CheckAblaufplanHasEntriesAsync(result.Id))
        {
            Msg.Show("Ablaufplanung", "Leerer Ablaufplan", "Der von Ihnen gewählte Ablaufplan hat keine Inhalte.<br/>Daher wird die Aktion abgebrochen.<br/>Wenden Sie sich ggfs. an Ihren Administrator.");
            return [];
        }

        // Nachfrage ob Zeiträume automatisch berechnet werden sollen
        MsgResult calculateZeiträumeResult = Msg.Show("Ablaufplanung", "Zeiträume automatisch berechnen", "Möchten Sie, dass die Zeiträume der Planungsschritte automatisch anhand der relativen Zeiträume des Ablaufplans und des Einstiegsdatums des Tn berechnet werden?", MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.Cancel);
        if (calculateZeiträumeResult == MsgResult.Cancel)
        {
            return [];
        }

        // No keeps going without periods; only Cancel aborts the whole action.
        bool calculateZeiträume = calculateZeiträumeResult == MsgResult.Yes;

        // Ablaufplan und chronologischen Ablaufplanabschnitte sichern/auswählen
        return await AddAblaufplanInhalteAsync(result, calculateZeiträume);
    }

    private async Task<bool> CheckAblaufplanHasEntriesAsync(int resultId)
    {
        await using QlDataContext db = ConnectionManager.NewDataContext();
        // Counts rows by plan ID only, without the deletion filter used when the sections are
        // copied.
        int lehrplanInhalteCount = await db.LehrpläneInhalte.Where(x => x.LehrplanID == resultId).CountAsync();
        return lehrplanInhalteCount > 0;
    }

    /// <summary>
    /// Creates one step per plan section in Reihenfolge order for the active registration. With
    /// calculateZeiträume, the periods are chained from the registration's start date. Returns view
    /// models for all built steps after the save loop ends.
    /// </summary>
    private async Task<PlanungsschrittViewModel[]> AddAblaufplanInhalteAsync(IAblaufplanViewModel ablaufplan, bool calculateZeiträume)
    {
        // Targets the registration from TeilnehmerOperations, not the controller's Tn.
        Teilnahmeverlauf activeTn = MainModule.TeilnehmerOperations.GetActiveRegistration();

        await using QlDataContext db = ConnectionManager.NewDataContext();
        LehrpläneInhalte[] chronologischeAblaufplanAbschnitte = await db.LehrpläneInhalte.AsNoTracking().Where(x => x.LehrplanID == ablaufplan.Id && x.TechDaten.Geloescht == false).OrderBy(x => x.Reihenfolge).ToArrayAsync();

        DateTime? startDate = null;
        if (calculateZeiträume)
        {
            // Start der Maßnahme (aus Tn)
            startDate = activeTn.Zeitraum.Von;
        }

        // Sized to the section count since each section yields exactly one step.
        List<MassnahmeplanungTn> handledItems = new(chronologischeAblaufplanAbschnitte.Length);

        // jetzt alle ItemPlanung als Kopie anlegen
        foreach (LehrpläneInhalte abschnitt in chronologischeAblaufplanAbschnitte)
        {
            MassnahmeplanungTn newItem = new()
            {
                TeilnahmeverlaufID = activeTn.ID,
            };

            // Topic fallback order: Kategorie, then Abschnittsname, then Abschnitt, each cut with
            // TrimString(100), and the literal "Planungsschritt" when all three are null or empty.
            if (!string.IsNullOrEmpty(abschnitt.Kategorie))
                // hier die Kategorie übernehmen
                newItem.Thema = abschnitt.Kategorie.TrimString(100);
            else if (!string.IsNullOrEmpty(abschnitt.Abschnittsname))
                // wenn keine Kategorie vorhanden, dann den Abschnittsnamen
                newItem.Thema = abschnitt.Abschnittsname.TrimString(100);
            else if (!string.IsNullOrEmpty(abschnitt.Abschnitt))
                // wenn auch kein Abschnittsname vorhanden ist, dann den Abschnitt
                newItem.Thema = abschnitt.Abschnitt.TrimString(100);
            else
                // falls all diese Felder leer sind...
                newItem.Thema = "Planungsschritt";

            // New steps always start as Waiting; the section's Thema becomes the step's Inhalt and
            // its Methode the step's Methoden.
            newItem.Status = (int)MassnahmePlanungStatus.Waiting;
            newItem.KompetenzID = abschnitt.KompetenzID;
            newItem.Inhalt = abschnitt.Thema;
            newItem.Methoden = abschnitt.Methode;

            // Zeitraum ermitteln, wenn ein Startdatum vorhanden ist und die Einheit gesetzt ist
            if (startDate.HasValue && abschnitt.Zeitraum.Einheit.HasValue && abschnitt.Zeitraum.Wert.HasValue)
            {
                // Example with start S: a 2-Wochen section gets S to S+14 days, the next starts at
                // S+15; a following 3-Tage section runs to S+18 days, and the one after starts at
                // S+19.
                var periodEnd = CalculatePeriodEnd(abschnitt, startDate.Value);

                newItem.Zeitraum.Von = startDate;
                newItem.Zeitraum.Bis = periodEnd;

                // The next section starts the day after this end; sections without unit or value
                // get no period and do not move the start.
                startDate = periodEnd.GetValueOrDefault().AddDays(1);
            }

            // neues Item-Objekt anhängen
            db.EntryBase.Add(newItem);
            handledItems.Add(newItem);
        }

        // The save is retried while the user picks Retry; with any other choice the loop ends and
        // the built items are returned regardless.
        bool error = false;
        do
        {
            try
            {
                await db.SaveChangesAsync();
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"TnAblaufplanungDataController::AddAblaufplanInhalte()-Exception: {ex.Message}");

                error = Msg.Show("Ablaufplanung", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.OK | MsgButtons.Cancel | MsgButtons.AbortRetryIgnore,
                    MsgIcons.Error,
                    MsgResult.Retry,
                    ex) == MsgResult.Retry;
            }
        }
        while (error);

        return handledItems.Select(i => new PlanungsschrittViewModel(i, Markierungen, false, false)).ToArray();
    }

    /// <summary>
    /// Adds the section's relative length to startDate by its unit; returns null when unit or value
    /// is missing, and stays null for a unit no case handles.
    /// </summary>
    private DateTime? CalculatePeriodEnd(LehrpläneInhalte abschnitt, DateTime startDate)
    {
        if (!abschnitt.Zeitraum.Einheit.HasValue || !abschnitt.Zeitraum.Wert.HasValue)
        {
            return null;
        }

        DateTime? periodEnd = null;
        switch ((ZeitraumEinheiten2)abschnitt.Zeitraum.Einheit.Value)
        {
            case ZeitraumEinheiten2.Minuten:
                periodEnd = startDate.AddMinutes(abschnitt.Zeitraum.Wert.Value);
                break;

            case ZeitraumEinheiten2.Stunden:
                periodEnd = startDate.AddHours(abschnitt.Zeitraum.Wert.Value);
                break;

            case ZeitraumEinheiten2.Tage:
                periodEnd = startDate.AddDays(abschnitt.Zeitraum.Wert.Value);
                break;

            case ZeitraumEinheiten2.Wochen:
                // Weeks become days, so a value of 1.5 adds 10.5 days.
                periodEnd = startDate.AddDays(abschnitt.Zeitraum.Wert.Value * 7);
                break;

            case ZeitraumEinheiten2.Monate:
                // Months, quarters, half years and years round the value first with Math.Round's
                // default half-to-even rule: 2.5 becomes 2 and 3.5 becomes 4, so 2.5 Quartale add
                // 6 months.
                periodEnd = startDate.AddMonths((int)Math.Round(abschnitt.Zeitraum.Wert.Value));
                break;

            case ZeitraumEinheiten2.Quartale:
                periodEnd = startDate.AddMonths((int)Math.Round(abschnitt.Zeitraum.Wert.Value) * 3);
                break;

            case ZeitraumEinheiten2.Halbjahre:
                periodEnd = startDate.AddMonths((int)Math.Round(abschnitt.Zeitraum.Wert.Value) * 6);
                break;

            case ZeitraumEinheiten2.Jahre:
                periodEnd = startDate.AddYears((int)Math.Round(abschnitt.Zeitraum.Wert.Value));
                break;

            case ZeitraumEinheiten2.UE45:
                // The value is multiplied by the client's UEMinutes setting; with 45 there, a
                // value of 4 adds 180 minutes.
                periodEnd = startDate.AddMinutes(abschnitt.Zeitraum.Wert.Value * App.ClientDbSettings.UEMinutes);
                break;
        }

        return periodEnd;
    }

    /// <summary>
    /// async void: runs as fire-and-forget from the UI, and the callback fires only after the
    /// update finishes, never when the user declines.
    /// </summary>
    internal async void StartUpdateTemplates(Action? updateTemplatesCompletedCallback)
    {
        MsgResult userResult = Msg.Show("Ablaufplanung", "Vorgehensweise bestätigen", "Die Förderzielbereiche werden im Folgenden aktualisiert.<br/><br/>Dabei werden ggf. geänderte Werte überschrieben." +
            $"<br/><br/>Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Question);
        if (userResult != MsgResult.Yes)
            return;

        await UpdateTemplatesAsync();
        updateTemplatesCompletedCallback?.Invoke();
    }

    private async Task UpdateTemplatesAsync()
    {
        await using QlDataContext db = ConnectionManager.NewDataContext();
        Teilnahmeverlauf activeTn = MainModule.TeilnehmerOperations.GetActiveRegistration();
        int tnId = activeTn.ID;

        MassnahmeplanungTn[] existingItems = await GetAblaufplanungTnQuery(db, tnId).ToArrayAsync();
        // Passes updateItems true, so matched templates get central Thema, Inhalt and LuV
        // visibility overwritten, including local edits.
        await EnsureTemplatesAsync(db, existingItems, tnId, true);
    }

    /// <summary>
    /// Offers a BvB registration the templates of its predecessor when it has none of its own.
    /// Requires the predecessor and its order to exist undeleted, the order type to map to the same
    /// Auftragstyp and the user to confirm.
    /// </summary>
    private async Task EnsureBvbOptionAsync(Teilnahmeverlauf activeTn, QlDataContext db)
    {
        #region Vorgabe aus vorhandenem TN übernehmen
        // Only BvB registrations that follow another registration are considered.
        if (IsBvB && activeTn.FolgeVonID is not null)
        {
            // hat der TN bereits Förderzielbereiche, dann nichts übernehmen
            if (await db.EntryBase.OfType<MassnahmeplanungTn>().AnyAsync(x => x.TeilnahmeverlaufID == activeTn.ID && x.TechDaten.V5ID.HasValue && x.TechDaten.Geloescht == false))
                return;

            // Reading FolgeVonID.Value is safe here because the outer condition checked it for
            // null.
            int preTnId = activeTn.FolgeVonID.Value;
            // hat der TN Vormaßnahme eine BvB-Maßnahme, dann prüfen ob Förderzielbereiche vorhanden sind
            Teilnahmeverlauf? preTn = await db.Teilnahmeverlauf.AsNoTracking().SingleOrDefaultAsync(x => x.ID == preTnId && x.TechDaten.Geloescht == false);
            if (preTn is not null)
            {
                AuftraegeTypen? preTnAuftragstyp = await db.Auftraege
                                                    .AsNoTracking()
                                                    .Where(x => x.ID == preTn.AuftragID && x.TechDaten.Geloescht == false)
                                                    .Select(x => x.Typ)
                                                    .SingleOrDefaultAsync();
                if (preTnAuftragstyp is not null)
                {
                    // The predecessor's order type must map to the current Auftragstyp, so
                    // templates are only copied between registrations of the same type.
                    var preTnAuftragstypEnum = AufträgeManager.GetAuftragstyp(preTnAuftragstyp);
                    if (preTnAuftragstypEnum == Auftragstyp)
                    {
                        // Keeps only the predecessor's non-deleted rows that carry a V5ID, i.e.
                        // its templates.
                        MassnahmeplanungTn[] foerderzielbereiche = (await GetAblaufplanungTnQuery(db, preTnId).ToArrayAsync()).Where(x => x.TechDaten.V5ID.HasValue).ToArray();
                        // The question is shown only when such rows exist; declining leaves the
                        // registration empty so EnsureTemplatesAsync creates fresh templates.
                        if (foerderzielbereiche.Any() && Msg.Show("Ablaufplanung", "Vorgehensweise bestätigen", "Die Vormaßnahme ist ebenfalls eine BvB-Maßnahme, die Förderzielbereiche enthält.<br/><br/>Wollen Sie die Förderzielbereiche übernehmen?",
                                MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
                        {
                            // hole bestehende Förderzielbereiche
                            await CopyFörderzielbereicheAsync(activeTn, db, foerderzielbereiche);
                        }
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Copies by building a view model from each source row, reassigning it to the active
    /// registration and writing its values into a new entity; all rows are saved in one
    /// SaveChangesAsync call without a retry prompt.
    /// </summary>
    private async Task CopyFörderzielbereicheAsync(Teilnahmeverlauf activeTn, QlDataContext db, MassnahmeplanungTn[] förderzielbereiche)
    {
        foreach (MassnahmeplanungTn item in förderzielbereiche)
        {
            PlanungsschrittViewModel planungsschrittViewModel = new (item, Markierungen, false, false);
            planungsschrittViewModel.TeilnahmeverlaufId = activeTn.ID;

            MassnahmeplanungTn newDataItem = new MassnahmeplanungTn() { TeilnahmeverlaufID = activeTn.ID };
            planungsschrittViewModel.WriteValues(newDataItem);
            db.EntryBase.Add(newDataItem);
        }
        await db.SaveChangesAsync();
    }

    /// <summary>
    /// async void entry point: checks the copy permission, checks linked Leistungen once, then lets
    /// the user pick target registrations; the current registration's ID is passed to the dialog in
    /// an array.
    /// </summary>
    internal async void StartCopyOrFillToTnAsync(PlanungsschrittViewModel[] items, Action? completedAction)
    {
        if (!Managers.Permissions.PermissionManager.ProtectCommand(ViewPermissionId, CopyToTnPermissionId))
            return;

        bool copyLinkedLeistungen = await CheckLinkedLeistungenForCopyAsync(items);

        // wir kopieren in mehrere Ziel-TNs
        Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Tn auswählen (Liste gem. Personenfilter)", async (x) =>
        {
            // Runs inside the dialog callback after the user has picked targets; completedAction
            // fires only after the copy is awaited.
            await CopyToTnAsync(items, x.ToArray(), copyLinkedLeistungen);
            completedAction?.Invoke();
        }, 0, new[] { Tn.ID }, new Teilnahmestatus[1]);
    }
}
