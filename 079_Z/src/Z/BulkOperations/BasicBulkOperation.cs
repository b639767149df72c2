#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

#endregion

namespace Z.BulkOperations
{
	/// <summary>(Obsolete) A basic bulk operation.</summary>
	[Obsolete("Use BulkOperation class instead. This class will be removed at the start of 2019.")]
	public class BasicBulkOperation : IDisposable
	{
		#region Methods

		/// <summary>Executes the BulkDelete operation.</summary>
		public void BulkDelete()
		{
			bulkOperation2.ActionType = BulkOperationActionType.Delete;
			this.bulkOperation2.Execute();
		}

		/// <summary>Executes the BulkDelete operation.</summary>
		/// <param name="datasource">The data source.</param>
		public void BulkDelete(object datasource)
		{
			this.DataSource = datasource;
			this.BulkDelete();
		}

		/// <summary>Executes the BulkDelete operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="dataRowState">State of the data row.</param>
		public void BulkDelete(DataTable datasource, DataRowState dataRowState)
		{
			this.DataSource = DataRowConverter.AsEnumerable(datasource, dataRowState).ToList();
			this.BulkDelete();
		}

		/// <summary>Executes the BulkDelete operation.</summary>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkDeleteAsync(CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkDelete(), cancellationToken);
		}

		/// <summary>Executes the BulkDelete operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkDeleteAsync(object datasource, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkDelete(datasource), cancellationToken);
		}

		/// <summary>Executes the BulkDelete operation.</summary>
		/// <param name="datasource">The datasource.</param>
		/// <param name="dataRowState">State of the data row.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkDeleteAsync(DataTable datasource, DataRowState dataRowState, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkDelete(datasource, dataRowState), cancellationToken);
		}

		/// <summary>Executes the BulkInsert operation.</summary>
		public void BulkInsert()
		{
			this.bulkOperation2.ActionType = BulkOperationActionType.Insert;
			this.bulkOperation2.Execute();
		}

		/// <summary>Executes the BulkInsert operation.</summary>
		/// <param name="datasource">The data source.</param>
		public void BulkInsert(object datasource)
		{
			this.DataSource = datasource;
			this.BulkInsert();
		}

		/// <summary>Executes the BulkInsert operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="dataRowState">State of the data row.</param>
		public void BulkInsert(DataTable datasource, DataRowState dataRowState)
		{
			this.DataSource = DataRowConverter.AsEnumerable(datasource, dataRowState).ToList();
			this.BulkInsert();
		}

		/// <summary>Executes the BulkInsert operation.</summary>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkInsertAsync(CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkInsert(), cancellationToken);
		}

		/// <summary>Executes the BulkInsert operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkInsertAsync(object datasource, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkInsert(datasource), cancellationToken);
		}

		/// <summary>Executes the BulkInsert operation.</summary>
		/// <param name="datasource">The datasource.</param>
		/// <param name="dataRowState">State of the data row.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkInsertAsync(DataTable datasource, DataRowState dataRowState, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkInsert(datasource, dataRowState), cancellationToken);
		}

		/// <summary>Executes the BulkMerge operation.</summary>
		public void BulkMerge()
		{
			bulkOperation2.ActionType = BulkOperationActionType.Merge;
			this.bulkOperation2.Execute();
		}

		/// <summary>Executes the BulkMerge operation.</summary>
		/// <param name="datasource">The data source.</param>
		public void BulkMerge(object datasource)
		{
			this.DataSource = datasource;
			this.BulkMerge();
		}

		/// <summary>Executes the BulkMerge operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="dataRowState">State of the data row.</param>
		public void BulkMerge(DataTable datasource, DataRowState dataRowState)
		{
			this.DataSource = DataRowConverter.AsEnumerable(datasource, dataRowState).ToList();
			this.BulkMerge();
		}

		/// <summary>Executes the BulkMerge operation.</summary>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkMergeAsync(CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkMerge(), cancellationToken);
		}

		/// <summary>Executes the BulkMerge operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkMergeAsync(object datasource, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkMerge(datasource), cancellationToken);
		}

		/// <summary>Executes the BulkMerge operation.</summary>
		/// <param name="datasource">The datasource.</param>
		/// <param name="dataRowState">State of the data row.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkMergeAsync(DataTable datasource, DataRowState dataRowState, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkMerge(datasource, dataRowState), cancellationToken);
		}

		/// <summary>Bulk save changes.</summary>
		/// <param name="dt">The dt.</param>
		public virtual void BulkSaveChanges(DataTable dt)
		{
			List<DataRow> listNew = DataRowConverter.AsEnumerable(dt, DataRowState.Added).ToList();
			List<DataRow> listUpdate = DataRowConverter.AsEnumerable(dt, DataRowState.Modified).ToList();
			List<DataRow> listDelete = DataRowConverter.AsEnumerable(dt, DataRowState.Deleted).ToList();

			// INSERT
            if (listNew.Count > 0)
            {
                this.BulkInsert(listNew);
            }

            // UPDATE
            if (listUpdate.Count > 0)
            {
                this.BulkUpdate(listUpdate);
            }

            // DELETE
            if (listDelete.Count > 0)
            {
                this.BulkDelete(listDelete);
            }
        }

        /// <summary>Bulk save changes.</summary>
        /// <param name="dt">The dt.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A Task.</returns>
        public virtual Task BulkSaveChangesAsync(DataTable dt, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkSaveChanges(dt), cancellationToken);
		}

		/// <summary>Executes the BulkSynchronize operation.</summary>
		public virtual void BulkSynchronize()
		{
			bulkOperation2.ActionType = BulkOperationActionType.Synchronize;
			this.bulkOperation2.Execute();
		}

		/// <summary>Executes the BulkSynchronize operation.</summary>
		/// <param name="datasource">The data source.</param>
		public virtual void BulkSynchronize(object datasource)
		{
			bulkOperation2.DataSourceValue = datasource;
            this.BulkSynchronize();
        }

        /// <summary>Executes the BulkSynchronize operation.</summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A Task.</returns>
        public virtual Task BulkSynchronizeAsync(CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkSynchronize(), cancellationToken);
		}

		/// <summary>Executes the BulkSynchronize operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkSynchronizeAsync(object datasource, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkSynchronize(datasource), cancellationToken);
		}

		/// <summary>Executes the BulkUpdate operation.</summary>
		public void BulkUpdate()
		{
			this.bulkOperation2.ActionType = BulkOperationActionType.Update;
			this.bulkOperation2.Execute();
		}

		/// <summary>Executes the BulkUpdate operation.</summary>
		/// <param name="datasource">The data source.</param>
		public void BulkUpdate(object datasource)
		{
			this.DataSource = datasource;
			this.BulkUpdate();
		}

		/// <summary>Executes the BulkUpdate operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="dataRowState">State of the data row.</param>
		public void BulkUpdate(DataTable datasource, DataRowState dataRowState)
		{
			this.DataSource = DataRowConverter.AsEnumerable(datasource, dataRowState).ToList();
			this.BulkUpdate();
		}

		/// <summary>Executes the BulkUpdate operation.</summary>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkUpdateAsync(CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkUpdate(), cancellationToken);
		}

		/// <summary>Executes the BulkUpdate operation.</summary>
		/// <param name="datasource">The data source.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkUpdateAsync(object datasource, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkUpdate(datasource), cancellationToken);
		}

		/// <summary>Executes the BulkUpdate operation.</summary>
		/// <param name="datasource">The datasource.</param>
		/// <param name="dataRowState">State of the data row.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>A Task.</returns>
		public virtual Task BulkUpdateAsync(DataTable datasource, DataRowState dataRowState, CancellationToken cancellationToken = new CancellationToken())
		{
			Advanced.OperationCancelToken = cancellationToken;
			return Task.Run(() => this.BulkUpdate(datasource, dataRowState), cancellationToken);
		}

		/// <summary>Disposes objects.</summary>
		public void Dispose()
		{
			this.DataSource = null;
		}

		#endregion

        /// <summary>The underlying bulk operation.</summary>
        internal readonly BulkOperation bulkOperation2 = new BulkOperation();

        #region Constructors

        /// <summary>Default constructor.</summary>
        public BasicBulkOperation()
		{
			this.bulkOperation2.BasicMappings = new List<BasicColumnMapping>();
		}

		#endregion

		#region Public properties

		/// <summary>The bulk operation instance for Advanced</summary>
		public BulkOperation Advanced
		{
			get { return this.bulkOperation2; }
		}

		/// <summary>Batch size.</summary>
		public int BatchSize
		{
			get
			{
				return this.bulkOperation2.BatchSize;
			}
			set { this.bulkOperation2.BatchSize = value; }
		}

		/// <summary>Columns mapping.</summary>
		public List<BasicColumnMapping> ColumnMappings
		{
			get { return this.bulkOperation2.BasicMappings; }
			set { this.bulkOperation2.BasicMappings = value; }
		}

		/// <summary>Db connection.</summary>
		public DbConnection Connection
		{
			get
			{
				return this.bulkOperation2.Connection;
			}
			set { this.bulkOperation2.Connection = value; }
		}

		/// <summary>Datasource/</summary>
		public object DataSource
		{
			get
			{
				return this.bulkOperation2.DataSource;
			}
			set { this.bulkOperation2.DataSource = value; }
		}

		/// <summary>Destination table name.</summary>
		public string DestinationTableName
		{
			get
			{
				return this.bulkOperation2.DestinationTableName;
			}
			set { this.bulkOperation2.DestinationTableName = value; }
		}

		/// <summary>Db transaction.</summary>
		public DbTransaction Transaction
		{
			get
			{
				return this.bulkOperation2.Transaction;
			}
			set { this.bulkOperation2.Transaction = value; }
		}
		#endregion
	}
}
