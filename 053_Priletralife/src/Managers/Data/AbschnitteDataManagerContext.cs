/*
 * Lists, for the person type chosen in the participant filter, one grid row per section of each
 * registration, and deletes, restores or batch-edits the selected sections. LoadDataAsync picks
 * the person type and stores the flat list from GetDataAsync in Items. The three action methods
 * ask for confirmation through Msg, then pass the selected section IDs or rows to CommandService.
 * SubIdByNames and CreatePayload turn a protocol name into a print sub-ID and build its payload
 * from the same SelectedItems. UserCanceledActionException is only logged; other exceptions are
 * shown in an error dialog.
 */
using Raldero.Infrastructure;
using DevExpress.Mvvm;
using Priletra.life.Managers.Data.Application.Commands;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Exceptions;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using System.ComponentModel.DataAnnotations;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Bestandsmanager.Dialogs;
using Priletra.life.Managers.Component.ViewModels.CardPages;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Managers.Data;

public class AbschnitteDataManagerContext : DataManagerContextBase
{
  public AbschnitteDataManagerContext(Func<IDialogService> service) : base(service)
  {
  }

  /// <summary>
  /// Each entry pairs a display name with a selector that reads the current value from a row. The
  /// status entry shows the Name of the enum value's DisplayAttribute. Being expression-bodied, the
  /// property builds a new list on every read.
  /// </summary>
  public override List<EditableProperty> EditableProperties =>
  [
    new DateTimeEditableProperty("Abschnittsbeginn", x => x.AbschnittsRealTimespan?.Von?.ToString()),
    new DateTimeEditableProperty("Abschnittsende", x => x.AbschnittsRealTimespan?.Bis?.ToString()),
    new DateTimeEditableProperty("Geplanter Abschnittsbeginn", x => x.AbschnittsZeitraum?.Von?.ToString()),
    new DateTimeEditableProperty("Geplantes Abschnittsende", x => x.AbschnittsZeitraum?.Bis?.ToString()),
    new AbschnittStatusEditableProperty("Abschnittsstatus", x => x.AbschnittsStatus.GetAttribute<DisplayAttribute>().Name),
  ];

  public override string BusyText => "Abschnittdaten werden geladen...";

  public override async Task LoadDataAsync()
  {
    // Any mode not listed falls back to the Teilnehmer query, the same as the Teilnehmer case.
    List<DataManagerRowEntry> items = TeilnehmerFilter.TnFilterListe.CurrentPersonType switch
    {
      PersonenFilterMode.Teilnehmer => await GetDataAsync<Teilnehmer>(),
      PersonenFilterMode.Mitarbeiter => await GetDataAsync<Mitarbeiter>(),
      PersonenFilterMode.Mitglieder => await GetDataAsync<Mitglieder>(),
      PersonenFilterMode.Fälle => await GetDataAsync<Fälle>(),
      _ => await GetDataAsync<Teilnehmer>()
    };
    Items = items;
  }

  protected override IPrintContextCreatorPayload CreatePayload(PrintSubIds vmSelectedSubId, bool isDesign)
  {
    // Delete and restore payloads carry the distinct section IDs of the selection. Batch edit
    // carries the rows plus the chosen property. Any other sub-ID throws.
    return vmSelectedSubId switch
    {
      PrintSubIds.ParticipationPartDelete => new IdsPayload(SelectedItems.Select(x => x.AbschnittId).ToHashSet(), "Design", true),
      PrintSubIds.ParticipationPartRestore => new IdsPayload(SelectedItems.Select(x => x.AbschnittId).ToHashSet(), "Design", true),
      PrintSubIds.ParticipationPartBatchEdit => new TeilnahmeBatchEditPayload(SelectedItems, SelectedEditableProperty, "Design", true),
      _ => throw new ArgumentOutOfRangeException(nameof(vmSelectedSubId), vmSelectedSubId, null)
    };
  }

  private async Task<List<DataManagerRowEntry>> GetDataAsync<T>() where T : PersonenBase
  {
    // A fresh context is created on every call and disposed in the finally block, even when the
    // query throws.
    var ctx = ConnectionManager.NewDataContext(nameof(GetDataAsync));
    try
    {
      // Deleted sections stay listed until their deletion date plus this many days reaches now.
      // For example, a section deleted on the 1st with 30 days is still shown until the same time
      // on the 31st.
      var retentionTime = MandantDbSettings.Default.RetentionPeriodDays;
      IQueryable<PersonenBase> baseItems;

      // Three person types are read from the PersonenBase set through OfType and filtered on
      // MandantID. Teilnehmer uses its own set and filters on MandantenID.
      if (typeof(T) == typeof(Mitarbeiter))
      {
        baseItems = ctx.Set<PersonenBase>()
          .AsNoTracking()
          .OfType<Mitarbeiter>()
          .Where(x => x.MandantID == IdentityManager.ClientId);
      }
      else if (typeof(T) == typeof(Mitglieder))
      {
        baseItems = ctx.Set<PersonenBase>()
          .AsNoTracking()
          .OfType<Mitglieder>()
          .Where(x => x.MandantID == IdentityManager.ClientId);
      }
      else if (typeof(T) == typeof(Fälle))
      {
        baseItems = ctx.Set<PersonenBase>()
          .AsNoTracking()
          .OfType<Fälle>()
          .Where(x => x.MandantID == IdentityManager.ClientId);
      }
      else // Teilnehmer
      {
        baseItems = ctx.Set<Teilnehmer>()
          .AsNoTracking()
          .Where(x => x.MandantenID == IdentityManager.ClientId);
      }

      HashSet<int> tvIds = [];
      // The query below reads this local and tvIds. When the filter is off, tvIds stays empty and
      // the !useTnFilter test lets every registration through.
      var useTnFilter = UseTnFilter;

#pragma warning disable CS0618 // Typ oder Element ist veraltet
      if (UseTnFilter)
      {
        tvIds = TeilnehmerFilter.GetFilteredTvIDs().ToHashSet();
      }

      // Flattens person, registration and section into one row per section, so person and
      // registration fields repeat for each section of a registration. Deleted persons and
      // registrations are dropped outright, while sections follow the retention rule. Status and
      // AbschnittsStatus both come from the section status.
      var list = await baseItems
        .Where(x => x.TechDaten.Geloescht == false)
        .SelectMany(fall => fall.Registrierungen
          .Where(x => x.TechDaten.Geloescht == false && (!useTnFilter || tvIds.Contains(x.ID)))
          .SelectMany(tnv => tnv.Qualifizierungsstufen.Where(x => x.TechDaten.Geloescht == false || ((x.TechDaten.GeloeschtDatum.Value.AddDays((double)retentionTime)) >= DateTime.Now))
            .Select(tnvs => new DataManagerRowEntry()
            {
              AuftragId = tnv.AuftragID ?? 0,
              Ausstiegsdatum = tnv.Zeitraum.Bis,
              FoerderZeitraum = tnv.FoerderZeitraum,
              Name = fall.Name,
              TeilnahmeId = tnv.ID,
              TechDaten = tnvs.TechDaten,
              Vorname = fall.Name.Vorname,
              Nachname = fall.Name.Nachname,
              Status = (Teilnahmestatus)tnvs.Status,
              SVNummer = fall.Infos.SVNr,
              PersonId = fall.ID,
              RVNummer = fall.Infos.Rentenversicherungsnummer,
              Projekt = tnv.Auftrag.Anzeigename,
              Geburtsdatum = fall.Geburtsdatum,
              Eintrittsdatum = tnv.Zeitraum.Von,
              Abschnittsbezeichnung = tnvs.Auftragsstufe.Bezeichnung,
              AbschnittsStatus = (Teilnahmestatus)tnvs.Status,
              AbschnittsRealTimespan = tnvs.RealerZeitraum,
              AbschnittsZeitraum = tnvs.GeplanterZeitraum,
              AbschnittId = tnvs.ID
            })))
        .ToListAsync();

      return list;
    }
    finally
    {
      await ctx.DisposeAsync();
    }
  }


  /// <summary>
  /// These three names map to exactly the sub-IDs that CreatePayload accepts.
  /// </summary>
  protected override Dictionary<string, PrintSubIds> SubIdByNames => new() {
    {"Löschprotokoll", PrintSubIds.ParticipationPartDelete},
    {"Wiederherstellungsprotokoll", PrintSubIds.ParticipationPartRestore},
    {"Stapelverarbeitungsprotokoll", PrintSubIds.ParticipationPartBatchEdit}
  };

  public override async Task DeleteEntriesAsync()
  {
    try
    {
      // With one row selected, the text names the person. Otherwise it gives the count, so an
      // empty selection reads as 0 sections.
      var dialogMessage = SelectedItems.Count == 1
        ? $"dass Sie die Abschnitt von {SelectedItems.First().Name}"
        : $"dass Sie die gewählten {SelectedItems.Count} Abschnitte";

      // Only an answer of No stops here; any other result goes on to the command.
      if (Msg.Show("Bestandsmanager", "Löschvorgang bestätigen", $"Sind Sie sich sicher, {dialogMessage}" +
            " löschen möchten?", icon: MsgIcons.Critical) == MsgResult.No)
      {
        return;
      }
      // ToHashSet collapses duplicate section IDs before the command runs.
      await CommandService.ExecuteAsync(new DeleteAbschnittCommand(SelectedItems.Select(x => x.AbschnittId).ToHashSet()));
    }
    catch (UserCanceledActionException e)
    {
      // A cancellation is only logged and shows no dialog.
      Log.Info(e);
    }
    catch (Exception e)
    {
      // Any other failure shows its message in an error dialog, along with the exception.
      Msg.Show("Bestandsmanager", "Fehler beim Löschen", e.Message, icon: MsgIcons.Error, exception: e);
    }
  }

  public override async Task RestoreEntriesAsync()
  {
    try
    {
      var dialogMessage = SelectedItems.Count == 1
        ? $"dass Sie den Abschnitt von {SelectedItems.First().Name}"
        : $"dass Sie die gewählten {SelectedItems.Count} Abschnitte";

      // Unlike the delete prompt, this one passes no icon.
      if (Msg.Show("Bestandsmanager", "Wiederherstellung bestätigen", $"Sind Sie sich sicher, {dialogMessage}" +
            " wiederherstellen möchten?") == MsgResult.No)
      {
        return;
      }
      // Restore receives the same distinct section IDs that delete uses.
      await CommandService.ExecuteAsync(new RestoreAbschnittCommand(SelectedItems.Select(x => x.AbschnittId).ToHashSet()));
    }
    catch (UserCanceledActionException e)
    {
      Log.Info(e);
    }
    catch (Exception e)
    {
      Msg.Show("Bestandsmanager", "Fehler beim Wiederherstellen", e.Message, icon: MsgIcons.Error, exception: e);
    }
  }

  public override async Task BatchEditEntriesAsync(BatchEditContext context)
  {
    try
    {
      // newValue only feeds the confirmation text. For an unsupported property type, the
      // OperationCanceledException is not a UserCanceledActionException, so it reaches the general
      // catch and shows an error dialog.
      var newValue = SelectedEditableProperty switch
      {
        DateTimeEditableProperty dtProp => dtProp.Value.ToString(),
        AbschnittStatusEditableProperty statusProp => statusProp.Value.ToString(),
        _ => throw new OperationCanceledException()
      };
      var questionText = SelectedItems.Count == 1
        ? $"im Abschnitt von {SelectedItems.First().Name} den Wert für \"{SelectedEditableProperty.Name}\" auf \"{newValue}\""
        : $"in den gewählten {SelectedItems.Count} Abschnitten den Wert \"{SelectedEditableProperty.Name}\" auf \"{newValue}\"";

      // Answering No returns before any change is made.
      if (Msg.Show("Bestandsmanager", "Stapeländerung bestätigen", $"Sind Sie sich sicher, dass Sie {questionText} ändern möchten?") ==
          MsgResult.No)
      {
        return;
      }
      // The command gets the full rows and the property, which hold both the selectors and the new
      // value.
      await CommandService.ExecuteAsync(new BatchEditAbschnitteCommand(SelectedItems.ToArray(), SelectedEditableProperty));
    }
    catch (UserCanceledActionException e)
    {
      Log.Info(e);
    }
    catch (Exception e)
    {
      // Errors from the command or from the value lookup end up here.
      Msg.Show("Bestandsmanager", "Fehler beim Ändern", e.Message, icon: MsgIcons.Error, exception: e);
    }
  }
}
