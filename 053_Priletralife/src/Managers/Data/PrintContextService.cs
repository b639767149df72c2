/*
 * Builds a print context by looking up the creator registered for the chosen print variant and
 * handing it the payload. The static constructor fills the lookup table with nine creators. The
 * returned task comes directly from the creator, and a variant without a creator raises an
 * exception instead.
 */
using Raldero.Infrastructure.Extensions;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.Application.PrintContextCreators;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Priletra.life.Managers.Data;

public sealed class PrintContextService : IPrintContextService
{
    private static readonly Dictionary<PrintSubIds, IPrintContextCreator> Factories = [];

    /// <summary>
    /// Each read builds a new Lazy and so a new service. All state lives in the static Factories,
    /// which every instance shares.
    /// </summary>
    public static System.Lazy<PrintContextService> Instance
        => new(() => new());

    public Task<PrintContext> CreatePrintContextAsync<TPayload>(PrintSubIds printSubIds,
                                                                TPayload payload)
        where TPayload : IPrintContextCreatorPayload
    {
        // GetValueOrDefault yields null for a missing key, and that null becomes the thrown
        // exception; any PrintSubIds value outside the nine registered ones fails here.
        var creator = Factories.GetValueOrDefault(printSubIds) ??
                      throw new System.Exception("Für den gewählten Druck ist kein Creator vorhanden.");

        // Führe den Printcontext aus
        return creator.CreatePrintContextAsync(payload);
    }

    static PrintContextService()
    {
        RegisterContextCreators();
    }

    private static void RegisterContextCreators()
    {
        // Add throws on a duplicate key, so each PrintSubIds value may appear only once or type
        // initialization fails.
        Factories.Add(PrintSubIds.PersonDelete, new PersonDeletePrintContextCreator());
        Factories.Add(PrintSubIds.PersonRestore, new PersonRestorePrintContextCreator());
        Factories.Add(PrintSubIds.PersonEMAWFree, new PersonFreeEmawPrintContextCreator());

        Factories.Add(PrintSubIds.DocumentationDelete, new TeilnahmeDeleteContextCreator());
        Factories.Add(PrintSubIds.DocumentationRestore, new TeilnahmeRestoreContextCreator());

        Factories.Add(PrintSubIds.ParticipationPartDelete, new AbschnittDeleteContextCreator());
        Factories.Add(PrintSubIds.ParticipationPartRestore, new AbschnittRestoreContextCreator());

        // Batch-edit creators exist only for the Documentation and ParticipationPart variants.
        // Person has delete, restore and EMAW-free creators instead.
        Factories.Add(PrintSubIds.DocumentationBatchEdit, new BatchEditTeilnahmenContextCreator());
        Factories.Add(PrintSubIds.ParticipationPartBatchEdit, new BatchEditTeilnahmenAbschnitteContextCreator());
    }
}
