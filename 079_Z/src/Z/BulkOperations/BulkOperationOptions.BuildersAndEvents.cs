using System;
using System.Collections.Generic;
using System.Data.Entity;
using Z.EntityFramework.Extensions;

namespace Z.BulkOperations
{
    public partial class BulkOperationOptions : IDisposable
    {
        /// <summary>
        /// Gets or sets a value indicating whether if set to true the OutputDirection of all columns will be the same then the InputDirection.
        /// If false unspecified columns will be Input.
        /// </summary>
        public bool AutoMapOutputDirection
        {
            get { return AutoMapOutputDirectionFlag; }
            set
            {
                // Each set appends a new action instead of replacing an earlier one, so setting
                // this option twice queues two actions; if they are replayed in order of addition,
                // the last value set wins.
                PendingActions.Add(configuration =>
                {
                    configuration.AutoMapOutputDirection = value;
                });

                AutoMapOutputDirectionFlag = value;
            }
        }

        /// <summary>
        /// Gets or sets the callback when a new BatchDelete is created.
        /// </summary>
        /// <value>
        /// The callback when a new BatchDelete is created.
        /// </value>
        public Action<BatchDelete> BatchDeleteBuilder
        {
            get { return BatchDeleteBuilderAction; }
            set
            {
                // The delegate is captured when set; replacing it later queues a second action and
                // does not change the one already queued.
                PendingActions.Add(configuration =>
                {
                    configuration.BatchDeleteBuilder = value;
                });

                BatchDeleteBuilderAction = value;
            }
        }

        /// <summary>
        /// Gets or sets the callback when a new BatchUpdate is created.
        /// </summary>
        /// <value>
        /// The callback when a new BatchUpdate is created.
        /// </value>
        public Action<BatchUpdate> BatchUpdateBuilder
        {
            get { return BatchUpdateBuilderAction; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.BatchUpdateBuilder = value;
                });

                BatchUpdateBuilderAction = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom context factory to instantiate the internal context.
        /// </summary>
        /// <value>
        /// The context factory to instantiate the internal context.
        /// </value>
        public Func<DbContext, DbContext> ContextFactory
        {
            get { return ContextFactoryDelegate; }
            set
            {
                // The factory receives a DbContext and returns the one to use; a null value is
                // queued as is, with no check here.
                PendingActions.Add(configuration =>
                {
                    configuration.ContextFactory = value;
                });

                ContextFactoryDelegate = value;
            }
        }

        /// <summary>
        /// Gets or sets a post configuration callback that can be use to call any method without configurable support.
        /// </summary>
        /// <value>
        /// The post configuration callback.
        /// </value>
        public Action<BulkOperation> PostConfiguration
        {
            // The callback is kept in ContextState and cast back on read, so any non-null value
            // stored there through another path that is not an Action<BulkOperation> makes this
            // getter throw InvalidCastException.
            get { return (Action<BulkOperation>)ContextState; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.PostConfiguration = value;
                });

                // The value goes into ContextState, so anything else that writes ContextState
                // changes what this getter returns, while the queued action keeps the value set
                // here.
                ContextState = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether concurrency is allowed.
        /// The two necessary conditions to bypass the query execution for performance purpose are
        /// AllowConcurrency and DisableStoreProcedure being true.
        /// </summary>
        /// <value>
        /// <c>true</c> if concurrency is allowed; otherwise, <c>false</c>.
        /// </value>
        public bool AllowConcurrency
        {
            // The getter returns false while IsReadOnly is true, even after true was set, because
            // the stored flag is combined with IsReadOnly on every read; the queued action still
            // passes the value as set, not this combined result.
            get { return ConcurrencyDisabled && IsReadOnly == false; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.AllowConcurrency = value;
                });

                ConcurrencyDisabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether stored procedures will not be use.
        /// The two necessary conditions to bypass the query execution for performance purpose are
        /// AllowConcurrency and DisableStoredProcedure being true.
        /// </summary>
        public bool DisableStoredProcedure
        {
            get { return DisableStoredProcedureFlag; }
            set
            {
                // The summary ties the query bypass to this flag and AllowConcurrency both being
                // true, so turning either off alone keeps the query.
                PendingActions.Add(configuration =>
                {
                    configuration.DisableStoredProcedure = value;
                });

                DisableStoredProcedureFlag = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the InserOrUpdate should automatically include
        /// or delete all the 'junction table' entities.
        /// </summary>
        public bool IncludeJunctionTable
        {
            get { return IncludeJunctionTableFlag; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.IncludeJunctionTable = value;
                });

                IncludeJunctionTableFlag = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether unmodified values are forced to be updated.
        /// </summary>
        public bool? ForceUpdateUnmodifiedValues
        {
            // Null is a separate state from false, and it is queued to the operation as null
            // rather than turned into false.
            get { return ForceUpdateUnmodifiedValuesFlag; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.ForceUpdateUnmodifiedValues = value;
                });

                ForceUpdateUnmodifiedValuesFlag = value;
            }
        }

        /// <summary>
        /// Gets or sets the entity type.
        /// </summary>
        public Type EntityType
        {
            // No check ties this type to the entities being saved; a mismatched or null type is
            // passed on unchanged.
            get { return EntityTypeValue; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.EntityType = value;
                });

                EntityTypeValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to skip the ChangeTracker.DetectChanges + ObjectContext.AcceptAllChanges after a BulkOperation.
        /// It will be faster to skip but would require a manual ObjectContext.AcceptAllChanges eventually.
        /// </summary>
        /// <value>
        /// <c>true</c> if skip the ChangeTracker.DetectChanges + ObjectContext.AcceptAllChanges after a BulkOperation; otherwise, <c>false</c>.
        /// </value>
        public bool SkipPropagationAndAcceptChanges
        {
            // Setting true skips DetectChanges and AcceptAllChanges after the operation, so
            // tracked entities keep their pending state until AcceptAllChanges is called by hand.
            get { return OptionFlag151; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.SkipPropagationAndAcceptChanges = value;
                });

                OptionFlag151 = value;
            }
        }

        /// <summary>
        /// Gets or sets the stream size.
        /// </summary>
        /// <value>
        /// The stream size.
        /// </value>
        public int StreamSize
        {
            get { return StreamSizeValue; }
            set
            {
                // No range check is made; zero or a negative size is stored and queued unchanged.
                PendingActions.Add(configuration =>
                {
                    configuration.StreamSize = value;
                });

                StreamSizeValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the error mode.
        /// </summary>
        /// <value>
        /// The error mode.
        /// </value>
        public ErrorModeType ErrorMode
        {
            get { return ErrorMode3; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.ErrorMode = value;
                });

                ErrorMode3 = value;
            }
        }

        /// <summary>
        /// Gets or sets the errors.
        /// </summary>
        /// <value>
        /// The errors.
        /// </value>
        public List<BulkOperationError> Errors
        {
            // The list instance itself is handed to each operation, not a copy, so errors added to
            // it there are visible through this getter.
            get { return ErrorList; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    // Assigning null queues null as well; nothing here creates an empty list in
                    // its place.
                    configuration.Errors = value;
                });

                ErrorList = value;
            }
        }

        /// <summary>
        /// Gets or sets the callback when the command is about to be executed.
        /// This is useful to retrieve the SQL Command for logging purpose.
        /// </summary>
        /// <value>
        /// The callback when the command is about to be executed.
        /// </value>
        public Action<BulkOperation> BulkOperationExecuting
        {
            // BulkOperationExecuting is backed by AfterOperationCallback; the field name does not
            // match the event, so go by this property when tracing which callback runs.
            get { return AfterOperationCallback; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.BulkOperationExecuting = value;
                });

                AfterOperationCallback = value;
            }
        }

        /// <summary>
        /// Gets or sets the callback when the command has been executed.
        /// This is useful to retrieve the number of row affected for logging purpose.
        /// </summary>
        /// <value>
        /// The callback when the command has been executed.
        /// </value>
        public Action<BulkOperation> BulkOperationExecuted
        {
            // BulkOperationExecuted is backed by BeforeOperationCallback; the field name does not
            // match the event, so go by this property when tracing which callback runs.
            get { return BeforeOperationCallback; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.BulkOperationExecuted = value;
                });

                BeforeOperationCallback = value;
            }
        }

        /// <summary>
        /// Gets or sets the callback when the delete from query command has been executed.
        /// </summary>
        /// <value>
        /// The callback when the delete from query command has been executed.
        /// </value>
        public Action<BulkOperation> DeleteFromQueryExecuted
        {
            get { return DeleteFromQueryExecutedHandler; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.DeleteFromQueryExecuted = value;
                });

                DeleteFromQueryExecutedHandler = value;
            }
        }

        /// <summary>
        /// Unlike the public options, this flag queues no action, so changing it affects only this
        /// options object and is not copied onto the bulk operations.
        /// </summary>
        internal bool ValidationSuppressed
        {
            get { return OptionFlag158; }
            set { OptionFlag158 = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to force SQL Query 'rows affected' validation.
        /// </summary>
        public bool ForceRowsAffectedValidation
        {
            get { return ForceRowsAffectedValidationFlag; }
            set
            {
                PendingActions.Add(configuration =>
                {
                    configuration.ForceRowsAffectedValidation = value;
                });

                ForceRowsAffectedValidationFlag = value;
            }
        }

        /// <summary>
        /// Gets or sets the merge staging table filter formula. For example "IsSoftDeleted = 0".
        /// </summary>
        public string MergeStagingTableFilterFormula
        {
            get { return MergeStagingFilter; }
            set
            {
                // The formula text is passed on unchanged, without parsing or escaping, so it must
                // be a valid filter for the staging table, such as "IsSoftDeleted = 0".
                PendingActions.Add(configurationBackup =>
                {
                    configurationBackup.MergeStagingTableFilterFormula = value;
                });
                MergeStagingFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets the insert staging table filter formula.
        /// </summary>
        public string InsertStagingTableFilterFormula
        {
            get { return InsertStagingFilter; }
            set
            {
                // As with the merge formula, the text is passed on as given; null or empty strings
                // are queued unchanged.
                PendingActions.Add(configurationBackup =>
                {
                    configurationBackup.InsertStagingTableFilterFormula = value;
                });
                InsertStagingFilter = value;
            }
        }

        /// <summary>
        /// Gets or sets the update staging table filter formula.
        /// </summary>
        public string UpdateStagingTableFilterFormula
        {
            get { return StringValue175; }
            set
            {
                // As with the merge formula, the text is passed on as given; null or empty strings
                // are queued unchanged.
                PendingActions.Add(configurationBackup =>
                {
                    configurationBackup.UpdateStagingTableFilterFormula = value;
                });
                StringValue175 = value;
            }
        }
    }
}
