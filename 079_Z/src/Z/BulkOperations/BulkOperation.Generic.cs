using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Z.EntityFramework.Extensions;

// ReSharper disable once CheckNamespace

namespace Z.BulkOperations
{
	/// <summary>
	/// Represents a bulk operation context that contains methods uses to process the datasource.
	/// </summary>
	public class BulkOperation<TEntity> : BulkOperation
		where TEntity : class
	{
		/// <summary>Deletes all entities based on the DataSource property.</summary>
		public virtual void BulkDelete(List<TEntity> datasource)
		{
			// The list is stored as the data source and the parameterless operation then reads it
			// from there. The data source stays set on this instance after the call returns.
			DataSourceValue = datasource;
			BulkDelete();
		}

		/// <summary>
		/// An asynchronous operation to delete all entities based on the DataSource property.
		/// </summary>
		public virtual Task BulkDeleteAsync(List<TEntity> datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The token is stored on the operation so that the running work can observe it. It is
			// also passed to Task.Run, so a token that is already cancelled yields a cancelled
			// task without running the delete.
			OperationCancelToken = cancellationToken;
			// The synchronous overload runs on a pool thread. Since the token is written to the
			// shared instance first, two concurrent calls on one instance overwrite each other's
			// token and data source.
			return Task.Run(() => BulkDelete(datasource), cancellationToken);
		}

		/// <summary>Inserts entities into the database.</summary>
		public virtual void BulkInsert(List<TEntity> datasource)
		{
			// The list reference is stored without a copy. Entities added to the list while the
			// insert runs may or may not be included.
			DataSourceValue = datasource;
			BulkInsert();
		}

		/// <summary>Inserts entities into the database.</summary>
		public virtual Task BulkInsertAsync(List<TEntity> datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The token is stored on the instance and also given to Task.Run. If it is cancelled
			// before the task starts, the insert never runs.
			OperationCancelToken = cancellationToken;
			return Task.Run(() => BulkInsert(datasource), cancellationToken);
		}

		/// <summary>Merges entities into the database.</summary>
		public virtual void BulkMerge(List<TEntity> datasource)
		{
			// The list reference is stored without a copy. Changing the list before the merge
			// reads it changes what is merged.
			DataSourceValue = datasource;
			BulkMerge();
		}

		/// <summary>Merges entities into the database.</summary>
		public virtual Task BulkMergeAsync(List<TEntity> datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The token is stored on the instance and also given to Task.Run. If it is cancelled
			// before the task starts, the merge never runs.
			OperationCancelToken = cancellationToken;
			return Task.Run(() => BulkMerge(datasource), cancellationToken);
		}

		/// <summary>Synchronize entities into the database.</summary>
		public virtual void BulkSynchronize(List<TEntity> datasource)
		{
			// The list is assigned as the data source, replacing any source set earlier on this
			// instance.
			DataSourceValue = datasource;
			BulkSynchronize();
		}

		/// <summary>Synchronize entities into the database.</summary>
		public virtual Task BulkSynchronizeAsync(List<TEntity> datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The token is stored on the instance and also given to Task.Run. If it is cancelled
			// before the task starts, the synchronize never runs.
			OperationCancelToken = cancellationToken;
			return Task.Run(() => BulkSynchronize(datasource), cancellationToken);
		}

		/// <summary>Updates all entities based on the DataSource property.</summary>
		public virtual void BulkUpdate(List<TEntity> datasource)
		{
			// The list is assigned as the data source, replacing any source set earlier on this
			// instance.
			DataSourceValue = datasource;
			BulkUpdate();
		}

		/// <summary>
		/// An asynchronous operation to update all entities based on the DataSource property.
		/// </summary>
		public virtual Task BulkUpdateAsync(List<TEntity> datasource, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The token is stored on the instance and also given to Task.Run. If it is cancelled
			// before the task starts, the update never runs.
			OperationCancelToken = cancellationToken;
			return Task.Run(() => BulkUpdate(datasource), cancellationToken);
		}

		/// <summary>
		/// True when any column input or output selection was made on this typed operation. A
		/// non-empty mapping list, an input expression, a non-empty input name list, an
		/// input-output expression or a non-empty input-output name list all count. An empty name
		/// list counts the same as null. ColumnMappings must not be null here, because its Count is
		/// read without a check.
		/// </summary>
		internal override bool NeedsColumnInputs()
		{
			// A mapping list with zero entries together with all selectors null returns false. The
			// operation then uses no explicit column inputs.
			return ColumnMappings.Count > 0 ||
			       ColumnInputExpression != null ||
			       ColumnInputNames != null && ColumnInputNames.Count > 0 ||
			       ColumnInputOutputExpression != null ||
			       ColumnInputOutputNames != null && ColumnInputOutputNames.Count > 0;
		}

		/// <summary>
		/// Gets or sets the input and output property name expression that are mapped to the input and output database column name expression.
		/// </summary>
		public List<ColumnMapping<TEntity>> _internalColumnMapping = new List<ColumnMapping<TEntity>>();


		/// <summary>
		/// Initializes a new instance of the BulkOperation&lt;TEntity&gt; class.
		/// </summary>
		public BulkOperation()
		{
			// The entity type is fixed from the generic argument before the builder hook runs.
			// This lets the hook rely on it.
			EntityClrType = typeof(TEntity);
			// ObjectMappings and ColumnMappings start as the same list instance. Items added
			// through ColumnMappings are visible through ObjectMappings. Assigning a new list to
			// ColumnMappings later changes only the field, and ObjectMappings keeps the first
			// list.
			ObjectMappings = _internalColumnMapping;

			// The global builder hook, when one is set, runs for every new operation and can
			// preset options before the caller touches the instance.
			if (BulkOperationManager.BulkOperationBuilder != null)
			{
				// The hook receives the instance while it is still in its constructor. Fields
				// initialised inline, such as the mapping list, already exist by then.
				BulkOperationManager.BulkOperationBuilder(this);
			}
		}

		/// <summary>
		/// Initializes a new instance of the BulkOperation&lt;TEntity&gt; class using the specified connection.
		/// </summary>
		/// <param name="connection">The BulkOperation connection.</param>
		public BulkOperation(DbConnection connection)
		{
			EntityClrType = typeof(TEntity);
			ObjectMappings = _internalColumnMapping;

			// The hook runs before the connection is assigned, so it sees no connection from this
			// constructor. An assignment it makes to ConnectionValue is overwritten by the argument
			// below.
			if (BulkOperationManager.BulkOperationBuilder != null)
			{
				BulkOperationManager.BulkOperationBuilder(this);
			}

			// The connection is set last, so the argument given here wins over anything the
			// builder hook set.
			ConnectionValue = connection;
		}

		/// <summary>
		/// Gets or sets the input and output property name expression that are mapped to the input and output database column name expression.
		/// </summary>
		public List<ColumnMapping<TEntity>> ColumnMappings
		{
			// This exposes the field directly, with no copy. Callers mutate the same list that the
			// include-graph check inspects.
			get { return _internalColumnMapping; }
			set { _internalColumnMapping = value; }
		}

		/// <summary>
		/// Gets or sets the input property name expression that is mapped to the input database column name expression.
		/// </summary>
		public Expression<Func<TEntity, object>> ColumnInputExpression
		{
			// The untyped value is cast on read, with no other check. Null reads back as null, and
			// a stored expression of another delegate type throws InvalidCastException here.
			get { return (Expression<Func<TEntity, object>>)ColumnInputLambda; }
			set { ColumnInputLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression where the output value will be saved.
		/// </summary>
		public Expression<Func<TEntity, object>> ColumnInputOutputExpression
		{
			get { return (Expression<Func<TEntity, object>>)ColumnInputOutputLambda; }
			set { ColumnInputOutputLambda = value; }
		}

		/// <summary>
		/// Gets or sets the output database column name expression that is mapped to the output property name expression.
		/// </summary>
		public Expression<Func<TEntity, object>> ColumnOutputExpression
		{
			get { return (Expression<Func<TEntity, object>>)ColumnOutputLambda; }
			set { ColumnOutputLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input property name expression used to map column auto key.
		/// </summary>
		public Expression<Func<TEntity, object>> AutoMapKeyExpression
		{
			// AutoMapKeyExpression reads and writes the untyped MatchColumnExpression slot.
			// Setting either one changes both.
			get { return (Expression<Func<TEntity, object>>)MatchColumnExpression; }
			set { MatchColumnExpression = value; }
		}

		/// <summary>
		/// Gets or sets the input property name expression used to map column auto identity.
		/// </summary>
		public Expression<Func<TEntity, object>> AutoMapIdentityExpression
		{
			// AutoMapIdentityExpression shares the untyped IdentityColumnExpression slot. Setting
			// either one changes both.
			get { return (Expression<Func<TEntity, object>>)IdentityColumnExpression; }
			set { IdentityColumnExpression = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression used to map column primary key.
		/// </summary>
		public Expression<Func<TEntity, object>> ColumnPrimaryKeyExpression
		{
			get { return (Expression<Func<TEntity, object>>)ColumnPrimaryKeyLambda; }
			set { ColumnPrimaryKeyLambda = value; }
		}

		/// <summary>
		///   Gets or sets the input database column name expression used to map column synchronize delete key subset.
		/// </summary>
		public Expression<Func<TEntity, object>> ColumnSynchronizeDeleteKeySubsetExpression
		{
			// The synchronize delete key subset is stored in the ColumnSynchronizeDeleteKeySubsetLambda slot.
			// Both names refer to the same value.
			get { return (Expression<Func<TEntity, object>>)ColumnSynchronizeDeleteKeySubsetLambda; }
			set { ColumnSynchronizeDeleteKeySubsetLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression to ignore on insert operation.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnInsertExpression
		{
			// The ignore-on-insert selection is stored in IgnoreOnInsertLambda. Setting either
			// name affects the other.
			get { return (Expression<Func<TEntity, object>>)IgnoreOnInsertLambda; }
			set { IgnoreOnInsertLambda = value; }
		}

		/// <summary>
		/// Gets or sets the output database column name expression to ignore on bulk operation.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreColumnOutputExpression
		{
			// The ignored output columns are stored in IgnoreColumnOutputLambda. Both names share
			// one value.
			get { return (Expression<Func<TEntity, object>>)IgnoreColumnOutputLambda; }
			set { IgnoreColumnOutputLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression to ignore on update operation.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnUpdateExpression
		{
			// The ignore-on-update selection lives in the IgnoreOnUpdateLambda slot. Writes through
			// either name overwrite each other.
			get { return (Expression<Func<TEntity, object>>)IgnoreOnUpdateLambda; }
			set { IgnoreOnUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression to ignore on merge insert operation.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnMergeInsertExpression
		{
			// The ignore-on-merge-insert selection lives in IgnoreOnMergeInsertLambda. This is a
			// different slot from AutoMapIdentityExpression, which uses IdentityColumnExpression.
			get { return (Expression<Func<TEntity, object>>)IgnoreOnMergeInsertLambda; }
			set { IgnoreOnMergeInsertLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression to ignore on merge update operation.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnMergeUpdateExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnMergeUpdateLambda; }
			set { IgnoreOnMergeUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression to ignore on synchronize insert operation.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnSynchronizeInsertExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnSynchronizeInsertLambda; }
			set { IgnoreOnSynchronizeInsertLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression to ignore on synchronize update operation.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnSynchronizeUpdateExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnSynchronizeUpdateLambda; }
			set { IgnoreOnSynchronizeUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the column filter formula expression used to merge matched rows. Ex: employees.Age>filteralias.Age
		/// </summary>
		/// <value>The conditional formula expression.</value>
		public Expression<Func<TEntity, object>> MergeMatchedAndConditionExpression
		{
			// The merge matched condition lives in MergeMatchedAndConditionLambda. Writes through either name
			// overwrite each other.
			get { return (Expression<Func<TEntity, object>>)MergeMatchedAndConditionLambda; }
			set { MergeMatchedAndConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the not column filter formula expression used to delete matched rows. Ex: employees.Age!=filteralias.Age
		/// </summary>
		/// <value>The not conditional formula expression.</value>
		public Expression<Func<TEntity, object>> MergeMatchedAndOneNotConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)MergeMatchedAndOneNotConditionLambda; }
			set { MergeMatchedAndOneNotConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the column filter formula expression used to update matched rows. Ex: employees.Age>filteralias.Age
		/// </summary>
		/// <value>The conditional formula expression.</value>
		public Expression<Func<TEntity, object>> UpdateMatchedAndConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)UpdateMatchedAndConditionLambda; }
			set { UpdateMatchedAndConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the not column filter formula expression used to delete matched rows. Ex: employees.Age!=filteralias.Age
		/// </summary>
		/// <value>The not conditional formula expression.</value>
		public Expression<Func<TEntity, object>> UpdateMatchedAndOneNotConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)UpdateMatchedAndOneNotConditionLambda; }
			set { UpdateMatchedAndOneNotConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the column filter formula expression used to delete matched rows. Ex: employees.Age>filteralias.Age
		/// </summary>
		/// <value>The conditional formula expression.</value>
		public Expression<Func<TEntity, object>> DeleteMatchedAndConditionExpression
		{
			// The delete matched condition is stored in DeleteMatchedAndConditionLambda. Both names share one
			// value.
			get { return (Expression<Func<TEntity, object>>)DeleteMatchedAndConditionLambda; }
			set { DeleteMatchedAndConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the not column filter formula expression used to delete matched rows. Ex: employees.Age!=filteralias.Age
		/// </summary>
		/// <value>The not conditional formula expression.</value>
		public Expression<Func<TEntity, object>> DeleteMatchedAndOneNotConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)DeleteMatchedAndOneNotConditionLambda; }
			set { DeleteMatchedAndOneNotConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the column filter formula expression used to merge matched rows. Ex: employees.Age>filteralias.Age
		/// </summary>
		/// <value>The conditional formula expression.</value>
		public Expression<Func<TEntity, object>> SynchronizeMatchedAndConditionExpression
		{
			// The synchronize matched condition is stored in SynchronizeMatchedAndConditionLambda. Both names share one
			// value.
			get { return (Expression<Func<TEntity, object>>)SynchronizeMatchedAndConditionLambda; }
			set { SynchronizeMatchedAndConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the not column filter formula expression used to delete matched rows. Ex: employees.Age!=filteralias.Age
		/// </summary>
		/// <value>The not conditional formula expression.</value>
		public Expression<Func<TEntity, object>> SynchronizeMatchedAndOneNotConditionExpression
		{
			// The synchronize not-condition is stored in SynchronizeMatchedAndOneNotConditionLambda. This is separate
			// from the Collation string that CopyConfigurationTo copies.
			get { return (Expression<Func<TEntity, object>>)SynchronizeMatchedAndOneNotConditionLambda; }
			set { SynchronizeMatchedAndOneNotConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to ignore on merge insert operation when the matched row has no changes.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnMergeMatchedAndConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnMergeMatchedAndConditionLambda; }
			set { IgnoreOnMergeMatchedAndConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to ignore on merge insert operation when the matched row has no changes.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnMergeMatchedAndOneNotConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnMergeMatchedAndOneNotConditionLambda; }
			set { IgnoreOnMergeMatchedAndOneNotConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to ignore on merge insert operation when the matched row has no changes.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnDeleteMatchedAndConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnDeleteMatchedAndConditionLambda; }
			set { IgnoreOnDeleteMatchedAndConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to ignore on merge insert operation when the matched row has no changes.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnDeleteMatchedAndOneNotConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnDeleteMatchedAndOneNotConditionLambda; }
			set { IgnoreOnDeleteMatchedAndOneNotConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to ignore on update operation when the matched row has no changes.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnUpdateMatchedAndConditionExpression
		{
			// The ignore-on-update matched condition is stored in IgnoreOnUpdateMatchedAndConditionLambda. Both
			// names share one value.
			get { return (Expression<Func<TEntity, object>>)IgnoreOnUpdateMatchedAndConditionLambda; }
			set { IgnoreOnUpdateMatchedAndConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to ignore on update operation when the matched row has no changes.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnUpdateMatchedAndOneNotConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnUpdateMatchedAndOneNotConditionLambda; }
			set { IgnoreOnUpdateMatchedAndOneNotConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to ignore on synchronize insert operation when the matched row has no changes.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnSynchronizeMatchedAndConditionExpression
		{
			// The ignore-on-synchronize matched condition is stored in IgnoreOnSynchronizeMatchedAndConditionLambda. Both
			// names share one value.
			get { return (Expression<Func<TEntity, object>>)IgnoreOnSynchronizeMatchedAndConditionLambda; }
			set { IgnoreOnSynchronizeMatchedAndConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to ignore on synchronize insert operation when the matched row has no changes.
		/// </summary>
		public Expression<Func<TEntity, object>> IgnoreOnSynchronizeMatchedAndOneNotConditionExpression
		{
			get { return (Expression<Func<TEntity, object>>)IgnoreOnSynchronizeMatchedAndOneNotConditionLambda; }
			set { IgnoreOnSynchronizeMatchedAndOneNotConditionLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to coalesce on merge operation. Ex: employees.CreatedDate=coalesce(employees.CreatedDate, FilterAlias.CreatedDate)
		/// </summary>
		public Expression<Func<TEntity, object>> CoalesceOnMergeUpdateExpression
		{
			// Coalesce on merge update is stored in CoalesceOnMergeUpdateLambda. Both names share one value.
			get { return (Expression<Func<TEntity, object>>)CoalesceOnMergeUpdateLambda; }
			set { CoalesceOnMergeUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the destination database column name expression to coalesce on merge operation. Ex: FilterAlias.CreatedDate=coalesce(employees.CreatedDate, FilterAlias.CreatedDate)
		/// </summary>
		public Expression<Func<TEntity, object>> CoalesceDestinationOnMergeUpdateExpression
		{
			// The coalesce destination on merge update is stored in CoalesceDestinationOnMergeUpdateLambda. Both names
			// share one value.
			get { return (Expression<Func<TEntity, object>>)CoalesceDestinationOnMergeUpdateLambda; }
			set { CoalesceDestinationOnMergeUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to coalesce on synchronize operation. Ex: employees.CreatedDate=coalesce(employees.CreatedDate, FilterAlias.CreatedDate)
		/// </summary>
		public Expression<Func<TEntity, object>> CoalesceOnSynchronizeUpdateExpression
		{
			get { return (Expression<Func<TEntity, object>>)CoalesceOnSynchronizeUpdateLambda; }
			set { CoalesceOnSynchronizeUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the destination database column name expression to coalesce on synchronize operation. Ex: FilterAlias.CreatedDate=coalesce(employees.CreatedDate, FilterAlias.CreatedDate)
		/// </summary>
		public Expression<Func<TEntity, object>> CoalesceDestinationOnSynchronizeUpdateExpression
		{
			get { return (Expression<Func<TEntity, object>>)CoalesceDestinationOnSynchronizeUpdateLambda; }
			set { CoalesceDestinationOnSynchronizeUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to coalesce on update operation. Ex: employees.CreatedDate=coalesce(employees.CreatedDate, FilterAlias.CreatedDate)
		/// </summary>
		public Expression<Func<TEntity, object>> CoalesceOnUpdateExpression
		{
			get { return (Expression<Func<TEntity, object>>)CoalesceOnUpdateLambda; }
			set { CoalesceOnUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the database column name expression to coalesce on update operation. Ex: FilterAlias.CreatedDate=coalesce(employees.CreatedDate, FilterAlias.CreatedDate)
		/// </summary>
		public Expression<Func<TEntity, object>> CoalesceDestinationOnUpdateExpression
		{
			// The coalesce destination on update is stored in CoalesceDestinationOnUpdateLambda. Both names
			// share one value.
			get { return (Expression<Func<TEntity, object>>)CoalesceDestinationOnUpdateLambda; }
			set { CoalesceDestinationOnUpdateLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression that override input value on merge
		/// update operation.
		/// </summary>
		public Expression<Func<TEntity, object>> OnMergeUpdateInputExpression
		{
			get { return (Expression<Func<TEntity, object>>)OnMergeUpdateInputLambda; }
			set { OnMergeUpdateInputLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression that override input value on merge
		/// insert operation.
		/// </summary>
		public Expression<Func<TEntity, object>> OnMergeInsertInputExpression
		{
			get { return (Expression<Func<TEntity, object>>)OnMergeInsertInputLambda; }
			set { OnMergeInsertInputLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression that override input value on synchronize
		/// update operation.
		/// </summary>
		public Expression<Func<TEntity, object>> OnSynchronizeUpdateInputExpression
		{
			get { return (Expression<Func<TEntity, object>>)OnSynchronizeUpdateInputLambda; }
			set { OnSynchronizeUpdateInputLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression that override input value on synchronize
		/// insert operation.
		/// </summary>
		public Expression<Func<TEntity, object>> OnSynchronizeInsertInputExpression
		{
			get { return (Expression<Func<TEntity, object>>)OnSynchronizeInsertInputLambda; }
			set { OnSynchronizeInsertInputLambda = value; }
		}

		/// <summary>
		/// Gets or sets the input database column name expression used as formula.
		/// </summary>
		public Expression<Func<TEntity, object>> ColumnStagingTableFormulaExpression
		{
			// The staging formula uses ColumnStagingTableFormulaLambda. This is separate from
			// ColumnInputExpression, which reads ColumnInputLambda.
			get { return (Expression<Func<TEntity, object>>)ColumnStagingTableFormulaLambda; }
			set { ColumnStagingTableFormulaLambda = value; }
		}

		/// <summary>
		/// Gets or sets the post configuration action that is called after all configuration are set (based on the bulk insert, merge, delete operation to be performed).
		/// </summary>
		public Action<BulkOperation<TEntity>> PostConfiguration
		{
			// The action is kept in an untyped field and cast back on read. Assigning an action
			// for another entity type through the field makes this getter throw.
			// CopyConfigurationTo never carries it to a child. Any value set here is rejected by
			// ValidateIncludeGraphOptions.
			get { return (Action<BulkOperation<TEntity>>)_postConfiguration; }
			set { _postConfiguration = value; }
		}

		/// <summary>
		/// Copies the non-typed settings of this operation onto another operation, for example one
		/// built for a different entity type in a graph. It throws when a type-specific option is
		/// set here, so it cannot be called with such options configured.
		/// </summary>
		internal void CopyConfigurationTo(BulkOperation newOperation)
		{
			// Validation runs before anything is copied. A rejected configuration throws and
			// leaves newOperation untouched.
			ValidateIncludeGraphOptions();

			// A child created from an operation that is already finalized is forced into
			// repeatable-read mode, even when the source did not ask for it.
			newOperation.IsRepeatableRead = IsRepeatableRead || IncludeGraphValue;

			// The child always starts unfinalized, whatever state the source is in. This lets it
			// run its own configuration pass.
			newOperation.IncludeGraphValue = false;
			newOperation.IsCancelRequested = IsCancelRequested;
			newOperation.IsRetryOnFailure = IsRetryOnFailure;
			newOperation.AllowDuplicateKeysValue = AllowDuplicateKeysValue;
			newOperation.IsPartitioned = IsPartitioned;
			newOperation.AuditEntries2 = AuditEntries2;
			newOperation.IsAuditAppendOnly = IsAuditAppendOnly;
			newOperation.AuditModeValue = AuditModeValue;
			newOperation.AutoMapValue = AutoMapValue;
			newOperation.IsAutoMapped = IsAutoMapped;
			newOperation.AutoMapOutputDirectionEnabled = AutoMapOutputDirectionEnabled;
			newOperation.AutoTruncateValue = AutoTruncateValue;
			// Both batch size settings are copied, so the child batches the same way as the
			// source.
			newOperation.BatchDelayIntervalValue = BatchDelayIntervalValue;
			newOperation.BatchSizeValue = BatchSizeValue;
			newOperation.ConnectionTimeoutSeconds = ConnectionTimeoutSeconds;
			newOperation.HasNoTimeoutOverride = HasNoTimeoutOverride;
			// The cancellation token is copied, so cancelling the source token also reaches the
			// child.
			newOperation.OperationCancelToken = OperationCancelToken;
			newOperation.UseInternalTransaction2 = UseInternalTransaction2;
			newOperation.EnableBatchLogging = EnableBatchLogging;
			newOperation.CaseSensitiveValue = CaseSensitiveValue;
			newOperation.CommandParameterAddRowIndexValue = CommandParameterAddRowIndexValue;
			newOperation.CommandParameterPrefixValue = CommandParameterPrefixValue;
			newOperation.CommandParameterSuffixValue = CommandParameterSuffixValue;
			// Connection, transaction, data source and result holders are copied by reference. The
			// child therefore runs on the same connection and transaction as the source. It also
			// works against the same objects, so whatever it records in the error and audit
			// holders is written into them.
			newOperation.ConnectionValue = ConnectionValue;
			newOperation.ConnectionFactoryValue = ConnectionFactoryValue;
			newOperation.ConnectionNameValue = ConnectionNameValue;
			newOperation.Collation = Collation;
			newOperation.CustomProviderSettings = CustomProviderSettings;
			newOperation.DataSourceValue = DataSourceValue;
			newOperation.Debug1Value = Debug1Value;
			newOperation.DefaultValueResolutionValue = DefaultValueResolutionValue;
			newOperation.ErrorModeValue = ErrorModeValue;
			newOperation.ErrorsValue = ErrorsValue;
			newOperation.ForceSelectOutputValue = ForceSelectOutputValue;
			newOperation.IsCaseMatched = IsCaseMatched;
			newOperation.HasColumnEncryptedValue = HasColumnEncryptedValue;
			newOperation.InsertIfNotExistsValue = InsertIfNotExistsValue;
			newOperation.InsertKeepIdentityValue = InsertKeepIdentityValue;
			newOperation.InternalTransactionValue = InternalTransactionValue;
			newOperation.IsReadOnlyValue = IsReadOnlyValue;
			newOperation._isDapperPlus = _isDapperPlus;
			newOperation.AddLogExecutingValue = AddLogExecutingValue;
			newOperation.LogValue = LogValue;
			newOperation.SqlBuilder = SqlBuilder;
			newOperation.MergeKeepIdentityValue = MergeKeepIdentityValue;
			newOperation.OnMergeUpdateUseCoalesceValue = OnMergeUpdateUseCoalesceValue;
			newOperation.OnMergeUpdateUseCoalesceDestinationValue = OnMergeUpdateUseCoalesceDestinationValue;
			newOperation.OnSynchronizeUpdateUseCoalesceValue = OnSynchronizeUpdateUseCoalesceValue;
			newOperation.OnSynchronizeUpdateUseCoalesceDestinationValue = OnSynchronizeUpdateUseCoalesceDestinationValue;
			newOperation.OnUpdateUseCoalesceValue = OnUpdateUseCoalesceValue;
			newOperation.OnUpdateUseCoalesceDestinationValue = OnUpdateUseCoalesceDestinationValue;
			newOperation.ParallelBatchByTaskValue = ParallelBatchByTaskValue;
			newOperation.ParallelMinBatchValue = ParallelMinBatchValue;
			newOperation.RetryDelay = RetryDelay;
			newOperation.ProviderValue = ProviderValue;
			newOperation.ResolutionMode = ResolutionMode;
			newOperation.RetryCountValue = RetryCountValue;
			// The elapsed-time value is copied, so the child's timing starts from the source's
			// current figure rather than from zero.
			newOperation.RetryIntervalValue = RetryIntervalValue;
			newOperation.CommandTimeout = CommandTimeout;
			newOperation.SynchronizeKeepidentityValue = SynchronizeKeepidentityValue;
			newOperation.SynchronizeOnlyDeleteValue = SynchronizeOnlyDeleteValue;
			newOperation.TemporaryTableBatchByTableValue = TemporaryTableBatchByTableValue;
			newOperation.TemporaryTableInsertBatchSizeValue = TemporaryTableInsertBatchSizeValue;
			newOperation.TemporaryTableIsMemoryValue = TemporaryTableIsMemoryValue;
			newOperation.TemporaryTableMinRecordValue = TemporaryTableMinRecordValue;
			newOperation.TemporaryTablePersistValue = TemporaryTablePersistValue;
			newOperation.TemporaryTableOption = TemporaryTableOption;
			newOperation.UseTableLockValue = UseTableLockValue;
			newOperation.TransactionValue = TransactionValue;
			newOperation.UnsafeModeValue = UnsafeModeValue;
			newOperation.IsAuditDisabled = IsAuditDisabled;
			newOperation.IsAuditAppendOnly = IsAuditAppendOnly;
			newOperation.UseRowsAffectedValue = UseRowsAffectedValue;
			newOperation.ResultInfoValue = ResultInfoValue;

			// This repeats the earlier AuditEntries2 assignment when append-only audit is on. The
			// child's audit entries end up as the same reference as the source's.
			if (newOperation.IsAuditAppendOnly)
			{
				newOperation.AuditEntries2 = AuditEntries2;
			}

			newOperation.UseCompileValue = UseCompileValue;
			newOperation.UseInternalTransactionValue = UseInternalTransactionValue;
			newOperation.UseLogDumpValue = UseLogDumpValue;
			newOperation.UseOracleGlobalSequenceIndexTableValue = UseOracleGlobalSequenceIndexTableValue;
			newOperation.IsCancelled = IsCancelled;
			newOperation.UsePermanentTableValue = UsePermanentTableValue;
			newOperation.ValidateAllDestinationMappedValue = ValidateAllDestinationMappedValue;
			newOperation.IsCompleted = IsCompleted;
			newOperation.SynchronizeSoftDeleteFormulaValue = SynchronizeSoftDeleteFormulaValue;
			newOperation.DisableSqlBulkCopyDirectValue = DisableSqlBulkCopyDirectValue;
			newOperation.MatchNamesWithUnderscoresValue = MatchNamesWithUnderscoresValue;
			newOperation.UseSmartMatchNamesValue = UseSmartMatchNamesValue;
			newOperation.TemporaryTableCreateValue = TemporaryTableCreateValue;
			newOperation._StreamSize = _StreamSize;
			newOperation.ForceUpdateUnmodifiedValuesValue = ForceUpdateUnmodifiedValuesValue;
			newOperation.IncludeJunctionTableValue = IncludeJunctionTableValue;
			newOperation.SkipPropagationAndAcceptChangesValue = SkipPropagationAndAcceptChangesValue;
			// The include-graph flag is carried over, so the child is also treated as part of the
			// graph.
			newOperation.DisableStoredProcedureValue = DisableStoredProcedureValue;
			newOperation._isLinqToSql = _isLinqToSql;
			newOperation.IsolationLevel = IsolationLevel;
			newOperation.ContextFactoryValue = ContextFactoryValue;
			newOperation.AllowConcurrencyEnabled = AllowConcurrencyEnabled;
			newOperation.TestExecuteAsyncValue = TestExecuteAsyncValue;
			newOperation.IsSchemaCached = IsSchemaCached;
			newOperation.IsUpperCase = IsUpperCase;
			newOperation.ForceOutputFromUnmodifiedRowValue = ForceOutputFromUnmodifiedRowValue;
			// Internal options are copied by reference, so changing them on the child also affects
			// the source.
			newOperation.InternalOptions = InternalOptions;
			newOperation.DisableTemporaryTableClusteredIndexValue = DisableTemporaryTableClusteredIndexValue;
			newOperation.DestinationSchemaNameValue = DestinationSchemaNameValue;
			newOperation.TemporaryTableUseSameNameValue = TemporaryTableUseSameNameValue;
			newOperation.UseTempDbForColumnEncryptedValue = UseTempDbForColumnEncryptedValue;
			newOperation.UseStopwatchForSqlExecutingTimeValue = UseStopwatchForSqlExecutingTimeValue;
			newOperation.StopwatchForSqlExecutingTimeValue = StopwatchForSqlExecutingTimeValue;
			newOperation.DisablePrimaryKeyNullCheckValue = DisablePrimaryKeyNullCheckValue;
			newOperation.DisableDotCheckForEscapeTableNameValue = DisableDotCheckForEscapeTableNameValue;
			newOperation.UsePostgreSqlGetInformationSchema2Value = UsePostgreSqlGetInformationSchema2Value;
			newOperation.DisableInformationSchemaCacheValue = DisableInformationSchemaCacheValue;
			newOperation.CombineMaxCommandValue = CombineMaxCommandValue;
			newOperation.TableHintSqlValue = TableHintSqlValue;
			newOperation.QueryHintValue = QueryHintValue;
			// Per-operation hooks are cleared rather than shared, so they do not run again for
			// every derived operation. PostConfiguration is one of them. Only AfterExecuteCallback
			// carries over to the child.
			newOperation._postConfiguration = null;
			newOperation.BulkOperationExecutedValue = null;
			newOperation.BulkOperationExecutingValue = null;
			newOperation.AfterExecuteCallback = AfterExecuteCallback;
			newOperation.UsePostgreSqlUnprepareValue = UsePostgreSqlUnprepareValue;
		}

		/// <summary>
		/// Throws when any option that depends on the columns of TEntity is set on this operation.
		/// Such options must be configured per type inside the include-graph builder instead.
		/// Returns normally only when every listed option is null or false.
		/// </summary>
		internal void ValidateIncludeGraphOptions()
		{
			// Any typed column mapping, column list, formula, table name or callback set on this
			// outer operation rejects the include-graph copy. These options name columns or
			// members of TEntity, and they cannot apply to the other entity types the graph
			// reaches. The boolean flags at the end are rejected too. Null or false means the
			// option is unset. An empty ColumnMappings list counts as unset.
			if (AutoMapIdentityExpression != null || AutoMapKeyExpression != null ||
			    CoalesceDestinationOnMergeUpdateExpression != null ||
			    CoalesceDestinationOnUpdateExpression != null ||
			    CoalesceOnMergeUpdateExpression != null || CoalesceOnUpdateExpression != null ||
			    CoalesceDestinationOnSynchronizeUpdateExpression != null ||
			    CoalesceOnSynchronizeUpdateExpression != null ||
			    ColumnInputExpression != null || ColumnInputOutputExpression != null ||
			    ColumnStagingTableFormulaNames != null || ColumnStagingTableFormulaExpression != null ||
			    LambdaColumnStagingTableFormulaExpression != null ||
			    CoalesceDestinationOnMergeUpdateNames != null ||
			    CoalesceDestinationOnUpdateNames != null || CoalesceOnMergeUpdateNames != null ||
			    CoalesceOnSynchronizeUpdateNames != null || CoalesceDestinationOnSynchronizeUpdateNames != null ||
			    CoalesceOnUpdateNames != null || ColumnInputNames != null ||
			    ColumnInputOutputNames != null || ColumnMappings != null && ColumnMappings.Count > 0 ||
			    ColumnOutputExpression != null || ColumnPrimaryKeyExpression != null ||
			    ColumnSynchronizeDeleteKeySubsetExpression != null || ColumnPrimaryKeyNames != null ||
			    ColumnOutputNames != null || ColumnSynchronizeDeleteKeySubsetNames != null ||
			    IgnoreColumnOutputExpression != null || IgnoreOnInsertExpression != null ||
			    IgnoreOnMergeInsertExpression != null || IgnoreOnMergeMatchedAndConditionExpression != null ||
			    IgnoreOnMergeMatchedAndOneNotConditionExpression != null ||
			    IgnoreOnDeleteMatchedAndConditionExpression != null ||
			    IgnoreOnDeleteMatchedAndOneNotConditionExpression != null ||
			    IgnoreOnMergeUpdateExpression != null || IgnoreOnSynchronizeInsertExpression != null ||
			    IgnoreOnSynchronizeMatchedAndConditionExpression != null ||
			    IgnoreOnSynchronizeMatchedAndOneNotConditionExpression != null ||
			    IgnoreOnSynchronizeUpdateExpression != null || IgnoreOnUpdateExpression != null ||
			    IgnoreOnUpdateMatchedAndConditionExpression != null ||
			    IgnoreOnUpdateMatchedAndOneNotConditionExpression != null ||
			    OnMergeUpdateInputExpression != null || OnMergeInsertInputExpression != null ||
			    OnSynchronizeUpdateInputExpression != null ||
			    OnSynchronizeInsertInputExpression != null ||
			    MergeMatchedAndConditionExpression != null || MergeMatchedAndOneNotConditionExpression != null ||
			    IgnoreColumnOutputNames != null || IgnoreOnInsertNames != null ||
			    IgnoreOnMergeInsertNames != null ||
			    IgnoreOnMergeMatchedAndConditionNames != null ||
			    IgnoreOnMergeMatchedAndOneNotConditionNames != null ||
			    IgnoreOnDeleteMatchedAndConditionNames != null ||
			    IgnoreOnDeleteMatchedAndOneNotConditionNames != null ||
			    IgnoreOnMergeUpdateNames != null || IgnoreOnSynchronizeInsertNames != null ||
			    IgnoreOnSynchronizeMatchedAndConditionNames != null ||
			    IgnoreOnSynchronizeMatchedAndOneNotConditionNames != null || IgnoreOnSynchronizeUpdateNames != null ||
			    IgnoreOnUpdateNames != null || IgnoreOnUpdateMatchedAndConditionNames != null ||
			    IgnoreOnUpdateMatchedAndOneNotConditionNames != null ||
			    MergeMatchedAndConditionNames != null ||
			    MergeMatchedAndOneNotConditionNames != null || OnMergeUpdateInputNames != null ||
			    OnMergeInsertInputNames != null || OnSynchronizeUpdateInputNames != null ||
			    OnSynchronizeInsertInputNames != null || _postConfiguration != null ||
			    SynchronizeMatchedAndConditionExpression != null ||
			    SynchronizeMatchedAndOneNotConditionExpression != null ||
			    UpdateMatchedAndConditionExpression != null || UpdateMatchedAndOneNotConditionExpression != null ||
			    DeleteMatchedAndConditionExpression != null ||
			    DeleteMatchedAndOneNotConditionExpression != null ||
			    SynchronizeMatchedAndConditionNames != null ||
			    SynchronizeMatchedAndOneNotConditionNames != null ||
			    UpdateMatchedAndConditionNames != null || UpdateMatchedAndOneNotConditionNames != null ||
			    DeleteMatchedAndConditionNames != null || DeleteMatchedAndOneNotConditionNames != null ||
			    InsertStagingTableFilterFormula != null || UpdateStagingTableFilterFormula != null ||
			    DeleteStagingTableFilterFormula != null || MergeStagingTableFilterFormula != null ||
			    _internalColumnMapping != null && _internalColumnMapping.Count > 0 ||
			    TemporaryTableSchemaName != null || AutoMapKeyName != null || AutoMapIdentityName != null ||
			    AutoMapValueFactory != null || BulkOperationExecuted != null || BulkOperationExecuting != null ||
			    ColumnPrimaryKeyNames != null || DestinationTableName != null ||
			    LambdaCoalesceDestinationOnSynchronizeUpdateExpression != null ||
			    LambdaCoalesceOnSynchronizeUpdateExpression != null ||
			    LambdaCoalesceDestinationOnMergeUpdateExpression != null ||
			    LambdaCoalesceDestinationOnUpdateExpression != null ||
			    LambdaCoalesceOnMergeUpdateExpression != null || LambdaCoalesceOnUpdateExpression != null ||
			    LambdaIgnoreOnInsertExpression != null || LambdaIgnoreColumnOutputExpression != null ||
			    LambdaIgnoreOnMergeInsertExpression != null ||
			    LambdaIgnoreOnMergeMatchedAndConditionExpression != null ||
			    LambdaIgnoreOnMergeMatchedAndOneNotConditionExpression != null ||
			    LambdaIgnoreOnDeleteMatchedAndConditionExpression != null ||
			    LambdaIgnoreOnDeleteMatchedAndOneNotConditionExpression != null ||
			    LambdaIgnoreOnMergeUpdateExpression != null ||
			    LambdaIgnoreOnSynchronizeInsertExpression != null ||
			    LambdaIgnoreOnSynchronizeMatchedAndConditionExpression != null ||
			    LambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpression != null ||
			    LambdaIgnoreOnSynchronizeUpdateExpression != null || LambdaIgnoreOnUpdateExpression != null ||
			    LambdaOnMergeUpdateInputExpression != null || LambdaOnMergeInsertInputExpression != null ||
			    LambdaOnSynchronizeUpdateInputExpression != null ||
			    LambdaOnSynchronizeInsertInputExpression != null || LambdaInputExpression != null ||
			    LambdaInputOutputExpression != null || LambdaMergeMatchedAndConditionExpression != null ||
			    LambdaMergeMatchedAndOneNotConditionExpression != null || LambdaOutputExpression != null ||
			    LambdaPrimaryKeyExpression != null || LambdaSynchronizeDeleteKeySubsetExpression != null ||
			    LambdaSynchronizeMatchedAndConditionExpression != null ||
			    LambdaSynchronizeMatchedAndOneNotConditionExpression != null ||
			    LambdaUpdateMatchedAndConditionExpression != null ||
			    LambdaUpdateMatchedAndOneNotConditionExpression != null ||
			    LambdaDeleteMatchedAndConditionExpression != null ||
			    LambdaDeleteMatchedAndOneNotConditionExpression != null || MergeMatchedAndFormula != null ||
			    SynchronizeMatchedAndFormula != null || TemporaryTableName != null ||
			    UpdateMatchedAndFormula != null || DeleteMatchedAndFormula != null ||
			    UpdatePrimaryKeyAndFormula != null || MergePrimaryKeyAndFormula != null ||
			    DeletePrimaryKeyAndFormula != null || InsertPrimaryKeyAndFormula != null ||
			    SynchronizePrimaryKeyAndFormulaMerge != null || SynchronizePrimaryKeyAndFormulaDelete != null ||
			    ColumnSynchronizeDeleteKeySubsetFormula != null || SynchronizeSoftDeleteFormula != null ||
			    SynchronizeDeleteDestinationTableFilterFormula != null || DeleteFromQueryExecuted != null ||
			    IgnoreOnMergeUpdate || IgnoreOnMergeInsert ||
			    SynchronizeIgnoreUpdate || SynchronizeIgnoreInsert || ValidateNoDuplicateKey ||
			    InsertNotMatchedAndFormula != null || MergeNotMatchedAndFormula != null ||
			    SynchronizeNotMatchedAndFormula != null ||
			    IgnoreOnMergeUpdate || IgnoreOnMergeInsert ||
			    SynchronizeIgnoreUpdate || SynchronizeIgnoreInsert ||
			    IsCheckConstraintOnInsertDisabled
			)
			{
				// Only options that are actually set are collected. The message lists exactly the
				// ones to move and never lists an unset option.
				var list = new List<string>();

				if (InsertNotMatchedAndFormula != null)
				{
					list.Add(nameof(InsertNotMatchedAndFormula));
				}

				if (MergeNotMatchedAndFormula != null)
				{
					list.Add(nameof(MergeNotMatchedAndFormula));
				}

				if (SynchronizeNotMatchedAndFormula != null)
				{
					list.Add(nameof(SynchronizeNotMatchedAndFormula));
				}

				// The plain boolean options count as set only when true. Setting them to false
				// outside the builder is allowed.
				if (IgnoreOnMergeUpdate)
				{
					list.Add(nameof(IgnoreOnMergeUpdate));
				}
				if (IgnoreOnMergeInsert)
				{
					list.Add(nameof(IgnoreOnMergeInsert));
				}
				if (SynchronizeIgnoreUpdate)
				{
					list.Add(nameof(SynchronizeIgnoreUpdate));
				}
				if (SynchronizeIgnoreInsert)
				{
					list.Add(nameof(SynchronizeIgnoreInsert));
				}
				if (IsCheckConstraintOnInsertDisabled)
				{
					list.Add(nameof(IsCheckConstraintOnInsertDisabled));
				}
				if (AutoMapIdentityExpression != null)
				{
					list.Add("AutoMapIdentityExpression");
				}
				if (AutoMapKeyExpression != null)
				{
					list.Add("AutoMapKeyExpression");
				}
				if (CoalesceDestinationOnMergeUpdateExpression != null)
				{
					list.Add("CoalesceDestinationOnMergeUpdateExpression");
				}
				if (CoalesceDestinationOnUpdateExpression != null)
				{
					list.Add("CoalesceDestinationOnUpdateExpression");
				}
				if (CoalesceOnMergeUpdateExpression != null)
				{
					list.Add("CoalesceOnMergeUpdateExpression");
				}
				if (CoalesceOnUpdateExpression != null)
				{
					list.Add("CoalesceOnUpdateExpression");
				}
				if (CoalesceDestinationOnSynchronizeUpdateExpression != null)
				{
					list.Add("CoalesceDestinationOnSynchronizeUpdateExpression");
				}
				if (CoalesceOnSynchronizeUpdateExpression != null)
				{
					list.Add("CoalesceOnSynchronizeUpdateExpression");
				}
				if (ColumnInputExpression != null)
				{
					list.Add("ColumnInputExpression");
				}
				if (ColumnInputOutputExpression != null)
				{
					list.Add("ColumnInputOutputExpression");
				}
				if (CoalesceDestinationOnMergeUpdateNames != null)
				{
					list.Add("CoalesceDestinationOnMergeUpdateNames");
				}
				if (CoalesceDestinationOnUpdateNames != null)
				{
					list.Add("CoalesceDestinationOnUpdateNames");
				}
				if (CoalesceOnMergeUpdateNames != null)
				{
					list.Add("CoalesceOnMergeUpdateNames");
				}
				if (CoalesceDestinationOnSynchronizeUpdateNames != null)
				{
					list.Add("CoalesceDestinationOnSynchronizeUpdateNames");
				}
				if (CoalesceOnSynchronizeUpdateNames != null)
				{
					list.Add("CoalesceOnSynchronizeUpdateNames");
				}
				if (CoalesceOnUpdateNames != null)
				{
					list.Add("CoalesceOnUpdateNames");
				}

				if (ColumnInputNames != null)
				{
					list.Add("ColumnInputNames");
				}
				if (ColumnInputOutputNames != null)
				{
					list.Add("ColumnInputOutputNames");
				}
				// Only a non-empty list is reported. This matches the condition above, where an
				// empty ColumnMappings list does not trigger the error.
				if (ColumnMappings != null && ColumnMappings.Count != 0)
				{
					list.Add("ColumnMappings");
				}
				if (ColumnOutputExpression != null)
				{
					list.Add("ColumnOutputExpression");
				}
				if (ColumnPrimaryKeyExpression != null)
				{
					list.Add("ColumnPrimaryKeyExpression");
				}
				if (ColumnSynchronizeDeleteKeySubsetExpression != null)
				{
					list.Add("ColumnSynchronizeDeleteKeySubsetExpression");
				}
				if (ColumnStagingTableFormulaNames != null)
				{
					list.Add("ColumnStagingTableFormulaNames");
				}
				if (ColumnStagingTableFormulaExpression != null)
				{
					list.Add("ColumnStagingTableFormulaExpression");
				}
				if (ColumnOutputNames != null)
				{
					list.Add("ColumnOutputNames");
				}
				if (ColumnPrimaryKeyNames != null)
				{
					list.Add("ColumnPrimaryKeyNames");
				}
				if (ColumnSynchronizeDeleteKeySubsetNames != null)
				{
					list.Add("ColumnSynchronizeDeleteKeySubsetNames");
				}
				if (IgnoreColumnOutputExpression != null)
				{
					list.Add("IgnoreColumnOutputExpression");
				}
				if (IgnoreOnInsertExpression != null)
				{
					list.Add("IgnoreOnInsertExpression");
				}
				if (IgnoreOnMergeInsertExpression != null)
				{
					list.Add("IgnoreOnMergeInsertExpression");
				}
				if (IgnoreOnMergeMatchedAndConditionExpression != null)
				{
					list.Add("IgnoreOnMergeMatchedAndConditionExpression");
				}
				if (IgnoreOnMergeMatchedAndOneNotConditionExpression != null)
				{
					list.Add("IgnoreOnMergeMatchedAndOneNotConditionExpression");
				}
				if (IgnoreOnDeleteMatchedAndConditionExpression != null)
				{
					list.Add("IgnoreOnDeleteMatchedAndConditionExpression");
				}
				if (IgnoreOnDeleteMatchedAndOneNotConditionExpression != null)
				{
					list.Add("IgnoreOnDeleteMatchedAndOneNotConditionExpression");
				}
				if (IgnoreOnMergeUpdateExpression != null)
				{
					list.Add("IgnoreOnMergeUpdateExpression");
				}
				if (IgnoreOnSynchronizeInsertExpression != null)
				{
					list.Add("IgnoreOnSynchronizeInsertExpression");
				}
				if (IgnoreOnSynchronizeMatchedAndConditionExpression != null)
				{
					list.Add("IgnoreOnSynchronizeMatchedAndConditionExpression");
				}
				if (IgnoreOnSynchronizeMatchedAndOneNotConditionExpression != null)
				{
					list.Add("IgnoreOnSynchronizeMatchedAndOneNotConditionExpression");
				}
				if (IgnoreOnSynchronizeUpdateExpression != null)
				{
					list.Add("IgnoreOnSynchronizeUpdateExpression");
				}
				if (IgnoreOnUpdateExpression != null)
				{
					list.Add("IgnoreOnUpdateExpression");
				}
				if (IgnoreOnUpdateMatchedAndConditionExpression != null)
				{
					list.Add("IgnoreOnUpdateMatchedAndConditionExpression");
				}
				if (IgnoreOnUpdateMatchedAndOneNotConditionExpression != null)
				{
					list.Add("IgnoreOnUpdateMatchedAndOneNotConditionExpression");
				}
				if (OnMergeUpdateInputExpression != null)
				{
					list.Add("OnMergeUpdateInputExpression");
				}
				if (OnMergeInsertInputExpression != null)
				{
					list.Add("OnMergeInsertInputExpression");
				}
				if (OnSynchronizeUpdateInputExpression != null)
				{
					list.Add("OnSynchronizeUpdateInputExpression");
				}
				if (OnSynchronizeInsertInputExpression != null)
				{
					list.Add("OnSynchronizeInsertInputExpression");
				}
				if (MergeMatchedAndConditionExpression != null)
				{
					list.Add("MergeMatchedAndConditionExpression");
				}
				if (MergeMatchedAndOneNotConditionExpression != null)
				{
					list.Add("MergeMatchedAndOneNotConditionExpression");
				}
				if (IgnoreColumnOutputNames != null)
				{
					list.Add("IgnoreColumnOutputNames");
				}
				if (IgnoreOnInsertNames != null)
				{
					list.Add("IgnoreOnInsertNames");
				}
				if (IgnoreOnMergeInsertNames != null)
				{
					list.Add("IgnoreOnMergeInsertNames");
				}
				if (IgnoreOnMergeMatchedAndConditionNames != null)
				{
					list.Add("IgnoreOnMergeMatchedAndConditionNames");
				}
				if (IgnoreOnMergeMatchedAndOneNotConditionNames != null)
				{
					list.Add("IgnoreOnMergeMatchedAndOneNotConditionNames");
				}
				if (IgnoreOnDeleteMatchedAndConditionNames != null)
				{
					list.Add("IgnoreOnDeleteMatchedAndConditionNames");
				}
				if (IgnoreOnDeleteMatchedAndOneNotConditionNames != null)
				{
					list.Add("IgnoreOnDeleteMatchedAndOneNotConditionNames");
				}
				if (IgnoreOnMergeUpdateNames != null)
				{
					list.Add("IgnoreOnMergeUpdateNames");
				}
				if (IgnoreOnSynchronizeInsertNames != null)
				{
					list.Add("IgnoreOnSynchronizeInsertNames");
				}
				if (IgnoreOnSynchronizeMatchedAndConditionNames != null)
				{
					list.Add("IgnoreOnSynchronizeMatchedAndConditionNames");
				}
				if (IgnoreOnSynchronizeMatchedAndOneNotConditionNames != null)
				{
					list.Add("IgnoreOnSynchronizeMatchedAndOneNotConditionNames");
				}
				if (IgnoreOnSynchronizeUpdateNames != null)
				{
					list.Add("IgnoreOnSynchronizeUpdateNames");
				}
				if (IgnoreOnUpdateNames != null)
				{
					list.Add("IgnoreOnUpdateNames");
				}
				if (IgnoreOnUpdateMatchedAndConditionNames != null)
				{
					list.Add("IgnoreOnUpdateMatchedAndConditionNames");
				}
				if (IgnoreOnUpdateMatchedAndOneNotConditionNames != null)
				{
					list.Add("IgnoreOnUpdateMatchedAndOneNotConditionNames");
				}
				if (MergeMatchedAndConditionNames != null)
				{
					list.Add("MergeMatchedAndConditionNames");
				}
				if (MergeMatchedAndOneNotConditionNames != null)
				{
					list.Add("MergeMatchedAndOneNotConditionNames");
				}
				if (OnMergeUpdateInputNames != null)
				{
					list.Add("OnMergeUpdateInputNames");
				}
				if (OnMergeInsertInputNames != null)
				{
					list.Add("OnMergeInsertInputNames");
				}
				if (OnSynchronizeUpdateInputNames != null)
				{
					list.Add("OnSynchronizeUpdateInputNames");
				}
				if (OnSynchronizeInsertInputNames != null)
				{
					list.Add("OnSynchronizeInsertInputNames");
				}
				// A post-configuration action set on the outer operation would be typed to
				// TEntity. The graph types cannot use it, so it must be set per type instead.
				if (_postConfiguration != null)
				{
					list.Add("_postConfiguration");
				}

				if (SynchronizeMatchedAndConditionExpression != null)
				{
					list.Add("SynchronizeMatchedAndConditionExpression");
				}
				if (SynchronizeMatchedAndOneNotConditionExpression != null)
				{
					list.Add("SynchronizeMatchedAndOneNotConditionExpression");
				}
				if (UpdateMatchedAndConditionExpression != null)
				{
					list.Add("UpdateMatchedAndConditionExpression");
				}
				if (UpdateMatchedAndOneNotConditionExpression != null)
				{
					list.Add("UpdateMatchedAndOneNotConditionExpression");
				}
				if (DeleteMatchedAndConditionExpression != null)
				{
					list.Add("DeleteMatchedAndConditionExpression");
				}
				if (DeleteMatchedAndOneNotConditionExpression != null)
				{
					list.Add("DeleteMatchedAndOneNotConditionExpression");
				}
				if (SynchronizeMatchedAndConditionNames != null)
				{
					list.Add("SynchronizeMatchedAndConditionNames");
				}
				if (SynchronizeMatchedAndOneNotConditionNames != null)
				{
					list.Add("SynchronizeMatchedAndOneNotConditionNames");
				}
				if (UpdateMatchedAndConditionNames != null)
				{
					list.Add("UpdateMatchedAndConditionNames");
				}
				if (UpdateMatchedAndOneNotConditionNames != null)
				{
					list.Add("UpdateMatchedAndOneNotConditionNames");
				}
				if (DeleteMatchedAndConditionNames != null)
				{
					list.Add("DeleteMatchedAndConditionNames");
				}
				if (DeleteMatchedAndOneNotConditionNames != null)
				{
					list.Add("DeleteMatchedAndOneNotConditionNames");
				}

				// The field is checked after ColumnMappings. Both read the same list, so a
				// non-empty mapping is named twice in the message, once under each name.
				if (_internalColumnMapping != null && _internalColumnMapping.Count > 0)
				{
					list.Add("_internalColumnMapping");
				}

				if (TemporaryTableSchemaName != null)
				{
					list.Add("TemporaryTableSchemaName");
				}
				if (AutoMapKeyName != null)
				{
					list.Add("AutoMapKeyName");
				}
				if (AutoMapIdentityName != null)
				{
					list.Add("AutoMapIdentityName");
				}
				if (AutoMapValueFactory != null)
				{
					list.Add("AutoMapValueFactory");
				}
				if (BulkOperationExecuted != null)
				{
					list.Add("BulkOperationExecuted");
				}
				if (BulkOperationExecuting != null)
				{
					list.Add("BulkOperationExecuting");
				}
				if (ColumnPrimaryKeyNames != null)
				{
					list.Add("ColumnPrimaryKeyNames");
				}
				if (DestinationTableName != null)
				{
					list.Add("DestinationTableName");
				}
				if (MergeMatchedAndFormula != null)
				{
					list.Add("MergeMatchedAndFormula");
				}
				if (SynchronizeMatchedAndFormula != null)
				{
					list.Add("SynchronizeMatchedAndFormula");
				}
				if (TemporaryTableName != null)
				{
					list.Add("TemporaryTableName");
				}
				if (UpdateMatchedAndFormula != null)
				{
					list.Add("UpdateMatchedAndFormula");
				}
				if (DeleteMatchedAndFormula != null)
				{
					list.Add("DeleteMatchedAndFormula");
				}
				if (UpdatePrimaryKeyAndFormula != null)
				{
					list.Add("UpdatePrimaryKeyAndFormula");
				}
				if (MergePrimaryKeyAndFormula != null)
				{
					list.Add("MergePrimaryKeyAndFormula");
				}
				if (DeletePrimaryKeyAndFormula != null)
				{
					list.Add("DeletePrimaryKeyAndFormula");
				}
				if (InsertPrimaryKeyAndFormula != null)
				{
					list.Add("InsertPrimaryKeyAndFormula");
				}
				if (SynchronizePrimaryKeyAndFormulaMerge != null)
				{
					list.Add("SynchronizePrimaryKeyAndFormulaMerge");
				}
				if (SynchronizePrimaryKeyAndFormulaDelete != null)
				{
					list.Add("SynchronizePrimaryKeyAndFormulaDelete");
				}
				if (ColumnSynchronizeDeleteKeySubsetFormula != null)
				{
					list.Add("ColumnSynchronizeDeleteKeySubsetFormula");
				}
				if (DeleteFromQueryExecuted != null)
				{
					list.Add("DeleteFromQueryExecuted");
				}
				if (SynchronizeSoftDeleteFormula != null)
				{
					list.Add("SynchronizeSoftDeleteFormula");
				}
				if (InsertStagingTableFilterFormula != null)
				{
					list.Add("InsertStagingTableFilterFormula");
				}
				if (UpdateStagingTableFilterFormula != null)
				{
					list.Add("UpdateStagingTableFilterFormula");
				}
				if (DeleteStagingTableFilterFormula != null)
				{
					list.Add("DeleteStagingTableFilterFormula");
				}
				if (MergeStagingTableFilterFormula != null)
				{
					list.Add("MergeStagingTableFilterFormula");
				}
				if (SynchronizeDeleteDestinationTableFilterFormula != null)
				{
					list.Add("SynchronizeDeleteDestinationTableFilterFormula");
				}
				// A request to validate duplicate keys is also per type and must be set inside the
				// builder.
				if (ValidateNoDuplicateKey)
				{
					list.Add("ValidateNoDuplicateKey");
				}
				// The Lambda options are listed only when none of the other options were found.
				// When both kinds are set, the message names only the non-Lambda ones. Moving
				// those and running again then reveals the Lambda ones.
				if (list.Count == 0)
				{
					if (LambdaCoalesceDestinationOnMergeUpdateExpression != null)
					{
						list.Add("LambdaCoalesceDestinationOnMergeUpdateExpression");
					}
					if (LambdaCoalesceDestinationOnUpdateExpression != null)
					{
						list.Add("LambdaCoalesceDestinationOnUpdateExpression");
					}
					if (LambdaCoalesceOnMergeUpdateExpression != null)
					{
						list.Add("LambdaCoalesceOnMergeUpdateExpression");
					}
					if (LambdaCoalesceOnUpdateExpression != null)
					{
						list.Add("LambdaCoalesceOnUpdateExpression");
					}
					if (LambdaCoalesceDestinationOnSynchronizeUpdateExpression != null)
					{
						list.Add("LambdaCoalesceDestinationOnSynchronizeUpdateExpression");
					}
					if (LambdaCoalesceOnSynchronizeUpdateExpression != null)
					{
						list.Add("LambdaCoalesceOnSynchronizeUpdateExpression");
					}
					if (LambdaIgnoreColumnOutputExpression != null)
					{
						list.Add("LambdaIgnoreColumnOutputExpression");
					}
					if (LambdaIgnoreOnInsertExpression != null)
					{
						list.Add("LambdaIgnoreOnInsertExpression");
					}
					if (LambdaIgnoreOnMergeInsertExpression != null)
					{
						list.Add("LambdaIgnoreOnMergeInsertExpression");
					}
					if (LambdaIgnoreOnMergeMatchedAndConditionExpression != null)
					{
						list.Add("LambdaIgnoreOnMergeMatchedAndConditionExpression");
					}
					if (LambdaIgnoreOnMergeMatchedAndOneNotConditionExpression != null)
					{
						list.Add("LambdaIgnoreOnMergeMatchedAndOneNotConditionExpression");
					}
					if (LambdaIgnoreOnDeleteMatchedAndConditionExpression != null)
					{
						list.Add("LambdaIgnoreOnDeleteMatchedAndConditionExpression");
					}
					if (LambdaIgnoreOnDeleteMatchedAndOneNotConditionExpression != null)
					{
						list.Add("LambdaIgnoreOnDeleteMatchedAndOneNotConditionExpression");
					}
					if (LambdaIgnoreOnMergeUpdateExpression != null)
					{
						list.Add("LambdaIgnoreOnMergeUpdateExpression");
					}
					if (LambdaIgnoreOnSynchronizeInsertExpression != null)
					{
						list.Add("LambdaIgnoreOnSynchronizeInsertExpression");
					}
					if (LambdaIgnoreOnSynchronizeMatchedAndConditionExpression != null)
					{
						list.Add("LambdaIgnoreOnSynchronizeMatchedAndConditionExpression");
					}
					if (LambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpression != null)
					{
						list.Add("LambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpression");
					}
					if (LambdaIgnoreOnSynchronizeUpdateExpression != null)
					{
						list.Add("LambdaIgnoreOnSynchronizeUpdateExpression");
					}
					if (LambdaIgnoreOnUpdateExpression != null)
					{
						list.Add("LambdaIgnoreOnUpdateExpression");
					}
					if (LambdaOnMergeUpdateInputExpression != null)
					{
						list.Add("LambdaOnMergeUpdateInputExpression");
					}
					if (LambdaOnMergeInsertInputExpression != null)
					{
						list.Add("LambdaOnMergeInsertInputExpression");
					}
					if (LambdaOnSynchronizeUpdateInputExpression != null)
					{
						list.Add("LambdaOnSynchronizeUpdateInputExpression");
					}
					if (LambdaOnSynchronizeInsertInputExpression != null)
					{
						list.Add("LambdaOnSynchronizeInsertInputExpression");
					}
					if (LambdaInputExpression != null)
					{
						list.Add("LambdaInputExpression");
					}
					if (LambdaInputOutputExpression != null)
					{
						list.Add("LambdaInputOutputExpression");
					}
					if (LambdaMergeMatchedAndConditionExpression != null)
					{
						list.Add("LambdaMergeMatchedAndConditionExpression");
					}
					if (LambdaMergeMatchedAndOneNotConditionExpression != null)
					{
						list.Add("LambdaMergeMatchedAndOneNotConditionExpression");
					}
					if (LambdaOutputExpression != null)
					{
						list.Add("LambdaOutputExpression");
					}
					if (LambdaPrimaryKeyExpression != null)
					{
						list.Add("LambdaPrimaryKeyExpression");
					}
					if (LambdaSynchronizeDeleteKeySubsetExpression != null)
					{
						list.Add("LambdaSynchronizeDeleteKeySubsetExpression");
					}
					if (LambdaSynchronizeMatchedAndConditionExpression != null)
					{
						list.Add("LambdaSynchronizeMatchedAndConditionExpression");
					}
					if (LambdaSynchronizeMatchedAndOneNotConditionExpression != null)
					{
						list.Add("LambdaSynchronizeMatchedAndOneNotConditionExpression");
					}
					if (LambdaUpdateMatchedAndConditionExpression != null)
					{
						list.Add("LambdaUpdateMatchedAndConditionExpression");
					}
					if (LambdaUpdateMatchedAndOneNotConditionExpression != null)
					{
						list.Add("LambdaUpdateMatchedAndOneNotConditionExpression");
					}
					if (LambdaDeleteMatchedAndConditionExpression != null)
					{
						list.Add("LambdaDeleteMatchedAndConditionExpression");
					}
					if (LambdaDeleteMatchedAndOneNotConditionExpression != null)
					{
						list.Add("LambdaDeleteMatchedAndOneNotConditionExpression");
					}
					if (LambdaColumnStagingTableFormulaExpression != null)
					{
						list.Add("LambdaColumnStagingTableFormulaExpression");
					}
				}
				// Every option that reached this block has been collected by now, so the throw
				// always fires. The message lists the options that must move inside the builder.
				throw new Exception("When using `IncludeGraph`, columns related options CANNOT be specified outside the `IncludeGraphOperationBuilder` since they depend on the type (See: https://docs.example/include-graph). The following options must be specified inside `IncludeGraphOperationBuilder`: " + string.Join(", ", list));
			}
		}
	}
}
