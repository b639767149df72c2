/*
 * Applies one edited value to a batch of selected section rows, both to the database entities and
 * to the in-memory row entries. HandleAsync asks for a reason and prints a protocol. It then loads
 * the TeilnahmeverlaufsStufen matching each AbschnittId, runs the same property change over the
 * entities and the rows, and saves once. The property's Name picks the target field, and its
 * runtime type must match that field, otherwise the item is left unchanged.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Data.Application.PrintContextCreators;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models;

namespace Priletra.life.Managers.Data.Application.Commands;

/// <summary>
/// Command für Stapelbearbeitung von Abschnitten.
/// </summary>
public sealed record BatchEditAbschnitteCommand(DataManagerRowEntry[] Entries, EditableProperty Property) : IDataManagerCommand;

public class BatchEditTeilnahmenAbschnittCommandHandler : DataManagerCommandHandlerBase<BatchEditAbschnitteCommand>
{
  /// <summary>
  /// Order matters. The protocol is printed before any entity is loaded, so it exists even when
  /// loading or saving fails later. The row entries are changed before SaveChangesAsync, so a
  /// failed save leaves them already updated.
  /// </summary>
  public override async Task HandleAsync(BatchEditAbschnitteCommand command)
  {
    // A null property is rejected before the reason is asked for or anything is printed.
    ArgumentNullException.ThrowIfNull(command.Property, nameof(command.Property));
    string reason = GetReason("Aus welchem Grund möchten Sie die Änderung an den Datensätzen vornehmen?");
    DataManagerRowEntry[] entries = command.Entries;
    // Duplicate AbschnittIds collapse in the set, so each section entity is loaded and changed
    // once, and ids with no matching row are simply not found.
    HashSet<int> entriesIds = entries.Select(x => x.AbschnittId).ToHashSet();
    EditableProperty property = command.Property;
    await PrintProtocolAsync(PrintSubIds.ParticipationPartBatchEdit, new TeilnahmeBatchEditPayload(entries, property, reason));
    QlDataContext db = ConnectionManager.NewDataContext(nameof(HandleAsync));
    try
    {
      QlDataContext qlDataContext = db;
      // The entities are tracked by this context, so the setters run in Apply become the updates
      // written by SaveChangesAsync.
      TeilnahmeverlaufsStufen[] dbEntries = await GetDbEntries(qlDataContext, entriesIds);
      Apply(dbEntries, property);
      Apply(entries, property);
      await db.SaveChangesAsync();
    }
    finally
    {
      if (db != null)
        await db.DisposeAsync();
    }
  }

  /// <summary>
  /// An empty id set yields an empty array, so the later save has nothing to write.
  /// </summary>
  private Task<TeilnahmeverlaufsStufen[]> GetDbEntries(QlDataContext db, HashSet<int> entriesIds) => db.TeilnahmeverlaufsStufen.Where(t => entriesIds.Contains(t.ID)).ToArrayAsync();

  /// <summary>
  /// Both arrays pass here as IEnumerable&lt;object&gt; through array covariance. Each element is
  /// dispatched by its runtime type, and elements of any other type are ignored.
  /// </summary>
  private void Apply(IEnumerable<object> entries, EditableProperty property)
  {
    foreach (object e in entries)
    {
      if (e is DataManagerRowEntry entry)
        ApplyPropertyChange(entry, property);
      else if (e is TeilnahmeverlaufsStufen dbEntry)
        ApplyPropertyChange(dbEntry, property);
    }
  }

  private void ApplyPropertyChange(TeilnahmeverlaufsStufen item, EditableProperty property)
  {
    // Only the five listed names change anything, and each also needs the matching property type.
    // For example, Name "Abschnittsende" with a DateTimeEditableProperty sets RealerZeitraum.Bis,
    // while the same name with a status property returns untouched.
    switch (property.Name)
    {
      case "Abschnittsbeginn":
        if (property is DateTimeEditableProperty abschnittsbeginn)
          item.RealerZeitraum.Von = abschnittsbeginn.Value;
        else
          return;
        break;
      case "Abschnittsende":
        if (property is DateTimeEditableProperty abschnittsende)
          item.RealerZeitraum.Bis = abschnittsende.Value;
        else
          return;
        break;
      case "Geplanter Abschnittsbeginn":
        if (property is DateTimeEditableProperty geplanterAbschnittsbeginn)
          item.GeplanterZeitraum.Von = geplanterAbschnittsbeginn.Value;
        else
          return;
        break;
      case "Geplantes Abschnittsende":
        if (property is DateTimeEditableProperty geplantesAbschnittsende)
          item.GeplanterZeitraum.Bis = geplantesAbschnittsende.Value;
        else
          return;
        break;
      case "Abschnittsstatus":
        // The status enum is stored as its int value on the entity.
        if (property is AbschnittStatusEditableProperty abschnittStatusEditableProperty)
          item.Status = (int) abschnittStatusEditableProperty.Value;
        else
          return;
        break;
      default:
        return;
    }
  }

  /// <summary>
  /// Unlike the entity overload, a missing timespan is created here with only the edited end
  /// filled. Each timespan change raises Changed with the name of the altered property.
  /// </summary>
  private void ApplyPropertyChange(DataManagerRowEntry item, EditableProperty property)
  {
    switch (property.Name)
    {
      case "Abschnittsbeginn":
        if (property is DateTimeEditableProperty abschnittsbeginnP1 && item.AbschnittsRealTimespan is not null)
        {
          item.AbschnittsRealTimespan.Von = abschnittsbeginnP1.Value;
          item.Changed("AbschnittsRealTimespan");
          return;
        }
        // Example: editing Abschnittsbeginn on a row whose AbschnittsRealTimespan is null creates
        // a span with Von set and Bis null.
        if (property is DateTimeEditableProperty abschnittsbeginnP2 && item.AbschnittsRealTimespan is null)
        {
          item.AbschnittsRealTimespan = new ZeitraumType(abschnittsbeginnP2.Value, new DateTime?());
          item.Changed("AbschnittsRealTimespan");
          return;
        }
        break;
      case "Abschnittsende":
        if (property is DateTimeEditableProperty abschnittsendeP1 && item.AbschnittsRealTimespan is not null)
        {
          item.AbschnittsRealTimespan.Bis = abschnittsendeP1.Value;
          item.Changed("AbschnittsRealTimespan");
          return;
        }
        if (property is DateTimeEditableProperty abschnittsendeP2 && item.AbschnittsRealTimespan is null)
        {
          item.AbschnittsRealTimespan = new ZeitraumType(new DateTime?(), abschnittsendeP2.Value);
          item.Changed("AbschnittsRealTimespan");
          return;
        }
        break;
      case "Geplanter Abschnittsbeginn":
        if (property is DateTimeEditableProperty geplanterAbschnittsbeginnP1 && item.AbschnittsZeitraum is not null)
        {
          item.AbschnittsZeitraum.Von = geplanterAbschnittsbeginnP1.Value;
          item.Changed("AbschnittsZeitraum");
          return;
        }
        if (property is DateTimeEditableProperty geplanterAbschnittsbeginnP2 && item.AbschnittsZeitraum is null)
        {
          item.AbschnittsZeitraum = new ZeitraumType(geplanterAbschnittsbeginnP2.Value, new DateTime?());
          item.Changed("AbschnittsZeitraum");
          return;
        }
        break;
      case "Geplantes Abschnittsende":
        if (property is DateTimeEditableProperty geplantesAbschnittsendeP1 && item.AbschnittsZeitraum is not null)
        {
          item.AbschnittsZeitraum.Bis = geplantesAbschnittsendeP1.Value;
          item.Changed("AbschnittsZeitraum");
          return;
        }
        if (property is DateTimeEditableProperty geplantesAbschnittsendeP2 && item.AbschnittsZeitraum is null)
        {
          item.AbschnittsZeitraum = new ZeitraumType(new DateTime?(), geplantesAbschnittsendeP2.Value);
          item.Changed("AbschnittsZeitraum");
          return;
        }
        break;
      // The row keeps the status as the enum value, not cast to int as on the entity.
      case "Abschnittsstatus":
        if (property is AbschnittStatusEditableProperty abschnittStatusEditableProperty)
        {
          item.AbschnittsStatus = abschnittStatusEditableProperty.Value;
          break;
        }
        break;
    }
  }
}
