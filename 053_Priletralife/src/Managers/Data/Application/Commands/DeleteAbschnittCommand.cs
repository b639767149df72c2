/*
 * Marks the selected sections as deleted after asking for a reason and printing a protocol with
 * the ids. HandleAsync loads the TeilnahmeverlaufsStufen whose ID is in the command's set, calls
 * DeletedNow on each one's TechDaten, and saves once. The rows are not removed through the
 * context.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Data.Application.PrintContextCreators;
using Priletra.life.Managers.Data.Application.PrintContextPayloads;
using Priletra.life.Managers.Data.Models;

namespace Priletra.life.Managers.Data.Application.Commands;

/// <summary>
/// Command für das Löschen von Abschnitten.
/// </summary>
public record DeleteAbschnittCommand(HashSet<int> Ids) : IDataManagerCommand;

public class DeleteAbschnittCommandHandler : DataManagerCommandHandlerBase<DeleteAbschnittCommand>
{
  public override async Task HandleAsync(DeleteAbschnittCommand command)
  {
    string reason = GetReason("Aus welchem Grund sollen die von Ihnen ausgewählten Abschnitte gelöscht werden?");
    await PrintProtocolAsync(PrintSubIds.ParticipationPartDelete, new IdsPayload(command.Ids, reason));
    QlDataContext db = ConnectionManager.NewDataContext(nameof(HandleAsync));
    try
    {
      QlDataContext qlDataContext = db;
      TeilnahmeverlaufsStufen[] teilnahmeverlaufsStufenArray = await GetDatabaseEntriesAsync(qlDataContext, command.Ids);
      // Ids without a matching row are not found and are skipped without error.
      await DeleteEntriesAsync(db, teilnahmeverlaufsStufenArray);
    }
    finally
    {
      if (db != null)
        await db.DisposeAsync();
    }
  }

  /// <summary>
  /// All marks are set first, so one SaveChangesAsync writes the whole batch. An empty array still
  /// reaches the save call.
  /// </summary>
  private async Task DeleteEntriesAsync(QlDataContext db, TeilnahmeverlaufsStufen[] abschnitte)
  {
    foreach (TeilnahmeverlaufsStufen abschnitt in abschnitte)
      abschnitt.TechDaten.DeletedNow();
    await db.SaveChangesAsync();
  }

  private async Task<TeilnahmeverlaufsStufen[]> GetDatabaseEntriesAsync(QlDataContext db, HashSet<int> ids) => await db.TeilnahmeverlaufsStufen.Where(x => ids.Contains(x.ID)).ToArrayAsync();
}
