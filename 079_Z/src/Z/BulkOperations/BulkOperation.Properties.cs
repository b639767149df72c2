using Z.BulkOperations;
using Z.EntityFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;

namespace Z.BulkOperations
{
    /// <summary>
    /// A class representing a bulk operation.
    /// </summary>
 	public partial class BulkOperation:IDisposable
    {
        #region Constructor

        /// <summary>Initializes a new instance of the BulkOperation class.</summary>
        public BulkOperation()
        {
            // The global builder hook runs before any constructor argument is applied, so it sees
            // a blank instance and every setting has its initial field default.
            if (BulkOperationManager.BulkOperationBuilder != null) BulkOperationManager.BulkOperationBuilder(this);
        }

        /// <summary>Initializes a new instance of the BulkOperation class.</summary>
        /// <param name="connection">The connection.</param>
        public BulkOperation(DbConnection connection)
        {
            // The hook runs first and the connection is assigned after it, so a connection set by
            // the global builder is replaced by the one passed to this constructor.
            if (BulkOperationManager.BulkOperationBuilder != null) BulkOperationManager.BulkOperationBuilder(this);
            // This writes the same backing field the Connection property uses, so this constructor
            // matches assigning Connection after construction.
            ConnectionValue = connection;
        }

        /// <summary>Releases all resources used by this BulkOperation</summary>
        public void Dispose()
        {
            // Dispose clears only the data source reference. This method does not close or dispose
            // the connection or the transaction; their lifetime stays with whoever supplied them.
            DataSourceValue = null;
        }

        #endregion

        /// <summary>
        /// The five *Internal methods forward to the matching Bulk* call with no extra work.
        /// </summary>
        private void DeleteInternal()
        {
			BulkDelete();
        }

        private void InsertInternal()
        {
			BulkInsert();
        }

        private void MergeInternal()
        {
			BulkMerge();
        }

        private void SynchronizeInternal()
        {
			BulkSynchronize();
        }

        private void UpdateInternal()
        {
			BulkUpdate();
        }

        /// <summary>
        /// Removes one column state from the three pending collections on the context. The column
        /// is always removed from the first two. It is removed from the third only when it is
        /// present there.
        /// </summary>
        private void RemoveTrackedEntry(ColumnMappingState i)
        {
            Context.PendingBatch36.Remove(i);
            Context.PendingBatch08.Remove(i);

            if (Context.PendingBatch11.Contains(i))
            {
                Context.PendingBatch11.Remove(i);
            }
        }

        /// <summary>
        /// Decides whether a mapped column takes part in the current action. Only Update, Merge and
        /// Synchronize can exclude a column, so every other action type returns true for every
        /// column. Each of the three uses its own flag: Update looks at IsReadOnly, Merge at
        /// IsSkipped and Synchronize at IsGenerated. Each also checks its own per-mapping ignore
        /// option.
        /// </summary>
        private bool ShouldProcessColumn(ColumnMappingState i)
        {
            // This starts as false, so a column is kept unless one of the action-specific checks
            // below sets it.
            var isIgnored = false;

            if (ActionType == BulkOperationActionType.Update)
            {
                // A null Mapping means there is no per-mapping option to read, so only the
                // column's own flag can exclude it.
                if (i.IsReadOnly || (i.Mapping != null && i.Mapping.IgnoreOnUpdate))
                {
                    isIgnored = true;
                }
            }

            // The action-type checks are separate ifs, not else-ifs. Only one can match, because
            // ActionType holds a single value.
            if (ActionType == BulkOperationActionType.Merge)
            {
                if (i.IsSkipped || (i.Mapping != null && i.Mapping.IgnoreOnMergeUpdate))
                {
                    isIgnored = true;
                }
            }

            if (ActionType == BulkOperationActionType.Synchronize)
            {
                if (i.IsGenerated || (i.Mapping != null && i.Mapping.IgnoreOnSynchronizeUpdate))
                {
                    isIgnored = true;
                }
            }

            // An ignored column is still kept when it is an identity column, either on its own
            // state or in the database schema. For example, an ignored column with IsIdentity
            // false whose SchemaColumn.IsIdentity is true returns true. The same column returns
            // false when SchemaColumn is null.
            if (isIgnored && !i.IsIdentity)
            {
                return i.SchemaColumn != null && i.SchemaColumn.IsIdentity;
            }

            // Reached when the column is not ignored, or when it is ignored but IsIdentity is
            // true.
            return true;
        }

        #region Properties
        #region PrimaryKeyExpressions

        /// <summary>Gets or sets the expression used to set the output column names.</summary>
        public Expression<Func<dynamic, dynamic>> ColumnOutputExpression { get { return ColumnOutputLambda; } set { ColumnOutputLambda = value; } }

        /// <summary>Gets or sets the expression used to set the primary key column names.</summary>
        public Expression<Func<dynamic, dynamic>> ColumnPrimaryKeyExpression { get { return ColumnPrimaryKeyLambda; } set { ColumnPrimaryKeyLambda = value; } }

        /// <summary>Gets or sets the expression used to set the key subset column names.</summary>
        public Expression<Func<dynamic, dynamic>> ColumnSynchronizeDeleteKeySubsetExpression { get { return ColumnSynchronizeDeleteKeySubsetLambda; } set { ColumnSynchronizeDeleteKeySubsetLambda = value; } }

        /// <summary>Gets or sets the expression used to ignore output column names.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreColumnOutputExpression { get { return IgnoreColumnOutputLambda; } set { IgnoreColumnOutputLambda = value; } }

        /// <summary>Gets or sets the expression used to ignore insert column names.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnInsertExpression { get { return IgnoreOnInsertLambda; } set { IgnoreOnInsertLambda = value; } }

        /// <summary>Gets or sets the expression used to ignore update column names.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnUpdateExpression { get { return IgnoreOnUpdateLambda; } set { IgnoreOnUpdateLambda = value; } }

        /// <summary>Gets or sets the expression used to ignore merge insert column names.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnMergeInsertExpression { get { return IgnoreOnMergeInsertLambda; } set { IgnoreOnMergeInsertLambda = value; } }

        /// <summary>Gets or sets the expression used to ignore merge update column names.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnMergeUpdateExpression { get { return IgnoreOnMergeUpdateLambda; } set { IgnoreOnMergeUpdateLambda = value; } }

        /// <summary>Gets or sets the expression used to ignore synchronize insert column names.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnSynchronizeInsertExpression { get { return IgnoreOnSynchronizeInsertLambda; } set { IgnoreOnSynchronizeInsertLambda = value; } }

        /// <summary>Gets or sets the expression used to ignore synchronize update column names.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnSynchronizeUpdateExpression { get { return IgnoreOnSynchronizeUpdateLambda; } set { IgnoreOnSynchronizeUpdateLambda = value; } }
        #endregion

        #region MergeActionExpressions

        /// <summary>Gets or sets the merge matched and condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> MergeMatchedAndConditionExpression { get { return MergeMatchedAndConditionLambda; } set { MergeMatchedAndConditionLambda = value; } }

        /// <summary>Gets or sets the merge matched and one not condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> MergeMatchedAndOneNotConditionExpression { get { return MergeMatchedAndOneNotConditionLambda; } set { MergeMatchedAndOneNotConditionLambda = value; } }

        /// <summary>Gets or sets the update matched and condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> UpdateMatchedAndConditionExpression { get { return UpdateMatchedAndConditionLambda; } set { UpdateMatchedAndConditionLambda = value; } }

        /// <summary>Gets or sets the update matched and one not condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> UpdateMatchedAndOneNotConditionExpression { get { return UpdateMatchedAndOneNotConditionLambda; } set { UpdateMatchedAndOneNotConditionLambda = value; } }

        /// <summary>Gets or sets the delete matched and condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> DeleteMatchedAndConditionExpression { get { return DeleteMatchedAndConditionLambda; } set { DeleteMatchedAndConditionLambda = value; } }

        /// <summary>Gets or sets the delete matched and one not condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> DeleteMatchedAndOneNotConditionExpression { get { return DeleteMatchedAndOneNotConditionLambda; } set { DeleteMatchedAndOneNotConditionLambda = value; } }

        /// <summary>Gets or sets the synchronize matched and condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> SynchronizeMatchedAndConditionExpression { get { return SynchronizeMatchedAndConditionLambda; } set { SynchronizeMatchedAndConditionLambda = value; } }

        /// <summary>Gets or sets the synchronize matched and one not condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> SynchronizeMatchedAndOneNotConditionExpression { get { return SynchronizeMatchedAndOneNotConditionLambda; } set { SynchronizeMatchedAndOneNotConditionLambda = value; } }


        /// <summary>Gets or sets the ignore merge matched and condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnMergeMatchedAndConditionExpression { get { return IgnoreOnMergeMatchedAndConditionLambda; } set { IgnoreOnMergeMatchedAndConditionLambda = value; } }

        /// <summary>Gets or sets the ignore merge matched and one not condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnMergeMatchedAndOneNotConditionExpression { get { return IgnoreOnMergeMatchedAndOneNotConditionLambda; } set { IgnoreOnMergeMatchedAndOneNotConditionLambda = value; } }

        /// <summary>Gets or sets the ignore delete matched and condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnDeleteMatchedAndConditionExpression { get { return IgnoreOnDeleteMatchedAndConditionLambda; } set { IgnoreOnDeleteMatchedAndConditionLambda = value; } }

        /// <summary>Gets or sets the ignore delete matched and one not condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnDeleteMatchedAndOneNotConditionExpression { get { return IgnoreOnDeleteMatchedAndOneNotConditionLambda; } set { IgnoreOnDeleteMatchedAndOneNotConditionLambda = value; } }

        /// <summary>Gets or sets the ignore update matched and condition expression.</summary>
         public Expression<Func<dynamic, dynamic>> IgnoreOnUpdateMatchedAndConditionExpression { get { return IgnoreOnUpdateMatchedAndConditionLambda; } set { IgnoreOnUpdateMatchedAndConditionLambda = value; } }

        /// <summary>Gets or sets the ignore update matched one not and condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnUpdateMatchedAndOneNotConditionExpression { get { return IgnoreOnUpdateMatchedAndOneNotConditionLambda; } set { IgnoreOnUpdateMatchedAndOneNotConditionLambda = value; } }

        /// <summary>Gets or sets the ignore synchronize mathed and condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnSynchronizeMatchedAndConditionExpression { get { return IgnoreOnSynchronizeMatchedAndConditionLambda; } set { IgnoreOnSynchronizeMatchedAndConditionLambda = value; } }

        /// <summary>Gets or sets the ignore synchronize matched and one not condition expression.</summary>
        public Expression<Func<dynamic, dynamic>> IgnoreOnSynchronizeMatchedAndOneNotConditionExpression { get { return IgnoreOnSynchronizeMatchedAndOneNotConditionLambda; } set { IgnoreOnSynchronizeMatchedAndOneNotConditionLambda = value; } }

        #endregion

        #region OnInputGeneratedExpressions

        /// <summary>Gets or sets the expression used to change indivual merge update value for a destination table.</summary>
        public Expression<Func<dynamic, dynamic>> CoalesceOnMergeUpdateExpression { get { return CoalesceOnMergeUpdateLambda; } set { CoalesceOnMergeUpdateLambda = value; } }

        /// <summary>Gets or sets the expression used to indivual merge update value for a destination table.</summary>
        public Expression<Func<dynamic, dynamic>> CoalesceDestinationOnMergeUpdateExpression { get { return CoalesceDestinationOnMergeUpdateLambda; } set { CoalesceDestinationOnMergeUpdateLambda = value; } }

        /// <summary>Gets or sets the expression used to change a indivual synchronize update value for a destination table.</summary>
        public Expression<Func<dynamic, dynamic>> CoalesceOnSynchronizeUpdateExpression { get { return CoalesceOnSynchronizeUpdateLambda; } set { CoalesceOnSynchronizeUpdateLambda = value; } }

        /// <summary>Gets or sets the expression used to change a indivual synchronize update value for a destination table.</summary>
        public Expression<Func<dynamic, dynamic>> CoalesceDestinationOnSynchronizeUpdateExpression { get { return CoalesceDestinationOnSynchronizeUpdateLambda; } set { CoalesceDestinationOnSynchronizeUpdateLambda = value; } }

        /// <summary>Gets or sets the expression used to change a indivual update value for a destination table.</summary>
        public Expression<Func<dynamic, dynamic>> CoalesceOnUpdateExpression { get { return CoalesceOnUpdateLambda; } set { CoalesceOnUpdateLambda = value; } }

        /// <summary>Gets or sets the expression used to change a indivual update value for a destination table.</summary>
        public Expression<Func<dynamic, dynamic>> CoalesceDestinationOnUpdateExpression { get { return CoalesceDestinationOnUpdateLambda; } set { CoalesceDestinationOnUpdateLambda = value; } }

        /// <summary>Gets or sets the expression used to change a value used when inserting a merge update.</summary>
        public Expression<Func<dynamic, dynamic>> OnMergeUpdateInputExpression { get { return OnMergeUpdateInputLambda; } set { OnMergeUpdateInputLambda = value; } }

        /// <summary>Gets or sets the expression used to change a value used when inserting a merge insert.</summary>
        public Expression<Func<dynamic, dynamic>> OnMergeInsertInputExpression { get { return OnMergeInsertInputLambda; } set { OnMergeInsertInputLambda = value; } }

        /// <summary>Gets or sets the expression used to change a value used when inserting a synchronize update.</summary>
        public Expression<Func<dynamic, dynamic>> OnSynchronizeUpdateInputExpression { get { return OnSynchronizeUpdateInputLambda; } set { OnSynchronizeUpdateInputLambda = value; } }

        /// <summary>Gets or sets the expression used to change a value used when inserting a synchronize insert.</summary>
        public Expression<Func<dynamic, dynamic>> OnSynchronizeInsertInputExpression { get { return OnSynchronizeInsertInputLambda; } set { OnSynchronizeInsertInputLambda = value; } }

        #endregion

        /// <summary>Gets or sets the expression used to generated additional column from the staging table.</summary>
        public Expression<Func<dynamic, dynamic>> ColumnStagingTableFormulaExpression { get { return ColumnStagingTableFormulaLambda; } set { ColumnStagingTableFormulaLambda = value; } }

        /// <summary>
        ///     Gets or sets the bulk operation column mapping. The serie must be :
        /// 
        ///     var records = ...;
        ///     
        ///     operation.Columns.Add(x => x.Element(0).Name)
        ///                      .Add(x => x.Element(1).Name);
        ///                      .Add(x => x.Element(2).Name);
        /// </summary>
        /// <value>
        /// The serie used to create a bulk operation column map.
        /// </value>
        public List<ColumnMapping> ColumnMappings { get { return ColumnMappingList; } set { ColumnMappingList = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether bulk merge must use the coalesce.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if bulk merge must use the coalesce; otherwise, <c>false</c>.
        /// </value>
        public bool OnMergeUpdateUseCoalesce { get { return OnMergeUpdateUseCoalesceValue; } set { OnMergeUpdateUseCoalesceValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether bulk merge must use the coalesce destination.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if bulk merge must use the coalesce destination; otherwise, <c>false</c>.
        /// </value>
        public bool OnMergeUpdateUseCoalesceDestination { get { return OnMergeUpdateUseCoalesceDestinationValue; } set { OnMergeUpdateUseCoalesceDestinationValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether bulk update must use the coalesce.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if bulk update must use the coalesce; otherwise, <c>false</c>.
        /// </value>
        public bool OnUpdateUseCoalesce { get { return OnUpdateUseCoalesceValue; } set { OnUpdateUseCoalesceValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether bulk update must use the coalesce destination.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if bulk update must use the coalesce destination; otherwise, <c>false</c>.
        /// </value>
        public bool OnUpdateUseCoalesceDestination { get { return OnUpdateUseCoalesceDestinationValue; } set { OnUpdateUseCoalesceDestinationValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether bulk synchronize must use the coalesce.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if bulk synchronize must use the coalesce; otherwise, <c>false</c>.
        /// </value>
        public bool OnSynchronizeUpdateUseCoalesce { get { return OnSynchronizeUpdateUseCoalesceValue; } set { OnSynchronizeUpdateUseCoalesceValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether bulk synchronize must use the coalesce destination.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if bulk synchronize must use the coalesce destination; otherwise, <c>false</c>.
        /// </value>
        public bool OnSynchronizeUpdateUseCoalesceDestination { get { return OnSynchronizeUpdateUseCoalesceDestinationValue; } set { OnSynchronizeUpdateUseCoalesceDestinationValue = value; } }

        /// <summary>
        /// Gets or sets the default value resolution.
        /// </summary>
        /// <value>
        /// The default value resolution.
        /// </value>
        public DefaultValueResolutionType DefaultValueResolution { get { return DefaultValueResolutionValue; } set { DefaultValueResolutionValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [match names with underscores].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [match names with underscores]; otherwise, <c>false</c>.
        /// </value>
        public bool MatchNamesWithUnderscores { get { return MatchNamesWithUnderscoresValue; } set { MatchNamesWithUnderscoresValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [use smart match names].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use smart match names]; otherwise, <c>false</c>.
        /// </value>
        public bool UseSmartMatchNames { get { return UseSmartMatchNamesValue; } set { UseSmartMatchNamesValue = value; } }

        /// <summary>
        /// Name matching is on when either matching option is set. Turning one option off leaves it
        /// on while the other is still set.
        /// </summary>
        internal bool UseNameMatching { get { return MatchNamesWithUnderscores || UseSmartMatchNames; } }

        /// <summary>
        /// Gets or sets a value indicating whether [command parameter add row index].
        /// If value is set to yes, bulk operation will add an @RowNumberOfEntity command parameter suffix.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [command parameter add row index]; otherwise, <c>false</c>.
        /// </value>
        public bool CommandParameterAddRowIndex { get { return CommandParameterAddRowIndexValue; } set { CommandParameterAddRowIndexValue = value; } }

        /// <summary>
        /// Gets or sets the prefix used to rename the command parameter.
        /// </summary>
        public string CommandParameterPrefix { get { return CommandParameterPrefixValue; } set { CommandParameterPrefixValue = value; } }

        /// <summary>
        /// Gets or sets the suffix used to rename the command parameter.
        /// </summary>
        public string CommandParameterSuffix { get { return CommandParameterSuffixValue; } set { CommandParameterSuffixValue = value; } }
        /// <summary>
        /// Gets or sets a value indicating whether to use the Compile of the expression for processing value. 
        /// </summary>
        /// <value>
        /// <c>true</c> if [use compile]; otherwise, <c>false</c>.
        /// </value>
        public bool UseCompile { get { return UseCompileValue; } set { UseCompileValue = value; } }

        /// <summary>
        /// Gets or sets the connection used to connect to the database.
        /// </summary>
        /// <value>
        /// The connection used to connect to the database.
        /// </value>
        public virtual DbConnection Connection { get { return ConnectionValue; } set { ConnectionValue = value; } }

        /// <summary>
        /// Gets or sets the name of the connection string of connection to the database.
        /// </summary>
        /// <value>
        /// The name of the connection string of connection to the database.
        /// </value>
        public string ConnectionName { get { return ConnectionNameValue; } set { ConnectionNameValue = value; } }

        /// <summary>
        /// Gets or sets the connection string of connection to the database.
        /// </summary>
        /// <value>
        /// The connection string of connection to the database.
        /// </value>
        public string ConnectionString
        {
            // ConnectionString has its own backing field, separate from ConnectionName and the
            // Connection object. Setting it does not change those other two.
            get { return Collation; }
            set { Collation = value; }
        }

        /// <summary>
        /// Gets or sets the connection factory used to connect to the database.
        /// </summary>
        public Func<DbConnection> ConnectionFactory
        {
            get { return ConnectionFactoryValue; }
            set { ConnectionFactoryValue = value; }
        }

        /// <summary>
        /// Gets or sets the custom provider.
        /// </summary>
        /// <value>The custom provider.</value>
        public CustomProvider CustomProvider
        {
            // The value set on this instance wins. When none is set, the manager-wide provider is
            // returned. Assigning null makes this instance follow the manager-wide value again.
            get { return CustomProviderSettings ?? BulkOperationManager.CustomProvider; }
            set { CustomProviderSettings = value; }
        }

        ///<summary>
        /// Gets or sets the data read or written to the database.
        ///</summary>
        public dynamic DataSource { get { return DataSourceValue; } set { DataSourceValue = value; } }

        /// <summary>
        /// Gets or sets the debug value.
        /// </summary>
        public bool Debug1 { get { return Debug1Value; } set { Debug1Value = value; } }

        /// <summary>
        /// Gets or sets the name of the destination table.
        /// </summary>
        /// <value>
        /// The name of the destination table.
        /// </value>
        public string DestinationTableName { get { return DestinationName; } set { DestinationName = value; } }

        /// <summary>
        /// Gets or sets the name of the destination schema.
        /// </summary>
        /// <value>
        /// The name of the destination schema.
        /// </value>
        public string DestinationSchemaName { get { return DestinationSchemaNameValue; } set { DestinationSchemaNameValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether dot should be considered as separator in escape function.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [disable dot check for escape table name]; otherwise, <c>false</c>.
        /// </value>
        public bool DisableDotCheckForEscapeTableName { get { return DisableDotCheckForEscapeTableNameValue; } set { DisableDotCheckForEscapeTableNameValue = value; } }

		/// <summary>
        /// Gets or sets a value indicating whether [EntityFramework Plus is executing bulk operation].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [EntityFramework Plus is executing bulk operation]; otherwise, <c>false</c>.
        /// </value>
        public bool InternalIsEntityFrameworkPlus { get { return InternalIsEntityFrameworkPlusValue; } set { InternalIsEntityFrameworkPlusValue = value; } }

        /// <summary>
        /// This internal flag shares its backing field with no public property shown here. Any code
        /// that sets it changes only this value.
        /// </summary>
        internal bool IsOwnedConnection { get { return isPrepared; } set { isPrepared = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [include graph].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include graph]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeGraph { get { return IncludeGraphValue; } set { IncludeGraphValue = value; } }

        /// <summary>
        /// Gets or sets a the operation builder used to configure relationship.
        /// </summary>
        /// <value>
        /// The include graph operation builder.
        /// </value>
        public Action<BulkOperation> IncludeGraphOperationBuilder { get { return IncludeGraphOperationBuilderValue; } set { IncludeGraphOperationBuilderValue = value; } }

        /// <summary>
        /// Internal alias for the column-name map. Getting and setting go straight to the same
        /// dictionary reference.
        /// </summary>
        internal Dictionary<string, string> ColumnNameMap { get { return ColumnAliases; } set { ColumnAliases = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [automatic map output direction] when output all
        /// and ouput into.
        /// </summary>
        /// <value>
        /// <c>true</c> if [automatic map output direction]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoMapOutputDirection
        {
            get { return AutoMapOutputDirectionEnabled; }
            set
            {
                AutoMapOutputDirectionEnabled = value;
                // Any assignment marks the value as set explicitly, even assigning the default
                // true. Later code can then tell an explicit choice from the untouched default.
                IsAutoMapped = true;
            }
        }

        /// <summary>
        /// Gets or sets the builder used to configure the batch delete.
        /// </summary>
        /// <value>
        /// The batch delete builder.
        /// </value>
        public Action<BatchDelete> BatchDeleteBuilder { get { return BatchDeleteBuilderValue; } set { BatchDeleteBuilderValue = value; } }

        /// <summary>
        /// Gets or sets the builder used to configure the batch update.
        /// </summary>
        /// <value>
        /// The batch update builder.
        /// </value>
        public Action<BatchUpdate> BatchUpdateBuilder { get { return BatchUpdateBuilderValue; } set { BatchUpdateBuilderValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating the ContextFactory.
        /// </summary>
        /// <value>
        /// the context factory.
        /// </value>
        public Func<DbContext, DbContext> ContextFactory { get { return ContextFactoryValue; } set { ContextFactoryValue = value; } }

        /// <summary>
        /// Gets or sets the post configuration.
        /// </summary>
        /// <value>The post configuration.</value>
        public Action<BulkOperation> PostConfiguration
        {
            // The setter accepts any Action<BulkOperation>, so this cast always succeeds for
            // values stored through this property.
            get { return (Action<BulkOperation>)_postConfiguration; }
            set { _postConfiguration = value; }
        }

        /// <summary>
        /// Gets or sets the allow concurrency.
        /// </summary>
        /// <value>The allow concurrency.</value>
        public bool AllowConcurrency
        {
            // A read-only instance always reports false here, whatever was assigned. The setter
            // stores the raw value, so clearing IsReadOnly brings back the earlier setting. The
            // default is true.
            get { return AllowConcurrencyEnabled && !IsReadOnly; }
            set { AllowConcurrencyEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether {disable stored procedure}.
        /// </summary>
        /// <value><c>true</c> if [disable stored procedure]; otherwise, <c>false</c>.</value>
        public bool DisableStoredProcedure { get { return DisableStoredProcedureValue; } set { DisableStoredProcedureValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [include junction table].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include junction table]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeJunctionTable { get { return IncludeJunctionTableValue; } set { IncludeJunctionTableValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [force update unmodified values]
        /// </summary>
        /// <value>
        ///   <c>true</c> if [force update unmodified values]; otherwise, <c>false</c>.
        /// </value>
        public bool? ForceUpdateUnmodifiedValues { get { return ForceUpdateUnmodifiedValuesValue; } set { ForceUpdateUnmodifiedValuesValue = value; } }

	    /// <summary>
        /// Gets or sets the type of the entity.
        /// </summary>
        /// <value>
        /// The type of the entity.
        /// </value>
        public Type EntityType { get { return entityType; } set { entityType = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating whether [skip propagation and accepted changes].
        /// </summary>
        /// <value>
        /// <c>true</c> if [skip propagation and accepted changes]; otherwise, <c>false</c>.
        /// </value>
        public bool SkipPropagationAndAcceptChanges { get { return SkipPropagationAndAcceptChangesValue; } set { SkipPropagationAndAcceptChangesValue = value; } }

        /// <summary>
        /// Gets or the size of the stream of the data reader used in SqlBulkCopy.
        /// </summary>
        /// <value>
        /// The size of the Stream.
        /// </value>
        public int StreamSize
        {
            // This value is stored unchecked. Zero or a negative size is not rejected at this
            // point.
            get { return _StreamSize; }
            set { _StreamSize = value; }
        }

        /// <summary>
        /// Gets or sets the error mode.
        /// </summary>
        /// <value>The error mode.</value>
        public ErrorModeType ErrorMode { get { return ErrorModeValue; } set { ErrorModeValue = value; } }

        /// <summary>
        /// Gets or sets the errors.
        /// </summary>
        /// <value>The errors.</value>
        public List<BulkOperationError> Errors { get { return ErrorsValue; } set { ErrorsValue = value; } }

        /// <summary>
        /// Gets or sets the bulk operation executing.
        /// </summary>
        /// <value>The bulk operation executing.</value>
        public Action<BulkOperation> BulkOperationExecuting { get { return BulkOperationExecutingValue; } set { BulkOperationExecutingValue = value; } }

        /// <summary>
        /// Gets or sets the bulk operation executed.
        /// </summary>
        /// <value>The bulk operation executed.</value>
        public Action<BulkOperation> BulkOperationExecuted { get { return BulkOperationExecutedValue; } set { BulkOperationExecutedValue = value; } }
        /// <summary>
        /// Gets or sets the Delete Query executed command.
        /// </summary>
        /// <value>The Delete Query executed command.</value>
        public Action<BulkOperation> DeleteFromQueryExecuted { get { return DeleteFromQueryExecutedValue; } set { DeleteFromQueryExecutedValue = value; } }

        /// <summary>
        /// Gets or sets the merge staging table filter formula.
        /// </summary>
        /// <value>
        /// The merge staging table filter formula.
        /// </value>
        public string MergeStagingTableFilterFormula { get { return MergeStagingTableFilterFormulaValue; } set { MergeStagingTableFilterFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the insert staging table filter formula.
        /// </summary>
        /// <value>
        /// The insert staging table filter formula.
        /// </value>
        public string InsertStagingTableFilterFormula { get { return InsertStagingTableFilterFormulaValue; } set { InsertStagingTableFilterFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the update staging table filter formula.
        /// </summary>
        /// <value>
        /// The update staging table filter formula.
        /// </value>
        public string UpdateStagingTableFilterFormula { get { return UpdateStagingTableFilterFormulaValue; } set { UpdateStagingTableFilterFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the delete staging table filter formula.
        /// </summary>
        /// <value>
        /// The delete staging table filter formula.
        /// </value>
        public string DeleteStagingTableFilterFormula { get { return DeleteStagingTableFilterFormulaValue; } set { DeleteStagingTableFilterFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the synchronize delete destination table filter formula.
        /// </summary>
        /// <value>
        /// The synchronize delete destination table filter formula.
        /// </value>
        public string SynchronizeDeleteDestinationTableFilterFormula { get { return SynchronizeDeleteDestinationTableFilterFormulaValue; } set { SynchronizeDeleteDestinationTableFilterFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the soft delete formula for synchronize.
        /// If the value is set, SynchronizeSoftDeleteFormula will be used instead of
        /// a typical LEFT JOIN Or NOT EXISTS.
        /// </summary>
        /// <value>
        /// The soft delete formula for synchronize.
        /// </value>
        public string SynchronizeSoftDeleteFormula { get { return SynchronizeSoftDeleteFormulaValue; } set { SynchronizeSoftDeleteFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the insert not matched and formula.
        /// </summary>
        /// <value>
        /// The insert not matched and formula.
        /// </value>
        public string InsertNotMatchedAndFormula { get { return InsertNotMatchedAndFormulaValue; } set { InsertNotMatchedAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the merge not matched and formula.
        /// </summary>
        /// <value>
        /// The merge not matched and formula.
        /// </value>
        public string MergeNotMatchedAndFormula { get { return MergeNotMatchedAndFormulaValue; } set { MergeNotMatchedAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the synchronize not matched and formula.
        /// </summary>
        /// <value>
        /// The synchronize not matched and formula.
        /// </value>
        public string SynchronizeNotMatchedAndFormula { get { return SynchronizeNotMatchedAndFormulaValue; } set { SynchronizeNotMatchedAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the merge matched and formula when update or delete.
        /// </summary>
        /// <value>
        /// The merge matched and formula when update or delete.
        /// </value>
        public string MergeMatchedAndFormula { get { return MergeMatchedAndFormulaValue; } set { MergeMatchedAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the synchronize matched and formula when update or delete.
        /// </summary>
        /// <value>
        /// The synchronize matched and formula when update or delete.
        /// </value>
        public string SynchronizeMatchedAndFormula { get { return SynchronizeMatchedAndFormulaValue; } set { SynchronizeMatchedAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the update matched and formula.
        /// </summary>
        /// <value>
        /// The update matched and formula.
        /// </value>
        public string UpdateMatchedAndFormula { get { return UpdateMatchedAndFormulaValue; } set { UpdateMatchedAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the delete matched and formula.
        /// </summary>
        /// <value>
        /// The delete matched and formula.
        /// </value>
        public string DeleteMatchedAndFormula { get { return DeleteMatchedAndFormulaValue; } set { DeleteMatchedAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the update primary key and formula.
        /// </summary>
        /// <value>
        /// The update primary key and formula.
        /// </value>
        public string UpdatePrimaryKeyAndFormula { get { return UpdatePrimaryKeyAndFormulaValue; } set { UpdatePrimaryKeyAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the merge primary key and formula.
        /// </summary>
        /// <value>
        /// The merge primary key and formula.
        /// </value>
        public string MergePrimaryKeyAndFormula { get { return MergePrimaryKeyAndFormulaValue; } set { MergePrimaryKeyAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the insert primary key and formula.
        /// </summary>
        /// <value>
        /// The insert primary key and formula.
        /// </value>
        public string InsertPrimaryKeyAndFormula { get { return InsertPrimaryKeyAndFormulaValue; } set { InsertPrimaryKeyAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the delete primary key and formula.
        /// </summary>
        /// <value>
        /// The delete primary key and formula.
        /// </value>
        public string DeletePrimaryKeyAndFormula { get { return DeletePrimaryKeyAndFormulaValue; } set { DeletePrimaryKeyAndFormulaValue = value; } }

        /// <summary>
        /// Gets or sets the delete synchronize primary key AND formula.
        /// </summary>
        /// <value>
        /// The delete synchronize primary key AND formula.
        /// </value>
        public string SynchronizePrimaryKeyAndFormulaDelete { get { return SynchronizePrimaryKeyAndFormulaDeleteValue; } set { SynchronizePrimaryKeyAndFormulaDeleteValue = value; } }

        /// <summary>
        /// Gets or sets the merge synchronize primary key AND formula.
        /// </summary>
        /// <value>
        /// The merge synchronize primary key AND formula.
        /// </value>
        public string SynchronizePrimaryKeyAndFormulaMerge { get { return SynchronizePrimaryKeyAndFormulaMergeValue; } set { SynchronizePrimaryKeyAndFormulaMergeValue = value; } }

        /// <summary>
        /// Gets or sets the synchronize key subset.
        /// </summary>
        /// <value>
        /// The synchronize key subset.
        /// </value>
        public string ColumnSynchronizeDeleteKeySubsetFormula { get { return ColumnSynchronizeDeleteKeySubsetFormulaValue; } set { ColumnSynchronizeDeleteKeySubsetFormulaValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [use stopwatch for size execting time].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use stopwatch for size execting time]; otherwise, <c>false</c>.
        /// </value>
		public bool UseStopwatchForSqlExecutingTime { get { return UseStopwatchForSqlExecutingTimeValue; } set { UseStopwatchForSqlExecutingTimeValue = value; } }

        /// <summary>
        /// Gets or sets the stopwatch for size execting time.
        /// </summary>
        /// <value>
        /// The stopwatch for size execting time.
        /// </value>
	    public Stopwatch StopwatchForSqlExecutingTime { get { return StopwatchForSqlExecutingTimeValue; } set { StopwatchForSqlExecutingTimeValue = value; } }

        /// <summary>
        /// Gets or sets the log.
        /// </summary>
        /// <value>
        /// The log.
        /// </value>
        public Action<string> Log { get { return LogValue; } set { LogValue = value; } }

        /// <summary>
        /// Gets or sets the log dump.
        /// </summary>
        /// <value>
        /// The log dump.
        /// </value>
        public StringBuilder LogDump { get { return SqlBuilder; } set { SqlBuilder = value; } }

        /// <summary>
        /// Gets or sets the use log dump.
        /// </summary>
        /// <value>
        /// The use log dump.
        /// </value>
        public bool UseLogDump { get { return UseLogDumpValue; } set { UseLogDumpValue = value; } }

        /// <summary>
        /// Gets or sets the add log executing.
        /// </summary>
        /// <value>
        /// The add log executing.
        /// </value>
        public Action<dynamic, StringBuilder> AddLogExecuting { get { return AddLogExecutingValue; } set { AddLogExecutingValue = value; } }

        /// <summary>
        ///  Gets or sets a value indicating whether [ignore on merge update].
        /// </summary>
        /// <value>
        /// A boolean value indicating whether [ignore on merge update].
        /// </value>
        public bool IgnoreOnMergeUpdate { get { return IgnoreOnMergeUpdateValue; } set { IgnoreOnMergeUpdateValue = value; } }

        /// <summary>
        ///  Gets or sets a value indicating whether [ignore on merge insert].
        /// </summary>
        /// <value>
        /// A boolean value indicating whether [ignore on merge insert].
        /// </value>
        public bool IgnoreOnMergeInsert { get { return IgnoreOnMergeInsertValue; } set { IgnoreOnMergeInsertValue = value; } }

        /// <summary>
        ///  Gets or sets the name of the oracle generator with with sequence global index table.
        /// </summary>
        /// <value>
        /// A boolean value indicating [use global sequence index table] only if a trigger already exist.
        /// </value>
        public bool UseOracleGlobalSequenceIndexTable { get { return UseOracleGlobalSequenceIndexTableValue; } set { UseOracleGlobalSequenceIndexTableValue = value; } }

        /// <summary>
        ///  Gets or sets a value indicating whether [force select output].
        /// </summary>
        /// <value>
        /// <c>true</c> if [force select output]; otherwise, <c>false</c>.
        /// </value>
        public bool ForceSelectOutput { get { return ForceSelectOutputValue; } set { ForceSelectOutputValue = value; } }

        /// <summary>
        ///  Gets or sets the number of thread to execute in parallel by task batch.
        /// </summary>
        /// <value>
        /// The number of threads.
        /// </value>
        public int ParallelBatchByTask { get { return ParallelBatchByTaskValue; } set { ParallelBatchByTaskValue = value; } }

        /// <summary>
        ///  Gets or sets a value indicating the minimum number of batch to run in parallel.
        ///  If the number of batch is lower than this value, the operation will run sequentially.
        /// </summary>
        /// <value>
        /// The number of batch.
        /// </value>
        public int ParallelMinBatch { get { return ParallelMinBatchValue; } set { ParallelMinBatchValue = value; } }

        /// <summary>
        ///  Gets or sets a value indicating the minimum number of records to run in parallel.
        ///  If the number of records is lower than this value, the operation will run sequentially.
        ///  The default is 0 records.
        /// </summary>
        /// <value>
        /// The number of records.
        ///  The default is zero.
        /// </value>
        public int ParallelMinRecord { get { return RetryDelay; } set { RetryDelay = value; } }

        /// <summary>
        ///  Gets or sets a value indicating whether [use parallel].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use parallel]; otherwise, <c>false</c>.
        /// </value>
        public bool UseParallel { get { return IsCancelled; } set { IsCancelled = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [contains duplicate keys] in source table.
        /// </summary>
        /// <value>
        /// <c>true</c> if [contains duplicate keys] in source table; otherwise, <c>false</c>.
        /// </value>
        public bool AllowDuplicateKeys { get { return AllowDuplicateKeysValue; } set { AllowDuplicateKeysValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [allow update primary keys].
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow update primary keys]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowUpdatePrimaryKeys { get { return IsPartitioned; } set { IsPartitioned = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [insert if not exists].
        /// </summary>
        /// <value>
        /// <c>true</c> if [insert if not exists]; otherwise, <c>false</c>.
        /// </value>
        public bool InsertIfNotExists { get { return InsertIfNotExistsValue; } set { InsertIfNotExistsValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [disable primary key null check].
        /// </summary>
        /// <value>
        /// <c>true</c> if [disable primary key null check]; otherwise, <c>false</c>.
        /// </value>
        public bool DisablePrimaryKeyNullCheck { get { return DisablePrimaryKeyNullCheckValue; } set { DisablePrimaryKeyNullCheckValue = value; } }

        /// <summary>
        /// Gets or sets the connection provider type.
        /// </summary>
        /// <value>
        /// The type of the provider.
        /// </value>
        public ProviderType Provider { get { return ProviderValue; } set { ProviderValue = value; } }

        /// <summary>
        /// Gets or sets the connection provider Assembly
        /// </summary>
        /// <value>
        /// The Assembly of the provider.
        /// </value>
        public Assembly ProviderAssembly { get { return ProviderAssemblyValue; } set { ProviderAssemblyValue = value; } }
		
        /// <summary>
        /// Gets or sets the resolution type.
        /// </summary>
        /// <value>
        /// The resolution type.
        /// </value>
        public ResolutionType Resolution { get { return ResolutionMode; } set { ResolutionMode = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [force trigger resolution].
        /// </summary>
        /// <value>
        /// <c>true</c> if [force trigger resolution]; otherwise, <c>false</c>.
        /// </value>
        public bool ForceTriggerResolution
        {
            // The backing field is nullable. While it is unset, the manager-wide setting is used.
            // After any assignment, including false, this instance no longer follows the
            // manager-wide value.
            get { return IsCaseMatched ?? BulkOperationManager.ForceTriggerResolution; }
            set { IsCaseMatched = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [disable information schema cache].
        /// </summary>
        /// <value>
        /// <c>true</c> if [disable information schema cache]; otherwise, <c>false</c>.
        /// </value>
        public bool DisableInformationSchemaCache { get { return DisableInformationSchemaCacheValue; } set { DisableInformationSchemaCacheValue = value; } }

        /// <summary>
        /// Gets or sets the result info.
        /// </summary>
        /// <value>
        /// The result info.
        /// </value>
        public ResultInfo ResultInfo { get { return ResultInfoValue; } set { ResultInfoValue = value; } }

        /// <summary>
        /// Gets or sets the rows affected.
        /// </summary>
        /// <value>
        /// The rows affected.
        /// </value>
        public int RowsAffected 
        { 
            // RowsAffected reads and writes through ResultInfo. Assigning null to ResultInfo makes
            // both accessors throw NullReferenceException.
            get { return ResultInfoValue.RowsAffected; }
            set { ResultInfoValue.RowsAffected = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use rows affected].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use rows affected]; otherwise, <c>false</c>.
        /// </value>
        public bool UseRowsAffected { get { return UseRowsAffectedValue; } set { UseRowsAffectedValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [validate no duplicate key].
        /// </summary>
        /// <value>
        /// <c>true</c> if [validate no duplicate key]; otherwise, <c>false</c>.
        /// </value>
        public bool ValidateNoDuplicateKey { get { return ValidateNoDuplicateKeyValue; } set { ValidateNoDuplicateKeyValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [disable temporary table clustered index].
        /// </summary>
        /// <value>
        /// <c>true</c> if [disable temporary table clustered index]; otherwise, <c>false</c>.
        /// </value>
        public bool DisableTemporaryTableClusteredIndex { get { return DisableTemporaryTableClusteredIndexValue; } set { DisableTemporaryTableClusteredIndexValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [disable SqlBulkCopy Direct](cache).
        /// </summary>
        /// <value>
        /// <c>true</c> if [disable SqlBulkCopy Direct]; otherwise, <c>false</c>.
        /// </value>
        public bool DisableSqlBulkCopyDirect { get { return DisableSqlBulkCopyDirectValue; } set { DisableSqlBulkCopyDirectValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [force output from unmodified rows]
        /// </summary>
        /// <value>
        /// <c>true</c> if [force output from unmodified rows]; otherwise, <c>false</c>.
        /// </value>
        public bool ForceOutputFromUnmodifiedRow { get { return ForceOutputFromUnmodifiedRowValue; } set { ForceOutputFromUnmodifiedRowValue = value; } }

        /// <summary>
        ///  Gets or sets a value indicating whether [column auto truncate]
        /// </summary>
        /// <value>
        /// A boolean value.
        /// </value>
        public bool? AutoTruncate { get { return AutoTruncateValue; } set { AutoTruncateValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is readonly.
        /// </summary>
        public bool IsReadOnly { get { return IsReadOnlyValue; } set { IsReadOnlyValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to disable the check constraint when inserting.
        /// </summary>
        /// <value>
        /// <c>true</c> if to disable the check constraint when inserting; otherwise, <c>false</c>.
        /// </value>
        public bool IsCheckConstraintOnInsertDisabled { get { return IsCheckConstraintOnInsertDisabledValue; } set { IsCheckConstraintOnInsertDisabledValue = value; } }

        /// <summary>
        /// Gets or sets the SqlBulkCopyOptions.
        /// </summary>
        /// <value>
        /// The SqlBulkCopyOptions.
        /// </value>
        public int? SqlBulkCopyOptions { get { return CommandTimeout; } set { CommandTimeout = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether merge is using IDENTITY_INSERT.
        /// </summary>
        /// <value>
        ///   <c>true</c> if IDENTITY_INSERT is ON; otherwise, <c>false</c>.
        /// </value>
        public bool MergeKeepIdentity { get { return MergeKeepIdentityValue; } set { MergeKeepIdentityValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether synchronize is using IDENTITY_INSERT.
        /// </summary>
        /// <value>
        ///   <c>true</c> if IDENTITY_INSERT is ON; otherwise, <c>false</c>.
        /// </value>
        public bool SynchronizeKeepidentity { get { return SynchronizeKeepidentityValue; } set { SynchronizeKeepidentityValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether insert is using IDENTITY_INSERT.
        /// </summary>
        /// <value>
        ///   <c>true</c> if IDENTITY_INSERT is ON; otherwise, <c>false</c>.
        /// </value>
        public bool InsertKeepIdentity { get { return InsertKeepIdentityValue; } set { InsertKeepIdentityValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether the connecton
        /// is using ColumnEncrypted.
        /// </summary>
		/// <value>
        ///   <c>true</c> if the connection is using ColumnEncrypted;
        ///          otherwise, <c>false</c>.
        /// </value>
        public bool HasColumnEncrypted { get { return HasColumnEncryptedValue; } set { HasColumnEncryptedValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to [use temp database for Always Encrypted].
        /// </summary>
        public bool UseTempDbForColumnEncrypted { get { return UseTempDbForColumnEncryptedValue; } set { UseTempDbForColumnEncryptedValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to [synchronize only delete].
        /// </summary>
        /// <value>
        /// <c>true</c> if [synchronize only delete]; otherwise, <c>false</c>.
        /// </value>
        public bool SynchronizeOnlyDelete { get { return SynchronizeOnlyDeleteValue; } set { SynchronizeOnlyDeleteValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to [synchronize ignore update].
        /// </summary>
        /// <value>
        /// <c>true</c> if [synchronize ignore update]; otherwise, <c>false</c>.
        /// </value>
        public bool SynchronizeIgnoreUpdate { get { return SynchronizeIgnoreUpdateValue; } set { SynchronizeIgnoreUpdateValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether to [synchronize ignore insert].
        /// </summary>
        /// <value>
        /// <c>true</c> if [synchronize ignore insert]; otherwise, <c>false</c>.
        /// </value>
        public bool SynchronizeIgnoreInsert { get { return SynchronizeIgnoreInsertValue; } set { SynchronizeIgnoreInsertValue = value; } }

        /// <summary>
        /// Gets or sets the query hint.
        /// </summary>
        /// <value>
        /// The query hint.
        /// </value>
        public string QueryHint { get { return QueryHintValue; } set { QueryHintValue = value; } }

        /// <summary>
        /// Gets or sets the number of thread to execute in parallel by type batch.
        /// </summary>
        /// <value>
        /// The number of threads.
        /// </value>
        public int TemporaryTableBatchByTable { get { return TemporaryTableBatchByTableValue; } set { TemporaryTableBatchByTableValue = value; } }

        /// <summary>
        /// Gets or sets the temporary table insert batch.
        /// </summary>
        /// <value>
        /// The temporary table insert batch.
        /// </value>
        public int TemporaryTableInsertBatchSize { get { return TemporaryTableInsertBatchSizeValue; } set { TemporaryTableInsertBatchSizeValue = value; } }

        /// <summary>
        /// Gets or sets the minimum number of records to run in parallel.
        ///  If the number of records is lower than this value, the operation will run sequentially.
        ///  The default is 11 records.
        /// </summary>
        /// <value>
        /// The number of records.
        /// The default is 11.
        /// </value>
        public int TemporaryTableMinRecord { get { return TemporaryTableMinRecordValue; } set { TemporaryTableMinRecordValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [temporary table use table lock].
        /// </summary>
        /// <value>
        /// <c>true</c> if [temporary table use table lock]; otherwise, <c>false</c>.
        /// </value>
        public bool TemporaryTableUseTableLock { get { return TemporaryTableUseTableLockValue; } set { TemporaryTableUseTableLockValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [use table lock].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use table lock]; otherwise, <c>false</c>.
        /// </value>
        public bool UseTableLock { get { return UseTableLockValue; } set { UseTableLockValue = value; } }

        /// <summary>
        /// Gets or sets the table hint used.
        /// </summary>
        /// <value>
        /// The table hint.
        /// </value>
        public string TableHintSql { get { return TableHintSqlValue; } set { TableHintSqlValue = value; } }

        /// <summary>
        /// Gets or sets the name of the temporary table schema.
        /// </summary>
        /// <value>
        /// The name of the temporary table schema.
        /// </value>
        public string TemporaryTableSchemaName { get { return TemporaryTableSchemaNameValue; } set { TemporaryTableSchemaNameValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [use a permanent table].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use a permanent table]; otherwise, <c>false</c>.
        /// </value>
        public bool UsePermanentTable { get { return UsePermanentTableValue; } set { UsePermanentTableValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [temporary table use same name].
        /// </summary>
        /// <value>
        /// <c>true</c> if [temporary table use same name]; otherwise, <c>false</c>.
        /// </value>
        public bool TemporaryTableUseSameName { get { return TemporaryTableUseSameNameValue; } set { TemporaryTableUseSameNameValue = value; } }

        /// <summary>
        /// Gets or sets the name of the temporary table.
        /// </summary>
        /// <value>
        /// The name of the temporary table.
        /// </value>
        public string TemporaryTableName { get { return TemporaryTableNameValue; } set { TemporaryTableNameValue = value; } }

        /// <summary>
        /// Gets or sets if temporary table needs to be created.
        /// </summary>
        public bool TemporaryTableCreate { get { return TemporaryTableCreateValue; } set { TemporaryTableCreateValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [temporary table persist].
        /// </summary>
        /// <value>
        /// <c>true</c> if [temporary table persist]; otherwise, <c>false</c>.
        /// </value>
        public bool TemporaryTablePersist { get { return TemporaryTablePersistValue; } set { TemporaryTablePersistValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [temporary table is memory].
        /// </summary>
        /// <value>
        /// <c>true</c> if [temporary table is memory]; otherwise, <c>false</c>.
        /// </value>
        public bool TemporaryTableIsMemory { get { return TemporaryTableIsMemoryValue; } set { TemporaryTableIsMemoryValue = value; } }

        /// <summary>
        /// Gets or sets the transaction.
        /// </summary>
        public DbTransaction Transaction { get { return TransactionValue; } set { TransactionValue = value; } }

        /// <summary>
        /// Gets or sets the internal transaction type.
        /// </summary>
        /// <value>
        /// The internal transaction type.
        /// </value>
        public InternalTransactionType InternalTransaction { get { return InternalTransactionValue; } set { InternalTransactionValue = value; } }

        /// <summary>
        /// Gets or sets the transaction isolation level.
        /// </summary>
        /// <value>
        /// The transaction isolation level.
        /// </value>
        public IsolationLevel? TransactionIsolationLevel { get { return IsolationLevel; } set { IsolationLevel = value; } }

        /// <summary>
        /// Gets or sets the retry count.
        /// </summary>
        /// <value>
        /// The retry count.
        /// </value>
        public int RetryCount { get { return RetryCountValue; } set { RetryCountValue = value; } }

        /// <summary>
        /// Gets or sets the retry interval.
        /// </summary>
        /// <value>
        /// The retry interval.
        /// </value>
        public TimeSpan RetryInterval { get { return RetryIntervalValue; } set { RetryIntervalValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [unsafe mode].
        /// </summary>
        /// <value>
        /// <c>true</c> if [unsafe mode]; otherwise, <c>false</c>.
        /// </value>
        public bool UnsafeMode { get { return UnsafeModeValue; } set { UnsafeModeValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [validate all source mapped].
        /// </summary>
        /// <value>
        /// <c>true</c> if [validate all source mapped]; otherwise, <c>false</c>.
        /// </value>
        public bool ValidateAllSourceMapped { get { return IsCompleted; } set { IsCompleted = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [validate all destination mapped].
        /// </summary>
        /// <value>
        /// <c>true</c> if [validate all destination mapped]; otherwise, <c>false</c>.
        /// </value>
        public bool ValidateAllDestinationMapped { get { return ValidateAllDestinationMappedValue; } set { ValidateAllDestinationMappedValue = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [use internal transaction].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use internal transaction]; otherwise, <c>false</c>.
        /// </value>
        public bool UseInternalTransaction { get { return UseInternalTransactionValue; } set { UseInternalTransactionValue = value; } }

        /// <summary>
        /// Initial values below apply to every new instance before the global builder hook in the
        /// constructor runs. The hook can override any of them.
        /// </summary>
        private InternalOptions internalOptions = new InternalOptions();
        /// <summary>
        /// The default batch size is 25 rows.
        /// </summary>
        internal int CombineMaxCommandValue = 25;
        /// <summary>
        /// The mapping list starts empty, not null, so callers can add mappings right away.
        /// Assigning ColumnMappings replaces this list reference.
        /// </summary>
        internal List<ColumnMapping> ColumnMappingList = new List<ColumnMapping>();
        internal DefaultValueResolutionType DefaultValueResolutionValue = DefaultValueResolutionType.None;
        /// <summary>
        /// Automatic output-direction mapping is on by default. The IsAutoMapped flag stays unset
        /// until the property setter is used.
        /// </summary>
        internal bool AutoMapOutputDirectionEnabled = true;
        /// <summary>
        /// Concurrency is allowed by default. The AllowConcurrency getter still returns false while
        /// IsReadOnly is set.
        /// </summary>
        internal bool AllowConcurrencyEnabled = true;
        /// <summary>
        /// One task by default, so batches run one at a time unless this value is raised.
        /// </summary>
        internal int ParallelBatchByTaskValue = 1;
        /// <summary>
        /// Created eagerly so RowsAffected can be read or written on a new instance without a null
        /// check.
        /// </summary>
        internal ResultInfo ResultInfoValue = new ResultInfo();
        /// <summary>
        /// Eleven records is the default threshold for the temporary-table record minimum. This
        /// matches the documented default of TemporaryTableMinRecord.
        /// </summary>
        internal int TemporaryTableMinRecordValue = 11;
        /// <summary>
        /// The table lock on the temporary table is on by default.
        /// </summary>
        internal bool TemporaryTableUseTableLockValue = true;
        /// <summary>
        /// A concurrent bag, so audit entries can be added from several threads without outside
        /// locking.
        /// </summary>
        internal ConcurrentBag<AuditEntry> AuditBag = new ConcurrentBag<AuditEntry>();
        /// <summary>
        /// Each instance owns its own context. RemoveTrackedEntry edits the pending collections
        /// held here.
        /// </summary>
        internal BulkOperationContext Context = new BulkOperationContext();
        /// <summary>
        /// An internal transaction is used by default.
        /// </summary>
        internal bool UseInternalTransactionValue = true;
        #endregion
    }
}
