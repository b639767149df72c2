/*
 * Backs a management grid of person records of the types Teilnehmer, Mitarbeiter, Mitglieder and
 * Fälle for the current tenant. It loads rows, confirms and dispatches delete and restore
 * commands, walks the user through releasing EMAW assignments, builds print payloads and merges
 * duplicate persons. Loading picks the entity subtype from the filter's current person type,
 * queries a new data context and flattens each person into a DataManagerRowEntry held in Items.
 * Every action takes SelectedItems, and for merging also SelectedItem, as its input, so the
 * selection must be set before an action is called.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Extensions.Logging;
using Raldero.Components.Dialogs;
using Raldero.Components.MVVM;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application;
using Priletra.life.Managers.Data.Application.Commands;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Exceptions;
using System.Threading.Tasks;
using Raldero.Types.Contexts.Persistence.PersonenService;

namespace Priletra.life.Managers.Data;

/// <summary>
/// Fills in the DataManagerContextBase hooks for persons; list state (Items, SelectedItems,
/// SelectedItem) and the services used here come from the base.
/// </summary>
public class PersonenDataManagerContext : DataManagerContextBase
{
    #region Ctors

    public PersonenDataManagerContext(Func<IDialogService> service) : base(service) { }

    #endregion Ctors

    #region Public methods

    public override async Task LoadDataAsync()
    {
        // The default arm covers Teilnehmer as well as any person type not named above.
        Items = TeilnehmerFilter.TnFilterListe.CurrentPersonType switch
        {
            Raldero.Types.Enums.PersonenFilterMode.Faelle => await GetDataAsync<Fälle>(),
            Raldero.Types.Enums.PersonenFilterMode.Mitarbeiter => await GetDataAsync<Mitarbeiter>(),
            Raldero.Types.Enums.PersonenFilterMode.Mitglieder => await GetDataAsync<Mitglieder>(),
            _ => await GetDataAsync<Teilnehmer>()
        };
    }

    public override async Task DeleteEntriesAsync()
    {
        try
        {
            // A single selection names the person; several selections give only the count, e.g.
            // three rows produce "die gewählten 3 Einträge".
            var listEntry = SelectedItems.Count == 1
                ? $"dass Sie die Stammdaten von {SelectedItems.First().Name}"
                : $"dass Sie die gewählten {SelectedItems.Count} Einträge";

            var dialogResult = Msg.Show("Bestandsmanager", "Löschvorgang bestätigen",
                $"Sind Sie sich sicher, {listEntry} löschen möchten?", MsgButtons.YesNo, MsgIcons.Question,
                 MsgResult.None);
            // A No answer ends the method before any command runs.
            if (dialogResult == MsgResult.No)
            {
                return;
            }

            // PersonIds go into a HashSet, so a person selected in two rows is sent once.
            await CommandService.ExecuteAsync(new DeletePersonCommand(SelectedItems.Select(x => x.PersonId).ToHashSet()));
        }
        catch (UserCanceledActionException e)
        {
            // A cancellation raised inside the command is only logged, with no error dialog.
            Log.Info(e);
        }
        catch (Exception ex)
        {
            // Any other failure is shown to the user rather than rethrown, so callers never see a
            // faulted task from this method.
            Msg.Show("Bestandsmanager", "Fehler beim Löschen", ex.Message, icon: MsgIcons.Error, exception: ex);
        }
    }

    /// <summary>
    /// Same flow as DeleteEntriesAsync, but it confirms a restore and sends a RestorePersonCommand.
    /// </summary>
    public override async Task RestoreEntriesAsync()
    {
        try
        {
            var listEntry = SelectedItems.Count == 1
                ? $"dass Sie die Stammdaten von {SelectedItems.First().Name}"
                : $"dass Sie die gewählten {SelectedItems.Count} Einträge";

            var dialogResult = Msg.Show("Bestandsmanager", "Wiederherstellung bestätigen",
                $"Sind Sie sich sicher, {listEntry} wiederherstellen möchten?", MsgButtons.YesNo, MsgIcons.Information,
                 MsgResult.None);
            if (dialogResult == MsgResult.No)
            {
                return;
            }

            await CommandService.ExecuteAsync(new RestorePersonCommand(SelectedItems.Select(x => x.PersonId).ToHashSet()));
        }
        catch (UserCanceledActionException e)
        {
            Log.Info(e);
        }
        catch (Exception ex)
        {
            Msg.Show("Bestandsmanager", "Fehler beim Wiederherstellen", ex.Message, icon: MsgIcons.Error, exception: ex);
        }

    }

    /// <summary>
    /// Not async, so it returns completed tasks directly and reports exceptions by returning a
    /// faulted task.
    /// </summary>
    public override Task FreeEmawEntriesAsync()
    {
        try
        {
            var TnIDs = SelectedItems.Select(x => x.PersonId).Distinct().ToHashSet();

            var eintragAnzahl = SelectedItems.Count == 1
                        ? $"des ausgewählten Tn"
                        : $"der {SelectedItems.Count} ausgewählten Tn";

            // Button1 and Button2 choose whether sent messages are deleted or kept, and Button3
            // cancels; Button2 is preselected.
            var resultHandlingMsg = Msg.Show("EMAW-Daten freigeben", "EMAW-Daten freigeben",
                $"Möchten Sie die EMAW-Zuordnung(en) {eintragAnzahl} wirklich löschen und damit die Nachrichten freigeben?<br />" +
                $"Sie können das Löschen nicht rückgängig machen. Etwaig zugeordnete EMAW-Nachrichten werden wieder als unbearbeitete Nachrichten in den EMAW-Nachrichten aufgelistet.<br />" +
                $"Entscheiden Sie, was mit den gesendeten Nachrichten passieren soll.", new MsgCustomButtons() { MsgButtons = MsgButtons.MultipleButtons, Button1Content = "Gesendete löschen", Button2Content = "Gesendete behalten", Button3Content = "Abbrechen" }, MsgIcons.Question, MsgResult.Button2);

            // Only Button3 stops here; both other choices go on to the second confirmation.
            if (resultHandlingMsg == MsgResult.Button3)
            {
                return Task.CompletedTask;
            }

            eintragAnzahl = SelectedItems.Count == 1
                        ? $"der ausgewählte Tn eingebucht ist"
                        : $"die {SelectedItems.Count} ausgewählten Tn eingebucht sind";

            // The second dialog preselects No and warns that assignments in all of the selected
            // persons' measures are removed.
            resultHandlingMsg = Msg.Show("EMAW-Daten freigeben", "EMAW-Daten freigeben",
                $"Es werden die Zuordnungen zu allen Maßnahmen, in denen {eintragAnzahl} , entfernt." +
                "<br />Sie können das Löschen nicht rückgängig machen. Um nur bestimmte Maßnahmen freizugeben, wählen Sie mindestens eine maßnahmeabhängige Spalte (z.B. Maßnahme) aus. Dennoch fortfahren?", MsgButtons.YesNo, MsgIcons.Question,
                 MsgResult.No);

            // Anything but an explicit Yes, including closing the dialog, ends the flow.
            if (resultHandlingMsg != MsgResult.Yes)
            {
                return Task.CompletedTask;
            }

            // Asks for a reason for the removal as the final step after both confirmations.
            GetReason("Aus welchem Grund sollen die von Ihnen gewählten Daten gelöscht werden?");

            return Task.CompletedTask;
        }
        catch (Exception ex)
        {
            // Wraps a synchronous exception in the returned task so an awaiting caller sees it
            // when awaiting.
            return Task.FromException(ex);
        }
    }
    #endregion Public methods

    #region Private members

    /// <summary>
    /// Builds a tenant-scoped query for the subtype T, optionally narrows it to the filter's IDs,
    /// drops expired deletions and maps each person to a grid row.
    /// </summary>
    private async Task<List<DataManagerRowEntry>> GetDataAsync<T>()
    {
        // A new context per load is disposed when the method ends; AsNoTracking below keeps the
        // loaded rows detached from it.
        await using var ctx = ConnectionManager.NewDataContext();
        int tenantId = IdentityManager.ClientId;

        var retentionTime = MandantDbSettings.Default.RetentionPeriodDays;

        IQueryable<PersonenBase> q;

        if (typeof(T) == typeof(Teilnehmer))
        {
            // Teilnehmer filter on MandantenID, while the other subtypes filter on MandantID.
            q = ctx.Set<PersonenBase>()
                .OfType<Teilnehmer>()
                .Where(x => x.MandantenID == tenantId);
        }
        else if (typeof(T) == typeof(Mitarbeiter))
        {
            q = ctx.Set<PersonenBase>()
                .OfType<Mitarbeiter>()
                .Where(x => x.MandantID == tenantId);
        }
        else if (typeof(T) == typeof(Mitglieder))
        {
            q = ctx.Set<PersonenBase>()
                .OfType<Mitglieder>()
                .Where(x => x.MandantID == tenantId);
        }
        else if (typeof(T) == typeof(Fälle))
        {
            q = ctx.Set<PersonenBase>()
                .OfType<Fälle>()
                .Where(x => x.MandantID == tenantId);
        }
        else
        {
            // Any other T falls back to the Teilnehmer query.
            q = ctx.Set<PersonenBase>()
                .OfType<Teilnehmer>()
                .Where(x => x.MandantenID == tenantId);
        }

        if (UseTnFilter)
        {
            var filteredIds = TeilnehmerFilter.GetFilteredTnIDs().ToHashSet();
            // The ID set is captured by the expression so the provider can translate Contains into
            // an IN-style condition.
            q = q.Where(x => filteredIds.Contains(x.ID));
        }

        // Soft-deleted persons stay visible during the retention period: with 30 days, a person
        // deleted 10 days ago is kept and one deleted 40 days ago is dropped.
        var items = await q
            .AsNoTracking()
            .Where(x =>
                (x.TechDaten.Geloescht == false) ||
                (x.TechDaten.GeloeschtDatum.Value.AddDays(retentionTime) >= DateTime.Now)
            )
            .Select(x => new
            {
                x.Geburtsdatum,
                PersonId = x.ID,
                x.Name,
                RVNummer = x.Infos.Rentenversicherungsnummer,
                SVNummer = x.Infos.SVNr,
                x.TechDaten,
                Refnr = x.Referenznummern.Select(r => new { r.Wert, r.ArtID }),
                Auftraege = x.Registrierungen.Select(r => new { r.ID, r.Auftrag.Anzeigename }).ToList()
            }).ToListAsync();

        // Reference numbers are matched by ArtID in memory; for each type id the first value wins,
        // and a person without one gets null.
        return items.Select(x => new DataManagerRowEntry
        {
            Geburtsdatum = x.Geburtsdatum,
            PersonId = x.PersonId,
            Name = x.Name,
            RVNummer = x.RVNummer,
            SVNummer = x.SVNummer,
            TechDaten = x.TechDaten,
            Aktenzeichen = x.Refnr.FirstOrDefault(r => r.ArtID == 9)?.Wert,//RefArtID=9 is Aktenzeichen for Fälle
            BAKdNr = x.Refnr.FirstOrDefault(r => r.ArtID == 1)?.Wert,
            Bedarfsgemeinschaftsnummer = x.Refnr.FirstOrDefault(r => r.ArtID == 37)?.Wert,
            BANr = x.Refnr.FirstOrDefault(r => r.ArtID == 22)?.Wert,
            Auftraege = x.Auftraege.Select(a => new DataManagerRowEntry.AuftragEntry(a.Anzeigename, a.ID)).ToArray()
        })
        .ToList();
    }

    /// <summary>
    /// Removes EMAW assignments of non-deleted registrations for the given persons, resets or
    /// deletes the linked events, saves once and reports success.
    /// </summary>
    private async Task FreeEmawEntriesCoreAsync(HashSet<int> TnIDs, bool deleteSend)
    {
        await using var qlContext = ConnectionManager.NewDataContext();

        var emawDatas = await qlContext.TeilnehmerEmawDaten
            .Where(x => TnIDs.Contains(x.Registrierung.TeilnehmerID.Value)
            && x.Registrierung.TechDaten.Geloescht == false)
            .OrderByDescending(x => x.ID)
            .ToArrayAsync();

        // Entries without a CoSachID are left out, so only events linked by a CoSachID are
        // touched.
        var CosachIds = emawDatas.Where(x => x.Kundendaten.CoSachID != null)
                              .Select(x => x.Kundendaten.CoSachID.Value)
                              .Distinct()
                              .ToHashSet();

        // The events are tracked by this context, so status changes made in the loop are written
        // by the single SaveChangesAsync.
        var ereignisse = qlContext.Ereignisse
            .Where(x => x.Kunde.CoSachID != null && CosachIds.Contains(x.Kunde.CoSachID.Value))
            .ToArray();

        foreach (var DataItem in emawDatas)
        {
            var TrfNr = DataItem.Traeger.Traegernummer;
            var MrfNr = DataItem.Massnahme.Massnahmenummer;
            // Entries without a CoSachID are still logged, with a placeholder text in place of the
            // ID.
            var cosachID = DataItem.Kundendaten.CoSachID != null ? $"{DataItem.Kundendaten.CoSachID}" : $"- keine CosachID -";
            var KsNr = DataItem.Kundendaten.Kundennummer;
            var MsgInfo = deleteSend ? $" - gesendete Nachrichten wurden gelöscht" : $"";

            Log.Info($"EMAW-Daten gelöscht: {cosachID} BANr: {KsNr} TRF: {TrfNr.ToStringExtended()} MRF: {MrfNr.ToStringExtended()} {MsgInfo}");

            if (DataItem.Kundendaten.CoSachID != null)
            {
                var emawEintraege = ereignisse.Where(x => x.Kunde.CoSachID.Value == DataItem.Kundendaten.CoSachID.Value);

                foreach (var item in emawEintraege)
                {
                    // Events with a status below 10 are reset to 0; the others are soft-deleted
                    // only when deleteSend is true and otherwise stay unchanged.
                    if (item.Status < 10)
                    {
                        item.Status = 0;
                    }
                    else
                    {
                        if (deleteSend)
                        {
                            item.TechDaten.DeletedNow();
                        }
                    }
                }
            }

            // The assignment row itself is removed whatever happens to its events.
            qlContext.TeilnehmerEmawDaten.Remove(DataItem);
        }
        await qlContext.SaveChangesAsync();

        // The success text counts SelectedItems, not the IDs passed in.
        var eintragAnzahl = SelectedItems.Count == 1
                    ? $"des ausgewählten Tn"
                    : $"der {SelectedItems.Count} ausgewählten Tn";

        Msg.Show("EMAW-Daten freigeben", "EMAW-Daten freigeben", $"Die Zuordnung zu den EMAW-Nachrichten aller Maßnahmen {eintragAnzahl} wurden erfolgreich entfernt.");
    }
    #endregion

    /// <summary>
    /// Maps the print names shown to the user to sub ids; a new dictionary is built on each access.
    /// </summary>
    protected override Dictionary<string, PrintSubIds> SubIdByNames => new Dictionary<string, PrintSubIds>()
    {
            { "Löschprotokoll", PrintSubIds.PersonDelete },
            { "Wiederherstellungsprotokoll", PrintSubIds.PersonRestore },
            { "EMAW-Daten Freigabeprotokoll", PrintSubIds.PersonEMAWFree },
    };

    protected override IPrintContextCreatorPayload CreatePayload(PrintSubIds vmSelectedSubId, bool isDesign)
    {
       // Delete and restore protocols share the same payload type; any sub id outside these three
       // has no arm, and the switch expression then throws.
       return vmSelectedSubId switch
       {
           PrintSubIds.PersonDelete => new TeilnehmerIdsPayload(SelectedItems.Select(p => p.PersonId).ToHashSet(), "Design", isDesign),
           PrintSubIds.PersonRestore => new TeilnehmerIdsPayload(SelectedItems.Select(p => p.PersonId).ToHashSet(), "Design", isDesign),
           PrintSubIds.PersonEMAWFree => new FreeEmawPersonsPayload(SelectedItems.Select(p => p.PersonId).ToHashSet(), "Design", false, isDesign),
       };
    }

    public override string BusyText
    {
        get { return "Empfange Personendaten..."; }
    }

    public async Task MergePersonsAsync()
    {
        // SelectedItem becomes the primary person and every other selected row a secondary one.
        var primaryPerson = SelectedItem;
        var SecondaryPersons = SelectedItems.Except(new [] { SelectedItem }).ToArray();
        // The finally clears the busy state even when the user declines, before SetBusy has been
        // called.
        try
        {
            var dialogResult = Msg.Show("Bestandsmanager", "Personen zusammenführen", $"Zusammenführen folgender Bestände:<br/><br/>Primäre Person:<br/>{GetDisplayName(primaryPerson)} ({primaryPerson.PersonId})<br/><br/>Sekundäre Person(en):<br/>{string.Join("<br/>", SecondaryPersons.Select(x => $"{GetDisplayName(x)} ({x.PersonId})"))}",
                MsgButtons.YesNo, MsgIcons.Question,
                 MsgResult.No);
            // Only an explicit Yes continues; No is preselected.
            if (dialogResult != MsgResult.Yes)
            {
                return;
            }

            SetBusy("Zusammenführen wird ausgeführt...");
            try
            {
                // A failure propagates to the caller, and then the secondary rows stay in Items.
                await MergePersons(primaryPerson.PersonId, SecondaryPersons.Select(x => x.PersonId));
            }
            catch (Exception)
            {
                throw;
            }
            // Secondary rows leave the grid only after the merge has succeeded.
            foreach (var SecondaryPerson in SecondaryPersons)
            {
                Items.Remove(SecondaryPerson);
            }
        }
        finally
        {
            ClearBusy();
        }

        static string GetDisplayName(DataManagerRowEntry x) => $"{x.Name}, {x.Vorname}";
    }

    /// <summary>
    /// Checks the user accounts first, then moves addresses, bank details, responsibilities and
    /// action items from each secondary person to the primary and soft-deletes the secondaries.
    /// </summary>
    private async Task MergePersons(int primaryId, IEnumerable<int> secondaryIds)
    {
        await using var ctx = ConnectionManager.NewDataContext();
        // Materialising the IDs once gives a fixed set for the repeated Contains queries and loop
        // below.
        secondaryIds = secondaryIds.ToHashSet();

        //User
        if (await ctx.User.SingleOrDefaultAsync(x => x.ID == primaryId) == null)
        {
            var users = await ctx.User.Where(x => secondaryIds.Contains(x.ID)).ToArrayAsync();
            // With no user on the primary, one secondary user is moved to the primary ID and saved
            // right away; two or more stop the merge before anything else changes.
            switch (users.Length)
            {
                case 0:
                    break;
                case 1:
                    var SecUserId = users.First().ID;
                    var secUsers = await ctx.User.Where(u => u.ID == SecUserId).ToArrayAsync();
                    foreach (var u in secUsers)
                    {
                        u.ID = primaryId;
                    }
                    await ctx.SaveChangesAsync();
                    break;
                default:
                    throw new InvalidOperationException($"Es gibt {users.Length} Benutzer in der Auswahl. Es ist nur einer erlaubt.");
            }
        }
        else
        {
            var users = ctx.User.Where(x => secondaryIds.Contains(x.ID));
            if (await users.AnyAsync())
            {
                // If the primary already has a user, any user among the secondaries stops the
                // merge before data is moved.
                throw new InvalidOperationException($"Der primären Person ist bereits ein Benutzer zugeordnet. Es gibt aber noch {users.Count()} Benutzer in der Auswahl. Das ist nicht erlaubt.");
            }
        }

        //Adresses
        foreach (int secondaryId in secondaryIds)
        {
            var adressen = await ctx.PersonenAdressen.Where(p => p.PersonID == secondaryId).ToArrayAsync();
            foreach (var a in adressen)
            {
                a.PersonID = primaryId;
                // Moved addresses lose both flags so they don't compete with the primary person's
                // own main and correspondence addresses.
                a.IstHauptanschrift = false;
                a.IstKorrespondenzanschrift = false;
            }

            //Bankverbindungen
            var bankvs = await ctx.Bankverbindungen.Where(p => p.PersonID != null && p.PersonID.Value == secondaryId).ToArrayAsync();
            foreach (var b in bankvs)
            {
                b.PersonID = primaryId;
                // Moved bank details are all given NutzungsartID 8.
                b.NutzungsartID = 8;
            }

            //Zuständige Mitarbeiter
            var zustaendigkeiten = await ctx.ZustaendigkeitenBase.Where(p => p.MitarbeiterID != null && p.MitarbeiterID.Value == secondaryId).ToArrayAsync();
            foreach (var z in zustaendigkeiten)
            {
                // Responsibilities where the secondary is the assigned employee now point to the
                // primary.
                z.MitarbeiterID = primaryId;
            }

            //Handlungsbedarf Event
            var hbEvent = await ctx.EntryBase.Where(p => p.Handlungsbedarf.ZustaendigkeitUser != null && p.Handlungsbedarf.ZustaendigkeitUser.Value == secondaryId).ToArrayAsync();
            foreach (var hb in hbEvent)
            {
                // Open action items assigned to the secondary person are handed over to the
                // primary.
                hb.Handlungsbedarf.ZustaendigkeitUser = primaryId;
            }

            //Handlungsbedarf Entry
            var hbEntry = await ctx.EintraegeBase.Where(p => p.Handlungsbedarf.ZustaendigkeitUser != null && p.Handlungsbedarf.ZustaendigkeitUser.Value == secondaryId).ToArrayAsync();
            foreach (var hb in hbEntry)
            {
                hb.Handlungsbedarf.ZustaendigkeitUser = primaryId;
            }

            // set secondary person to deleted
            var persons = await ctx.PersonenBase.Where(p => secondaryIds.Contains(p.ID)).ToArrayAsync();
            foreach (var p in persons)
            {
                // Secondary persons are soft-deleted through DeletedNow, not removed.
                p.TechDaten.DeletedNow();
            }

            // Changes are saved at the end of each pass, so a failure in a later pass leaves
            // earlier passes and any moved user already written.
            await ctx.SaveChangesAsync();
        }
    }
}
