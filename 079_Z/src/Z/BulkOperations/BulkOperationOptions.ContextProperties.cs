/*
 * Holds a long run of bulk-operation option properties that all share one shape. Each getter first
 * checks ContextInternal. When ContextInternal is non-null, the getter returns that object's
 * property of the same name; otherwise it returns a private backing field of the same type. Each
 * setter stores nothing itself: it wraps the assignment in a lambda and hands it to ManageConfig.
 * ContextInternal is therefore shared state consulted on every read, so one property can yield
 * different values before and after ContextInternal is set. Reference-typed options such as lists,
 * builders, the stopwatch and callbacks are returned as the held object itself, so changes made
 * through that object bypass ManageConfig entirely.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Data.Common;
using System.Reflection;

namespace Z.BulkOperations
{
    public partial class BulkOperationOptions : IDisposable
    {
        /// <summary>
        /// Nothing in these accessors assigns this field. The getter reads it only while
        /// ContextInternal is null, and if it was never assigned it reads as the bool default,
        /// false.
        /// </summary>
        private bool _UseCompile;
        public bool UseCompile
        {
            get
            {
                // ContextInternal wins whenever it is non-null, and the field is then not
                // consulted at all. For example, with _UseCompile true and
                // ContextInternal.UseCompile false, the getter returns false.
                if (ContextInternal != null)
                    return ContextInternal.UseCompile;
                return _UseCompile;
            }
            set
            {
                // The setter keeps no copy of value; it captures value in a lambda passed to
                // ManageConfig. The assignment lands on whatever object ManageConfig supplies as
                // i, at the moment it invokes the lambda.
                ManageConfig(i => i.UseCompile = value);

            }
        }

        #region Connection
        /// <summary>
        /// The connection can be described four separate ways here: an instance, a name, a string
        /// and a factory. Each is held in its own field, and these accessors never reconcile one
        /// with another.
        /// </summary>
        private DbConnection _Connection;
        /// <summary>
        /// On the field path this returns the very DbConnection object held in _Connection.
        /// Opening, closing or disposing the result therefore acts on that stored instance.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                // A non-null ContextInternal whose Connection is null yields null. There is no
                // fallback to _Connection in that case, even if the field holds an instance.
                if (ContextInternal != null)
                    return ContextInternal.Connection;
                return _Connection;
            }
            set
            {
                // Null is passed on to ManageConfig like any other value; this setter performs no
                // null or state check on the connection.
                ManageConfig(i => i.Connection = value);
            }
        }


        /// <summary>
        /// Held as given. A null name is stored and returned unchanged, and the accessors neither
        /// validate nor trim it.
        /// </summary>
        private string _ConnectionName;
        public string ConnectionName
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ConnectionName;
                return _ConnectionName;
            }
            set
            {
                ManageConfig(i => i.ConnectionName = value);
            }
        }


        /// <summary>
        /// Returned verbatim. Nothing here parses the text or checks it against Connection or
        /// ConnectionName.
        /// </summary>
        private string _ConnectionString;
        public string ConnectionString
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ConnectionString;
                return _ConnectionString;
            }
            set
            {
                ManageConfig(i => i.ConnectionString = value);
            }
        }


        /// <summary>
        /// This holds a factory delegate, not a connection. Reading the property does not invoke
        /// it, so no DbConnection exists until a caller calls the returned delegate.
        /// </summary>
        private Func<DbConnection> _ConnectionFactory;
        public Func<DbConnection> ConnectionFactory
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ConnectionFactory;
                // On the field path with nothing stored this is null, so invoking the result
                // without a check throws NullReferenceException.
                return _ConnectionFactory;
            }
            set
            {
                ManageConfig(i => i.ConnectionFactory = value);
            }
        }
        #endregion

        #region CustomProvider
        /// <summary>
        /// Like the other reference-typed fields, this reads as null on the field path until
        /// something assigns it.
        /// </summary>
        private CustomProvider _CustomProvider;
        public CustomProvider CustomProvider
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CustomProvider;
                return _CustomProvider;
            }
            set
            {
                ManageConfig(i => i.CustomProvider = value);
            }
        }
        #endregion

        #region DataSource
        /// <summary>
        /// Typed as object, so any value can be stored. The accessors do no type check, and readers
        /// must cast the result themselves.
        /// </summary>
        private object _DataSource;
        public object DataSource
        {
            get
            {
                // The sources are never merged. For example, a non-null ContextInternal whose
                // DataSource is null returns null even when _DataSource holds a list.
                if (ContextInternal != null)
                    return ContextInternal.DataSource;
                return _DataSource;
            }
            set
            {
                ManageConfig(i => i.DataSource = value);
            }
        }
        #endregion

        #region Debug
        /// <summary>
        /// Backing flag for Debug1, read only while ContextInternal is null and false until
        /// assigned.
        /// </summary>
        private bool _Debug1;
        public bool Debug1
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.Debug1;
                return _Debug1;
            }
            set
            {
                ManageConfig(i => i.Debug1 = value);
            }
        }
        #endregion

        #region Destination table
        /// <summary>
        /// Table and schema names sit in separate fields, and nothing in these accessors joins
        /// them, adds separators or quotes them.
        /// </summary>
        private string _DestinationTableName;
        public string DestinationTableName
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DestinationTableName;
                return _DestinationTableName;
            }
            set
            {
                ManageConfig(i => i.DestinationTableName = value);

            }
        }

        /// <summary>
        /// Reads null while ContextInternal is null and no schema was stored. The getter does not
        /// substitute any default schema.
        /// </summary>
        private string _DestinationSchemaName;
        public string DestinationSchemaName
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DestinationSchemaName;
                return _DestinationSchemaName;
            }
            set
            {
                ManageConfig(i => i.DestinationSchemaName = value);

            }
        }

        /// <summary>
        /// A plain flag whose default is false. Like the others, the getter returns it only while
        /// ContextInternal is null.
        /// </summary>
        private bool _DisableDotCheckForEscapeTableName;
        public bool DisableDotCheckForEscapeTableName
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DisableDotCheckForEscapeTableName;
                return _DisableDotCheckForEscapeTableName;
            }
            set
            {
                ManageConfig(i => i.DisableDotCheckForEscapeTableName = value);
            }
        }
        #endregion

        #region Graph
        /// <summary>
        /// Graph flag, false on the field path until assigned.
        /// </summary>
        private bool _IncludeGraph;
        public bool IncludeGraph
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IncludeGraph;
                return _IncludeGraph;
            }
            // Setting this flag does not touch IncludeGraphOperationBuilder; the two reach
            // ManageConfig through separate calls.
            set
            {
                ManageConfig(i => i.IncludeGraph = value);
            }
        }

        /// <summary>
        /// Callback over a BulkOperation. Reading the property never runs it, and null means no
        /// builder is stored.
        /// </summary>
        private Action<BulkOperation> _IncludeGraphOperationBuilder;
        public Action<BulkOperation> IncludeGraphOperationBuilder
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IncludeGraphOperationBuilder;
                return _IncludeGraphOperationBuilder;
            }
            set
            {
                // The lambda uses =, not +=, so on the target object it replaces any earlier
                // delegate rather than chaining a second one.
                ManageConfig(i => i.IncludeGraphOperationBuilder = value);
            }
        }
        #endregion

        #region IncludeOutputProperties
        /// <summary>
        /// Output-direction flag, false by default on the field path, and independent of every
        /// other flag here.
        /// </summary>
        private bool _AutoMapOutputDirection;
        public bool AutoMapOutputDirection
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.AutoMapOutputDirection;
                return _AutoMapOutputDirection;
            }
            set
            {
                ManageConfig(i => i.AutoMapOutputDirection = value);

            }
        }
        #endregion

        #region BatchBuilder
        /// <summary>
        /// The delegate takes a BatchDelete from the Z.EntityFramework.Extensions namespace and
        /// returns void, so nothing it computes flows back through this property.
        /// </summary>
        private Action<Z.EntityFramework.Extensions.BatchDelete> _BatchDeleteBuilder;
        public Action<Z.EntityFramework.Extensions.BatchDelete> BatchDeleteBuilder
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.BatchDeleteBuilder;
                return _BatchDeleteBuilder;
            }
            set
            {
                ManageConfig(i => i.BatchDeleteBuilder = value);

            }
        }

        /// <summary>
        /// BatchUpdate counterpart of BatchDeleteBuilder. It is held in its own field, so setting
        /// one builder leaves the other as it was.
        /// </summary>
        private Action<Z.EntityFramework.Extensions.BatchUpdate> _BatchUpdateBuilder;
        public Action<Z.EntityFramework.Extensions.BatchUpdate> BatchUpdateBuilder
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.BatchUpdateBuilder;
                return _BatchUpdateBuilder;
            }
            set
            {
                ManageConfig(i => i.BatchUpdateBuilder = value);

            }
        }
        #endregion

        #region Context
        /// <summary>
        /// Func that maps one System.Data.Entity.DbContext to another. The getter returns the
        /// delegate without calling it, so which context comes out is settled only when a caller
        /// invokes it.
        /// </summary>
        private Func<System.Data.Entity.DbContext, System.Data.Entity.DbContext> _ContextFactory;
        public Func<System.Data.Entity.DbContext, System.Data.Entity.DbContext> ContextFactory
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ContextFactory;
                return _ContextFactory;
            }
            set
            {
                ManageConfig(i => i.ContextFactory = value);
            }
        }

        /// <summary>
        /// PostConfiguration callback over a BulkOperation, null on the field path until stored.
        /// The setter replaces it through ManageConfig.
        /// </summary>
        private Action<BulkOperation> _PostConfiguration;
        public Action<BulkOperation> PostConfiguration
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.PostConfiguration;
                return _PostConfiguration;
            }
            set
            {
                ManageConfig(i => i.PostConfiguration = value);
            }
        }

        /// <summary>
        /// Concurrency flag. On the field path it reads false unless assigned, and a non-null
        /// ContextInternal overrides it completely.
        /// </summary>
        private bool _AllowConcurrency;
        public bool AllowConcurrency
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.AllowConcurrency;
                return _AllowConcurrency;
            }
            set
            {
                ManageConfig(i => i.AllowConcurrency = value);
            }
        }

        /// <summary>
        /// Flag kept apart from the other Disable flags; setting it has no effect on any of them
        /// here.
        /// </summary>
        private bool _DisableStoredProcedure;
        public bool DisableStoredProcedure
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DisableStoredProcedure;
                return _DisableStoredProcedure;
            }
            set
            {
                ManageConfig(i => i.DisableStoredProcedure = value);
            }
        }

        /// <summary>
        /// Junction-table flag, read with the same ContextInternal-first rule and false by default.
        /// </summary>
        private bool _IncludeJunctionTable;
        public bool IncludeJunctionTable
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IncludeJunctionTable;
                return _IncludeJunctionTable;
            }
            set
            {
                ManageConfig(i => i.IncludeJunctionTable = value);
            }
        }

        /// <summary>
        /// Nullable bool with three distinct states: null, true and false. A test like == true
        /// treats null the same as false, so code that must tell the unset case apart has to check
        /// HasValue.
        /// </summary>
        private bool? _ForceUpdateUnmodifiedValues;
        public bool? ForceUpdateUnmodifiedValues
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ForceUpdateUnmodifiedValues;
                return _ForceUpdateUnmodifiedValues;
            }
            set
            {
                ManageConfig(i => i.ForceUpdateUnmodifiedValues = value);
            }
        }

        /// <summary>
        /// Holds a System.Type describing the entity, not an entity instance. It reads null on the
        /// field path until assigned.
        /// </summary>
        private Type _EntityType;
        public Type EntityType
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.EntityType;
                return _EntityType;
            }
            set
            {
                ManageConfig(i => i.EntityType = value);
            }
        }

        /// <summary>
        /// Flag, false by default. Like the others, it is not related here to any result or
        /// row-count property.
        /// </summary>
        private bool _SkipPropagationAndAcceptChanges;
        public bool SkipPropagationAndAcceptChanges
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SkipPropagationAndAcceptChanges;
                return _SkipPropagationAndAcceptChanges;
            }
            set
            {
                ManageConfig(i => i.SkipPropagationAndAcceptChanges = value);
            }
        }

        /// <summary>
        /// Plain int; on the field path it reads 0 until assigned. For example, with
        /// ContextInternal null and nothing stored, StreamSize is 0.
        /// </summary>
        private int _StreamSize;
        public int StreamSize
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.StreamSize;
                return _StreamSize;
            }
            set
            {
                // Any int, including 0 or a negative number, goes to ManageConfig unchecked,
                // because this setter applies no range limits.
                ManageConfig(i => i.StreamSize = value);
            }
        }
        #endregion

        #region Error
        /// <summary>
        /// ErrorModeType value. Unassigned, the field holds the enum's zero value: whichever member
        /// is defined as 0, or a bare 0 if none is.
        /// </summary>
        private ErrorModeType _ErrorMode;
        public ErrorModeType ErrorMode
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ErrorMode;
                return _ErrorMode;
            }
            set
            {
                ManageConfig(i => i.ErrorMode = value);
            }
        }

        /// <summary>
        /// The getter returns the list object itself, so Errors.Add on the result changes the
        /// stored list directly and never goes through ManageConfig.
        /// </summary>
        private List<BulkOperationError> _Errors;
        public List<BulkOperationError> Errors
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.Errors;
                // On the field path with nothing stored this returns null, and calling Add on that
                // result throws NullReferenceException.
                return _Errors;
            }
            set
            {
                ManageConfig(i => i.Errors = value);
            }
        }
        #endregion

        #region Event
        /// <summary>
        /// Callback over a BulkOperation, stored independently of BulkOperationExecuted. Setting
        /// one leaves the other untouched.
        /// </summary>
        private Action<BulkOperation> _BulkOperationExecuting;
        public Action<BulkOperation> BulkOperationExecuting
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.BulkOperationExecuting;
                return _BulkOperationExecuting;
            }
            set
            {
                ManageConfig(i => i.BulkOperationExecuting = value);
            }
        }

        /// <summary>
        /// Separate callback slot from BulkOperationExecuting, with the same read rule. Null here
        /// means no handler is held.
        /// </summary>
        private Action<BulkOperation> _BulkOperationExecuted;
        public Action<BulkOperation> BulkOperationExecuted
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.BulkOperationExecuted;
                return _BulkOperationExecuted;
            }
            set
            {
                ManageConfig(i => i.BulkOperationExecuted = value);
            }
        }

        /// <summary>
        /// Its own callback slot. Assigning it never affects BulkOperationExecuting or
        /// BulkOperationExecuted.
        /// </summary>
        private Action<BulkOperation> _DeleteFromQueryExecuted;
        public Action<BulkOperation> DeleteFromQueryExecuted
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DeleteFromQueryExecuted;
                return _DeleteFromQueryExecuted;
            }
            set
            {
                ManageConfig(i => i.DeleteFromQueryExecuted = value);
            }
        }

        /// <summary>
        /// Validation flag, false on the field path until assigned.
        /// </summary>
        private bool _ForceRowsAffectedValidation;
        public bool ForceRowsAffectedValidation
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ForceRowsAffectedValidation;
                return _ForceRowsAffectedValidation;
            }
            set
            {
                ManageConfig(i => i.ForceRowsAffectedValidation = value);
            }
        }
        #endregion

        #region Staging Filter
        /// <summary>
        /// The staging filter formulas are opaque strings to these accessors: stored and returned
        /// as given, never parsed, escaped or checked.
        /// </summary>
        private string _MergeStagingTableFilterFormula;
        public string MergeStagingTableFilterFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.MergeStagingTableFilterFormula;
                return _MergeStagingTableFilterFormula;
            }
            set
            {
                ManageConfig(i => i.MergeStagingTableFilterFormula = value);
            }
        }

        /// <summary>
        /// Insert counterpart. Each staging filter has its own field, so setting this one leaves
        /// the merge, update and delete filters as they were.
        /// </summary>
        private string _InsertStagingTableFilterFormula;
        public string InsertStagingTableFilterFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.InsertStagingTableFilterFormula;
                return _InsertStagingTableFilterFormula;
            }
            set
            {
                ManageConfig(i => i.InsertStagingTableFilterFormula = value);
            }
        }

        /// <summary>
        /// Update staging filter; null on the field path until something assigns it.
        /// </summary>
        private string _UpdateStagingTableFilterFormula;
        public string UpdateStagingTableFilterFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UpdateStagingTableFilterFormula;
                return _UpdateStagingTableFilterFormula;
            }
            set
            {
                ManageConfig(i => i.UpdateStagingTableFilterFormula = value);
            }
        }

        /// <summary>
        /// Delete staging filter, held separately from the synchronize-delete formula below.
        /// </summary>
        private string _DeleteStagingTableFilterFormula;
        public string DeleteStagingTableFilterFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DeleteStagingTableFilterFormula;
                return _DeleteStagingTableFilterFormula;
            }
            set
            {
                ManageConfig(i => i.DeleteStagingTableFilterFormula = value);
            }
        }

        /// <summary>
        /// Destination-table filter formula, stored independently of the staging-table filters
        /// above.
        /// </summary>
        private string _SynchronizeDeleteDestinationTableFilterFormula;
        public string SynchronizeDeleteDestinationTableFilterFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeDeleteDestinationTableFilterFormula;
                return _SynchronizeDeleteDestinationTableFilterFormula;
            }
            set
            {
                ManageConfig(i => i.SynchronizeDeleteDestinationTableFilterFormula = value);
            }
        }

        /// <summary>
        /// Soft-delete formula text; like the filters, it is returned verbatim with no check.
        /// </summary>
        private string _SynchronizeSoftDeleteFormula;
        public string SynchronizeSoftDeleteFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeSoftDeleteFormula;
                return _SynchronizeSoftDeleteFormula;
            }
            set
            {
                ManageConfig(i => i.SynchronizeSoftDeleteFormula = value);
            }
        }
        #endregion

        #region Formula
        /// <summary>
        /// Formula strings in this region are never combined with one another in these accessors.
        /// Each getter returns exactly the one stored string, or null.
        /// </summary>
        private string _InsertNotMatchedAndFormula;
        public string InsertNotMatchedAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.InsertNotMatchedAndFormula;
                return _InsertNotMatchedAndFormula;
            }
            set
            {
                ManageConfig(i => i.InsertNotMatchedAndFormula = value);
            }
        }

        /// <summary>
        /// Merge counterpart of InsertNotMatchedAndFormula, held in its own field.
        /// </summary>
        private string _MergeNotMatchedAndFormula;
        public string MergeNotMatchedAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.MergeNotMatchedAndFormula;
                return _MergeNotMatchedAndFormula;
            }
            set
            {
                ManageConfig(i => i.MergeNotMatchedAndFormula = value);
            }
        }

        /// <summary>
        /// Synchronize not-matched formula; setting it leaves the merge and insert variants
        /// unchanged.
        /// </summary>
        private string _SynchronizeNotMatchedAndFormula;
        public string SynchronizeNotMatchedAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeNotMatchedAndFormula;
                return _SynchronizeNotMatchedAndFormula;
            }
            set
            {
                ManageConfig(i => i.SynchronizeNotMatchedAndFormula = value);
            }
        }

        /// <summary>
        /// Matched-case formula for merge, separate from the not-matched one above.
        /// </summary>
        private string _MergeMatchedAndFormula;
        public string MergeMatchedAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.MergeMatchedAndFormula;
                return _MergeMatchedAndFormula;
            }
            set
            {
                ManageConfig(i => i.MergeMatchedAndFormula = value);
            }
        }

        /// <summary>
        /// Synchronize matched formula, with the same ContextInternal-first read rule.
        /// </summary>
        private string _SynchronizeMatchedAndFormula;
        public string SynchronizeMatchedAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeMatchedAndFormula;
                return _SynchronizeMatchedAndFormula;
            }
            set
            {
                ManageConfig(i => i.SynchronizeMatchedAndFormula = value);
            }
        }

        /// <summary>
        /// Update matched formula; null on the field path when unset.
        /// </summary>
        private string _UpdateMatchedAndFormula;
        public string UpdateMatchedAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UpdateMatchedAndFormula;
                return _UpdateMatchedAndFormula;
            }
            set
            {
                ManageConfig(i => i.UpdateMatchedAndFormula = value);
            }
        }

        /// <summary>
        /// Delete matched formula, held apart from the other matched formulas.
        /// </summary>
        private string _DeleteMatchedAndFormula;
        public string DeleteMatchedAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DeleteMatchedAndFormula;
                return _DeleteMatchedAndFormula;
            }
            set
            {
                ManageConfig(i => i.DeleteMatchedAndFormula = value);
            }
        }

        /// <summary>
        /// One of several primary-key formula strings, one per operation. Each is stored
        /// separately, so setting the update variant leaves insert, merge and delete untouched.
        /// </summary>
        private string _UpdatePrimaryKeyAndFormula;
        public string UpdatePrimaryKeyAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UpdatePrimaryKeyAndFormula;
                return _UpdatePrimaryKeyAndFormula;
            }
            set
            {
                ManageConfig(i => i.UpdatePrimaryKeyAndFormula = value);
            }
        }

        /// <summary>
        /// Merge variant of the primary-key formula.
        /// </summary>
        private string _MergePrimaryKeyAndFormula;
        public string MergePrimaryKeyAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.MergePrimaryKeyAndFormula;
                return _MergePrimaryKeyAndFormula;
            }
            set
            {
                ManageConfig(i => i.MergePrimaryKeyAndFormula = value);
            }
        }

        /// <summary>
        /// Insert variant of the primary-key formula.
        /// </summary>
        private string _InsertPrimaryKeyAndFormula;
        public string InsertPrimaryKeyAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.InsertPrimaryKeyAndFormula;
                return _InsertPrimaryKeyAndFormula;
            }
            set
            {
                ManageConfig(i => i.InsertPrimaryKeyAndFormula = value);
            }
        }

        /// <summary>
        /// Delete variant of the primary-key formula.
        /// </summary>
        private string _DeletePrimaryKeyAndFormula;
        public string DeletePrimaryKeyAndFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DeletePrimaryKeyAndFormula;
                return _DeletePrimaryKeyAndFormula;
            }
            set
            {
                ManageConfig(i => i.DeletePrimaryKeyAndFormula = value);
            }
        }

        /// <summary>
        /// Synchronize has two primary-key formulas, this one and the Merge-suffixed one below.
        /// They are held in separate fields and never derived from each other.
        /// </summary>
        private string _SynchronizePrimaryKeyAndFormulaDelete;
        public string SynchronizePrimaryKeyAndFormulaDelete
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizePrimaryKeyAndFormulaDelete;
                return _SynchronizePrimaryKeyAndFormulaDelete;
            }
            set
            {
                ManageConfig(i => i.SynchronizePrimaryKeyAndFormulaDelete = value);
            }
        }

        /// <summary>
        /// The second synchronize primary-key formula, independent of
        /// SynchronizePrimaryKeyAndFormulaDelete.
        /// </summary>
        private string _SynchronizePrimaryKeyAndFormulaMerge;
        public string SynchronizePrimaryKeyAndFormulaMerge
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizePrimaryKeyAndFormulaMerge;
                return _SynchronizePrimaryKeyAndFormulaMerge;
            }
            set
            {
                ManageConfig(i => i.SynchronizePrimaryKeyAndFormulaMerge = value);
            }
        }

        /// <summary>
        /// Key-subset formula string, returned verbatim.
        /// </summary>
        private string _ColumnSynchronizeDeleteKeySubsetFormula;
        public string ColumnSynchronizeDeleteKeySubsetFormula
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ColumnSynchronizeDeleteKeySubsetFormula;
                return _ColumnSynchronizeDeleteKeySubsetFormula;
            }
            set
            {
                ManageConfig(i => i.ColumnSynchronizeDeleteKeySubsetFormula = value);
            }
        }
        #endregion

        #region Log
        /// <summary>
        /// Flag held apart from StopwatchForSqlExecutingTime; setting it true does not create a
        /// Stopwatch in these accessors.
        /// </summary>
        private bool _UseStopwatchForSqlExecutingTime;
        public bool UseStopwatchForSqlExecutingTime
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UseStopwatchForSqlExecutingTime;
                return _UseStopwatchForSqlExecutingTime;
            }
            set
            {
                ManageConfig(i => i.UseStopwatchForSqlExecutingTime = value);
            }
        }

        /// <summary>
        /// Returns the Stopwatch instance itself, so Start, Stop or Reset called on the result
        /// change the state of the held object.
        /// </summary>
        private Stopwatch _StopwatchForSqlExecutingTime;
        public Stopwatch StopwatchForSqlExecutingTime
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.StopwatchForSqlExecutingTime;
                // On the field path with nothing stored this is null, and calling Start on it
                // throws NullReferenceException.
                return _StopwatchForSqlExecutingTime;
            }
            set
            {
                ManageConfig(i => i.StopwatchForSqlExecutingTime = value);
            }
        }

        /// <summary>
        /// Logging callback taking one string. Reading the property writes nothing; a caller must
        /// invoke the returned delegate.
        /// </summary>
        private Action<string> _Log;
        public Action<string> Log
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.Log;
                return _Log;
            }
            set
            {
                ManageConfig(i => i.Log = value);
            }
        }

        /// <summary>
        /// Returns the StringBuilder itself, so Append through the result changes the held text
        /// without any call to ManageConfig.
        /// </summary>
        private StringBuilder _LogDump;
        public StringBuilder LogDump
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.LogDump;
                return _LogDump;
            }
            set
            {
                ManageConfig(i => i.LogDump = value);
            }
        }

        /// <summary>
        /// Flag separate from LogDump. Setting it true does not allocate a StringBuilder here, so
        /// LogDump can still read null.
        /// </summary>
        private bool _UseLogDump;
        public bool UseLogDump
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UseLogDump;
                return _UseLogDump;
            }
            set
            {
                ManageConfig(i => i.UseLogDump = value);
            }
        }

        /// <summary>
        /// Two-argument callback receiving an object and a StringBuilder. Reading it does not run
        /// it, and null means nothing is stored.
        /// </summary>
        private Action<object, StringBuilder> _AddLogExecuting;
        public Action<object, StringBuilder> AddLogExecuting
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.AddLogExecuting;
                return _AddLogExecuting;
            }
            set
            {
                ManageConfig(i => i.AddLogExecuting = value);
            }
        }
        #endregion

        #region Ignore Merge
        /// <summary>
        /// Merge-update flag, independent of IgnoreOnMergeInsert, so the two can be set in any
        /// combination.
        /// </summary>
        private bool _IgnoreOnMergeUpdate;
        public bool IgnoreOnMergeUpdate
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnMergeUpdate;
                return _IgnoreOnMergeUpdate;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnMergeUpdate = value);
            }
        }

        /// <summary>
        /// Merge-insert flag, false on the field path until assigned.
        /// </summary>
        private bool _IgnoreOnMergeInsert;
        public bool IgnoreOnMergeInsert
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnMergeInsert;
                return _IgnoreOnMergeInsert;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnMergeInsert = value);
            }
        }
        #endregion

        #region Execution
        /// <summary>
        /// Execution flag, read with the same ContextInternal-first rule.
        /// </summary>
        private bool _TestExecuteAsync;
        public bool TestExecuteAsync
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.TestExecuteAsync;
                return _TestExecuteAsync;
            }
            set
            {
                ManageConfig(i => i.TestExecuteAsync = value);
            }
        }

        /// <summary>
        /// Flag, false until assigned. Nothing here ties it to Provider.
        /// </summary>
        private bool _UseOracleGlobalSequenceIndexTable;
        public bool UseOracleGlobalSequenceIndexTable
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UseOracleGlobalSequenceIndexTable;
                return _UseOracleGlobalSequenceIndexTable;
            }
            set
            {
                ManageConfig(i => i.UseOracleGlobalSequenceIndexTable = value);
            }
        }

        /// <summary>
        /// Output flag; a non-null ContextInternal overrides the field value completely.
        /// </summary>
        private bool _ForceSelectOutput;
        public bool ForceSelectOutput
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ForceSelectOutput;
                return _ForceSelectOutput;
            }
            set
            {
                ManageConfig(i => i.ForceSelectOutput = value);
            }
        }
        #endregion

        #region Parallel
        /// <summary>
        /// The parallel settings are plain ints, 0 on the field path until assigned. For example,
        /// if ContextInternal.ParallelMinRecord is 1000 and _ParallelMinRecord holds 50, the getter
        /// returns 1000 and the 50 goes unread.
        /// </summary>
        private int _ParallelBatchByTask;
        public int ParallelBatchByTask
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ParallelBatchByTask;
                return _ParallelBatchByTask;
            }
            set
            {
                ManageConfig(i => i.ParallelBatchByTask = value);
            }
        }

        /// <summary>
        /// Int threshold, passed to ManageConfig without any range or sign check.
        /// </summary>
        private int _ParallelMinBatch;
        public int ParallelMinBatch
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ParallelMinBatch;
                return _ParallelMinBatch;
            }
            set
            {
                ManageConfig(i => i.ParallelMinBatch = value);
            }
        }

        /// <summary>
        /// Int threshold, independent of ParallelMinBatch. Neither value is compared with the other
        /// here.
        /// </summary>
        private int _ParallelMinRecord;
        public int ParallelMinRecord
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ParallelMinRecord;
                return _ParallelMinRecord;
            }
            set
            {
                ManageConfig(i => i.ParallelMinRecord = value);
            }
        }

        /// <summary>
        /// Flag held apart from the int settings above; setting it does not change any of them.
        /// </summary>
        private bool _UseParallel;
        public bool UseParallel
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UseParallel;
                return _UseParallel;
            }
            set
            {
                ManageConfig(i => i.UseParallel = value);
            }
        }
        #endregion

        #region PostgreSql
        /// <summary>
        /// The PostgreSql flags are stored independently, each false on the field path until set.
        /// </summary>
        private bool _UsePostgreSqlInsertOnConflictDoNothing;
        public bool UsePostgreSqlInsertOnConflictDoNothing
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UsePostgreSqlInsertOnConflictDoNothing;
                return _UsePostgreSqlInsertOnConflictDoNothing;
            }
            set
            {
                ManageConfig(i => i.UsePostgreSqlInsertOnConflictDoNothing = value);
            }
        }

        /// <summary>
        /// Time-zone flag, read with the same ContextInternal-first rule.
        /// </summary>
        private bool _UsePostgreSqlTimeZone;
        public bool UsePostgreSqlTimeZone
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UsePostgreSqlTimeZone;
                return _UsePostgreSqlTimeZone;
            }
            set
            {
                ManageConfig(i => i.UsePostgreSqlTimeZone = value);
            }
        }

        /// <summary>
        /// Flag whose name ends in 2; it is held in its own field with no link to any other
        /// property here.
        /// </summary>
        private bool _UsePostgreSqlGetInformationSchema2;
        public bool UsePostgreSqlGetInformationSchema2
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UsePostgreSqlGetInformationSchema2;
                return _UsePostgreSqlGetInformationSchema2;
            }
            set
            {
                ManageConfig(i => i.UsePostgreSqlGetInformationSchema2 = value);
            }
        }

        /// <summary>
        /// Unprepare flag, false by default.
        /// </summary>
        private bool _UsePostgreSqlUnprepare;
        public bool UsePostgreSqlUnprepare
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UsePostgreSqlUnprepare;
                return _UsePostgreSqlUnprepare;
            }
            set
            {
                ManageConfig(i => i.UsePostgreSqlUnprepare = value);
            }
        }
        #endregion

        #region Key
        /// <summary>
        /// Key flag, independent of ValidateNoDuplicateKey further down. Setting one does not
        /// change the other.
        /// </summary>
        private bool _AllowDuplicateKeys;
        public bool AllowDuplicateKeys
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.AllowDuplicateKeys;
                return _AllowDuplicateKeys;
            }
            set
            {
                ManageConfig(i => i.AllowDuplicateKeys = value);
            }
        }

        /// <summary>
        /// Flag, false until assigned. A non-null ContextInternal hides the field value.
        /// </summary>
        private bool _AllowUpdatePrimaryKeys;
        public bool AllowUpdatePrimaryKeys
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.AllowUpdatePrimaryKeys;
                return _AllowUpdatePrimaryKeys;
            }
            set
            {
                ManageConfig(i => i.AllowUpdatePrimaryKeys = value);
            }
        }

        /// <summary>
        /// Insert flag, held separately from the KeepIdentity flags.
        /// </summary>
        private bool _InsertIfNotExists;
        public bool InsertIfNotExists
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.InsertIfNotExists;
                return _InsertIfNotExists;
            }
            set
            {
                ManageConfig(i => i.InsertIfNotExists = value);
            }
        }

        /// <summary>
        /// Null-check flag, false on the field path until set.
        /// </summary>
        private bool _DisablePrimaryKeyNullCheck;
        public bool DisablePrimaryKeyNullCheck
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DisablePrimaryKeyNullCheck;
                return _DisablePrimaryKeyNullCheck;
            }
            set
            {
                ManageConfig(i => i.DisablePrimaryKeyNullCheck = value);
            }
        }
        #endregion

        #region Provider
        /// <summary>
        /// ProviderType enum. Unassigned, it reads as the enum's zero value, and it is not derived
        /// from ProviderAssembly or Connection here.
        /// </summary>
        private ProviderType _Provider;
        public ProviderType Provider
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.Provider;
                return _Provider;
            }
            set
            {
                ManageConfig(i => i.Provider = value);
            }
        }

        /// <summary>
        /// Holds an Assembly reference, null on the field path until assigned.
        /// </summary>
        private Assembly _ProviderAssembly;
        public Assembly ProviderAssembly
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ProviderAssembly;
                return _ProviderAssembly;
            }
            set
            {
                ManageConfig(i => i.ProviderAssembly = value);
            }
        }
        #endregion

        #region Resolution
        /// <summary>
        /// ResolutionType enum; the zero-value default applies when unassigned.
        /// </summary>
        private ResolutionType _Resolution;
        public ResolutionType Resolution
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.Resolution;
                return _Resolution;
            }
            set
            {
                ManageConfig(i => i.Resolution = value);
            }
        }

        /// <summary>
        /// Flag held separately from Resolution; setting it does not change the enum value.
        /// </summary>
        private bool _ForceTriggerResolution;
        public bool ForceTriggerResolution
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ForceTriggerResolution;
                return _ForceTriggerResolution;
            }
            set
            {
                ManageConfig(i => i.ForceTriggerResolution = value);
            }
        }

        /// <summary>
        /// Cache flag, false until assigned.
        /// </summary>
        private bool _DisableInformationSchemaCache;
        public bool DisableInformationSchemaCache
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DisableInformationSchemaCache;
                return _DisableInformationSchemaCache;
            }
            set
            {
                ManageConfig(i => i.DisableInformationSchemaCache = value);
            }
        }
        #endregion

        #region Result
        /// <summary>
        /// Result object returned as the held instance, so changes through it affect the stored
        /// object directly.
        /// </summary>
        private ResultInfo _ResultInfo;
        public ResultInfo ResultInfo
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ResultInfo;
                return _ResultInfo;
            }
            set
            {
                ManageConfig(i => i.ResultInfo = value);
            }
        }

        /// <summary>
        /// The getter never counts rows itself; it only returns the stored int, which is 0 on the
        /// field path until assigned.
        /// </summary>
        private int _RowsAffected;
        public int RowsAffected
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.RowsAffected;
                return _RowsAffected;
            }
            set
            {
                ManageConfig(i => i.RowsAffected = value);
            }
        }

        /// <summary>
        /// Flag kept apart from RowsAffected; setting it does not reset or compute the count.
        /// </summary>
        private bool _UseRowsAffected;
        public bool UseRowsAffected
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UseRowsAffected;
                return _UseRowsAffected;
            }
            set
            {
                ManageConfig(i => i.UseRowsAffected = value);
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Validation flag, false until assigned.
        /// </summary>
        private bool _ValidateNoDuplicateKey;
        public bool ValidateNoDuplicateKey
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ValidateNoDuplicateKey;
                return _ValidateNoDuplicateKey;
            }
            set
            {
                ManageConfig(i => i.ValidateNoDuplicateKey = value);
            }
        }

        /// <summary>
        /// Flag read with the same ContextInternal-first rule.
        /// </summary>
        private bool _DisableTemporaryTableClusteredIndex;
        public bool DisableTemporaryTableClusteredIndex
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DisableTemporaryTableClusteredIndex;
                return _DisableTemporaryTableClusteredIndex;
            }
            set
            {
                ManageConfig(i => i.DisableTemporaryTableClusteredIndex = value);
            }
        }

        /// <summary>
        /// Flag, false on the field path until set.
        /// </summary>
        private bool _DisableSqlBulkCopyDirect;
        public bool DisableSqlBulkCopyDirect
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DisableSqlBulkCopyDirect;
                return _DisableSqlBulkCopyDirect;
            }
            set
            {
                ManageConfig(i => i.DisableSqlBulkCopyDirect = value);
            }
        }

        /// <summary>
        /// Output flag, held separately from ForceSelectOutput.
        /// </summary>
        private bool _ForceOutputFromUnmodifiedRow;
        public bool ForceOutputFromUnmodifiedRow
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ForceOutputFromUnmodifiedRow;
                return _ForceOutputFromUnmodifiedRow;
            }
            set
            {
                ManageConfig(i => i.ForceOutputFromUnmodifiedRow = value);
            }
        }

        /// <summary>
        /// Nullable bool with the same three states as ForceUpdateUnmodifiedValues. A null is
        /// returned as null, never coerced to false here.
        /// </summary>
        private bool? _AutoTruncate;
        public bool? AutoTruncate
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.AutoTruncate;
                return _AutoTruncate;
            }
            set
            {
                ManageConfig(i => i.AutoTruncate = value);
            }
        }

        /// <summary>
        /// Flag, false until assigned. The accessors do not enforce it on any other setter.
        /// </summary>
        private bool _IsReadOnly;
        public bool IsReadOnly
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IsReadOnly;
                return _IsReadOnly;
            }
            set
            {
                ManageConfig(i => i.IsReadOnly = value);
            }
        }

        /// <summary>
        /// Flag read with the ContextInternal-first rule.
        /// </summary>
        private bool _IsCheckConstraintOnInsertDisabled;
        public bool IsCheckConstraintOnInsertDisabled
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IsCheckConstraintOnInsertDisabled;
                return _IsCheckConstraintOnInsertDisabled;
            }
            set
            {
                ManageConfig(i => i.IsCheckConstraintOnInsertDisabled = value);
            }
        }

        /// <summary>
        /// Nullable int, where null and 0 are different stored states. GetValueOrDefault() would
        /// turn null into 0 and erase that difference.
        /// </summary>
        private int? _SqlBulkCopyOptions;
        public int? SqlBulkCopyOptions
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SqlBulkCopyOptions;
                return _SqlBulkCopyOptions;
            }
            set
            {
                ManageConfig(i => i.SqlBulkCopyOptions = value);
            }
        }
        #endregion

        #region Identity
        /// <summary>
        /// Each operation has its own identity flag, held separately, so setting the merge one
        /// leaves the synchronize and insert ones as they were.
        /// </summary>
        private bool _MergeKeepIdentity;
        public bool MergeKeepIdentity
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.MergeKeepIdentity;
                return _MergeKeepIdentity;
            }
            set
            {
                ManageConfig(i => i.MergeKeepIdentity = value);
            }
        }

        /// <summary>
        /// The name uses a lowercase i, and ContextInternal is read through the same spelling, so
        /// renaming it requires matching the member there as well.
        /// </summary>
        private bool _SynchronizeKeepidentity;
        public bool SynchronizeKeepidentity
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeKeepidentity;
                return _SynchronizeKeepidentity;
            }
            set
            {
                ManageConfig(i => i.SynchronizeKeepidentity = value);
            }
        }

        /// <summary>
        /// Insert identity flag, false on the field path until assigned.
        /// </summary>
        private bool _InsertKeepIdentity;
        public bool InsertKeepIdentity
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.InsertKeepIdentity;
                return _InsertKeepIdentity;
            }
            set
            {
                ManageConfig(i => i.InsertKeepIdentity = value);
            }
        }
        #endregion

        #region Column Encrypted
        /// <summary>
        /// Flag, false until assigned and independent of UseTempDbForColumnEncrypted.
        /// </summary>
        private bool _HasColumnEncrypted;
        public bool HasColumnEncrypted
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.HasColumnEncrypted;
                return _HasColumnEncrypted;
            }
            set
            {
                ManageConfig(i => i.HasColumnEncrypted = value);
            }
        }

        /// <summary>
        /// Flag; setting it does not also set HasColumnEncrypted.
        /// </summary>
        private bool _UseTempDbForColumnEncrypted;
        public bool UseTempDbForColumnEncrypted
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UseTempDbForColumnEncrypted;
                return _UseTempDbForColumnEncrypted;
            }
            set
            {
                ManageConfig(i => i.UseTempDbForColumnEncrypted = value);
            }
        }
        #endregion

        #region Synchronize
        /// <summary>
        /// The three synchronize flags are independent fields. Setting one does not clear or imply
        /// the others.
        /// </summary>
        private bool _SynchronizeOnlyDelete;
        public bool SynchronizeOnlyDelete
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeOnlyDelete;
                return _SynchronizeOnlyDelete;
            }
            set
            {
                ManageConfig(i => i.SynchronizeOnlyDelete = value);
            }
        }

        /// <summary>
        /// Synchronize update flag, false by default.
        /// </summary>
        private bool _SynchronizeIgnoreUpdate;
        public bool SynchronizeIgnoreUpdate
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeIgnoreUpdate;
                return _SynchronizeIgnoreUpdate;
            }
            set
            {
                ManageConfig(i => i.SynchronizeIgnoreUpdate = value);
            }
        }

        /// <summary>
        /// Synchronize insert flag, false by default.
        /// </summary>
        private bool _SynchronizeIgnoreInsert;
        public bool SynchronizeIgnoreInsert
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeIgnoreInsert;
                return _SynchronizeIgnoreInsert;
            }
            set
            {
                ManageConfig(i => i.SynchronizeIgnoreInsert = value);
            }
        }
        #endregion

        #region Update Matched
        /// <summary>
        /// Lists of names are returned as the held list objects. Null and an empty list are
        /// distinct states, and neither gets special treatment in these accessors.
        /// </summary>
        private List<string> _UpdateMatchedAndConditionNames;
        public List<string> UpdateMatchedAndConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UpdateMatchedAndConditionNames;
                return _UpdateMatchedAndConditionNames;
            }
            set
            {
                ManageConfig(i => i.UpdateMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Companion list to UpdateMatchedAndConditionNames. The two are stored separately, and
        /// nothing here keeps their contents consistent.
        /// </summary>
        private List<string> _UpdateMatchedAndOneNotConditionNames;
        public List<string> UpdateMatchedAndOneNotConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.UpdateMatchedAndOneNotConditionNames;
                return _UpdateMatchedAndOneNotConditionNames;
            }
            set
            {
                ManageConfig(i => i.UpdateMatchedAndOneNotConditionNames = value);
            }
        }
        #endregion

        #region Delete Matched
        /// <summary>
        /// Delete matched names; calling Add on the returned list changes it in place without
        /// ManageConfig.
        /// </summary>
        private List<string> _DeleteMatchedAndConditionNames;
        public List<string> DeleteMatchedAndConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DeleteMatchedAndConditionNames;
                return _DeleteMatchedAndConditionNames;
            }
            set
            {
                ManageConfig(i => i.DeleteMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Companion to DeleteMatchedAndConditionNames, held in its own field.
        /// </summary>
        private List<string> _DeleteMatchedAndOneNotConditionNames;
        public List<string> DeleteMatchedAndOneNotConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.DeleteMatchedAndOneNotConditionNames;
                return _DeleteMatchedAndOneNotConditionNames;
            }
            set
            {
                ManageConfig(i => i.DeleteMatchedAndOneNotConditionNames = value);
            }
        }
        #endregion

        #region Synchronize Matched
        /// <summary>
        /// Synchronize matched names, null on the field path until a list is stored.
        /// </summary>
        private List<string> _SynchronizeMatchedAndConditionNames;
        public List<string> SynchronizeMatchedAndConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeMatchedAndConditionNames;
                return _SynchronizeMatchedAndConditionNames;
            }
            set
            {
                ManageConfig(i => i.SynchronizeMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Companion list for synchronize; it reads null until assigned.
        /// </summary>
        private List<string> _SynchronizeMatchedAndOneNotConditionNames;
        public List<string> SynchronizeMatchedAndOneNotConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.SynchronizeMatchedAndOneNotConditionNames;
                return _SynchronizeMatchedAndOneNotConditionNames;
            }
            set
            {
                ManageConfig(i => i.SynchronizeMatchedAndOneNotConditionNames = value);
            }
        }
        #endregion

        #region Ignore Merge Matched
        /// <summary>
        /// Merge ignore names list. A caller holding the returned reference sees later in-place
        /// changes to it.
        /// </summary>
        private List<string> _IgnoreOnMergeMatchedAndConditionNames;
        public List<string> IgnoreOnMergeMatchedAndConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnMergeMatchedAndConditionNames;
                return _IgnoreOnMergeMatchedAndConditionNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnMergeMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Companion to IgnoreOnMergeMatchedAndConditionNames. Duplicates inside the list are not
        /// removed by these accessors.
        /// </summary>
        private List<string> _IgnoreOnMergeMatchedAndOneNotConditionNames;
        public List<string> IgnoreOnMergeMatchedAndOneNotConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnMergeMatchedAndOneNotConditionNames;
                return _IgnoreOnMergeMatchedAndOneNotConditionNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnMergeMatchedAndOneNotConditionNames = value);
            }
        }
        #endregion

        #region Ignore Delete Matched
        /// <summary>
        /// Delete ignore names, stored as given.
        /// </summary>
        private List<string> _IgnoreOnDeleteMatchedAndConditionNames;
        public List<string> IgnoreOnDeleteMatchedAndConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnDeleteMatchedAndConditionNames;
                return _IgnoreOnDeleteMatchedAndConditionNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnDeleteMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Companion for delete ignore names, held separately.
        /// </summary>
        private List<string> _IgnoreOnDeleteMatchedAndOneNotConditionNames;
        public List<string> IgnoreOnDeleteMatchedAndOneNotConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnDeleteMatchedAndOneNotConditionNames;
                return _IgnoreOnDeleteMatchedAndOneNotConditionNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnDeleteMatchedAndOneNotConditionNames = value);
            }
        }
        #endregion

        #region Ignore Update Matched
        /// <summary>
        /// Update ignore names, returned by reference.
        /// </summary>
        private List<string> _IgnoreOnUpdateMatchedAndConditionNames;
        public List<string> IgnoreOnUpdateMatchedAndConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnUpdateMatchedAndConditionNames;
                return _IgnoreOnUpdateMatchedAndConditionNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnUpdateMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Companion for update ignore names; null on the field path when unset.
        /// </summary>
        private List<string> _IgnoreOnUpdateMatchedAndOneNotConditionNames;
        public List<string> IgnoreOnUpdateMatchedAndOneNotConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnUpdateMatchedAndOneNotConditionNames;
                return _IgnoreOnUpdateMatchedAndOneNotConditionNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnUpdateMatchedAndOneNotConditionNames = value);
            }
        }
        #endregion

        #region Ignore Synchronize Matched
        /// <summary>
        /// Synchronize ignore names, stored as given.
        /// </summary>
        private List<string> _IgnoreOnSynchronizeMatchedAndConditionNames;
        public List<string> IgnoreOnSynchronizeMatchedAndConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnSynchronizeMatchedAndConditionNames;
                return _IgnoreOnSynchronizeMatchedAndConditionNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnSynchronizeMatchedAndConditionNames = value);
            }
        }

        /// <summary>
        /// Companion for synchronize ignore names, held in its own field.
        /// </summary>
        private List<string> _IgnoreOnSynchronizeMatchedAndOneNotConditionNames;
        public List<string> IgnoreOnSynchronizeMatchedAndOneNotConditionNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreOnSynchronizeMatchedAndOneNotConditionNames;
                return _IgnoreOnSynchronizeMatchedAndOneNotConditionNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreOnSynchronizeMatchedAndOneNotConditionNames = value);
            }
        }
        #endregion

        #region Coalesce Update
        /// <summary>
        /// The coalesce lists come in pairs per operation, a plain list and a Destination list.
        /// Each is stored separately, so filling one leaves its partner null or unchanged.
        /// </summary>
        private List<string> _CoalesceOnMergeUpdateNames;
        public List<string> CoalesceOnMergeUpdateNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CoalesceOnMergeUpdateNames;
                return _CoalesceOnMergeUpdateNames;
            }
            set
            {
                ManageConfig(i => i.CoalesceOnMergeUpdateNames = value);
            }
        }

        /// <summary>
        /// Destination variant for merge update, independent of CoalesceOnMergeUpdateNames.
        /// </summary>
        private List<string> _CoalesceDestinationOnMergeUpdateNames;
        public List<string> CoalesceDestinationOnMergeUpdateNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CoalesceDestinationOnMergeUpdateNames;
                return _CoalesceDestinationOnMergeUpdateNames;
            }
            set
            {
                ManageConfig(i => i.CoalesceDestinationOnMergeUpdateNames = value);
            }
        }

        /// <summary>
        /// Synchronize coalesce names, returned by reference.
        /// </summary>
        private List<string> _CoalesceOnSynchronizeUpdateNames;
        public List<string> CoalesceOnSynchronizeUpdateNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CoalesceOnSynchronizeUpdateNames;
                return _CoalesceOnSynchronizeUpdateNames;
            }
            set
            {
                ManageConfig(i => i.CoalesceOnSynchronizeUpdateNames = value);
            }
        }

        /// <summary>
        /// Destination variant for synchronize update.
        /// </summary>
        private List<string> _CoalesceDestinationOnSynchronizeUpdateNames;
        public List<string> CoalesceDestinationOnSynchronizeUpdateNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CoalesceDestinationOnSynchronizeUpdateNames;
                return _CoalesceDestinationOnSynchronizeUpdateNames;
            }
            set
            {
                ManageConfig(i => i.CoalesceDestinationOnSynchronizeUpdateNames = value);
            }
        }

        /// <summary>
        /// Coalesce names for update, null until assigned.
        /// </summary>
        private List<string> _CoalesceOnUpdateNames;
        public List<string> CoalesceOnUpdateNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CoalesceOnUpdateNames;
                return _CoalesceOnUpdateNames;
            }
            set
            {
                ManageConfig(i => i.CoalesceOnUpdateNames = value);
            }
        }

        /// <summary>
        /// Destination variant for update, held apart from CoalesceOnUpdateNames.
        /// </summary>
        private List<string> _CoalesceDestinationOnUpdateNames;
        public List<string> CoalesceDestinationOnUpdateNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CoalesceDestinationOnUpdateNames;
                return _CoalesceDestinationOnUpdateNames;
            }
            set
            {
                ManageConfig(i => i.CoalesceDestinationOnUpdateNames = value);
            }
        }
        #endregion

        #region Merge Input
        /// <summary>
        /// Merge update input names. Replacing the list goes through ManageConfig, while mutating
        /// the returned list does not.
        /// </summary>
        private List<string> _OnMergeUpdateInputNames;
        public List<string> OnMergeUpdateInputNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.OnMergeUpdateInputNames;
                return _OnMergeUpdateInputNames;
            }
            set
            {
                ManageConfig(i => i.OnMergeUpdateInputNames = value);

            }
        }

        /// <summary>
        /// Merge insert input names, independent of the update list.
        /// </summary>
        private List<string> _OnMergeInsertInputNames;
        public List<string> OnMergeInsertInputNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.OnMergeInsertInputNames;
                return _OnMergeInsertInputNames;
            }
            set
            {
                ManageConfig(i => i.OnMergeInsertInputNames = value);

            }
        }
        #endregion

        #region Synchronize Input
        /// <summary>
        /// Synchronize update input names, returned as the held object.
        /// </summary>
        private List<string> _OnSynchronizeUpdateInputNames;
        public List<string> OnSynchronizeUpdateInputNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.OnSynchronizeUpdateInputNames;
                return _OnSynchronizeUpdateInputNames;
            }
            set
            {
                ManageConfig(i => i.OnSynchronizeUpdateInputNames = value);

            }
        }

        /// <summary>
        /// Synchronize insert input names, null on the field path until stored.
        /// </summary>
        private List<string> _OnSynchronizeInsertInputNames;
        public List<string> OnSynchronizeInsertInputNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.OnSynchronizeInsertInputNames;
                return _OnSynchronizeInsertInputNames;
            }
            set
            {
                ManageConfig(i => i.OnSynchronizeInsertInputNames = value);

            }
        }
        #endregion

        #region Stating Formula
        /// <summary>
        /// Staging-formula names list, stored as given with no filtering.
        /// </summary>
        private List<string> _ColumnStagingTableFormulaNames;
        public List<string> ColumnStagingTableFormulaNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.ColumnStagingTableFormulaNames;
                return _ColumnStagingTableFormulaNames;
            }
            set
            {
                ManageConfig(i => i.ColumnStagingTableFormulaNames = value);
            }
        }
        #endregion

        #region IncludeOutputProperties
        /// <summary>
        /// Output-ignore names; an empty list and null remain different states here.
        /// </summary>
        private List<string> _IgnoreColumnOutputNames;
        public List<string> IgnoreColumnOutputNames
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.IgnoreColumnOutputNames;
                return _IgnoreColumnOutputNames;
            }
            set
            {
                ManageConfig(i => i.IgnoreColumnOutputNames = value);
            }
        }
        #endregion

        #region Parameter
        /// <summary>
        /// Parameter flag, false until assigned and independent of the prefix and suffix strings.
        /// </summary>
        private bool _CommandParameterAddRowIndex;
        public bool CommandParameterAddRowIndex
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CommandParameterAddRowIndex;
                return _CommandParameterAddRowIndex;
            }
            set
            {
                ManageConfig(i => i.CommandParameterAddRowIndex = value);

            }
        }

        /// <summary>
        /// Prefix string returned verbatim. These accessors never combine it with
        /// CommandParameterSuffix.
        /// </summary>
        private string _CommandParameterPrefix;
        public string CommandParameterPrefix
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CommandParameterPrefix;
                return _CommandParameterPrefix;
            }
            set
            {
                ManageConfig(i => i.CommandParameterPrefix = value);
            }
        }

        /// <summary>
        /// Suffix string; null on the field path until assigned, and not validated by the setter.
        /// </summary>
        private string _CommandParameterSuffix;
        public string CommandParameterSuffix
        {
            get
            {
                if (ContextInternal != null)
                    return ContextInternal.CommandParameterSuffix;
                return _CommandParameterSuffix;
            }
            set
            {
                ManageConfig(i => i.CommandParameterSuffix = value);
            }
        }
        #endregion
    }
}
