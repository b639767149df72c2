namespace Z.BulkOperations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;

    /// <summary>
    /// Represents common options to execute a bulk operation like the connection, the timeout, etc.
    /// </summary>
    public partial class BulkOperationOptions : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name of the input properties used to select the data.
        /// </summary>
        /// <value>
        /// The name of the input properties.
        /// </value>
        public List<string> OnMergeInsertInputNames
        {
            // Every setter below follows one pattern: store the value in the backing field, then
            // queue a lambda that reassigns the same property on another options object. Replaying
            // PendingActions in order reproduces each assignment, so a value set twice is applied
            // twice and the last one wins.
            get { return ColumnNameList35; }
            set
            {
                ColumnNameList35 = value;
                // The lambda captures the list reference, not a copy, so items added to this list
                // after assignment are also seen by the replayed target.
                PendingActions.Add(x => x.OnMergeInsertInputNames = value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the input properties used to select the data.
        /// </summary>
        /// <value>
        /// The name of the input properties.
        /// </value>
        public List<string> OnSynchronizeUpdateInputNames
        {
            get { return ColumnNameList36; }
            set
            {
                ColumnNameList36 = value;
                PendingActions.Add(x => x.OnSynchronizeUpdateInputNames = value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the input properties used to select the data.
        /// </summary>
        /// <value>
        /// The name of the input properties.
        /// </value>
        public List<string> OnSynchronizeInsertInputNames
        {
            get { return ColumnNameList37; }
            set
            {
                ColumnNameList37 = value;
                PendingActions.Add(x => x.OnSynchronizeInsertInputNames = value);
            }
        }

        /// <summary>
        /// Gets or sets the names of the columns with a staging table formula.
        /// </summary>
        /// <value>
        /// The names of the columns with a staging table formula.
        /// </value>
        public List<string> ColumnStagingTableFormulaNames
        {
            get { return ColumnNameList38; }
            set
            {
                ColumnNameList38 = value;
                PendingActions.Add(x => x.ColumnStagingTableFormulaNames = value);
            }
        }

        /// <summary>
        /// Gets or sets the names of the columns to ignore on output.
        /// </summary>
        /// <value>
        /// The names of the columns to ignore on output.
        /// </value>
        public List<string> IgnoreColumnOutputNames
        {
            get { return ColumnNameList39; }
            set
            {
                ColumnNameList39 = value;
                PendingActions.Add(x => x.IgnoreColumnOutputNames = value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the command parameter add the RowIndex suffix.
        /// </summary>
        /// <value>
        ///   <c>true</c> if command parameter add the RowIndex suffix; otherwise, <c>false</c>.
        /// </value>
        public bool CommandParameterAddRowIndex
        {
            // Backed by AddRowIndexOnCommand; the property name and field name differ, so search
            // by the field when tracing uses.
            get { return AddRowIndexOnCommand; }
            set
            {
                AddRowIndexOnCommand = value;
                PendingActions.Add(x => x.CommandParameterAddRowIndex = value);
            }
        }

        /// <summary>
        /// Gets or sets the command parameter prefix.
        /// </summary>
        /// <value>
        /// The command parameter prefix.
        /// </value>
        public string CommandParameterPrefix
        {
            get { return CommandPrefixValue; }
            set
            {
                CommandPrefixValue = value;
                PendingActions.Add(x => x.CommandParameterPrefix = value);
            }
        }

        /// <summary>
        /// Gets or sets the command parameter suffix.
        /// </summary>
        /// <value>
        /// The command parameter suffix.
        /// </value>
        public string CommandParameterSuffix
        {
            get { return CommandSuffixValue; }
            set
            {
                CommandSuffixValue = value;
                PendingActions.Add(x => x.CommandParameterSuffix = value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the operation uses compilation.
        /// </summary>
        /// <value>
        ///   <c>true</c> if use compile; otherwise, <c>false</c>.
        /// </value>
        public bool UseCompile
        {
            get { return CompileEnabled; }
            set
            {
                CompileEnabled = value;
                PendingActions.Add(x => x.UseCompile = value);
            }
        }

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public virtual DbConnection? Connection
        {
            get { return ConnectionValue; }
            set
            {
                ConnectionValue = value;
                // The same DbConnection instance is handed to the replayed target, not a new
                // connection, so both objects hold one connection.
                PendingActions.Add(x => x.Connection = value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the database connection. e.g. "MyDbConnectionContext".
        /// </summary>
        /// <value>The name of the database connection.</value>
        public string? ConnectionName
        {
            get { return ConnectionNameValue; }
            set
            {
                ConnectionNameValue = value;
                PendingActions.Add(x => x.ConnectionName = value);
            }
        }

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string? ConnectionString
        {
            get { return ConnectionStringValue; }
            set
            {
                ConnectionStringValue = value;
                PendingActions.Add(x => x.ConnectionString = value);
            }
        }

        /// <summary>
        /// Gets or sets the connection factory.
        /// </summary>
        /// <value>The connection factory.</value>
        public Func<DbConnection>? ConnectionFactory
        {
            get { return ConnectionFactoryValue; }
            set
            {
                ConnectionFactoryValue = value;
                // The delegate is stored, not invoked; each replay passes the same factory
                // instance along.
                PendingActions.Add(x => x.ConnectionFactory = value);
            }
        }

        /// <summary>
        /// Gets or sets the custom provider.
        /// </summary>
        /// <value>The custom provider.</value>
        public CustomProvider CustomProvider
        {
            // A null CustomProviderValue falls back to BulkOperationManager.CustomProvider on
            // every read, so the shared setting applies until this instance sets its own value.
            get { return CustomProviderValue ?? BulkOperationManager.CustomProvider; }
            set
            {
                // Assigning null is stored and queued like any other value; reads then fall back
                // to the shared provider again, and so does the replayed target.
                CustomProviderValue = value;
                PendingActions.Add(x => x.CustomProvider = value);
            }
        }

        /// <summary>
        /// Gets or sets the data source used for the bulk operation.
        /// </summary>
        /// <value>
        /// The data source.
        /// </value>
        public object? DataSource
        {
            get { return DataSourceValue; }
            set
            {
                DataSourceValue = value;
                // The lambda captures the source object itself, so the replayed target sees the
                // same data, including any changes made to it later.
                PendingActions.Add(x => x.DataSource = value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if Debug mode is active or not.
        /// </summary>
        public bool Debug1
        {
            // Backed by DebugEnabled; the property keeps its numbered name and is replayed under
            // that name.
            get { return DebugEnabled; }
            set
            {
                DebugEnabled = value;
                PendingActions.Add(x => x.Debug1 = value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        public string DestinationTableName
        {
            get { return DestinationTableValue; }
            set
            {
                DestinationTableValue = value;
                PendingActions.Add(x => x.DestinationTableName = value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the schema.
        /// </summary>
        /// <value>
        /// The name of the schema.
        /// </value>
        public string DestinationSchemaName
        {
            // Schema name lives in ContainerNameValue; this is the only property that writes that
            // field.
            get { return ContainerNameValue; }
            set
            {
                ContainerNameValue = value;
                PendingActions.Add(x => x.DestinationSchemaName = value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to disable the check to escape the dot of a table name.
        /// </summary>
        /// <value>
        ///   <c>true</c> if to use dot in a table name; otherwise <c>false</c>.
        /// </value>
        public bool DisableDotCheckForEscapeTableName
        {
            get { return DotCheckDisabled; }
            set
            {
                DotCheckDisabled = value;
                PendingActions.Add(x => x.DisableDotCheckForEscapeTableName = value);
            }
        }
        #endregion

        /// <summary>
        /// Internal alias over IsClosed with no PendingActions entry, so this flag stays local and
        /// is never replayed onto another options object.
        /// </summary>
        internal bool IsClosed2
        {
            get => IsClosed;

            set => IsClosed = value;
        }

        /// <summary>
        /// Include the graph and perform the operations.
        /// </summary>
        public bool IncludeGraph
        {
            // Expression-bodied getter reads GraphIncluded; the setter still queues an action,
            // unlike IsClosed2 and NameMapping.
            get => GraphIncluded;

            set
            {
                GraphIncluded = value;
                PendingActions.Add(x => x.IncludeGraph = value);
            }
        }

        /// <summary>
        /// The callback is stored and queued like the other settings; nothing in this class invokes
        /// it.
        /// </summary>
        public Action<BulkOperation>? IncludeGraphOperationBuilder
        {
            get => BulkOperationCallback;

            set
            {
                BulkOperationCallback = value;
                PendingActions.Add(x => x.IncludeGraphOperationBuilder = value);
            }
        }

        /// <summary>
        /// NameMapping does not add to PendingActions, so changes to it are not carried over when
        /// the queued actions are replayed.
        /// </summary>
        internal Dictionary<string, string> NameMapping { get => ColumnAliasMap; set => ColumnAliasMap = value; }
    }
}
