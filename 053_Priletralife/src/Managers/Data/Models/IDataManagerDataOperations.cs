/*
 * Contracts for command handlers with and without a result, a print service that reports success
 * as a bool, and lists of entries to delete, restore or batch-edit.
 */
using Priletra.life.Entities.Experimental;
using Priletra.life.Managers.Data.Abstractions;
using Priletra.life.Managers.Data.AtomicDBValues;

namespace Priletra.life.Managers.Data.Models
{
    public interface IDataManagerCommandHandler<TCommand>
        where TCommand : IDataManagerCommand
    {
        Task HandleAsync(TCommand command);
    }

    /// <summary>
    /// TCommand is contravariant (in), so a handler for a base command type can be used where a
    /// handler for a derived command is expected.
    /// </summary>
    public interface IDataManagerCommandHandler<in TCommand, TResult>
        where TCommand : IDataManagerCommand<TResult>
    {
        Task<TResult> HandleAsync(TCommand command);
    }

    public interface IDataManagerPrintService
    {
        Task<bool> PrintAsync(PrintContext context);
    }
}

namespace Priletra.life.Managers.Data
{
    public interface IDataManagerDeleteEntries<T>
    {
        List<T> DeleteEntries { get; }
    }

    public interface IDataManagerRestoreEntries<T>
    {
        List<T> RestoreEntries { get; }
    }

    public interface IDataManagerBatchEditEntries<T>
    {
        /// <summary>
        /// Each batch-edit entry is wrapped in a BatchEditWrapper&lt;T&gt;.
        /// </summary>
        List<BatchEditWrapper<T>> BatchEditEntries { get; }
    }
}
