using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;

namespace Z.BulkOperations
{
	/// <summary>Provides a standard set of properties methods for each Bulk Operation provider object and class.</summary>
	public partial class BulkOperation : IDisposable
	{
		#region Base Methods

		/// <summary>Resolves the columns to return from the destination when output values are required.</summary>
		private void PrepareOperation()
		{
			// TargetTable is checked before NeedsTriggerResolution is called, so trigger
			// resolution is never asked for without a target table.
			bool needsTriggerResolution = (Context.TargetTable != null) && NeedsTriggerResolution();
			if (BulkOperationManager.ForceSelectOutput || ForceSelectOutputValue || needsTriggerResolution)
			{
				// The output resolution below runs only for SQL Server and the three SQL Server
				// wrappers; other providers keep whatever OutputColumns already holds.
				if (Provider == ProviderType.SqlServer ||
				    (Provider == ProviderType.GlimpseSqlServer ||
				     Provider == ProviderType.MiniProfilerSqlServer ||
				     Provider == ProviderType.HibernatingRhinosAppenderSqlServer))
				{
					// With pending mappings and a primary key on the target table, only the
					// primary key columns are returned; this branch is checked before the other
					// two.
					if ((Context.PendingBatch02.Count > 0) &&
					    (Context.PendingBatch02.Any(AttributeFilter.Instance.HasNonIdentityColumn) &&
					     Context.TargetTable.Columns.Any(AttributeFilter.Instance.IsPrimaryKey1)))
					{
						Context.UseBulkCopy = true;
						Context.OutputColumns = Context.TargetTable.Columns.Where(AttributeFilter.Instance.IsPrimaryKey2).ToList();
					}
					else
					if ((Context.PendingBatch02.Count > 0) &&
					    Context.PendingBatch02.Any(AttributeFilter.Instance.IsLoeSet1))
					{
						// This branch is reached only when the first did not match, so at least
						// one mapping lacks the non-identity mark or the table has no primary key
						// column passing IsPrimaryKey1.
						Context.UseBulkCopy = true;
						Context.OutputColumns =
							Context.PendingBatch02.Where(AttributeFilter.Instance.IsLoeSet2).Select(AttributeFilter.Instance.ColumnSelector1).ToList();
					}
					else
					{
						Context.UseBulkCopy = true;
						// PendingBatch23 can be null here, so it is tested before Count; once it
						// holds mappings, their columns are used as the output.
						if ((Context.PendingBatch23 != null) &&
						    (Context.PendingBatch23.Count > 0))
						{
							Context.OutputColumns = Context.PendingBatch23.Select(AttributeFilter.Instance.ColumnSelector2).ToList();
						}
						else
						{
							Context.OutputColumns =
								Context.TargetTable.Columns.Where(AttributeFilter.Instance.IsPrimaryKey3).ToList();

							// Output falls back to the pending mappings only when no key column
							// was found, the table outputs all columns and every mapping is an
							// identity column; otherwise OutputColumns can stay empty.
							if (Context.OutputColumns.Count == 0)
							{
								if (Context.TargetTable.OutputAllColumns)
								{
									if (Context.PendingBatch02.All(AttributeFilter.Instance.IsIdentityColumn))
									{
										Context.OutputColumns =
											Context.PendingBatch02.Select(AttributeFilter.Instance.ColumnSelector3).ToList();
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>Determines if the operation runs in parallel.</summary>
		/// <returns>A <see cref="System.Boolean"/> that indicates if the operation runs in parallel.</returns>
		private bool IsParallel()
		{
			return IsCancelled;
		}

		/// <summary>Check if the object is valid and throws exceptions if something invalid is detected.</summary>
		private void ValidateParallelBatchByTask()
		{
			// Zero and negative values are rejected; one is the lowest accepted value.
			if (!(ParallelBatchByTaskValue >= 1))
			{
				throw new Exception("Invalid ParallelBatchByTask value. The value must be greater than Zero.");
			}
		}

		/// <summary>Check if the object is valid and throws exceptions if something invalid is detected.</summary>
		private void ValidateParallelMinBatch()
		{
			// Zero is accepted; only negative values throw.
			if (!(ParallelMinBatchValue >= 0))
			{
				throw new Exception(
					"Invalid ParallelMinBatch value. The value must be greater than or equal to Zero.");
			}
		}

		/// <summary>Check if the object is valid and throws exceptions if something invalid is detected.</summary>
		private void ValidateParallelMinRecord()
		{
			if (!(RetryDelay >= 0))
			{
				throw new Exception(
					"Invalid ParallelMinRecord value. The value must be greater than or equal to Zero.");
			}
		}

		/// <summary>Determines if the update can proceed.</summary>
		/// <returns>A <see cref="System.Boolean"/> that indicates if the update can proceed.</returns>
		private bool CheckUpdateAllowed()
		{
			if (ActionType == BulkOperationActionType.Update)
			{
				// When every mapping carries the marker, the update is allowed only if
				// IsPartitioned is set; when none of them or only some carry it, it is always
				// allowed.
				if (Context.PendingBatch11.All(AttributeFilter.Instance.IsLnsSet))
				{
					return IsPartitioned;
				}
			}

			return true;
		}

		/// <summary>Determines if the action is supported.</summary>
		/// <returns>A <see cref="System.Boolean"/> that indicates if the action is supported.</returns>
		private bool IsActionSupported()
		{
			// Returns true for Insert with InsertIfNotExists or IsReadOnly, and for Update,
			// Delete, Merge, Synchronize, DeleteFromQuery and UpdateFromQuery; any other action
			// returns false.
			if (ActionType != BulkOperationActionType.Insert ||
			    !InsertIfNotExists)
			{
				if (ActionType != BulkOperationActionType.Insert ||
				    !IsReadOnly)
				{
					if (ActionType != BulkOperationActionType.Update)
					{
						if ((ActionType != BulkOperationActionType.Delete) &&
						    (ActionType != BulkOperationActionType.Merge) &&
						    (ActionType != BulkOperationActionType.Synchronize) &&
						    (ActionType != BulkOperationActionType.DeleteFromQuery))
						{
							return ActionType == BulkOperationActionType.UpdateFromQuery;
						}
					}
				}
			}

			return true;
		}

		/// <summary>Checks if we have a primary key identified.</summary>
		/// <returns>A <see cref="System.Boolean"/> that indicates if we have a primary key identified.</returns>
		private bool HasPrimaryKeys()
		{
			// Throws if PendingBatch23 is null, unlike PrepareOperation, which tests for null
			// first.
			return (Context.PendingBatch23.Count > 0);
		}

		/// <summary>Maps the primary keys of the table to the column mappings.</summary>
		private bool MapPrimaryKeys()
		{
			List<ColumnMappingState> columndMappings;
			bool flag;
			bool hasI;
			hasI = true;
			columndMappings = new List<ColumnMappingState>();
			// Every primary key of the table must match a mapping by reference; the first
			// unmatched key stops the search, and nothing is added.
			foreach (Z.BulkOperations.Internal.InformationSchema.Column columnPk in Context.TargetTable.PrimaryKeys)
			{
				flag = false;
				foreach (ColumnMappingState column in Context.PendingBatch36)
				{
					if (object.ReferenceEquals(column.SchemaColumn, columnPk))
					{
						columndMappings.Add(column);
						flag = true;
						break;
					}
				}

				if (!(flag))
				{
					hasI = false;
					break;
				}
			}

			// A table with no primary keys leaves the list empty, so false is returned and
			// PendingBatch23 is unchanged.
			if (hasI && columndMappings.Count > 0)
			{
				columndMappings.ForEach(AttributeFilter.Instance.MarkLns);
				Context.PendingBatch23.AddRange(columndMappings);
				return true;
			}

			return false;
		}

		/// <summary>Check if attempting to use identity as primary keys.</summary>
		private bool ResolveIdentityColumn()
		{
			Z.BulkOperations.Internal.InformationSchema.Column identityColumn;
			bool flag;
			flag = false;
			identityColumn = Context.TargetTable.IdentityColumn;
			// Only the first mapping that matches the table identity column, or is itself marked
			// as identity, is promoted to primary key; later matches are ignored.
			if ((identityColumn != null) ||
			    Context.PendingBatch36.Exists(AttributeFilter.Instance.IsIdentity))
			{
				foreach (ColumnMappingState column in Context.PendingBatch36)
				{
					// When identityColumn is null, ReferenceEquals matches mappings with no schema
					// column, so such mappings are also promoted.
					if (!(object.ReferenceEquals(column.SchemaColumn, identityColumn)) &&
					    !column.IsIdentity)
					{
						continue;
					}

					column.IsPrimaryKey = true;
					Context.PendingBatch23.Add(column);
					flag = true;
					break;
				}
			}

			return flag;
		}

		/// <summary>Throw an exception if no primary keys identified.</summary>
		private void ValidatePrimaryKeyExists()
		{
			if (!(Context.PendingBatch23.Count > 0))
			{
				throw new Exception("An error occured, no primary key could be found or resolved.");
			}
		}

		/// <summary>Creates the provider specific executor and throws an exception if the provider is not supported.</summary>
		private void CreateProviderWriter()
		{
			// Each supported provider gets exactly one executor; an unmatched provider leaves
			// Executor unchanged and throws below.
			bool hasProvider;
			hasProvider = false;
			if (Provider == ProviderType.SqlServer)
			{
				Executor = new SqlServerSchemaProvider { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.SqlServerCompact)
			{
				Executor = new TableSchemaProvider2 { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.SQLiteDevArt)
			{
				Executor = new SqlBulkProvider { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.HibernatingRhinosAppenderSqlServer)
			{
				Executor = new SecondaryProviderConfiguration { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.MySqlConnector)
			{
				Executor = new TableSchemaProvider { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.SQLite)
			{
				Executor = new BulkProviderBase { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.MySqlDevArt)
			{
				Executor = new SimpleSchemaDialect { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.MySql)
			{
				Executor = new BacktickDialect { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.Firebird)
			{
				Executor = new QuotedIdentifierDialect { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.PostgreSql)
			{
				Executor = new PostgreSqlSchemaReader { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.PostgreSqlDevArt)
			{
				Executor = new InformationSchemaReader { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.MiniProfilerSqlServer)
			{
				Executor = new ExecutorDefaults { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.HibernatingRhinosAppenderOracleDevArt)
			{
				Executor = new SqlProviderBundle { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.GlimpseSqlServer)
			{
				Executor = new BulkProviderConfiguration { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.SQLiteMicrosoft)
			{
				Executor = new SqliteMicrosoftWriter { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.HibernatingRhinosAppenderOracleManaged)
			{
				Executor = new SecondaryProviderBundle { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.HibernatingRhinosAppenderOracle)
			{
				Executor = new SqlProviderBundle { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.Oracle)
			{
				// For Oracle and OracleDevArt, the UseOracleArray setting chooses the executor
				// type, so changing it between operations changes which one is built.
				Executor = BulkOperationManager.UseOracleArray
					? (SubsetBulkOperationBase) new SchemaLoader { CurrentOperation = this }
					: (SubsetBulkOperationBase) new TableSchemaReader2 { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.OracleManaged)
			{
				Executor = new TableSchemaReader { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.OracleDevArt)
			{
				Executor = BulkOperationManager.UseOracleArray
					? (SubsetBulkOperationBase) new ReaderExecutor { CurrentOperation = this }
					: (SubsetBulkOperationBase) new SchemaLoader2 { CurrentOperation = this };
				hasProvider = true;
			}
			else if (Provider == ProviderType.Effort)
			{
				Executor = new EffortSchemaProvider { CurrentOperation = this };
				hasProvider = true;
			}

			if (!hasProvider)
			{
				throw new Exception("A general error occured. Unsupported Provider.");
			}
		}

		/// <summary>Determines if a value has been set.</summary>
		private bool HasSqlBulkCopyOptions()
		{
			return CommandTimeout.HasValue;
		}

		/// <summary>Check if the object is valid and throws exceptions if something invalid is detected.</summary>
		private void ValidateSqlBulkCopyOptions()
		{
			// Throws only when ExpandNestedProperties is off and there are pending entries in
			// PendingBatch14 or rows-affected validation is required.
			if (!((!ExpandNestedProperties && (Context.PendingBatch14.Count > 0 || RequiresRowsAffectedValidation)) == false))
			{
				throw new Exception("SqlBulkCopyOptions feature is not compatibe with auditing or outputting value features.");
			}
		}

		/// <summary>Set custom ordinals with indexes.</summary>
		private void SetIndexOrdinals()
		{
			// Every writer column name must match a mapping by DefaultValue; if none matches, Find
			// returns null and setting Ordinal throws a NullReferenceException.
			for (int index = 0; index < Context.BulkWriter.ColumnNames.Count; index++)
			{
				Context.PendingBatch23.Find(x => object.Equals(x.DefaultValue, Context.BulkWriter.ColumnNames[index])).Ordinal = index;
			}

			// This check runs after all ordinals are set, so one mapping that was never given an
			// ordinal fails the whole operation.
			if (!Context.PendingBatch23.All(AttributeFilter.Instance.IsQueueSlotUsed))
			{
				throw new Exception(
					"An error occured while setting index ordinal to column mapping. See the inner exception for details.");
			}
		}

		/// <summary>Selects the unique index that contains the primary keys.</summary>
		private void ValidateUniqueIndex()
		{
			bool hasUniqueIndex;
			hasUniqueIndex = false;
			// Every clustered constraint whose columns cover all key mappings is accepted, and the
			// last one found becomes the BulkWriter.
			foreach (ConstraintInfo index in Context.TargetTable.Constraints)
			{
				if (index.IsClustered)
				{
					bool exit;
					exit = true;
					// With no key mappings, exit stays true, so any clustered constraint is
					// accepted.
					foreach (ColumnMappingState column in Context.PendingBatch23)
					{
						exit = index.ColumnNames.Contains(column.DefaultValue);
						if (!(exit))
						{
							break;
						}
					}

					if (exit)
					{
						Context.BulkWriter = index;
						hasUniqueIndex = true;
					}
				}
			}

			if (!hasUniqueIndex)
			{
				throw new Exception(
					"No unique index has been found with your primary keys. SQL Compact requires a primary key containing an index.");
			}
		}

		/// <summary>Check if the object is valid and throws exceptions if something invalid is detected.</summary>
		private void ValidateParallelSynchronize()
		{
			// Throws when IsCancelled is set or the action is Synchronize.
			if (!(!IsCancelled && ActionType != BulkOperationActionType.Synchronize))
			{
				throw new Exception(
					"Parallel and BulkSynchronize is not supported for SQL Compact provider. UseParallel must be set to false.");
			}
		}

		internal IEnumerable<ColumnMappingState> GetInsertableMappings()
		{
			return Context.PendingBatch11.Where(ShouldProcessColumn);
		}

		internal IEnumerable<ColumnMappingState> GetOutputMappings()
		{
			return Context.PendingBatch11.Where(ShouldIncludeRow);
		}

		/// <summary>Check if the object is valid and throws exceptions if something invalid is detected.</summary>
		private void ValidateTemporaryTableBatchByTable()
		{
			// Zero is accepted; only negative values throw.
			if (!(TemporaryTableBatchByTableValue >= 0))
			{
				throw new Exception(
					"Invalid TemporaryTableBatchByTable value. The value must be greater than or equal to Zero.");
			}
		}

		/// <summary>Check if the object is valid and throws exceptions if something invalid is detected.</summary>
		private void ValidateTemporaryTableInsertBatchSize()
		{
			// Zero is accepted; only negative values throw.
			if (!(TemporaryTableInsertBatchSizeValue >= 0))
			{
				throw new Exception(
					"Invalid TemporaryTableInsertBatchSize value. The value must be greater than or equal to Zero.");
			}
		}

		/// <summary>Check if the object is valid and throws exceptions if something invalid is detected.</summary>
		private void ValidateTemporaryTableMinRecord()
		{
			// Zero is accepted; only negative values throw.
			if (!(TemporaryTableMinRecordValue >= 0))
			{
				throw new Exception(
					"Invalid TemporaryTableMinRecord value. The value must be greater than or equal to Zero.");
			}
		}

		/// <summary>Determines if the transaction handled by Z.BulkOperations.</summary>
		/// <returns>A <see cref="System.Boolean"/> that indicates that the transaction handled by Z.BulkOperations.</returns>
		private bool HasInternalTransaction()
		{
			return (InternalTransactionValue != InternalTransactionType.None);
		}

		/// <summary>Validates that an external transaction is not combined with an internal transaction.</summary>
		private void ValidateTransactionExclusive()
		{
			// Throws only when TransactionValue is set and InternalTransactionValue is not None; either one
			// alone passes.
			if (!((TransactionValue != null) && InternalTransactionValue != InternalTransactionType.None) == false)
			{
				throw new Exception("The Transaction must be exclusive. You cannot use an external transaction and set an InternalTransaction value.");
			}
		}

		/// <summary>Validates that an external transaction is not used with parallel.</summary>
		private void ValidateExternalTransactionParallel()
		{
			// Throws only when IsCancelled is set together with a TransactionValue.
			if (!(IsCancelled == false || TransactionValue == null))
			{
				throw new Exception(
					"An external transaction cannot be used with parallel. Use an internal transaction instead.");
			}
		}

		/// <summary>Validates that a transaction by operation is not used with parallel.</summary>
		private void ValidateByOperationTransaction()
		{
			// Throws only when IsCancelled is set and the mode is ByOperation; other internal
			// modes pass.
			if (!(IsCancelled == false || InternalTransactionValue != InternalTransactionType.ByOperation))
			{
				throw new Exception(
					"The InternalTransaction value 'ByOperation' cannot be used with parallel.");
			}
		}
		#endregion
	}
}
