/*
 * Runs single-entity bulk operations and update-from-query on a background task by passing each
 * call to its synchronous counterpart through Task.Run. Each Single*Async method first passes the
 * caller's action through WrapSingleOperationAction, then through WithCancellation2 with the
 * token, and hands the result to the synchronous method. The private helper classes keep state in
 * fields that their methods read when used as delegates. BulkConnectionSetup chooses the
 * connection and transaction for an operation, and records whether it opened the connection and
 * which transaction it began.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

// ReSharper disable once CheckNamespace
public static partial class DbContextExtensions
{
    public static async Task<int> UpdateFromQueryAsync<T>(this IQueryable<T> query, Expression<Func<T, object>> updateColumns, Action<BulkOperation> bulkOperationAction, CancellationToken cancellationToken)
        where T : class
    {
        // The token goes only to Task.Run, so it can stop the task from starting but is not passed
        // into UpdateFromQuery; ConfigureAwait(false) lets the continuation resume without the
        // captured context.
        return await Task.Run(() => UpdateFromQuery(query, updateColumns, bulkOperationAction), cancellationToken).ConfigureAwait(false);
    }

    #region SingleDelete

    public static async Task SingleDeleteAsync<TEntity>(this DbContext dbContext, TEntity entity, Action<EntityBulkOperation<TEntity>> bulkOperationAction, CancellationToken cancellationToken)
        where TEntity : class
    {
        // The action is wrapped first and the cancellation step is applied to that result, so
        // WithCancellation2 receives the already wrapped action; the other Single*Async methods
        // repeat this order.
        bulkOperationAction = WrapSingleOperationAction(bulkOperationAction);
        bulkOperationAction = BulkOperationActionExtensions.WithCancellation2(bulkOperationAction, cancellationToken);

        // The token is used twice: inside the operation action via WithCancellation2, and by
        // Task.Run, where it only affects whether the task starts.
        await Task.Run(() => SingleDelete(dbContext, entity, bulkOperationAction), cancellationToken).ConfigureAwait(false);
    }

    #endregion SingleDelete

    #region SingleInsert

    public static async Task SingleInsertAsync<TEntity>(this DbContext dbContext, TEntity entity, Action<EntityBulkOperation<TEntity>> bulkOperationAction, CancellationToken cancellationToken)
        where TEntity : class
    {
        bulkOperationAction = WrapSingleOperationAction(bulkOperationAction);
        bulkOperationAction = BulkOperationActionExtensions.WithCancellation2(bulkOperationAction, cancellationToken);

        await Task.Run(() => SingleInsert(dbContext, entity, bulkOperationAction), cancellationToken).ConfigureAwait(false);
    }

    #endregion SingleInsert

    #region SingleMerge

    public static async Task SingleMergeAsync<TEntity>(this DbContext dbContext, TEntity entity, Action<EntityBulkOperation<TEntity>> bulkOperationAction, CancellationToken cancellationToken)
        where TEntity : class
    {
        bulkOperationAction = WrapSingleOperationAction(bulkOperationAction);
        bulkOperationAction = BulkOperationActionExtensions.WithCancellation2(bulkOperationAction, cancellationToken);

        await Task.Run(() => SingleMerge(dbContext, entity, bulkOperationAction), cancellationToken).ConfigureAwait(false);
    }

    #endregion SingleMerge

    #region SingleUpdate

    public static async Task SingleUpdateAsync<TEntity>(this DbContext dbContext, TEntity entity, Action<EntityBulkOperation<TEntity>> bulkOperationAction, CancellationToken cancellationToken)
        where TEntity : class
    {
        bulkOperationAction = WrapSingleOperationAction(bulkOperationAction);
        bulkOperationAction = BulkOperationActionExtensions.WithCancellation2(bulkOperationAction, cancellationToken);

        await Task.Run(() => SingleUpdate(dbContext, entity, bulkOperationAction), cancellationToken).ConfigureAwait(false);
    }

    #endregion SingleUpdate

    #region SingleSynchronize

    public static async Task SingleSynchronizeAsync<TEntity>(this DbContext dbContext, TEntity entity, Action<EntityBulkOperation<TEntity>> bulkOperationAction, CancellationToken cancellationToken)
        where TEntity : class
    {
        bulkOperationAction = WrapSingleOperationAction(bulkOperationAction);
        bulkOperationAction = BulkOperationActionExtensions.WithCancellation2(bulkOperationAction, cancellationToken);

        await Task.Run(() => SingleSynchronize(dbContext, entity, bulkOperationAction), cancellationToken).ConfigureAwait(false);
    }

    #endregion SingleSynchronize

    #region Helper

    private sealed class BatchInsertSettingsApplier<TEntity>
        where TEntity : class
    {
        public string DatabaseName;
        public string SchemaName;
        public string TableName;
        public Expression<Func<TEntity, object>> SelectExpression;
        public Type TableType;

        /// <summary>
        /// All five fields are copied as they stand, so a null field also sets null on the batch
        /// insert.
        /// </summary>
        internal void ApplySettings(BatchInsert<TEntity> batchInsert)
        {
            batchInsert.DatabaseName = DatabaseName;
            batchInsert.SchemaName = SchemaName;
            batchInsert.TableName = TableName;
            batchInsert.SelectExpression = SelectExpression;
            batchInsert.TableType = TableType;
        }
    }

    private sealed class EntityOperationCallbackWrapper<TEntity>
        where TEntity : class
    {
        public Action<EntityBulkOperation<TEntity>> Callback;

        /// <summary>
        /// The caller callback is optional, and IsSchemaCached is set to true after it runs, so any
        /// value the callback sets is overwritten.
        /// </summary>
        internal void InvokeAndMarkComplete(EntityBulkOperation<TEntity> operation)
        {
            if (Callback != null)
            {
                Callback(operation);
            }

            operation.IsSchemaCached = true;
        }
    }

    private sealed class BulkConnectionSetup
    {
        public Action<BulkOperation> Callback;
        public DbContext Context;
        /// <summary>
        /// Set to true only when this instance opened a closed connection itself; nothing here
        /// resets it.
        /// </summary>
        public bool OwnsConnection;
        /// <summary>
        /// Remembers the transaction this instance began, so a later call on the same instance
        /// reuses it instead of beginning another.
        /// </summary>
        public DbTransaction CreatedTransaction;

        /// <summary>
        /// Order matters: the global builder runs before the instance callback, so the callback can
        /// change what the builder set; if either leaves a Connection assigned, the context
        /// connection and all transaction handling below are skipped.
        /// </summary>
        internal void ConfigureConnection(BulkOperation i)
        {
            // NOTE: Remove any connection since we want to setup our own
            i.Connection = null;

            // NOTE: Check if database builder action is provided, then execute that action
            if (EntityFrameworkManager.BulkOperationBuilder != null)
            {
                EntityFrameworkManager.BulkOperationBuilder(i);
            }

            // NOTE: Check is action method is provided at instance level, then execute that action
            if (Callback != null)
            {
                Callback(i);
            }

            // NOTE: If connection found, then we have set a new connection, so we can continue with this action
            if (i.Connection != null)
            {
                return;
            }

            i.Connection = Context.Database.Connection;
            i.Transaction = DatabaseExtensions2.GetStoreTransaction(Context.Database);

            // For example, a context whose connection is still closed gets it opened here and
            // marked as owned, while an already open connection is left unmarked.
            if (i.Connection.State == ConnectionState.Closed)
            {
                OwnsConnection = true;
                OpenIfContextConnection(i.Connection, Context);
            }

            // Transaction order: the context's store transaction, then one this instance created
            // earlier, then enlisting in an ambient System.Transactions transaction, and only if
            // none exists, a new one.
            if (i.Transaction != null)
            {
                return;
            }

            if (CreatedTransaction != null)
            {
                i.Transaction = CreatedTransaction;
                return;
            }

            var currentTransaction = Transaction.Current;
            if (currentTransaction != null)
            {
                i.Connection.EnlistTransaction(currentTransaction);
                return;
            }

            // The new transaction uses the operation's own IsolationLevel and is stored for reuse
            // by later calls on this instance.
            i.Transaction = IsolatedTransactionFactory.BeginTransaction(i.Connection, i.IsolationLevel);
            CreatedTransaction = i.Transaction;
        }
    }

    #endregion
}
