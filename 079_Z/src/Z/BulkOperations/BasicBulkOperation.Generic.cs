using System.Collections.Generic;
using System.Data.Common;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Z.BulkOperations
{
    /// <summary>
    /// A basic version of the BulkOperation class providing access to Delete, Insert, Merge, Synchronize and Update methods.
    /// </summary>
    /// <typeparam name="TEntity">The type of entity to build the BulkOperation for.</typeparam>
    [System.Obsolete("Use BulkOperation class instead. This class will be removed at the start of 2019.")]
    public class BasicBulkOperation<TEntity> : System.IDisposable
        where TEntity : class
    {
        /// <summary>Releases all resource used by the <see cref="BasicBulkOperation&lt;TEntity&gt;">BasicBulkOperation</see> object.</summary>
        public void Dispose()
        {
            // Only the reference to the source is dropped here. The connection and transaction set
            // on this object are left open for the caller to close or dispose.
            this.DataSource = null!;
        }

        /// <summary>
        /// Every property on this class reads and writes this one instance, so values set here and
        /// values set through Advanced always stay the same.
        /// </summary>
        internal readonly BulkOperation<TEntity> bulkOperation = new BulkOperation<TEntity>();

        /// <summary>
        /// The bulk operation is given this exact list instance in the constructor. Mappings added
        /// to it later therefore reach the operation without being copied.
        /// </summary>
        internal List<BasicColumnMapping<TEntity>> columnMappingItems = new List<BasicColumnMapping<TEntity>>();

        /// <summary>Initializes a new instance of the <see cref="BasicBulkOperation&lt;TEntity&gt;" /> class.</summary>
        public BasicBulkOperation()
        {
            // This shares the list instance rather than a snapshot of it. Items added to
            // ColumnMappings after construction are still seen when Execute runs.
            this.bulkOperation.ColumnAssignments = this.columnMappingItems;
        }

        /// <summary>The extended class for this object.</summary>
        public BulkOperation<TEntity> Advanced => this.bulkOperation;

        /// <summary>The number of row processed at the same time for each batch call.</summary>
        public int BatchSize
        {
            get
            {
                // No range check is done here; the value is passed straight to the bulk operation.
                return this.bulkOperation.BatchSize;
            }
            set
            {
                this.bulkOperation.BatchSize = value;
            }
        }

        /// <summary>The collection of columns name mapping. If no destination are provided, the columns source name will be used as destination.</summary>
        public List<BasicColumnMapping<TEntity>> ColumnMappings
        {
            get
            {
                // The same list instance is returned each time, so callers may add mappings to it
                // directly.
                return this.columnMappingItems;
            }
            set
            {
                // This replaces the field on this wrapper and the list held by the bulk operation.
                this.columnMappingItems = value;
                this.bulkOperation.ColumnAssignments = value;
            }
        }

        /// <summary>Define the columns to import from the data reader.
        /// <para>Example: reader => new { x.Column1, x.Column2 }</para>
        /// This option only works with <c>BulkInsert</c>.
        /// </summary>
        public Expression<System.Func<TEntity, object>>? ColumnInputExpression
        {
            get
            {
                // This is stored on the bulk operation as is, and null is accepted.
                return this.bulkOperation.ColumnInputExpression;
            }
            set
            {
                this.bulkOperation.ColumnInputExpression = value;
            }
        }

        /// <summary>
        /// Define the columns to output through the data reader.
        /// <para>Example: entity => new { x.Column1, x.Column2 }</para>
        /// This option only works with <c>BulkMerge</c> ands <c>BulkSynchronize</c>, and only on the generated <c>IDENTITY</c> value and computed columns.
        /// </summary>
        public Expression<System.Func<TEntity, object>>? ColumnOutputExpression
        {
            get
            {
                // This is stored on the bulk operation as is, and null is accepted.
                return this.bulkOperation.ColumnOutputExpression;
            }
            set
            {
                this.bulkOperation.ColumnOutputExpression = value;
            }
        }

        /// <summary>
        /// Define the columns to map with the destination using the primary keys for match. 
        /// <para>Example: entity => new { x.Column1, x.Column2 }</para>
        /// </summary>
        public Expression<System.Func<TEntity, object>>? ColumnPrimaryKeyExpression
        {
            get
            {
                // This is stored on the bulk operation as is, and null is accepted.
                return this.bulkOperation.ColumnPrimaryKeyExpression;
            }
            set
            {
                this.bulkOperation.ColumnPrimaryKeyExpression = value;
            }
        }

        /// <summary>The connection used as default for the command object</summary>
        public DbConnection? Connection
        {
            get
            {
                return this.bulkOperation.Connection;
            }
            set
            {
                // The connection is handed over by reference. This class does not open, close or
                // own it.
                this.bulkOperation.Connection = value;
            }
        }

        /// <summary>The source for the bulk action. Note that IEnumerable&lt;T&gt;, IList&lt;T&gt;, IDataReader, and DataTable are supported. Also ff the object is from EF, local or cached result are used if present. Otherwise, the query passed by the dataSource is executed.</summary>
        public object DataSource
        {
            get
            {
                return this.bulkOperation.DataSource;
            }
            set
            {
                // The value stays on the shared bulk operation after the call, so a later call
                // with no source argument reuses it.
                this.bulkOperation.DataSource = value;
            }
        }

        /// <summary>The table name where data will be imported to. If no value is specified, the table name represented by T will be used.</summary>
        public string? DestinationTableName
        {
            get
            {
                return this.bulkOperation.DestinationTableName;
            }
            set
            {
                this.bulkOperation.DestinationTableName = value;
            }
        }

        /// <summary>The transaction used as default for the command object.</summary>
        public DbTransaction? Transaction
        {
            get
            {
                return this.bulkOperation.Transaction;
            }
            set
            {
                // The transaction is handed over by reference. Committing or rolling it back is
                // left to the caller.
                this.bulkOperation.Transaction = value;
            }
        }

        /* METHODS */

        /// <summary>Delete all rows from the source. CodeFirst only. For cached object, the cache is refreshed in async mode.</summary>
        public void BulkDelete()
        {
            // The action type must be set before Execute, because Execute runs whichever action
            // type the shared operation holds at that moment.
            this.bulkOperation.ActionType = BulkOperationActionType.Delete;
            // This runs on the calling thread and blocks until the operation finishes or throws.
            this.bulkOperation.Execute();
        }

        /// <summary>Delete all rows from the source using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk delete.</param>
        public void BulkDelete(List<TEntity> dataSource)
        {
            // The source is set before the action runs, so the delete works on this list. The list
            // also stays as the source for later calls.
            this.DataSource = dataSource;
            this.BulkDelete();
        }

        /// <summary>Asynchronously delete all rows from the source. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkDeleteAsync(System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is stored on the operation so a run already in progress can observe it,
            // not just the scheduling step.
            this.Advanced.OperationCancelToken = cancellationToken;

            // If the token is already cancelled, Task.Run returns a cancelled task and BulkDelete
            // never runs. Because ActionType and DataSource live on this shared instance, two
            // operations must not run at the same time on one object.
            return Task.Run(this.BulkDelete, cancellationToken);
        }

        /// <summary>Asynchronously delete all rows from the source using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk delete.</param>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkDeleteAsync(List<TEntity> dataSource, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is stored before the task is queued, so the operation sees it as soon as
            // it starts.
            this.Advanced.OperationCancelToken = cancellationToken;

            // The list is captured by the lambda and set as DataSource only when the task actually
            // runs.
            return Task.Run(() => this.BulkDelete(dataSource), cancellationToken);
        }

        /// <summary>Imports the bulk data from the source into the table. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        public void BulkInsert()
        {
            // The action type must be set before Execute, because Execute runs whichever action
            // type is current.
            this.bulkOperation.ActionType = BulkOperationActionType.Insert;
            this.bulkOperation.Execute();
        }

        /// <summary>Imports the bulk data from the source into the table using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk import.</param>
        public void BulkInsert(List<TEntity> dataSource)
        {
            // The source is set before the action runs and stays in place for later calls.
            this.DataSource = dataSource;
            this.BulkInsert();
        }

        /// <summary>Asynchronously imports the bulk data from the source into the table. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkInsertAsync(System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is stored on the operation so a run already in progress can observe it.
            this.Advanced.OperationCancelToken = cancellationToken;

            // A token that is already cancelled stops the insert before it starts. Concurrent
            // calls on one instance overwrite each other's action type.
            return Task.Run(this.BulkInsert, cancellationToken);
        }

        /// <summary>Asynchronously imports the bulk data from the source into the table using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk import.</param>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkInsertAsync(List<TEntity> dataSource, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            this.Advanced.OperationCancelToken = cancellationToken;

            // The list is captured by the lambda and applied only when the task actually runs.
            return Task.Run(() => this.BulkInsert(dataSource), cancellationToken);
        }

        /// <summary>Inserts the data not present in destination, update the one already present and delete the other based on the source and the primary keys. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        public void BulkMerge()
        {
            // The action type must be set before Execute, because Execute runs whichever action
            // type is current.
            this.bulkOperation.ActionType = BulkOperationActionType.Merge;
            this.bulkOperation.Execute();
        }

        /// <summary>Inserts the data not present in destination, update the one already present and delete the other based on the source and the primary keys using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk import.</param>
        public void BulkMerge(List<TEntity> dataSource)
        {
            // The source is set before the action runs and stays in place for later calls.
            this.DataSource = dataSource;
            this.BulkMerge();
        }

        /// <summary>Asynchronously inserts the data not present in destination, update the one already present and delete the other based on the source and the primary keys. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkMergeAsync(System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is stored on the operation so a run already in progress can observe it.
            this.Advanced.OperationCancelToken = cancellationToken;

            // A token that is already cancelled stops the merge before it starts.
            return Task.Run(this.BulkMerge, cancellationToken);
        }

        /// <summary>Asynchronously inserts the data not present in destination, update the one already present and delete the other based on the source and the primary keys using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk import.</param>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkMergeAsync(List<TEntity> dataSource, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            this.Advanced.OperationCancelToken = cancellationToken;

            return Task.Run(() => this.BulkMerge(dataSource), cancellationToken);
        }

        /// <summary>Inserts the data not present in destination, update the one already present and delete the other based on the source and the primary keys. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        public virtual void BulkSynchronize()
        {
            // The action type must be set before Execute, because Execute runs whichever action
            // type is current.
            this.bulkOperation.ActionType = BulkOperationActionType.Synchronize;
            this.bulkOperation.Execute();
        }

        /// <summary>Inserts the data not present in destination, update the one already present and delete the other based on the source and the primary keys using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk import.</param>
        public virtual void BulkSynchronize(List<TEntity> dataSource)
        {
            this.bulkOperation.DataSourceValue = dataSource;
            this.BulkSynchronize();
        }

        /// <summary>Asynchronously inserts the data not present in destination, update the one already present and delete the other based on the source and the primary keys. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkSynchronizeAsync(System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is stored on the operation so a run already in progress can observe it.
            this.Advanced.OperationCancelToken = cancellationToken;

            // A token that is already cancelled stops the synchronize before it starts.
            return Task.Run(this.BulkSynchronize, cancellationToken);
        }

        /// <summary>Asynchronously inserts the data not present in destination, update the one already present and delete the other based on the source and the primary keys using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk import.</param>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkSynchronizeAsync(List<TEntity> dataSource, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            this.Advanced.OperationCancelToken = cancellationToken;

            // The list is captured by the lambda and passed on only when the task actually runs.
            return Task.Run(() => this.BulkSynchronize(dataSource), cancellationToken);
        }

        /// <summary>Update all rows which are present in the source and match the primary keys. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        public void BulkUpdate()
        {
            // The action type must be set before Execute, because Execute runs whichever action
            // type is current.
            this.bulkOperation.ActionType = BulkOperationActionType.Update;
            this.bulkOperation.Execute();
        }

        /// <summary>Update all rows which are present in the source and match the primary keys using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk import.</param>
        public void BulkUpdate(List<TEntity> dataSource)
        {
            // The source is set before the action runs and stays in place for later calls.
            this.DataSource = dataSource;
            this.BulkUpdate();
        }

        /// <summary>Asynchronously update all rows which are present in the source and match the primary keys. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkUpdateAsync(System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token is stored on the operation so a run already in progress can observe it.
            this.Advanced.OperationCancelToken = cancellationToken;

            // A token that is already cancelled stops the update before it starts. Concurrent
            // calls on one instance overwrite each other's action type.
            return Task.Run(this.BulkUpdate, cancellationToken);
        }

        /// <summary>Asynchronously update all rows which are present in the source and match the primary keys using the data source provided. CodeFirst only for async. For cached object, the cache is refreshed in async mode.</summary>
        /// <param name="dataSource">The source to use for the bulk import.</param>
        /// <param name="cancellationToken">The cancellation instruction.</param>
        /// <returns>A task result for this method.</returns>
        public virtual Task BulkUpdateAsync(List<TEntity> dataSource, System.Threading.CancellationToken cancellationToken = default(CancellationToken))
        {
            this.Advanced.OperationCancelToken = cancellationToken;

            // The list is captured by the lambda and applied only when the task actually runs.
            return Task.Run(() => this.BulkUpdate(dataSource), cancellationToken);
        }
    }
}
