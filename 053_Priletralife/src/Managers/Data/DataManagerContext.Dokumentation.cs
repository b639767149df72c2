/*
 * Lists the participations of the current tenant's persons and offers delete, restore, batch-edit
 * and print actions on the rows the user selects. LoadDataAsync replaces Items with the result of
 * a single read-only query, whose person type comes from the participant filter's current mode.
 * Delete, restore and batch edit each ask for confirmation first and then pass one command to
 * CommandService. That command is built from the selected rows' TeilnahmeId values, or from the
 * rows themselves. Print payloads are chosen by the sub ids that SubIdByNames maps from display
 * names.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application.Commands;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Exceptions;

namespace Priletra.life.Managers.Data;

/// <summary>
/// Specialises the shared data manager base for participation records, supplying the columns that
/// can be edited, the query, the print mapping and the three commands.
/// </summary>
public class DokumentationDataManagerContext : DataManagerContextBase
{
    #region ========== Constructors ==========

    public DokumentationDataManagerContext(Func<IDialogService> service) : base(service)
    {
    }

    #endregion

    #region ========== Properties ==========

    /// <summary>
    /// A new list is built on every access. Each getter turns a row value into a string, so a row
    /// without FoerderZeitraum yields null for the funding start and end.
    /// </summary>
    public override List<EditableProperty> EditableProperties =>
    [
        new DateTimeEditableProperty("Einstiegsdatum", static x => x.Eintrittsdatum.ToString()),
        new DateTimeEditableProperty("Ausstiegsdatum", static x => x.Ausstiegsdatum.ToString()),
        new DateTimeEditableProperty("Förderbeginn", static x => x.FoerderZeitraum?.Von.ToString()),
        new DateTimeEditableProperty("Förderende", static x => x.FoerderZeitraum?.Bis.ToString()),
        new DokumentationsStatusEditableProperty("Status", static x => x.Status.ToString()),
    ];

    public override string BusyText => "Dokumentationsdaten werden abgerufen...";

    #endregion

    #region ========== Methods ==========

    public override async Task LoadDataAsync()
    {
        // Replaces the whole collection rather than merging, so rows removed in the database
        // disappear on reload.
        Items = await GetDataAsync();
    }

    private async Task<List<DataManagerRowEntry>> GetDataAsync()
    {
        var tenantId = IdentityManager.ClientId;

        // The context is disposed when the method returns, so the query has to be fully
        // materialised by ToListAsync before that point.
        await using var context = ConnectionManager.NewDataContext();

        var setBase = context.Set<PersonenBase>();

        IQueryable<PersonenBase> personenbase;
        // Any mode not listed falls back to participants. Participants filter on MandantenID,
        // while the other person types filter on MandantID.
        switch (TeilnehmerFilter.TnFilterListe.CurrentPersonType)
        {
            case Raldero.Types.Enums.PersonenFilterMode.Fälle:
                // AsNoTracking fits here because the rows are read-only snapshots; changes go
                // through commands rather than through this context.
                personenbase = setBase.OfType<Fälle>().AsNoTracking().Where(x => x.MandantID == tenantId);
                break;
            case Raldero.Types.Enums.PersonenFilterMode.Mitarbeiter:
                personenbase = setBase.OfType<Mitarbeiter>().AsNoTracking().Where(x => x.MandantID == tenantId);
                break;
            case Raldero.Types.Enums.PersonenFilterMode.Mitglieder:
                personenbase = setBase.OfType<Mitglieder>().AsNoTracking().Where(x => x.MandantID == tenantId);
                break;
            case Raldero.Types.Enums.PersonenFilterMode.Teilnehmer:
                personenbase = setBase.OfType<Teilnehmer>().AsNoTracking().Where(x => x.MandantenID == tenantId);
                break;
            default:
                personenbase = setBase.OfType<Teilnehmer>().AsNoTracking().Where(x => x.MandantenID == tenantId);
                break;
        }

        var setPersonenBase = personenbase;
        // Soft-deleted participations stay listed for this many days after GeloeschtDatum. With 30
        // days, a participation deleted at noon on day X shows until noon on day X+30, because the
        // comparison uses the current time.
        var retentionTime = MandantDbSettings.Default.RetentionPeriodDays;
        // The query below checks useTnFilter first, so turning the filter off returns every
        // participation of the matched persons, while an empty set with the filter on returns none.
        var useTnFilter = UseTnFilter;
        // Hash sets give the Contains check in the query a set of ids to test against.
        var tnvIds = UseTnFilter ? TeilnehmerFilter.GetFilteredTvIDs().ToHashSet() : [];
        var tnIds = UseTnFilter ? TeilnehmerFilter.GetFilteredTnIDs().ToHashSet() : [];

        // Persons flagged Geloescht are dropped entirely, together with all of their
        // participations, whatever the participations' own deletion state. Each surviving
        // participation becomes one row, so a person with three participations appears three
        // times.
        var result = await setPersonenBase
            .Where(p => p.TechDaten.Geloescht == false)
            .SelectMany(p => p
                .Registrierungen
                .Where(t => !useTnFilter || tnvIds.Contains(t.ID))
                .Where(t => t.TechDaten.GeloeschtDatum == null ||
                            t.TechDaten.GeloeschtDatum.Value.AddDays(retentionTime) >= DateTime.Now)
                .Select(t => new DataManagerRowEntry
                {
                    Vorname = p.Name.Vorname,
                    Nachname = p.Name.Nachname,
                    TeilnahmeId = t.ID,
                    TechDaten = t.TechDaten,
                    SVNummer = p.Infos!.SVNr,
                    Status = (Raldero.Types.Enums.Teilnahmestatus)t.Status,
                    RVNummer = p.Infos!.Rentenversicherungsnummer,
                    Projekt = t.Auftrag.Anzeigename,
                    PersonId = p.ID,
                    Name = p.Name,
                    Geburtsdatum = p.Geburtsdatum,
                    FoerderZeitraum = t.FoerderZeitraum,
                    Eintrittsdatum = t.Zeitraum.Von,
                    Bedarfsgemeinschaftsnummer = p.Referenznummern.FirstOrDefault(r => r.ArtID == 37)!.Wert,
                    Ausstiegsdatum = t.Zeitraum.Bis,
                    AuftragId = t.AuftragID ?? -1
                }))
            .ToListAsync();

        // An empty list is returned when nothing matches; it is never null.
        return result;
    }

    /// <summary>
    /// The keys are the names offered for printing, and each maps to the sub id that CreatePayload
    /// switches on.
    /// </summary>
    protected override Dictionary<string, PrintSubIds> SubIdByNames => new()
    {
        { "Löschprotokoll", PrintSubIds.DocumentationDelete },
        { "Wiederherstellungsprotokoll", PrintSubIds.DocumentationRestore },
        { "Stapelverarbeitungsprotokoll", PrintSubIds.DocumentationBatchEdit }
    };

    protected override IPrintContextCreatorPayload CreatePayload(PrintSubIds vmSelectedSubId, bool isDesign)
    {
        // The switch has no discard arm, so any sub id other than these three throws
        // SwitchExpressionException. Delete and restore build identical id payloads, and the hash
        // set collapses duplicate ids.
        return vmSelectedSubId switch
        {
            PrintSubIds.DocumentationDelete => new IdsPayload(SelectedItems.Select(x => x.TeilnahmeId).ToHashSet(),
                "Design", true),
            PrintSubIds.DocumentationRestore => new IdsPayload(SelectedItems.Select(x => x.TeilnahmeId).ToHashSet(),
                "Design", true),
            PrintSubIds.DocumentationBatchEdit => new TeilnahmeBatchEditPayload(SelectedItems,
                SelectedEditableProperty, "Design", true)
        };
    }

    public override async Task DeleteEntriesAsync()
    {
        try
        {
            // A single selection names the person, and several selections state the count instead.
            var name = SelectedItems.Count == 1
                ? $"dass Sie die Teilname von {SelectedItems.First().Name}"
                : $"dass Sie die gewählten {SelectedItems.Count} Teilnahmen";
            // Only an explicit No aborts. Any other dialog result goes on to execute the command.
            if (Msg.Show("Bestandsmanager", "Löschvorgang bestätigen",
                    $"Sind Sie sich sicher, {name} löschen möchten?", MsgButtons.YesNo, MsgIcons.Question) ==
                MsgResult.No)
            {
                return;
            }

            // The command receives the distinct TeilnahmeId values of the selection, not the row
            // objects.
            await CommandService.ExecuteAsync(new DeleteTeilnahmenCommand(SelectedItems.Select(x => x.TeilnahmeId)
                .ToHashSet()));
        }
        catch (UserCanceledActionException e)
        {
            // User cancellation is only logged, and no error dialog is shown.
            Log.Info(e);
        }
        catch (Exception e)
        {
            // Any other failure, including one thrown by the command service, is shown to the user
            // with its message.
            Msg.Show("Bestandsmanager", "Fehler beim Löschen", e.Message, MsgButtons.OK, MsgIcons.Error,
                exception: e);
        }
    }

    public override async Task RestoreEntriesAsync()
    {
        try
        {
            // Same confirmation wording as delete, applied to restoring.
            var name = SelectedItems.Count == 1
                ? $"dass Sie die Teilnahme von {SelectedItems.First().Name}"
                : $"dass Sie die gewählten {SelectedItems.Count} Teilnahmen";
            if (Msg.Show("Bestandsmanager", "Wiederherstellung bestätigen",
                    $"Sind Sie sich sicher, {name} wiederherstellen möchten?", MsgButtons.YesNo, MsgIcons.Information) ==
                MsgResult.No)
            {
                return;
            }

            // The restore command receives the distinct TeilnahmeId values of the selection.
            await CommandService.ExecuteAsync(new RestoreTeilnahmenCommand(SelectedItems.Select(x => x.TeilnahmeId)
                .ToHashSet()));
        }
        catch (UserCanceledActionException e)
        {
            Log.Info(e);
        }
        catch (Exception e)
        {
            Msg.Show("Bestandsmanager", "Fehler beim Wiederherstellen", e.Message, MsgButtons.OK,
                MsgIcons.Error,
                exception: e);
        }
    }

    public override async Task BatchEditEntriesAsync(BatchEditContext context)
    {
        try
        {
            // The new value is formatted for the confirmation text. A null or unrecognised
            // editable property reaches the discard arm, and the resulting
            // OperationCanceledException is reported through the general error dialog below.
            var selectedValue = SelectedEditableProperty switch
            {
                DateTimeEditableProperty editableProperty => editableProperty.Value.ToString(),
                DokumentationsStatusEditableProperty editableProperty => editableProperty.Value.ToString(),
                _ => throw new OperationCanceledException()
            };

            var name = SelectedItems.Count == 1
                ? $"dass Sie in der Teilnahme von {SelectedItems.First().Name} den Wert {SelectedEditableProperty.Name} auf {selectedValue} ändern möchten?"
                : $"dass Sie in den gewählten {SelectedItems.Count} Teilnahmen den Wert {SelectedEditableProperty.Name} auf {selectedValue} ändern möchten?";
            if (Msg.Show("Bestandsmanager", "Stapelveränderung bestätigen",
                    $"Sind Sie sich sicher, {name}", MsgButtons.YesNo, MsgIcons.Information) ==
                MsgResult.No)
            {
                return;
            }

            // ToArray passes a snapshot of the selected rows, so later changes to the selection do
            // not affect the running command.
            await CommandService.ExecuteAsync(new BatchEditTeilnahmenCommand(SelectedItems.ToArray(),
                SelectedEditableProperty));
        }
        catch (UserCanceledActionException e)
        {
            // Cancellation raised while the command runs is logged without a dialog.
            Log.Info(e);
        }
        catch (Exception e)
        {
            // Other errors end the batch edit with an error dialog.
            Msg.Show("Bestandsmanager", "Fehler beim Ändern", e.Message, MsgButtons.OK,
                MsgIcons.Error,
                exception: e);
        }
    }

    #endregion
}
