/*
 * Contracts for building a PrintContext asynchronously from a payload that flags design mode; the
 * service form also takes a PrintSubIds value together with a typed payload.
 */
using Priletra.life.Managers.Data.Models;

namespace Priletra.life.Managers.Data.Abstractions
{
    public interface IPrintContextCreator
    {
        Task<PrintContext> CreatePrintContextAsync(IPrintContextCreatorPayload input);
    }

    public interface IPrintContextCreatorPayload
    {
        bool IsDesign { get; }
    }

    public interface IPrintContextService
    {
        Task<PrintContext> CreatePrintContextAsync<TPayload>(PrintSubIds printSubIds, TPayload payload)
            where TPayload : IPrintContextCreatorPayload;
    }
}
