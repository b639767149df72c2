/*
 * Runs bulk delete, insert, merge, synchronize and update over a sequence of entities. Each call
 * builds an EntityBulkOperation<T> on the DbContext held in Context and calls the matching method
 * on it. Each verb has three forms: no configuration, a caller callback that edits the operation,
 * or BulkOperationOptions whose CreateCallbackAction result is used as that callback. Context must
 * be assigned through its internal setter before any call, because every operation reads it in its
 * constructor. The Create helpers build operations without running them, so callers can configure
 * and run them later.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;

internal class BulkOperationExecutor2
{
    /// <summary>
    /// Backing store for Context; null until the internal setter runs.
    /// </summary>
    private DbContext context;

    public void BulkDelete<T>(IEnumerable<T> entities) where T : class
    {
        new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities).BulkDelete();
    }

    /// <summary>
    /// Unlike the other callback overloads, this one passes the callback into the constructor, so
    /// it runs inside Initialize before the context's timeout and connection are filled in. A
    /// callback that sets BatchTimeout or Connection here keeps those defaults from being applied.
    /// </summary>
    public void BulkDelete<T>(IEnumerable<T> entities, System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, bulkOperationFactory, entities).BulkDelete();
    }

    public void BulkDelete<T>(IEnumerable<T> entities, Z.BulkOperations.BulkOperationOptions options) where T : class
    {
        // The options' callback is cast to the constructor's delegate type. As in the overload
        // above, it runs before the context defaults are applied.
        new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, (System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>>)options.CreateCallbackAction(), entities).BulkDelete();
    }

    public void BulkInsert<T>(IEnumerable<T> entities) where T : class
    {
        new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities).BulkInsert();
    }

    public void BulkInsert<T>(IEnumerable<T> entities, System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        // Here the callback runs after construction. By then Initialize has copied the context
        // timeout and, if the operation had no connection, taken the context's connection and
        // opened it if it was closed. The callback sees those values and can override them.
        Z.EntityFramework.Extensions.EntityBulkOperation<T> bulkOperation = new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities);

        bulkOperationFactory(bulkOperation);

        bulkOperation.BulkInsert();
    }

    public void BulkInsert<T>(IEnumerable<T> entities, Z.BulkOperations.BulkOperationOptions options) where T : class
    {
        Z.EntityFramework.Extensions.EntityBulkOperation<T> bulkOperation = new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities);

        // CreateCallbackAction is called once per operation, and its result is invoked at once on
        // the already initialized operation.
        options.CreateCallbackAction()(bulkOperation);

        bulkOperation.BulkInsert();
    }

    public void BulkMerge<T>(IEnumerable<T> entities) where T : class
    {
        new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities).BulkMerge();
    }

    public void BulkMerge<T>(IEnumerable<T> entities, System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        Z.EntityFramework.Extensions.EntityBulkOperation<T> bulkOperation = new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities);

        bulkOperationFactory(bulkOperation);

        bulkOperation.BulkMerge();
    }

    public void BulkMerge<T>(IEnumerable<T> entities, Z.BulkOperations.BulkOperationOptions options) where T : class
    {
        Z.EntityFramework.Extensions.EntityBulkOperation<T> bulkOperation = new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities);

        options.CreateCallbackAction()(bulkOperation);

        bulkOperation.BulkMerge();
    }

    public void BulkSynchronize<T>(IEnumerable<T> entities) where T : class
    {
        new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities).BulkSynchronize();
    }

    public void BulkSynchronize<T>(IEnumerable<T> entities, System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        Z.EntityFramework.Extensions.EntityBulkOperation<T> bulkOperation = new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities);

        bulkOperationFactory(bulkOperation);

        bulkOperation.BulkSynchronize();
    }

    public void BulkSynchronize<T>(IEnumerable<T> entities, Z.BulkOperations.BulkOperationOptions options) where T : class
    {
        Z.EntityFramework.Extensions.EntityBulkOperation<T> bulkOperation = new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities);

        options.CreateCallbackAction()(bulkOperation);

        bulkOperation.BulkSynchronize();
    }

    public void BulkUpdate<T>(IEnumerable<T> entities) where T : class
    {
        new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities).BulkUpdate();
    }

    public void BulkUpdate<T>(IEnumerable<T> entities, System.Action<Z.EntityFramework.Extensions.EntityBulkOperation<T>> bulkOperationFactory) where T : class
    {
        Z.EntityFramework.Extensions.EntityBulkOperation<T> bulkOperation = new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities);

        bulkOperationFactory(bulkOperation);

        bulkOperation.BulkUpdate();
    }

    public void BulkUpdate<T>(IEnumerable<T> entities, Z.BulkOperations.BulkOperationOptions options) where T : class
    {
        Z.EntityFramework.Extensions.EntityBulkOperation<T> bulkOperation = new Z.EntityFramework.Extensions.EntityBulkOperation<T>(Context, entities);

        options.CreateCallbackAction()(bulkOperation);

        bulkOperation.BulkUpdate();
    }

    /// <summary>
    /// Shared by every method here; the setter is internal, so only code in this assembly can point
    /// the executor at a context.
    /// </summary>
    public DbContext Context
    {
        get
        {
            return context;
        }
        internal set
        {
            context = value;
        }
    }

    /// <summary>
    /// The constructor still runs Initialize, so the context's connection may already be opened
    /// here even though nothing is executed.
    /// </summary>
    internal Z.EntityFramework.Extensions.EntityBulkOperation<TEntity> CreateOperation<TEntity>() where TEntity : class
    {
        return new Z.EntityFramework.Extensions.EntityBulkOperation<TEntity>(Context);
    }

    /// <summary>
    /// Action&lt;in T&gt; is contravariant, so a callback typed for BulkOperation&lt;TEntity&gt; is
    /// accepted where the constructor wants one for EntityBulkOperation&lt;TEntity&gt;; it runs
    /// during Initialize.
    /// </summary>
    internal Z.EntityFramework.Extensions.EntityBulkOperation<TEntity> CreateOperationWithFactory<TEntity>(System.Action<Z.BulkOperations.BulkOperation<TEntity>> action) where TEntity : class
    {
        return new Z.EntityFramework.Extensions.EntityBulkOperation<TEntity>(Context, action);
    }

    internal Z.EntityFramework.Extensions.EntityBulkOperation<TEntity> CreateOperationFromEntities<TEntity>(IEnumerable<TEntity> source) where TEntity : class
    {
        return new Z.EntityFramework.Extensions.EntityBulkOperation<TEntity>(Context, source);
    }

    internal Z.EntityFramework.Extensions.EntityBulkOperation<TEntity> CreateOperationWithFactoryAndEntities<TEntity>(System.Action<Z.BulkOperations.BulkOperation<TEntity>> action, IEnumerable<TEntity> source) where TEntity : class
    {
        return new Z.EntityFramework.Extensions.EntityBulkOperation<TEntity>(Context, action, source);
    }
}
