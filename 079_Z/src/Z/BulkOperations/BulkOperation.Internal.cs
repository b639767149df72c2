/*
 * Checks a bulk operation's option combinations before it runs, and exposes those options as
 * properties over backing fields. ValidateOptions tests each enabled option against ProviderValue,
 * ActionType and related flags. It throws an Exception at the first rule broken, and it can log
 * one non-fatal warning. ValidateAllSourceMapped2 and ValidateAllDestinationMapped2 compare source
 * names or destination columns with Context.ColumnMappings, collect every unmatched name, and then
 * throw once. Many properties store into fields whose names differ from the property, and some
 * pairs share one field, so writing one property changes what the other reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Z.BulkOperations.Internal.InformationSchema;

namespace Z.BulkOperations
{
    /// <summary>
    /// A class which represents a bulk operation.
    /// </summary>
    public partial class BulkOperation : IDisposable
    {
        /// <summary>
        /// Source-side check. A name fails when the chosen destination dictionary lacks it, or when
        /// it is found but the member from ResolveColumn matches no column mapping's PropertyInfo.
        /// Example: names "A" and "B", where "A" is in the dictionary and mapped and "B" is not in
        /// the dictionary. The loop adds only "B", and the message ends with 'B'. Failures are
        /// collected first so that one exception reports them all.
        /// </summary>
        private void ValidateAllSourceMapped2()
        {
            // While IsCompleted is false nothing is checked, and the method returns without
            // throwing.
            if (IsCompleted)
            {
                var notMappedNames = new List<string>();
                bool result = true;

                var columnNames = GetColumnNames();
                // UseNameMatching selects either the information-schema dictionary or the plain
                // one. Only the selected dictionary is consulted by the ContainsKey test below, so
                // a name present only in the other one still counts as unmapped.
                var destinationDictionary = UseNameMatching ? Context.TableInfo.InformationSchemaDictionary : Context.TableInfo.Dictionary;

                // An empty name list skips the loop, which leaves result true, so the method does
                // not throw.
                if (columnNames.Count > 0)
                {
                    foreach (string name in columnNames)
                    {
                        if (destinationDictionary.ContainsKey(name))
                        {
                            // The resolved member is matched by Equals against each mapping's
                            // PropertyInfo. A mapping counts only when its PropertyInfo is equal
                            // to this member, not merely when it carries the same name.
                            var prop = ResolveColumn(name, Context.UsePostgreSql, IgnoreCase, false);
                            // isValid is true when no mapping matches, and that marks the name as
                            // unmapped. All returns true on an empty sequence, so with no column
                            // mappings every name found in the dictionary is reported.
                            bool isValid = Context.ColumnMappings.All(x => !Equals(x.PropertyInfo, prop));

                            if (isValid)
                            {
                                result = false;
                                // A name that occurs twice in the list is added twice, so it also
                                // appears twice in the message.
                                notMappedNames.Add(name);
                            }
                        }
                        else
                        {
                            // Names missing from the destination dictionary are reported without
                            // calling ResolveColumn at all.
                            result = false;
                            notMappedNames.Add(name);
                        }
                    }
                }

                // result becomes false exactly when notMappedNames gained an entry. The names are
                // joined with commas and no spaces, for example 'B,C'.
                if (result == false)
                {
                    throw new Exception($"One or more member(s) from the source has not been mapped to the destination: '{string.Join(",", notMappedNames)}'. When ValidateAllSourceMapped option is enabled, all members from the source must be mapped.");
                }
            }
        }

        /// <summary>
        /// Throws when any column in Context.TableInfo.Columns has no column mapping whose
        /// PropertyInfo equals it. All missing names are gathered before throwing. This check runs
        /// only while ValidateAllDestinationMappedValue is true.
        /// </summary>
        private void ValidateAllDestinationMapped2()
        {
            // With this flag off, the loop is skipped entirely and no mapping lookup takes place.
            if (ValidateAllDestinationMappedValue)
            {
                var notMappedNames = new List<string>();
                bool result = true;

                foreach (var column in Context.TableInfo.Columns)
                {
                    // Each column object is compared with Equals against every mapping's
                    // PropertyInfo. All is true for an empty ColumnMappings, so in that case every
                    // destination column is listed.
                    bool isValid = Context.ColumnMappings.All(x => !Equals(x.PropertyInfo, column));

                    if (isValid)
                    {
                        result = false;
                        // The message uses column.Name, not the column object. Example: columns Id
                        // and Name with only Id mapped produce a message ending with 'Name'.
                        notMappedNames.Add(column.Name);
                    }
                }

                if (result == false)
                {
                    throw new Exception($"One or more column(s) from the destination has not been mapped to the source: '{string.Join(",", notMappedNames)}'. When ValidateAllDestinationMapped option is enabled, all columns from the destination must be mapped.");
                }
            }
        }

        /// <summary>
        /// Launch all validation for the options and will throw an exception if an option is incompatible with the current state.
        /// </summary>
        private void ValidateOptions()
        {
            // The checks run in source order, and the first failing one throws. When several
            // options conflict, the message comes from the earliest block, and later blocks,
            // including the warning, are not reached.
            if (ValidateNoDuplicateKey)
            {
                // Plain SqlServer skips the switch. The three other SQL Server-based provider
                // types in the case labels also pass, and any other provider throws.
                if (ProviderValue != ProviderType.SqlServer)
                {
                    switch (ProviderValue)
                    {
                        case ProviderType.GlimpseSqlServer:
                        case ProviderType.HibernatingRhinosAppenderSqlServer:
                        case ProviderType.MiniProfilerSqlServer:
                            break;
                        default:
                            throw new Exception("Oops! The `ValidateNoDuplicateKey` option is only available for SQL Server.");
                    }
                }

                // This rule runs after the provider rule, so an unsupported provider with an
                // encrypted column reports the provider message instead.
                if (HasColumnEncrypted)
                {
                    throw new Exception("Oops! The `ValidateNoDuplicateKey` option is not compatible if your table has an encrypted column.");
                }
            }

            // The allowed providers are the four SQL Server-based types and the two PostgreSQL
            // types. The flag is read through InternalOptions, so that object has to be assigned
            // before validation runs.
            if (InternalOptions.SkipInsertForInternalFeatures)
            {
                if (ProviderValue != ProviderType.SqlServer
                    && ProviderValue != ProviderType.GlimpseSqlServer
                    && ProviderValue != ProviderType.HibernatingRhinosAppenderSqlServer
                    && ProviderValue != ProviderType.MiniProfilerSqlServer
                    && ProviderValue != ProviderType.PostgreSql
                    && ProviderValue != ProviderType.PostgreSqlDevArt)
                {
                    throw new Exception("Oops! The `SkipInsertForInternalFeatures` option is only available for SQL Server, and PostgreSQL.");
                }
            }

            // This rule covers all three MySQL provider types, and only when ActionType is
            // Synchronize. Any one of the listed options rejects the job. SynchronizeMatchedAndFormulaValue is tested
            // only for being null or empty.
            if (ProviderValue == ProviderType.MySql
                || ProviderValue == ProviderType.MySqlDevArt
                || ProviderValue == ProviderType.MySqlConnector
                )
            {
                if (ActionType == BulkOperationActionType.Synchronize)
                {
                    if (Context.AllowConcurrency
                        || Context.ColumnSynchronizeMatchedAndNames.Count > 0
                        || Context.ColumnSynchronizeMatchedAndOneNotNames.Count > 0
                        || !string.IsNullOrEmpty(SynchronizeMatchedAndFormulaValue))
                    {
                        throw new Exception(
                            "Oops! You are currently MySQL provider and using `BulkSynchronize` method with an unsupported options (AllowConcurrency, ColumnSynchronizeMatchedAnd, ColumnSynchronizeMatchedAndOneNot, SynchronizeMatchedAndFormula).");
                    }
                }
            }

            // Any non-empty formula string triggers this check. The allowed providers are the four
            // SQL Server-based types, the three SQLite types, the three MySQL types and the two
            // PostgreSQL types.
            if (!string.IsNullOrEmpty(SynchronizeDeleteDestinationTableFilterFormula))
            {
                if (ProviderValue != ProviderType.SqlServer
                    && ProviderValue != ProviderType.GlimpseSqlServer
                    && ProviderValue != ProviderType.HibernatingRhinosAppenderSqlServer
                    && ProviderValue != ProviderType.MiniProfilerSqlServer
                    && ProviderValue != ProviderType.SQLite
                    && ProviderValue != ProviderType.SQLiteMicrosoft
                    && ProviderValue != ProviderType.SQLiteDevArt
                    && ProviderValue != ProviderType.MySql
                    && ProviderValue != ProviderType.MySqlDevArt
                    && ProviderValue != ProviderType.MySqlConnector
                    && ProviderValue != ProviderType.PostgreSql
                    && ProviderValue != ProviderType.PostgreSqlDevArt)
                {
                    throw new Exception("Oops! The `SynchronizeDeleteDestinationTableFilterFormula` option is only available for SQL Server, SQLite, and MySQL.");
                }
            }

            // The allowed providers are the same six as for SkipInsertForInternalFeatures: four
            // SQL Server-based types and two PostgreSQL types.
            if (DisableTemporaryTableClusteredIndex)
            {
                if (ProviderValue != ProviderType.SqlServer
                    && ProviderValue != ProviderType.GlimpseSqlServer
                    && ProviderValue != ProviderType.HibernatingRhinosAppenderSqlServer
                    && ProviderValue != ProviderType.MiniProfilerSqlServer
                    && ProviderValue != ProviderType.PostgreSql
                    && ProviderValue != ProviderType.PostgreSqlDevArt
                    )
                {
                    throw new Exception("Oops! The `DisableTemporaryTableClusteredIndex` option is only available for SQL Server, and PostgreSQL.");
                }
            }

            // This block only logs through LogMessage and never throws, and it runs only when
            // ShouldTrackSqlTime returns true. It fires for a plain Insert, with
            // InsertIfNotExistsValue false, where a custom key was given either as
            // ColumnPrimaryKeyLambda or as a non-empty ColumnPrimaryKeyNames list.
            if (ShouldTrackSqlTime())
            {
                if (ActionType == BulkOperationActionType.Insert)
                {
                    if (!InsertIfNotExistsValue)
                    {
                        // The null test comes first, so a null list counts as not set instead of
                        // failing on Count. An empty list also counts as not set.
                        var any = ColumnPrimaryKeyNames != null && ColumnPrimaryKeyNames.Count > 0;
                        if (ColumnPrimaryKeyLambda != null || any)
                        {
                            LogMessage("WARNING: Specifying a custom primary key with `BulkInsert` is only useful when used with the `InsertIfNotExists` options.");
                        }
                    }
                }
            }

            if (UsePostgreSqlInsertOnConflictDoNothing)
            {
                // Both conditions must hold: the provider is PostgreSQL, and InsertIfNotExistsValue is true
                // with an Insert action. The message ties InsertIfNotExistsValue to the InsertIfNotExists
                // option.
                if (ProviderValue != ProviderType.PostgreSql && ProviderValue != ProviderType.PostgreSqlDevArt)
                    throw new Exception("Oops! The `UsePostgreSqlInsertOnConflictDoNothing` option is only availabblee for PostgreSQL.");

                if (!InsertIfNotExistsValue || ActionType != BulkOperationActionType.Insert)
                    throw new Exception("Oops! The `UsePostgreSqlInsertOnConflictDoNothing` option require to enable the option `InsertIfNotExists = true;`.");
            }

            // Soft delete needs one of the four SQL Server-based or two PostgreSQL provider types.
            // The second check throws only when RequiresRowsAffectedValidation and
            // Context.HasTriggerOnDestination are both true; either one alone is accepted.
            if (!string.IsNullOrEmpty(SynchronizeSoftDeleteFormula))
            {
                if (ProviderValue != ProviderType.SqlServer
                    && ProviderValue != ProviderType.GlimpseSqlServer
                    && ProviderValue != ProviderType.HibernatingRhinosAppenderSqlServer
                    && ProviderValue != ProviderType.MiniProfilerSqlServer
                    && ProviderValue != ProviderType.PostgreSql
                    && ProviderValue != ProviderType.PostgreSqlDevArt
                )
                    throw new Exception("Oops! The `SynchronizeSoftDeleteFormula` option is not yet available for this provider.");

                if (RequiresRowsAffectedValidation)
                {
                    if (Context.HasTriggerOnDestination)
                        throw new Exception("Oops! The `SynchronizeSoftDeleteFormula` option is not yet compatible if data need to be outputter by using a SELECT statement (Usually happen due to Trigger).");
                }
            }

            // Only the two PostgreSQL provider types are rejected; every other provider accepts
            // InsertStagingTableFilterFormula together with InsertIfNotExists on an Insert. When
            // ActionType is not Insert, this block checks nothing.
            if (InsertIfNotExistsValue)
            {
                if (ActionType == BulkOperationActionType.Insert)
                {
                    if (!string.IsNullOrEmpty(InsertStagingTableFilterFormula))
                    {
                        if (ProviderValue == ProviderType.PostgreSql || ProviderValue == ProviderType.PostgreSqlDevArt)
                            throw new Exception("Oops! The `InsertStagingTableFilterFormula` option is not yet compatible with the `InsertIfNotExists` option for this provider.");
                    }
                }
            }
        }

        /// <summary>
        /// Internal accessor over the cancellationToken field. CancellationToken is a struct, so
        /// the getter returns a copy of the token last assigned.
        /// </summary>
        internal System.Threading.CancellationToken OperationCancelToken
        {
            get { return cancellationToken; }
            set { cancellationToken = value; }
        }

        /// <summary>
        /// Reads and writes the disposed field, so setting this property changes the value any
        /// other member of the class sees in disposed.
        /// </summary>
        internal bool UseInternalTransaction2
        {
            get { return disposed; }
            set { disposed = value; }
        }

        /// <summary>
        /// Backed by the executing field, so assigning here changes that field's value for the rest
        /// of the class.
        /// </summary>
        internal bool EnableBatchLogging
        {
            get { return executing; }
            set { executing = value; }
        }

        /// <summary>
        /// Example traces. UseAudit true sets IsAuditDisabled, so this returns true whatever
        /// ForceRowsAffectedValidation holds. With IsAuditDisabled and UseRowsAffectedValue both
        /// false and ForceRowsAffectedValidation true, it also returns true. With all three false,
        /// it returns false. ValidateOptions uses the result in the soft-delete trigger rule.
        /// </summary>
        internal bool RequiresRowsAffectedValidation
        {
            get
            {
                // Returns true whenever IsAuditDisabled or UseRowsAffectedValue is set. Only when
                // both are false does ForceRowsAffectedValidation decide the result.
                if (!IsAuditDisabled && !UseRowsAffectedValue)
                {
                    return ForceRowsAffectedValidation;
                }

                return true;
            }
        }

        #region Properties

        /// <summary>
        /// Every assignment, including one of null, sets IsAuditAppendOnly to true before storing
        /// the list. Reading the property leaves that flag alone, and nothing in this class sets
        /// the flag back to false.
        /// </summary>
        public List<AuditEntry> AuditEntries
        {
            get { return AuditEntries2; }
            set
            {
                IsAuditAppendOnly = true;
                AuditEntries2 = value;
            }
        }

        public AuditModeType AuditMode
        {
            get { return AuditModeValue; }
            set { AuditModeValue = value; }
        }

        /// <summary>
        /// Stored in IsAuditDisabled, so setting it to true makes RequiresRowsAffectedValidation
        /// return true regardless of the other two flags.
        /// </summary>
        public bool UseAudit
        {
            get { return IsAuditDisabled; }
            set { IsAuditDisabled = value; }
        }

        public bool TestExecuteAsync
        {
            get { return TestExecuteAsyncValue; }
            set { TestExecuteAsyncValue = value; }
        }

        /// <summary>
        /// Backed by the trackingChanges field, so reads and writes here act directly on that
        /// field.
        /// </summary>
        internal bool EnableCommandCombining
        {
            get { return trackingChanges; }
            set { trackingChanges = value; }
        }

        public bool ForceRowsAffectedValidation
        {
            // Stored in IsKeepNulls. Setting it affects RequiresRowsAffectedValidation only when
            // both IsAuditDisabled and UseRowsAffectedValue are false.
            get { return IsKeepNulls; }
            set { IsKeepNulls = value; }
        }

        /// <summary>
        /// Gets or sets value saying if there are internal options for the insert which aren't available for everyone.
        /// </summary>
        public InternalOptions InternalOptions
        {
            get { return internalOptions; }
            set { internalOptions = value; }
        }

        public bool UsePostgreSqlInsertOnConflictDoNothing
        {
            // This is backed by IsOutputIdentity. ValidateOptions rejects it outside PostgreSQL,
            // and also unless InsertIfNotExistsValue is true with an Insert action.
            get { return IsOutputIdentity; }
            set { IsOutputIdentity = value; }
        }

        /// <summary>
        /// This and the next two PostgreSQL switches each keep their value in a separate field.
        /// ValidateOptions does not check any of them.
        /// </summary>
        public bool UsePostgreSqlTimeZone
        {
            get { return UsePostgreSqlTimeZoneValue; }
            set { UsePostgreSqlTimeZoneValue = value; }
        }

        public bool UsePostgreSqlGetInformationSchema2
        {
            get { return UsePostgreSqlGetInformationSchema2Value; }
            set { UsePostgreSqlGetInformationSchema2Value = value; }
        }

        public bool UsePostgreSqlUnprepare
        {
            get { return UsePostgreSqlUnprepareValue; }
            set { UsePostgreSqlUnprepareValue = value; }
        }

        #endregion

        /// <summary>
        /// Backed by the suppressEvents field, so it reads and writes that field.
        /// </summary>
        internal bool UseTemporaryTableIndexes
        {
            get { return suppressEvents; }
            set { suppressEvents = value; }
        }

        /// <summary>
        /// AutoMap and the AutoMap name, factory and builder properties below store values as
        /// given, with no validation on set.
        /// </summary>
        public AutoMapType AutoMap
        {
            get { return AutoMapValue; }
            set { AutoMapValue = value; }
        }

        #region AutoMap

        public string AutoMapKeyName
        {
            get { return AutoMapKeyNameValue; }
            set { AutoMapKeyNameValue = value; }
        }

        public string AutoMapIdentityName
        {
            get { return AutoMapIdentityNameValue; }
            set { AutoMapIdentityNameValue = value; }
        }

        /// <summary>
        /// The setter accepts any expression, but the getter casts MatchColumnExpression with as. A
        /// stored expression that is not an Expression&lt;Func&lt;object,object&gt;&gt; therefore
        /// reads back as null. Assigning here also replaces MatchColumnExpression for any other
        /// code that reads it.
        /// </summary>
        public Expression<Func<object,object>> AutoMapKeyExpression
        {
            get
            {
                return MatchColumnExpression as Expression<Func<object,object>>;
            }
            set { MatchColumnExpression = value; }
        }

        /// <summary>
        /// Uses the same as-cast pattern over IdentityColumnExpression, so an expression of another
        /// delegate type reads back as null even though the field holds it.
        /// </summary>
        public Expression<Func<object,object>> AutoMapIdentityExpression
        {
            get
            {
                return IdentityColumnExpression as Expression<Func<object,object>>;
            }
            set { IdentityColumnExpression = value; }
        }

        public Func<string, object, object> AutoMapValueFactory
        {
            get { return AutoMapValueFactoryValue; }
            set { AutoMapValueFactoryValue = value; }
        }

        public Action<string, Z.EntityFramework.Extensions.Core.Mapping.ColumnMapping> AutoMapColumnBuilder
        {
            get { return AutoMapColumnBuilderValue; }
            set { AutoMapColumnBuilderValue = value; }
        }

        #endregion

        #region BatchDelayInterval

        /// <summary>
        /// No range check is done; the value goes into BatchDelayIntervalValue as given, including
        /// zero or negative numbers.
        /// </summary>
        public int BatchDelayInterval
        {
            get { return BatchDelayIntervalValue; }
            set { BatchDelayIntervalValue = value; }
        }
        #endregion

        #region BatchSize

        /// <summary>
        /// Negative values are not rejected here. Any limits are up to the code that reads
        /// BatchSizeValue.
        /// </summary>
        public int BatchSize
        {
            get { return BatchSizeValue; }
            set { BatchSizeValue = value; }
        }
        #endregion

        /// <summary>
        /// This is stored in CombineMaxCommandValue with no range check.
        /// </summary>
        public int CombineMaxCommand
        {
            get { return CombineMaxCommandValue; }
            set { CombineMaxCommandValue = value; }
        }

        #region BatchTimeout

        /// <summary>
        /// Both the getter and the setter use ConnectionTimeoutSeconds. Assigning through this
        /// property is what keeps HasNoTimeoutOverride in step with that field.
        /// </summary>
        public int BatchTimeout
        {
            get
            {
                return ConnectionTimeoutSeconds;
            }
            set
            {
                ConnectionTimeoutSeconds = value;
                // The flag is recomputed on each assignment: 0 sets it to true, and any other
                // value, such as 30 or -1, sets it to false.
                HasNoTimeoutOverride = ConnectionTimeoutSeconds == 0;
            }
        }
        #endregion

        #region CaseSensitive

        public CaseSensitiveType CaseSensitive
        {
            get { return CaseSensitiveValue; }
            set { CaseSensitiveValue = value; }
        }
        #endregion

        #region ColumnInputNames

        /// <summary>
        /// ColumnInputNames keeps its list in the PrimaryKeyColumns field, not in a field named
        /// after the property.
        /// </summary>
        public List<string> ColumnInputNames
        {
            get { return PrimaryKeyColumns; }
            set { PrimaryKeyColumns = value; }
        }
        #endregion

        #region ColumnInputOutputNames

        /// <summary>
        /// Like the other name lists here, the getter returns the stored List itself. Adding to the
        /// returned list changes the option without calling the setter, and assigning null stores
        /// null.
        /// </summary>
        public List<string> ColumnInputOutputNames
        {
            get { return ColumnInputOutputNamesValue; }
            set { ColumnInputOutputNamesValue = value; }
        }
        #endregion

        #region ColumnOutputNames

        public List<string> ColumnOutputNames
        {
            get { return ColumnOutputNamesValue; }
            set { ColumnOutputNamesValue = value; }
        }
        #endregion

        #region ColumnPrimaryKeyNames

        /// <summary>
        /// Backed by OutputColumns. ValidateOptions reads this list for the BulkInsert custom-key
        /// warning, where null and empty both mean no custom key.
        /// </summary>
        public List<string> ColumnPrimaryKeyNames
        {
            get { return OutputColumns; }
            set { OutputColumns = value; }
        }
        #endregion

        #region ColumnSynchronizeDeleteKeySubsetNames

        public List<string> ColumnSynchronizeDeleteKeySubsetNames
        {
            get { return ColumnSynchronizeDeleteKeySubsetNamesValue; }
            set { ColumnSynchronizeDeleteKeySubsetNamesValue = value; }
        }
        #endregion

        #region IgnoreOnMergeInsertNames

        /// <summary>
        /// Backed by the UpdateColumns field.
        /// </summary>
        public List<string> IgnoreOnMergeInsertNames
        {
            get { return UpdateColumns; }
            set { UpdateColumns = value; }
        }
        #endregion

        #region IgnoreOnMergeUpdateNames

        public List<string> IgnoreOnMergeUpdateNames
        {
            get { return ignoreOnMergeUpdateNames; }
            set { ignoreOnMergeUpdateNames = value; }
        }
        #endregion

        #region IgnoreOnSynchronizeInsertNames

        /// <summary>
        /// Backed by the DeleteColumns field.
        /// </summary>
        public List<string> IgnoreOnSynchronizeInsertNames
        {
            get { return DeleteColumns; }
            set { DeleteColumns = value; }
        }
        #endregion

        #region IgnoreOnSynchronizeUpdateNames

        /// <summary>
        /// Backed by the MergeColumns field.
        /// </summary>
        public List<string> IgnoreOnSynchronizeUpdateNames
        {
            get { return MergeColumns; }
            set { MergeColumns = value; }
        }
        #endregion

        #region IgnoreOnInsertNames

        public List<string> IgnoreOnInsertNames
        {
            get { return IgnoreOnInsertNamesValue; }
            set { IgnoreOnInsertNamesValue = value; }
        }
        #endregion

        #region IgnoreOnUpdateNames

        public List<string> IgnoreOnUpdateNames
        {
            get { return IgnoreOnUpdateNamesValue; }
            set { IgnoreOnUpdateNamesValue = value; }
        }
        #endregion

        #region MergeMatchedAndConditionNames

        /// <summary>
        /// Each condition-names list and its matching lambda expression below use separate fields,
        /// such as MergeMatchedAndConditionNamesValue and MergeMatchedAndConditionLambda. Setting
        /// one leaves the other unchanged.
        /// </summary>
        public List<string> MergeMatchedAndConditionNames
        {
            get { return MergeMatchedAndConditionNamesValue; }
            set { MergeMatchedAndConditionNamesValue = value; }
        }
        #endregion

        #region MergeMatchedAndOneNotConditionNames

        public List<string> MergeMatchedAndOneNotConditionNames
        {
            get { return MergeMatchedAndOneNotConditionNamesValue; }
            set { MergeMatchedAndOneNotConditionNamesValue = value; }
        }
        #endregion

        #region UpdateMatchedAndConditionNames

        public List<string> UpdateMatchedAndConditionNames
        {
            get { return UpdateMatchedAndConditionNamesValue; }
            set { UpdateMatchedAndConditionNamesValue = value; }
        }
        #endregion

        #region UpdateMatchedAndOneNotConditionNames

        public List<string> UpdateMatchedAndOneNotConditionNames
        {
            get { return UpdateMatchedAndOneNotConditionNamesValue; }
            set { UpdateMatchedAndOneNotConditionNamesValue = value; }
        }
        #endregion

        #region DeleteMatchedAndConditionNames

        public List<string> DeleteMatchedAndConditionNames
        {
            get { return DeleteMatchedAndConditionNamesValue; }
            set { DeleteMatchedAndConditionNamesValue = value; }
        }
        #endregion

        #region DeleteMatchedAndOneNotConditionNames

        public List<string> DeleteMatchedAndOneNotConditionNames
        {
            get { return DeleteMatchedAndOneNotConditionNamesValue; }
            set { DeleteMatchedAndOneNotConditionNamesValue = value; }
        }
        #endregion

        #region SynchronizeMatchedAndConditionNames

        public List<string> SynchronizeMatchedAndConditionNames
        {
            get { return SynchronizeMatchedAndConditionNamesValue; }
            set { SynchronizeMatchedAndConditionNamesValue = value; }
        }
        #endregion

        #region SynchronizeMatchedAndOneNotConditionNames

        public List<string> SynchronizeMatchedAndOneNotConditionNames
        {
            get { return SynchronizeMatchedAndOneNotConditionNamesValue; }
            set { SynchronizeMatchedAndOneNotConditionNamesValue = value; }
        }
        #endregion

        #region IgnoreOnMergeMatchedAndConditionNames

        public List<string> IgnoreOnMergeMatchedAndConditionNames
        {
            get { return IgnoreOnMergeMatchedAndConditionNamesValue; }
            set { IgnoreOnMergeMatchedAndConditionNamesValue = value; }
        }
        #endregion

        #region IgnoreOnMergeMatchedAndOneNotConditionNames

        public List<string> IgnoreOnMergeMatchedAndOneNotConditionNames
        {
            get { return IgnoreOnMergeMatchedAndOneNotConditionNamesValue; }
            set { IgnoreOnMergeMatchedAndOneNotConditionNamesValue = value; }
        }
        #endregion

        #region IgnoreOnDeleteMatchedAndConditionNames

        public List<string> IgnoreOnDeleteMatchedAndConditionNames
        {
            get { return IgnoreOnDeleteMatchedAndConditionNamesValue; }
            set { IgnoreOnDeleteMatchedAndConditionNamesValue = value; }
        }
        #endregion

        #region IgnoreOnDeleteMatchedAndOneNotConditionNames

        public List<string> IgnoreOnDeleteMatchedAndOneNotConditionNames
        {
            get { return IgnoreOnDeleteMatchedAndOneNotConditionNamesValue; }
            set { IgnoreOnDeleteMatchedAndOneNotConditionNamesValue = value; }
        }
        #endregion

        #region IgnoreOnUpdateMatchedAndConditionNames

        public List<string> IgnoreOnUpdateMatchedAndConditionNames
        {
            get { return IgnoreOnUpdateMatchedAndConditionNamesValue; }
            set { IgnoreOnUpdateMatchedAndConditionNamesValue = value; }
        }
        #endregion

        #region IgnoreOnUpdateMatchedAndOneNotConditionNames

        /// <summary>
        /// Backed by the SelectColumns field, unlike its neighbours, which each use a field named
        /// after the property with a Value suffix.
        /// </summary>
        public List<string> IgnoreOnUpdateMatchedAndOneNotConditionNames
        {
            get { return SelectColumns; }
            set { SelectColumns = value; }
        }
        #endregion

        #region IgnoreOnSynchronizeMatchedAndConditionNames

        public List<string> IgnoreOnSynchronizeMatchedAndConditionNames
        {
            get { return IgnoreOnSynchronizeMatchedAndConditionNamesValue; }
            set { IgnoreOnSynchronizeMatchedAndConditionNamesValue = value; }
        }
        #endregion

        #region IgnoreOnSynchronizeMatchedAndOneNotConditionNames

        public List<string> IgnoreOnSynchronizeMatchedAndOneNotConditionNames
        {
            get { return IgnoreOnSynchronizeMatchedAndOneNotConditionNamesValue; }
            set { IgnoreOnSynchronizeMatchedAndOneNotConditionNamesValue = value; }
        }
        #endregion

        #region CoalesceOnMergeUpdateNames

        /// <summary>
        /// The source and destination coalesce lists for each action use separate fields, so a
        /// column can be listed in either or both.
        /// </summary>
        public List<string> CoalesceOnMergeUpdateNames
        {
            get { return CoalesceOnMergeUpdateNamesValue; }
            set { CoalesceOnMergeUpdateNamesValue = value; }
        }
        #endregion

        #region CoalesceDestinationOnMergeUpdateNames

        public List<string> CoalesceDestinationOnMergeUpdateNames
        {
            get { return CoalesceDestinationOnMergeUpdateNamesValue; }
            set { CoalesceDestinationOnMergeUpdateNamesValue = value; }
        }
        #endregion

        #region CoalesceOnSynchronizeUpdateNames

        public List<string> CoalesceOnSynchronizeUpdateNames
        {
            get { return CoalesceOnSynchronizeUpdateNamesValue; }
            set { CoalesceOnSynchronizeUpdateNamesValue = value; }
        }
        #endregion

        #region CoalesceDestinationOnSynchronizeUpdateNames

        public List<string> CoalesceDestinationOnSynchronizeUpdateNames
        {
            get { return CoalesceDestinationOnSynchronizeUpdateNamesValue; }
            set { CoalesceDestinationOnSynchronizeUpdateNamesValue = value; }
        }
        #endregion

        #region CoalesceOnUpdateNames

        public List<string> CoalesceOnUpdateNames
        {
            get { return CoalesceOnUpdateNamesValue; }
            set { CoalesceOnUpdateNamesValue = value; }
        }
        #endregion

        #region CoalesceDestinationOnUpdateNames

        public List<string> CoalesceDestinationOnUpdateNames
        {
            get { return CoalesceDestinationOnUpdateNamesValue; }
            set { CoalesceDestinationOnUpdateNamesValue = value; }
        }
        #endregion

        #region OnMergeUpdateInputNames

        public List<string> OnMergeUpdateInputNames
        {
            get { return OnMergeUpdateInputNamesValue; }
            set { OnMergeUpdateInputNamesValue = value; }
        }
        #endregion

        #region OnMergeInsertInputNames

        public List<string> OnMergeInsertInputNames
        {
            get { return OnMergeInsertInputNamesValue; }
            set { OnMergeInsertInputNamesValue = value; }
        }
        #endregion

        #region OnSynchronizeUpdateInputNames

        public List<string> OnSynchronizeUpdateInputNames
        {
            get { return OnSynchronizeUpdateInputNamesValue; }
            set { OnSynchronizeUpdateInputNamesValue = value; }
        }
        #endregion

        #region OnSynchronizeInsertInputNames

        public List<string> OnSynchronizeInsertInputNames
        {
            get { return OnSynchronizeInsertInputNamesValue; }
            set { OnSynchronizeInsertInputNamesValue = value; }
        }
        #endregion

        #region ColumnStagingTableFormulaNames

        /// <summary>
        /// Stored in ColumnStagingTableFormulaNamesValue, separate from the PrimaryKeyColumns field
        /// behind ColumnInputNames.
        /// </summary>
        public List<string> ColumnStagingTableFormulaNames
        {
            get { return ColumnStagingTableFormulaNamesValue; }
            set { ColumnStagingTableFormulaNamesValue = value; }
        }

        #endregion

        #region IgnoreColumnOutputNames

        public List<string> IgnoreColumnOutputNames
        {
            get { return IgnoreColumnOutputNamesValue; }
            set { IgnoreColumnOutputNamesValue = value; }
        }
        #endregion

        #region LambdaInputExpression

        /// <summary>
        /// Stored in ColumnInputLambda. ColumnInputExpression also reads and writes that field
        /// through this property.
        /// </summary>
        public LambdaExpression LambdaInputExpression
        {
            get { return ColumnInputLambda; }
            set { ColumnInputLambda = value; }
        }
        #endregion

        #region LambdaInputOutputExpression

        /// <summary>
        /// Stored in ColumnInputOutputLambda, which ColumnInputOutputExpression also reaches
        /// through this property.
        /// </summary>
        public LambdaExpression LambdaInputOutputExpression
        {
            get { return ColumnInputOutputLambda; }
            set { ColumnInputOutputLambda = value; }
        }
        #endregion

        #region LambdaOutputExpression

        public LambdaExpression LambdaOutputExpression
        {
            get { return ColumnOutputLambda; }
            set { ColumnOutputLambda = value; }
        }
        #endregion

        #region LambdaPrimaryKeyExpression

        /// <summary>
        /// ValidateOptions reads this expression through ColumnPrimaryKeyLambda. A non-null
        /// value triggers the Insert warning.
        /// </summary>
        public LambdaExpression LambdaPrimaryKeyExpression
        {
            get { return ColumnPrimaryKeyLambda; }
            set { ColumnPrimaryKeyLambda = value; }
        }
        #endregion

        #region LambdaSynchronizeDeleteKeySubsetExpression

        public LambdaExpression LambdaSynchronizeDeleteKeySubsetExpression
        {
            get { return ColumnSynchronizeDeleteKeySubsetLambda; }
            set { ColumnSynchronizeDeleteKeySubsetLambda = value; }
        }
        #endregion

        #region LambdaIgnoreColumnOutputExpression

        public LambdaExpression LambdaIgnoreColumnOutputExpression
        {
            get { return IgnoreColumnOutputLambda; }
            set { IgnoreColumnOutputLambda = value; }
        }
        #endregion
        #region LambdaIgnoreOnInsertExpression

        public LambdaExpression LambdaIgnoreOnInsertExpression
        {
            get { return IgnoreOnInsertLambda; }
            set { IgnoreOnInsertLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnUpdateExpression

        public LambdaExpression LambdaIgnoreOnUpdateExpression
        {
            get { return IgnoreOnUpdateLambda; }
            set { IgnoreOnUpdateLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnMergeInsertExpression

        public LambdaExpression LambdaIgnoreOnMergeInsertExpression
        {
            get { return IgnoreOnMergeInsertLambda; }
            set { IgnoreOnMergeInsertLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnMergeUpdateExpression

        public LambdaExpression LambdaIgnoreOnMergeUpdateExpression
        {
            get { return IgnoreOnMergeUpdateLambda; }
            set { IgnoreOnMergeUpdateLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnSynchronizeInsertExpression

        public LambdaExpression LambdaIgnoreOnSynchronizeInsertExpression
        {
            get { return IgnoreOnSynchronizeInsertLambda; }
            set { IgnoreOnSynchronizeInsertLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnSynchronizeUpdateExpression

        public LambdaExpression LambdaIgnoreOnSynchronizeUpdateExpression
        {
            get { return IgnoreOnSynchronizeUpdateLambda; }
            set { IgnoreOnSynchronizeUpdateLambda = value; }
        }
        #endregion

        #region LambdaMergeMatchedAndConditionExpression

        /// <summary>
        /// The setter accepts any LambdaExpression and makes no delegate-type check, unlike the
        /// as-cast getters of AutoMapKeyExpression and ColumnInputExpression.
        /// </summary>
        public LambdaExpression LambdaMergeMatchedAndConditionExpression
        {
            get { return MergeMatchedAndConditionLambda; }
            set { MergeMatchedAndConditionLambda = value; }
        }
        #endregion

        #region LambdaMergeMatchedAndOneNotConditionExpression

        public LambdaExpression LambdaMergeMatchedAndOneNotConditionExpression
        {
            get { return MergeMatchedAndOneNotConditionLambda; }
            set { MergeMatchedAndOneNotConditionLambda = value; }
        }
        #endregion

        #region LambdaUpdateMatchedAndConditionExpression

        public LambdaExpression LambdaUpdateMatchedAndConditionExpression
        {
            get { return UpdateMatchedAndConditionLambda; }
            set { UpdateMatchedAndConditionLambda = value; }
        }
        #endregion

        #region LambdaUpdateMatchedAndOneNotConditionExpression

        public LambdaExpression LambdaUpdateMatchedAndOneNotConditionExpression
        {
            get { return UpdateMatchedAndOneNotConditionLambda; }
            set { UpdateMatchedAndOneNotConditionLambda = value; }
        }
        #endregion

        #region LambdaDeleteMatchedAndConditionExpression

        public LambdaExpression LambdaDeleteMatchedAndConditionExpression
        {
            get { return DeleteMatchedAndConditionLambda; }
            set { DeleteMatchedAndConditionLambda = value; }
        }
        #endregion

        #region LambdaDeleteMatchedAndOneNotConditionExpression

        public LambdaExpression LambdaDeleteMatchedAndOneNotConditionExpression
        {
            get { return DeleteMatchedAndOneNotConditionLambda; }
            set { DeleteMatchedAndOneNotConditionLambda = value; }
        }
        #endregion

        #region LambdaSynchronizeMatchedAndConditionExpression

        public LambdaExpression LambdaSynchronizeMatchedAndConditionExpression
        {
            get { return SynchronizeMatchedAndConditionLambda; }
            set { SynchronizeMatchedAndConditionLambda = value; }
        }
        #endregion

        #region LambdaSynchronizeMatchedAndOneNotConditionExpression

        public LambdaExpression LambdaSynchronizeMatchedAndOneNotConditionExpression
        {
            get { return SynchronizeMatchedAndOneNotConditionLambda; }
            set { SynchronizeMatchedAndOneNotConditionLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnMergeMatchedAndConditionExpression

        public LambdaExpression LambdaIgnoreOnMergeMatchedAndConditionExpression
        {
            get { return IgnoreOnMergeMatchedAndConditionLambda; }
            set { IgnoreOnMergeMatchedAndConditionLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnMergeMatchedAndOneNotConditionExpression

        public LambdaExpression LambdaIgnoreOnMergeMatchedAndOneNotConditionExpression
        {
            get { return IgnoreOnMergeMatchedAndOneNotConditionLambda; }
            set { IgnoreOnMergeMatchedAndOneNotConditionLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnDeleteMatchedAndConditionExpression

        public LambdaExpression LambdaIgnoreOnDeleteMatchedAndConditionExpression
        {
            get { return IgnoreOnDeleteMatchedAndConditionLambda; }
            set { IgnoreOnDeleteMatchedAndConditionLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnDeleteMatchedAndOneNotConditionExpression

        public LambdaExpression LambdaIgnoreOnDeleteMatchedAndOneNotConditionExpression
        {
            get { return IgnoreOnDeleteMatchedAndOneNotConditionLambda; }
            set { IgnoreOnDeleteMatchedAndOneNotConditionLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnSynchronizeMatchedAndConditionExpression

        public LambdaExpression LambdaIgnoreOnSynchronizeMatchedAndConditionExpression
        {
            get { return IgnoreOnSynchronizeMatchedAndConditionLambda; }
            set { IgnoreOnSynchronizeMatchedAndConditionLambda = value; }
        }
        #endregion

        #region LambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpression

        public LambdaExpression LambdaIgnoreOnSynchronizeMatchedAndOneNotConditionExpression
        {
            get { return IgnoreOnSynchronizeMatchedAndOneNotConditionLambda; }
            set { IgnoreOnSynchronizeMatchedAndOneNotConditionLambda = value; }
        }
        #endregion

        #region LambdaCoalesceOnMergeUpdateExpression

        /// <summary>
        /// The coalesce lambda properties match the coalesce name lists above, but each uses its
        /// own lambda field, so a list and a lambda can both be set at once.
        /// </summary>
        public LambdaExpression LambdaCoalesceOnMergeUpdateExpression
        {
            get { return CoalesceOnMergeUpdateLambda; }
            set { CoalesceOnMergeUpdateLambda = value; }
        }
        #endregion

        #region LambdaCoalesceDestinationOnMergeUpdateExpression

        public LambdaExpression LambdaCoalesceDestinationOnMergeUpdateExpression
        {
            get { return CoalesceDestinationOnMergeUpdateLambda; }
            set { CoalesceDestinationOnMergeUpdateLambda = value; }
        }
        #endregion

        #region LambdaCoalesceOnSynchronizeUpdateExpression

        public LambdaExpression LambdaCoalesceOnSynchronizeUpdateExpression
        {
            get { return CoalesceOnSynchronizeUpdateLambda; }
            set { CoalesceOnSynchronizeUpdateLambda = value; }
        }
        #endregion

        #region LambdaCoalesceDestinationOnSynchronizeUpdateExpression

        public LambdaExpression LambdaCoalesceDestinationOnSynchronizeUpdateExpression
        {
            get { return CoalesceDestinationOnSynchronizeUpdateLambda; }
            set { CoalesceDestinationOnSynchronizeUpdateLambda = value; }
        }
        #endregion

        #region LambdaCoalesceOnUpdateExpression

        public LambdaExpression LambdaCoalesceOnUpdateExpression
        {
            get { return CoalesceOnUpdateLambda; }
            set { CoalesceOnUpdateLambda = value; }
        }
        #endregion

        #region LambdaCoalesceDestinationOnUpdateExpression

        public LambdaExpression LambdaCoalesceDestinationOnUpdateExpression
        {
            get { return CoalesceDestinationOnUpdateLambda; }
            set { CoalesceDestinationOnUpdateLambda = value; }
        }
        #endregion

        #region LambdaOnMergeUpdateInputExpression

        /// <summary>
        /// The OnMergeUpdateInput and OnMergeInsertInput lambdas each have their own field,
        /// separate from the matching input-names lists above.
        /// </summary>
        public LambdaExpression LambdaOnMergeUpdateInputExpression
        {
            get { return OnMergeUpdateInputLambda; }
            set { OnMergeUpdateInputLambda = value; }
        }
        #endregion

        #region LambdaOnMergeInsertInputExpression

        public LambdaExpression LambdaOnMergeInsertInputExpression
        {
            get { return OnMergeInsertInputLambda; }
            set { OnMergeInsertInputLambda = value; }
        }
        #endregion

        #region LambdaColumnStagingTableFormulaExpression

        /// <summary>
        /// This is stored in ColumnStagingTableFormulaLambda. That field is separate from the one behind
        /// LambdaInputExpression, which is ColumnInputLambda.
        /// </summary>
        public LambdaExpression LambdaColumnStagingTableFormulaExpression
        {
            get { return ColumnStagingTableFormulaLambda; }
            set { ColumnStagingTableFormulaLambda = value; }
        }

        #endregion

        #region LambdaOnSynchronizeUpdateInputExpression

        public LambdaExpression LambdaOnSynchronizeUpdateInputExpression
        {
            get { return OnSynchronizeUpdateInputLambda; }
            set { OnSynchronizeUpdateInputLambda = value; }
        }
        #endregion

        #region LambdaOnSynchronizeInsertInputExpression

        public LambdaExpression LambdaOnSynchronizeInsertInputExpression
        {
            get { return OnSynchronizeInsertInputLambda; }
            set { OnSynchronizeInsertInputLambda = value; }
        }
        #endregion

        #region ColumnInputExpression

        /// <summary>
        /// Reads and writes through LambdaInputExpression, so it shares ColumnInputLambda. A lambda
        /// of another delegate type set through LambdaInputExpression reads back as null here,
        /// while LambdaInputExpression still returns it.
        /// </summary>
        public Expression<Func<object,object>> ColumnInputExpression
        {
            get
            {
                return LambdaInputExpression as Expression<Func<object,object>>;
            }
            set { LambdaInputExpression = value; }
        }
        #endregion

        #region ColumnInputOutputExpression

        /// <summary>
        /// Shares ColumnInputOutputLambda with LambdaInputOutputExpression in the same way, so
        /// setting either property replaces the value both return. A non-matching delegate type
        /// reads back as null here.
        /// </summary>
        public Expression<Func<object,object>> ColumnInputOutputExpression
        {
            get
            {
                return LambdaInputOutputExpression as Expression<Func<object,object>>;
            }
            set { LambdaInputOutputExpression = value; }
        }
        #endregion
    }
}
