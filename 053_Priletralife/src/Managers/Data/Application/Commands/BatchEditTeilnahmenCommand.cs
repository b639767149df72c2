/*
 * Applies one edited value to a batch of selected participations, updating both the
 * Teilnahmeverlauf entities loaded by TeilnahmeId and the in-memory row entries. HandleAsync
 * rejects a null property and asks for a reason. It prints the protocol before touching the
 * database, then changes the entities and the rows and saves once. The property's Name selects the
 * field, and its runtime type must match it, otherwise nothing is set.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Data.Application.PrintContextCreators;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models;

namespace Priletra.life.Managers.Data.Application.Commands;

/// <summary>
/// Command für Stapelbearbeitung von Teilnahmen.
/// </summary>
public sealed record BatchEditTeilnahmenCommand(DataManagerRowEntry[] Entries, EditableProperty Property) : IDataManagerCommand;

public class BatchEditTeilnahmenCommandHandler : DataManagerCommandHandlerBase<BatchEditTeilnahmenCommand>
{
  public override async Task HandleAsync(BatchEditTeilnahmenCommand command)
  {
    ArgumentNullException.ThrowIfNull(command.Property, nameof(command.Property));
    string reason = GetReason("Aus welchem Grund möchten Sie die Änderung an den Datensätzen vornehmen?");
    DataManagerRowEntry[] entries = command.Entries;
    // Ids are taken from TeilnahmeId here, not AbschnittId, so several rows of one participation
    // collapse to a single entity.
    HashSet<int> entriesIds = entries.Select(x => x.TeilnahmeId).ToHashSet();
    EditableProperty property = command.Property;
    // The protocol is printed first, so it exists even if loading or saving throws later.
    await PrintProtocolAsync(PrintSubIds.DocumentationBatchEdit, new TeilnahmeBatchEditPayload(entries, property, reason));
    QlDataContext db = ConnectionManager.NewDataContext(nameof(HandleAsync));
    try
    {
      QlDataContext qlDataContext = db;
      Teilnahmeverlauf[] dbEntries = await GetDbEntries(qlDataContext, entriesIds);
      Apply(dbEntries, property);
      Apply(entries, property);
      // A single save writes every entity change, and the row entries have already been changed
      // before it runs.
      await db.SaveChangesAsync();
    }
    finally
    {
      if (db != null)
        await db.DisposeAsync();
    }
  }

  private Task<Teilnahmeverlauf[]> GetDbEntries(QlDataContext db, HashSet<int> entriesIds) => db.Teilnahmeverlauf.Where(t => entriesIds.Contains(t.ID)).ToArrayAsync();

  /// <summary>
  /// Both arrays pass as IEnumerable&lt;object&gt; through array covariance, and elements of other
  /// types are ignored.
  /// </summary>
  private void Apply(IEnumerable<object> entries, EditableProperty property)
  {
    foreach (object e in entries)
    {
      if (e is DataManagerRowEntry entry)
        ApplyPropertyChange(entry, property);
      else if (e is Teilnahmeverlauf dbEntry)
        ApplyPropertyChange(dbEntry, property);
    }
  }

  private void ApplyPropertyChange(Teilnahmeverlauf item, EditableProperty property)
  {
    // Status needs a DokumentationsStatusEditableProperty and is stored as an int. The date names
    // need a DateTimeEditableProperty, and any other name or type returns with the entity
    // unchanged.
    switch (property.Name)
    {
      case "Einstiegsdatum":
        if (property is DateTimeEditableProperty einstiegsdatum)
          item.Zeitraum.Von = einstiegsdatum.Value;
        else
          return;
        break;
      case "Ausstiegsdatum":
        if (property is DateTimeEditableProperty ausstiegsdatum)
          item.Zeitraum.Bis = ausstiegsdatum.Value;
        else
          return;
        break;
      case "Förderbeginn":
        if (property is DateTimeEditableProperty foerderbeginn)
          item.FoerderZeitraum.Von = foerderbeginn.Value;
        else
          return;
        break;
      case "Förderende":
        if (property is DateTimeEditableProperty foerderende)
          item.FoerderZeitraum.Bis = foerderende.Value;
        else
          return;
        break;
      case "Status":
        if (property is DokumentationsStatusEditableProperty statusEditableProperty)
          item.Status = (int) statusEditableProperty.Value;
        else
          return;
        break;
      default:
        return;
    }
  }

  /// <summary>
  /// Unlike the entity side, the entry and exit dates go to Eintrittsdatum and Ausstiegsdatum on
  /// the row. FoerderZeitraum is written in place, and no Changed notification is raised.
  /// </summary>
  private void ApplyPropertyChange(DataManagerRowEntry item, EditableProperty property)
  {
    switch (property.Name)
    {
      case "Einstiegsdatum":
        if (property is not DateTimeEditableProperty editableProperty1)
          break;
        item.Eintrittsdatum = editableProperty1.Value;
        break;
      case "Ausstiegsdatum":
        if (property is not DateTimeEditableProperty editableProperty2)
          break;
        item.Ausstiegsdatum = editableProperty2.Value;
        break;
      case "Förderbeginn":
        if (property is not DateTimeEditableProperty editableProperty3)
          break;
        item.FoerderZeitraum.Von = editableProperty3.Value;
        break;
      case "Förderende":
        if (property is not DateTimeEditableProperty editableProperty4)
          break;
        item.FoerderZeitraum.Bis = editableProperty4.Value;
        break;
      case "Status":
        if (property is not DokumentationsStatusEditableProperty statusEditableProperty)
          break;
        item.Status = statusEditableProperty.Value;
        break;
    }
  }
}
