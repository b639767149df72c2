/*
 * Builds SQL text with ':' bind variables and RETURNING ... INTO clauses for bulk delete, insert
 * and update statements, and binds each column to a parameter that carries one array of values for
 * many rows. Each Build*Command method first renames the lpy entries to "P_<index>", fills a
 * template once and caches the result, then adds input and output parameters. An Add*Array method
 * must run afterward. It fills those parameters from context.Source and sizes the output arrays to
 * the row count it stores in Context.loo. The cached strings, the loo count and the TableName, mwn
 * and mwo values written onto column mappings are the state shared between these calls.
 */
using Z.BulkOperations;
using Z.BulkOperations.Internal;
using Z.BulkOperations.Internal.InformationSchema;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

/// <summary>
/// Keeps per-instance SQL caches, so one builder serves one bulk operation shape; the first context
/// that builds a given statement decides its text for every later call.
/// </summary>
internal class BulkCommandBuilder
{
    #region Member & Function

    /// <summary>
    /// Templates use @(Model.X) placeholders that the builders fill with plain string.Replace. Any
    /// placeholder a builder does not replace stays in the SQL text as written.
    /// </summary>
    internal const string DeleteSqlTemplate = "DELETE FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin)";

    internal const string InsertSqlTemplate = "INSERT  INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames)) VALUES(@(Model.ParameterNames))";

    internal const string InsertReturningSqlTemplate = "INSERT  INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames)) VALUES(@(Model.ParameterNames)) RETURNING @(Model.ReturningName)";

    internal const string InsertDefaultSqlTemplate = "INSERT  INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default)";

    internal const string InsertDefaultReturningSqlTemplate = "INSERT  INTO @(Model.DestinationTableName) (@(Model.FirstColumn)) VALUES (default) RETURNING @(Model.ReturningName)";

    internal const string UpdateSqlTemplate = "UPDATE @(Model.DestinationTableName) SET @(Model.UpdateSetNameAndParameter) WHERE @(Model.PrimaryKeyStagingJoin)";

    internal const string UpdateReturningSqlTemplate = "UPDATE @(Model.DestinationTableName) SET @(Model.UpdateSetNameAndParameter) WHERE @(Model.PrimaryKeyStagingJoin) RETURNING @(Model.ReturningName)";

    /// <summary>
    /// The second line starts with "--", so the database reads it as an SQL comment; only the
    /// UPDATE with its RETURNING clause is executed.
    /// </summary>
    internal const string UpdateWithInsertSqlTemplate = "UPDATE @(Model.DestinationTableName) SET @(Model.UpdateSetNameAndParameter) WHERE @(Model.PrimaryKeyStagingJoin) RETURNING @(Model.ReturningName)\r\n--INSERT  INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames)) VALUES(@(Model.ParameterNames))";

    internal const string UpdateWithInsertReturningSqlTemplate = "UPDATE @(Model.DestinationTableName) SET @(Model.UpdateSetNameAndParameter) WHERE @(Model.PrimaryKeyStagingJoin) RETURNING @(Model.ReturningName)\r\n--INSERT  INTO @(Model.DestinationTableName) (@(Model.InsertColumnNames)) VALUES(@(Model.ParameterNames)) RETURNING @(Model.ReturningName)";

    /// <summary>
    /// Receives a freshly created parameter and a schema type code and sets the provider-specific
    /// type; it is a public field, so the default set in the constructor can be replaced before
    /// building.
    /// </summary>
    public Action<DbParameter, object> BindParameterValue;

    /// <summary>
    /// Each cache is filled on the first build and reused while non-empty; the destination table
    /// name is left out and substituted on every call.
    /// </summary>
    public string CachedDeleteSql;

    public string CachedInsertSql;

    public string CachedUpdateInsertSql;

    public string CachedUpdateSql;

    public string CachedUpsertSql;

    public string CachedReturnSql;

    public string CachedSyncSql;

    public string CachedUpdateSetClause;

    /// <summary>
    /// Parameter names are built with this prefix, but the SQL text writes ':' literally, so names
    /// and placeholders only match while this stays ":".
    /// </summary>
    public string ParameterPrefix = ":";

    public int CursorDbTypeCode = 112;

    /// <summary>
    /// Output parameter i is named with this prefix plus i, both in the RETURNING ... INTO text and
    /// in AddColumnParameters and ConfigureArrayBinding, so all three must agree.
    /// </summary>
    public string OutputParameterPrefix = "ZZZOUTPUT_";

    /// <summary>
    /// Target of the constant 1 that the update-with-insert RETURNING clause writes per updated
    /// row; it is bound with CursorDbTypeCode.
    /// </summary>
    public string IsUpdatedColumnName = "ZZZ_IS_UPDATED";


    public BulkCommandBuilder()
    {
        BindParameterValue = ProviderParameterSetters.SetOracleDataAccessDbType;
    }

    private string BuildOutputParameterName(ColumnMappingState column, int index)
    {
        // For index 2 this yields ":ZZZOUTPUT_2", matching the parameter AddColumnParameters adds
        // for the third lpg entry.
        return ":" + OutputParameterPrefix + index.ToString();
    }

    private string BuildOutputParameterInitializer(ColumnMappingState column, int index)
    {
        // Only a column whose schema type code converts to 107 gets an initializer such as
        // ":ZZZOUTPUT_0 := 0;"; every other column yields an empty string.
        if (Convert.ToInt32(column.SchemaColumn.DbType) == 107) return ":" + OutputParameterPrefix + index + " := 0;";
        return "";
    }

    public void AddBulkParameters(BulkContext context, DbCommand command, List<ColumnMappingState> columnMappings)
    {
        // For these three provider types the command is unwrapped first, and the parameters are
        // then added to the unwrapped command, not to the wrapper the caller passed.
        if (context.BulkOperation.Provider == ProviderType.HibernatingRhinosAppenderOracle || context.BulkOperation.Provider == ProviderType.HibernatingRhinosAppenderOracleManaged || context.BulkOperation.Provider == ProviderType.HibernatingRhinosAppenderOracleDevArt) command = SqlCeCommandAccessor.UnwrapCommand(command);
        if (context.BulkOperation.CustomProvider?.SetBindByName != null)
            context.BulkOperation.CustomProvider.SetBindByName.Invoke(command, true);
        else
        {
            // Without a custom setter, the command type must expose a BindByName or
            // PassParametersByName property; if it has neither, prop is null and SetValue throws.
            var prop = CoreExtensions.GetPropertyCore(command.GetType(), "BindByName");
            if (prop == null) prop = CoreExtensions.GetPropertyCore(command.GetType(), "PassParametersByName");
            prop.SetValue(command, true, null);
        }
        // Every other entry yields one input parameter named ParameterPrefix + TableName, so
        // TableName must already hold its "P_<index>" name when this runs.
        foreach (ColumnMappingState column in columnMappings)
        {
            // ZZZ_INDEX entries are skipped and get no parameter.
            if (column.TableName == "ZZZ_INDEX")
            {
                continue;
            }
            string parameterName = column.TableName;
            DbParameter parameter = command.CreateParameter();
            // The type is set before Size, and Size comes straight from the schema column.
            BindParameterValue(parameter, column.SchemaColumn.DbType);
            parameter.Size = column.SchemaColumn.Size;
            parameter.ParameterName = ParameterPrefix + parameterName;
            command.Parameters.Add(parameter);
        }
    }

    /// <summary>
    /// Adds one output parameter per lpg entry, using the entry's index in its name. These are the
    /// targets of the RETURNING ... INTO list that BuildReturningClause writes in the same order.
    /// </summary>
    public void AddColumnParameters(BulkContext context, DbCommand command, bool addIsUpdated = false)
    {
        for (int index = 0; index < context.BulkOperation.Context.lpg.Count; index++)
        {
            ColumnMappingState column = context.BulkOperation.Context.lpg[index];
            string parameterName = OutputParameterPrefix + index.ToString();
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = ParameterPrefix + parameterName;
            parameter.Size = column.SchemaColumn.Size;
            parameter.Direction = ParameterDirection.Output;
            BindParameterValue(parameter, column.SchemaColumn.DbType);
            command.Parameters.Add(parameter);
        }

        // Only the update-with-insert command asks for this extra parameter, matching the
        // ":ZZZ_IS_UPDATED" target its RETURNING clause writes when addIsUpdated is true.
        if (addIsUpdated)
        {
            string parameterName = IsUpdatedColumnName;
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = ParameterPrefix + parameterName;
            parameter.Direction = ParameterDirection.Output;
            BindParameterValue(parameter, CursorDbTypeCode);
            command.Parameters.Add(parameter);
        }
    }

    public void BuildDeleteCommand(BulkContext context, DbCommand command)
    {
        // Renaming keeps the list index, so ZZZ_INDEX entries leave gaps: a list of [A, ZZZ_INDEX,
        // B] becomes P_0, ZZZ_INDEX, P_2.
        for (int index = 0; index < context.BulkOperation.Context.lpy.Count; index++)
            if (context.BulkOperation.Context.lpy[index].TableName != "ZZZ_INDEX") context.BulkOperation.Context.lpy[index].TableName = "P_" + index.ToString();

        if (string.IsNullOrEmpty(CachedDeleteSql))
        {
            var sql = "DELETE FROM @(Model.DestinationTableName) WHERE @(Model.PrimaryKeyStagingJoin)";
            sql = sql.Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyStagingJoin(context));
            CachedDeleteSql = sql;
        }
        AddBulkParameters(context, command, context.BulkOperation.Context.lpp);
        // The table name is substituted after caching, so the same cached condition serves
        // whatever Context.myy holds on each call.
        command.CommandText = CachedDeleteSql.Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.myy);
    }

    public void BuildInsertCommand(BulkContext context, DbCommand command)
    {
        for (int index = 0; index < context.BulkOperation.Context.lpy.Count; index++)
            if (context.BulkOperation.Context.lpy[index].TableName != "ZZZ_INDEX") context.BulkOperation.Context.lpy[index].TableName = "P_" + index.ToString();

        if (string.IsNullOrEmpty(CachedInsertSql))
        {
            BulkOperation operation = context.BulkOperation;
            // A RETURNING clause is added when audit is on (IsAuditDisabled holds UseAudit) or lpg
            // has output columns.
            bool hasReturning = operation.IsAuditDisabled || operation.Context.lpg.Count > 0;
            string sql;
            // With no lpd columns, the default template inserts a single row of defaults into one
            // column and takes no bound values. The later replacements for column names and
            // parameter names then find nothing to change.
            if (operation.Context.lpd.Count > 0)
            {
                sql = hasReturning ? InsertReturningSqlTemplate : InsertSqlTemplate;
            }
            else
            {
                sql = hasReturning ? InsertDefaultReturningSqlTemplate : InsertDefaultSqlTemplate;
                // Uses lqo.lym when set, otherwise the first column of lqo.Columns; a table with
                // no columns would throw here.
                Column firstColumn = context.BulkOperation.Context.lqo.lym;
                if (firstColumn == null) firstColumn = context.BulkOperation.Context.lqo.Columns[0];
                sql = sql.Replace("@(Model.FirstColumn)", firstColumn.EscapedName);
            }
            sql = sql.Replace("@(Model.InsertColumnNames)", BuildInsertColumnNames(context)).Replace("@(Model.ParameterNames)", BuildParameterNames(context));
            if (hasReturning)
                sql = sql.Replace("@(Model.ReturningName)", BuildReturningClause(context, false));
            CachedInsertSql = sql;
        }
        // The list chosen here must match the one BuildInsertColumnNames and BuildParameterNames
        // read, so that every ':' placeholder in VALUES has a parameter.
        AddBulkParameters(context, command, context.BulkOperation.InsertIfNotExists ? context.BulkOperation.Context.lpy : context.BulkOperation.Context.lpd);
        AddColumnParameters(context, command, false);
        command.CommandText = CachedInsertSql.Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.myy);
    }

    public void BuildUpdateInsertCommand(BulkContext context, DbCommand command)
    {
        for (int index = 0; index < context.BulkOperation.Context.lpy.Count; index++)
            if (context.BulkOperation.Context.lpy[index].TableName != "ZZZ_INDEX") context.BulkOperation.Context.lpy[index].TableName = "P_" + index.ToString();

        if (string.IsNullOrEmpty(CachedUpdateInsertSql))
        {
            // Both branches below substitute the returning clause with the is-updated target. The
            // templates differ only in the commented-out INSERT line.
            var hasReturning = context.BulkOperation.IsAuditDisabled || context.BulkOperation.Context.lpg.Count > 0;
            string sql = (hasReturning ? UpdateWithInsertReturningSqlTemplate : UpdateWithInsertSqlTemplate);
            sql = sql.Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyStagingJoin(context)).Replace("@(Model.UpdateSetNameAndParameter)", BuildUpdateSetClause(context))
                     .Replace("@(Model.InsertColumnNames)", BuildInsertColumnNames(context))
                     .Replace("@(Model.ParameterNames)", BuildParameterNames(context));
            if (hasReturning)
                sql = sql.Replace("@(Model.ReturningName)", BuildReturningClause(context, true)).Replace("@(Model.ArrayBindingInitialize)", BuildArrayBindingInitialize(context));
            else sql = sql.Replace("@(Model.ReturningName)", BuildReturningClause(context, true));
            CachedUpdateInsertSql = sql;
        }

        // Input parameters come from lqb and then lpp, the columns the SET clause and the key
        // condition reference.
        AddBulkParameters(context, command, context.BulkOperation.Context.lqb);
        AddBulkParameters(context, command, context.BulkOperation.Context.lpp);
        // Passes true so the ":ZZZ_IS_UPDATED" target added to the RETURNING clause has a matching
        // output parameter.
        AddColumnParameters(context, command, true);
        command.CommandText = CachedUpdateInsertSql.Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.myy);
    }

    public void BuildUpdateCommand(BulkContext context, DbCommand command)
    {
        for (int index = 0; index < context.BulkOperation.Context.lpy.Count; index++)
            if (context.BulkOperation.Context.lpy[index].TableName != "ZZZ_INDEX") context.BulkOperation.Context.lpy[index].TableName = "P_" + index.ToString();

        if (string.IsNullOrEmpty(CachedUpdateSql))
        {
            BulkOperation operation = context.BulkOperation;
            var hasReturning = operation.IsAuditDisabled || operation.Context.lpg.Count > 0;
            string sql = (hasReturning ? UpdateReturningSqlTemplate : UpdateSqlTemplate);

            sql = sql.Replace("@(Model.PrimaryKeyStagingJoin)", BuildPrimaryKeyStagingJoin(context)).Replace("@(Model.UpdateSetNameAndParameter)", BuildUpdateSetClause(context));
            // The plain update template has no RETURNING placeholder, so only the returning
            // variant needs the output list; replacing the initializer placeholder changes nothing
            // when the text lacks it.
            if (hasReturning)
                sql = sql.Replace("@(Model.ReturningName)", BuildReturningClause(context, false)).Replace("@(Model.ArrayBindingInitialize)", BuildArrayBindingInitialize(context));
            CachedUpdateSql = sql;
        }
        AddBulkParameters(context, command, context.BulkOperation.Context.lqb);
        AddBulkParameters(context, command, context.BulkOperation.Context.lpp);
        // Passes false because this RETURNING clause has no is-updated target.
        AddColumnParameters(context, command, false);
        command.CommandText = CachedUpdateSql.Replace("@(Model.DestinationTableName)", context.BulkOperation.Context.myy);
    }

    /// <summary>
    /// Reads the next rows from context.Source and gives every listed parameter one array of values
    /// per column. The parameters must already exist on the command, so a Build*Command method has
    /// to run first.
    /// </summary>
    public void FillArrayParameters(BulkContext context, DbCommand command, List<ColumnMappingState> columnMappings)
    {
        columnMappings = columnMappings.Where(x => x.TableName != "ZZZ_INDEX").ToList();

        var valuesByColumn = new Dictionary<ColumnMappingState, List<object>>();
        foreach (ColumnMappingState column in columnMappings)
            valuesByColumn.Add(column, new List<object>());

        int rowCount = 0;
        // The row range is inclusive at both ends. For example, StartIndex = 10 and EndIndex = 14 gives 5
        // rows.
        for (int row = context.StartIndex; row <= context.EndIndex; row++)
        {
            // MoveNext is called once per row and its result is not checked, so the source must
            // hold at least EndIndex - StartIndex + 1 further rows.
            context.Source.MoveNext();
            foreach (ColumnMappingState column in columnMappings)
            {
                object value = context.Source.GetValue(column.Metadata);
                // DBNull values are stored as null inside the array.
                if (value == DBNull.Value)
                    valuesByColumn[column].Add(null);
                else
                    valuesByColumn[column].Add(value);
            }
            rowCount++;
        }

        foreach (ColumnMappingState column in columnMappings)
        {
            string parameterName = ParameterPrefix + column.TableName;
            // The lookup is by name, so a column whose TableName was not turned into a parameter
            // name by an earlier build throws here.
            command.Parameters[parameterName].Value = valuesByColumn[column].ToArray();
        }
        // The row count stored in loo sizes the output arrays in ConfigureArrayBinding, which
        // therefore must run after this method; a range with StartIndex greater than EndIndex
        // stores 0.
        context.BulkOperation.Context.loo = rowCount;
    }

    /// <summary>
    /// Prepares each output parameter to receive one value per row. It sets the direction to
    /// InputOutput and supplies an array of DBNull whose length is the row count that
    /// FillArrayParameters stored in loo.
    /// </summary>
    public void ConfigureArrayBinding(BulkContext context, DbCommand command, bool addIsUpdated = false)
    {
        for (int index = 0; index < context.BulkOperation.Context.lpg.Count; index++)
        {
            string parameterName = ParameterPrefix + OutputParameterPrefix + index.ToString();
            DbParameter parameter = command.Parameters[parameterName];
            var arrayBindSizeProperty = CoreExtensions.GetPropertyCore(parameter.GetType(), "ArrayBindSize");
            // Only parameter types that expose ArrayBindSize get per-row sizes; for loo = 3 and a
            // column size of 50 the array is [50, 50, 50], and Size is set to the row count.
            if (arrayBindSizeProperty != null)
            {
                parameter.Size = context.BulkOperation.Context.loo;
                int[] sizes = Enumerable.Range(0, context.BulkOperation.Context.loo).Select(x => context.BulkOperation.Context.lpg[index].SchemaColumn.Size).ToArray();
                arrayBindSizeProperty.SetValue(parameter, sizes, null);
            }

            object[] values = new object[context.BulkOperation.Context.loo];
            for (int row = 0; row < context.BulkOperation.Context.loo; row++)
                values[row] = DBNull.Value;

            // The direction switches from Output, as added by AddColumnParameters, to InputOutput
            // so the DBNull array is sent along as the initial value.
            parameter.Direction = ParameterDirection.InputOutput;
            command.Parameters[parameterName].Value = values;
        }

        // Must match the flag given to AddColumnParameters, since the parameter is looked up by
        // name and only exists when that call added it.
        if (addIsUpdated)
        {
            string parameterName = ParameterPrefix + IsUpdatedColumnName;
            DbParameter parameter = command.Parameters[parameterName];
            parameter.Direction = ParameterDirection.InputOutput;
            object[] values = new object[context.BulkOperation.Context.loo];
            for (int row = 0; row < values.Length; row++)
                values[row] = DBNull.Value;
            parameter.Value = values;
        }
    }

    /// <summary>
    /// Fills only the lpp parameters, the same list BuildDeleteCommand binds, and sets up no output
    /// arrays.
    /// </summary>
    public void AddInsertArrayParameters(BulkContext context, DbCommand command)
    {
        FillArrayParameters(context, command, context.BulkOperation.Context.lpp);
    }

    public void AddInsertArrays(BulkContext context, DbCommand command)
    {
        FillArrayParameters(context, command, context.BulkOperation.InsertIfNotExists ? context.BulkOperation.Context.lpy : context.BulkOperation.Context.lpd);
        ConfigureArrayBinding(context, command, false);
    }

    public void AddUpdateArrayParameters(BulkContext context, DbCommand command)
    {
        // Union drops entries that compare equal under the element type's equality, so a column
        // found in both lists is filled once.
        List<ColumnMappingState> columns = context.BulkOperation.Context.lqb.Union(context.BulkOperation.Context.lpp).ToList();
        FillArrayParameters(context, command, columns);
        // Passes true so the is-updated array is prepared alongside the output columns.
        ConfigureArrayBinding(context, command, true);
    }

    public void AddSynchronizeArrayParameters(BulkContext context, DbCommand command)
    {
        List<ColumnMappingState> columns = context.BulkOperation.Context.lqb.Union(context.BulkOperation.Context.lpp).ToList();
        FillArrayParameters(context, command, columns);
        ConfigureArrayBinding(context, command, false);
    }

    /// <summary>
    /// Pairs each lpg DataType with its output parameter by position. For two entries ID and VER
    /// with addIsUpdated true this gives "ID, VER, 1 INTO :ZZZOUTPUT_0, :ZZZOUTPUT_1,
    /// :ZZZ_IS_UPDATED".
    /// </summary>
    public string BuildReturningClause(BulkContext context, bool addIsUpdated = false)
    {
        var columnNames = (from x in context.BulkOperation.Context.lpg select x.DataType).ToList();
        var parameterNames = context.BulkOperation.Context.lpg.Select((x, index) => BuildOutputParameterName(x, index)).ToList();
        if (addIsUpdated)
        {
            columnNames.Add("1");
            parameterNames.Add(":" + IsUpdatedColumnName);
        }

        return string.Join(", ", columnNames) + " INTO " + string.Join(", ", parameterNames);
    }

    public string BuildArrayBindingInitialize(BulkContext context)
    {
        // Columns whose initializer is empty still add a line, so the joined text can contain
        // blank lines.
        var initializers = context.BulkOperation.Context.lpg.Select((x, index) => BuildOutputParameterInitializer(x, index)).ToList();
        return string.Join(Environment.NewLine, initializers);
    }

    public string BuildInsertColumnNames(BulkContext context)
    {
        IEnumerable<ColumnMappingState> source;
        // Only an Insert with InsertIfNotExists reads lpy; those entries are filtered on
        // DefaultValue, not on TableName.
        if (context.BulkOperation.ActionType != BulkOperationActionType.Insert || !context.BulkOperation.InsertIfNotExists)
            source = context.BulkOperation.Context.lpd;
        else
            source = context.BulkOperation.Context.lpy.Where(x => x.DefaultValue != "ZZZ_INDEX");

        // Each where clause applies only to its own action type and passes everything for the
        // others. BuildParameterNames repeats these filters exactly, so the column list and the
        // VALUES list stay aligned by position and must be changed together.
        var columnNames = (from x in source
                           where context.BulkOperation.ActionType != BulkOperationActionType.Insert || (!x.IsNotNull && (x.Mapping == null || !x.Mapping.IgnoreOnInsert))
                           where context.BulkOperation.ActionType != BulkOperationActionType.Merge || (!x.IsIncluded && (x.Mapping == null || !x.Mapping.IgnoreOnMergeInsert))
                           where context.BulkOperation.ActionType != BulkOperationActionType.Synchronize || (!x.IsKey && (x.Mapping == null || !x.Mapping.IgnoreOnSynchronizeInsert))
                           select x.DataType);

        return string.Join(", ", columnNames);
    }

    public string BuildParameterNames(BulkContext context)
    {
        IEnumerable<ColumnMappingState> source;
        if (context.BulkOperation.ActionType != BulkOperationActionType.Insert || !context.BulkOperation.InsertIfNotExists)
            source = context.BulkOperation.Context.lpd;
        else
            source = context.BulkOperation.Context.lpy.Where(x => x.DefaultValue != "ZZZ_INDEX");

        var columns = (from x in source
                       where context.BulkOperation.ActionType != BulkOperationActionType.Insert || (!x.IsNotNull && (x.Mapping == null || !x.Mapping.IgnoreOnInsert))
                       where context.BulkOperation.ActionType != BulkOperationActionType.Merge || (!x.IsIncluded && (x.Mapping == null || !x.Mapping.IgnoreOnMergeInsert))
                       where context.BulkOperation.ActionType != BulkOperationActionType.Synchronize || (!x.IsKey && (x.Mapping == null || !x.Mapping.IgnoreOnSynchronizeInsert))
                       select x).ToList();
        // FormulaInsert is rewritten into Mapping.mwn, and that text takes the place of the
        // column's bind variable in the VALUES list.
        foreach (ColumnMappingState column in from x in columns where x.Mapping != null && !string.IsNullOrEmpty(x.Mapping.FormulaInsert) select x)
        {
            column.Mapping.mwn = column.Mapping.FormulaInsert;

            foreach (var other in columns)
            {
                // References to a staging column are written either with or without quotes around
                // "StagingTable.", followed by its DefaultValue or DataType, and each is turned
                // into that column's bind variable. For example, "StagingTable.Price * 2", with a
                // column whose DefaultValue is Price and TableName is P_3, becomes ":P_3 * 2".
                column.Mapping.mwn = column.Mapping.mwn.Replace("StagingTable." + other.DefaultValue, ":" + other.TableName);
                column.Mapping.mwn = column.Mapping.mwn.Replace("\"StagingTable.\"" + other.DataType, ":" + other.TableName);
                column.Mapping.mwn = column.Mapping.mwn.Replace("\"StagingTable.\"" + other.DefaultValue, ":" + other.TableName);
                column.Mapping.mwn = column.Mapping.mwn.Replace("StagingTable." + other.DataType, ":" + other.TableName);
            }

            // Every remaining double quote becomes a single quote once all the column references
            // have been replaced.
            column.Mapping.mwn = column.Mapping.mwn.Replace("\"", "'");
        }
        return string.Join(", ", from x in columns select x.Mapping != null && !string.IsNullOrEmpty(x.Mapping.FormulaInsert) ? x.Mapping.mwn : ":" + x.TableName);
    }

    public string BuildPrimaryKeyStagingJoin(BulkContext context)
    {
        // Passes an empty row name; only the Insert branch below uses it, the other branches
        // compare against bind variables.
        return BuildPrimaryKeyJoinCondition(context, "");
    }

    public string BuildPrimaryKeyJoinCondition(BulkContext context, string tableRowName)
    {
        string condition;
        if (context.BulkOperation.ActionType == BulkOperationActionType.Insert)
        {
            // The null-tolerant comparison is used only when the null check is enabled, there are
            // at least two key columns and the column's schema reports IsIncluded; a single key
            // always gets a plain equality.
            if (context.BulkOperation.DisablePrimaryKeyNullCheck == false && context.BulkOperation.Context.lpp.Count > 1)
                condition = string.Join(" AND ", from x in context.BulkOperation.Context.lpp
                                                 select x.SchemaColumn != null && x.SchemaColumn.IsIncluded
                                                     ? "(" + context.BulkOperation.Context.myy + "." + x.DataType + " = " + tableRowName + "." + x.DataType + " OR (" + context.BulkOperation.Context.myy + "." + x.DataType + "  IS NULL AND "
                                                       + tableRowName + "." + x.DataType + " IS NULL))"
                                                     : context.BulkOperation.Context.myy + "." + x.DataType + " = " + tableRowName + "." + x.DataType);
            else
                condition = string.Join(" AND ",
                    from x in context.BulkOperation.Context.lpp
                    select context.BulkOperation.Context.myy + "." + x.DataType + " = " + tableRowName
                        + "." + x.DataType);
        }
        else if (context.BulkOperation.DisablePrimaryKeyNullCheck == false && context.BulkOperation.Context.lpp.Count > 1)
            condition = string.Join(" AND ", from x in context.BulkOperation.Context.lpp
                                             select x.SchemaColumn != null && x.SchemaColumn.IsIncluded
                                                 ? "(" + x.DataType + " = :" + x.TableName + " OR (" + x.DataType + " IS NULL AND :" + x.TableName + " IS NULL))"
                                                 : x.DataType + " = :" + x.TableName);
        else
            condition = string.Join(" AND ", from x in context.BulkOperation.Context.lpp
                                             select x.DataType + " = :" + x.TableName);

        // Update and Delete can narrow the match further. Each lpj or lpl column must be equal or
        // null on both sides. The lpk or lpm columns are joined with OR, so at least one of them
        // must differ, counting null against non-null as a difference.
        if (context.BulkOperation.ActionType == BulkOperationActionType.Update)
        {
            if (context.BulkOperation.Context.lpj.Count > 0)
                condition += " AND " + string.Join(" AND ", from x in context.BulkOperation.Context.lpj
                                                            select string.Format("(({0} IS NULL AND :{1} IS NULL) OR {0} = :{1})", x.DataType, x.TableName));
            if (context.BulkOperation.Context.lpk.Count > 0)
                condition += " AND (" + string.Join(" OR ", from x in context.BulkOperation.Context.lpk
                                                             select string.Format("(({0} IS NULL AND :{1} IS NOT NULL) OR ({0} IS NOT NULL AND :{1} IS NULL) OR {0} <> :{1})", x.DataType, x.TableName)) + ")";
        }
        else if (context.BulkOperation.ActionType == BulkOperationActionType.Delete)
        {
            if (context.BulkOperation.Context.lpl.Count > 0)
                condition += " AND " + string.Join(" AND ", from x in context.BulkOperation.Context.lpl
                                                            select string.Format("(({0} IS NULL AND :{1} IS NULL) OR {0} = :{1})", x.DataType, x.TableName));
            if (context.BulkOperation.Context.lpm.Count > 0)
                condition += " AND (" + string.Join(" OR ", from x in context.BulkOperation.Context.lpm
                                                             select string.Format("(({0} IS NULL AND :{1} IS NOT NULL) OR ({0} IS NOT NULL AND :{1} IS NULL) OR {0} <> :{1})", x.DataType, x.TableName)) + ")";

            // Staging references become bare ':' bind variables and destination references become
            // bare column names. For example, "DestinationTable.Status <> StagingTable.Status"
            // turns into "Status <> :Status", which is ANDed onto the condition.
            if (!string.IsNullOrEmpty(context.BulkOperation.DeleteMatchedAndFormula))
            {
                var formula = context.BulkOperation.DeleteMatchedAndFormula;
                formula = formula.Replace("\"StagingTable.\"", ":");
                formula = formula.Replace("StagingTable.", ":");
                formula = formula.Replace("\"DestinationTable.\"", "");
                formula = formula.Replace("DestinationTable.", "");
                condition = condition + " AND (" + formula + ")";
            }
        }
        return condition;
    }

    /// <summary>
    /// Cached on its own, so every statement built by this instance reuses the first SET clause
    /// even when called from a different command builder.
    /// </summary>
    public string BuildUpdateSetClause(BulkContext context)
    {
        if (string.IsNullOrEmpty(CachedUpdateSetClause))
        {
            // Columns are kept only if they pass the filter for the current action type. The
            // Update, Merge and Synchronize filters each check their own read-only or skip flag
            // and their own IgnoreOn*Update mapping setting.
            var columns = (from x in context.BulkOperation.Context.lqb
                           where context.BulkOperation.ActionType != BulkOperationActionType.Update || (!x.IsReadOnly && (x.Mapping == null || !x.Mapping.IgnoreOnUpdate))
                           where context.BulkOperation.ActionType != BulkOperationActionType.Merge || (!x.IsSkipped && (x.Mapping == null || !x.Mapping.IgnoreOnMergeUpdate))
                           where context.BulkOperation.ActionType != BulkOperationActionType.Synchronize || (!x.IsGenerated && (x.Mapping == null || !x.Mapping.IgnoreOnSynchronizeUpdate))
                           select x).ToList();
            // FormulaUpdate is rewritten into Mapping.mwo. Staging references become the other
            // column's bind variable, and destination references become its plain column name,
            // since the UPDATE targets that table.
            foreach (var column in columns.Where(x => x.Mapping != null && !string.IsNullOrEmpty(x.Mapping.FormulaUpdate)))
            {
                column.Mapping.mwo = column.Mapping.FormulaUpdate;

                foreach (var other in columns)
                {
                    column.Mapping.mwo = column.Mapping.mwo.Replace("StagingTable." + other.DefaultValue, ":" + other.TableName);
                    column.Mapping.mwo = column.Mapping.mwo.Replace("\"StagingTable.\"" + other.DataType, ":" + other.TableName);
                    column.Mapping.mwo = column.Mapping.mwo.Replace("\"StagingTable.\"" + other.DefaultValue, ":" + other.TableName);
                    column.Mapping.mwo = column.Mapping.mwo.Replace("StagingTable." + other.DataType, ":" + other.TableName);
                    column.Mapping.mwo = column.Mapping.mwo.Replace("DestinationTable." + other.DefaultValue, other.DataType);
                    column.Mapping.mwo = column.Mapping.mwo.Replace("\"DestinationTable.\"" + other.DataType, other.DataType);
                    column.Mapping.mwo = column.Mapping.mwo.Replace("\"DestinationTable.\"" + other.DefaultValue, other.DataType);
                    column.Mapping.mwo = column.Mapping.mwo.Replace("DestinationTable." + other.DataType, other.DataType);
                }
            }

            // Columns are joined in list order, so the SET order follows lqb.
            CachedUpdateSetClause = string.Join(", ", from x in columns select BuildUpdateAssignment(context, x));
        }
        return CachedUpdateSetClause;
    }

    private string BuildUpdateAssignment(BulkContext context, ColumnMappingState column)
    {
        BulkOperation operation = context.BulkOperation;
        // When Mapping.jwy is non-empty, the assignment uses the rewritten mwo text in place of a
        // bind variable.
        if (column.Mapping != null && !string.IsNullOrEmpty(column.Mapping.jwy))
            return column.DataType + " = " + column.Mapping.mwo;

        // Checked before the destination-first form, so when both apply this one wins. "NAME =
        // COALESCE(:P_2, NAME)" keeps the current value whenever the incoming value is null.
        if (column.Mapping != null && column.Mapping.FormulaType == ColumnMappingFormulaType.UpdateIfNotNull
            || operation.ActionType == BulkOperationActionType.Update && operation.OnUpdateUseCoalesce
            || operation.ActionType == BulkOperationActionType.Merge && operation.OnMergeUpdateUseCoalesce
            || operation.ActionType == BulkOperationActionType.Synchronize && operation.OnSynchronizeUpdateUseCoalesce
            || operation.ActionType == BulkOperationActionType.Update && column.IsDirty
            || operation.ActionType == BulkOperationActionType.Merge && column.IsFlagged
            || operation.ActionType == BulkOperationActionType.Synchronize && column.IsHidden)
            return column.DataType + " = COALESCE(:" + column.TableName + ", " + column.DataType + ")";

        // The reverse order, "NAME = COALESCE(NAME, :P_2)", writes the incoming value only where
        // the destination is null now.
        if (operation.ActionType == BulkOperationActionType.Update && operation.OnUpdateUseCoalesceDestination
            || operation.ActionType == BulkOperationActionType.Merge && operation.OnMergeUpdateUseCoalesceDestination
            || operation.ActionType == BulkOperationActionType.Synchronize && operation.OnSynchronizeUpdateUseCoalesceDestination
            || operation.ActionType == BulkOperationActionType.Update && column.IsLocked
            || operation.ActionType == BulkOperationActionType.Merge && column.log
            || operation.ActionType == BulkOperationActionType.Synchronize && column.IsVisible)
            return column.DataType + " = COALESCE(" + column.DataType + ", :" + column.TableName + ")";

        // Plain case: the column always takes the bound value, including null.
        return column.DataType + " = :" + column.TableName;
    }
    #endregion
}
