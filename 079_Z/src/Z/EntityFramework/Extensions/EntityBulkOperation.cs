/*
 * Adapts the base bulk operation types to Entity Framework. During construction,
 * EntityBulkOperation<T> takes its timeout, connection and transaction from a DbContext, unless a
 * callback run first has already set them. It routes entity sequences to BulkExecutor2 and leaves
 * DataTable and MappedDataReader3 sources to the base class. A connection it had to open is
 * recorded in ownsConnection and closed again by Dispose. EntityBulkOperationOptions<T> records
 * DataTableBatchSize both locally and as a pending action.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Transactions;
using Z.BulkOperations;

namespace Z.EntityFramework.Extensions
{
    public class EntityBulkOperation : BulkOperation
    {
        internal EntityBulkOperation(DbConnection connection)
        {
            // Stores the given connection directly; no context is involved, so the generic
            // operation's context defaults are not applied here.
            ConnectionValue = connection;
            ExpandNestedProperties = true;
        }
    }

    public class EntityBulkOperationOptions<T> : BulkOperationOptions<T> where T : class
    {
        internal int dataTableBatchSize;
        public int DataTableBatchSize
        {
            get
            {
                return dataTableBatchSize;
            }
            set
            {
                // Each assignment queues its own action, capturing the value at that moment. When
                // applied, the action casts the target through object to EntityBulkOperation<T>,
                // so applying it to any other operation type throws InvalidCastException.
                PendingActions.Add(s => ((EntityBulkOperation<T>)(object)(s)).DataTableBatchSize = value);
                dataTableBatchSize = value;
            }
        }
    }
    
    public class EntityBulkOperation<T> : BulkOperation<T>, IDisposable where T : class
    {
        internal int dataTableBatchSize;
        internal DbContext dbContext;
        /// <summary>
        /// True only when Initialize found the context's connection closed and passed it to
        /// OpenIfContextConnection; Dispose checks it so a connection that was already open is left
        /// alone.
        /// </summary>
        internal bool ownsConnection;
        public int DataTableBatchSize
        {
            get
            {
                return dataTableBatchSize;
            }
            set
            {
                dataTableBatchSize = value;
            }
        }

        internal EntityBulkOperation(DbContext context)
        {
            ExpandNestedProperties = true;
            dbContext = context;
            Initialize(null);
        }

        internal EntityBulkOperation(DbContext context, Action<EntityBulkOperation<T>> action)
        {
            ExpandNestedProperties = true;
            dbContext = context;
            Initialize(action);
        }
        
        internal EntityBulkOperation(DbContext context, System.Collections.Generic.IEnumerable<T> source)
        {
            ExpandNestedProperties = true;
            dbContext = context;
            DataSource = source;
            Initialize(null);
        }

        internal EntityBulkOperation(DbContext context, Action<EntityBulkOperation<T>> action, System.Collections.Generic.IEnumerable<T> source)
        {
            ExpandNestedProperties = true;
            dbContext = context;
            // DataSource is set before Initialize, so the callback can already see it.
            DataSource = source;
            Initialize(action);
        }

        public void Dispose()
        {
            // Only a connection this operation opened is closed; an operation whose connection was
            // opened here keeps it open until Dispose runs.
            if (ownsConnection) {
                DbContextExtensions.CloseIfContextConnection(dbContext.Database.Connection, dbContext);
            }
        }

        internal void Initialize(Action<EntityBulkOperation<T>> action)
        {
            // The callback runs first so that a BatchTimeout or Connection it sets wins over the
            // context values below.
            if (action != null) {
                action(this);
            }
            
            // Zero counts as unset: the context's CommandTimeout is copied only when it has a
            // value; otherwise the timeout stays 0.
            if ((BatchTimeout == 0)) {
                if (dbContext.Database.@CommandTimeout.HasValue) {
                    BatchTimeout = dbContext.Database.@CommandTimeout.Value;
                }
            }

            // The transaction lookups below happen only inside this block, so a connection
            // supplied by a callback gets neither the context's store transaction nor ambient
            // enlistment.
            if ((Connection == null)) {
                Connection = dbContext.Database.@Connection;
                if ((Connection.State == System.Data.ConnectionState.Closed)) {
                    ownsConnection = true;
                    DbContextExtensions.OpenIfContextConnection(Connection, dbContext);
                }
                
                Transaction = DatabaseExtensions2.GetStoreTransaction(dbContext.Database);
                System.Transactions.Transaction dwd = System.Transactions.Transaction.Current;
                // An ambient System.Transactions transaction, when present, is enlisted on the
                // connection in addition to the store transaction taken from the context.
                if ((dwd != default(System.Transactions.Transaction))) {
                    Connection.EnlistTransaction(dwd);
                }
            }
        }

        public override void BulkDelete()
        {
            // DataTable and MappedDataReader3 sources use the base implementation. Any other
            // DataSource is cast to IEnumerable<T>, which throws InvalidCastException if it is not
            // one, then passed on as IEnumerable<object> through covariance.
            if (DataSource is MappedDataReader3 || DataSource is System.Data.DataTable) {
                base.BulkDelete();
                return;
            }

            BulkExecutor2.BulkDelete<T>(dbContext, this, ((System.Collections.Generic.IEnumerable<object>)(System.Collections.Generic.IEnumerable<T>)(DataSource)));
        }

        /// <summary>
        /// Uses the given entities and ignores DataSource.
        /// </summary>
        public void BulkDelete(System.Collections.Generic.IEnumerable<T> entities)
        {
            BulkExecutor2.BulkDelete<T>(dbContext, this, ((System.Collections.Generic.IEnumerable<object>)(entities)));
        }

        public override void BulkInsert()
        {
            if (DataSource is MappedDataReader3 || DataSource is System.Data.DataTable) {
                base.BulkInsert();
                return;
            }
            
            BulkExecutor2.BulkInsert<T>(dbContext, this, ((System.Collections.Generic.IEnumerable<object>)(System.Collections.Generic.IEnumerable<T>)(DataSource)), null);
        }

        public void BulkInsert(System.Collections.Generic.IEnumerable<T> entities)
        {
            BulkExecutor2.BulkInsert<T>(dbContext, this, ((System.Collections.Generic.IEnumerable<object>)(entities)), null);
        }

        public override void BulkUpdate()
        {
            if (DataSource is MappedDataReader3 || DataSource is System.Data.DataTable) {
                base.BulkUpdate();
                return;
            }
            
            BulkExecutor2.BulkUpdate<T>(dbContext, this, ((System.Collections.Generic.IEnumerable<object>)(System.Collections.Generic.IEnumerable<T>)(DataSource)));
        }

        public void BulkUpdate(System.Collections.Generic.IEnumerable<T> entities)
        {
            BulkExecutor2.BulkUpdate<T>(dbContext, this, ((System.Collections.Generic.IEnumerable<object>)(entities)));
        }

        public override void BulkMerge()
        {
            if (DataSource is MappedDataReader3 || DataSource is System.Data.DataTable) {
                base.BulkMerge();
                return;
            }
            
            BulkExecutor2.BulkMerge<T>(dbContext, this, ((System.Collections.Generic.IEnumerable<object>)(System.Collections.Generic.IEnumerable<T>)(DataSource)));
        }

        public void BulkMerge(System.Collections.Generic.IEnumerable<T> entities)
        {
            BulkExecutor2.BulkMerge<T>(dbContext, this, ((System.Collections.Generic.IEnumerable<object>)(entities)));
        }

        /// <summary>
        /// Only calls CopyConfigurationTo(s); no operation is run on s.
        /// </summary>
        internal void RunBaseOperation(BulkOperation s)
        {
            CopyConfigurationTo(s);
        }
    }
}
