using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Data.SqlClient;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

namespace Z.EntityFramework.Plus
{
    /// <summary>
    ///     A bulk contains builder.
    /// </summary>
    /// <typeparam name="T">Type of the.</typeparam>
    [SuppressMessage("ReSharper", "RedundantAssignment")]
    [SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
    [SuppressMessage("ReSharper", "RedundantCast")]
    public class WhereBulkContainsBuilder<T> : WhereBulkContainsBuilder where T : class
    {
        /// <summary>
        /// Alias of the index column added to the selected columns.
        /// </summary>
        internal const string IndexAliasName = "3767e648_8587_4d3f_8d38_1beb23ef0017";

        /// <summary>
        ///     The is PostgreSQL.
        /// </summary>
        public bool IsPostgreSQL;

        /// <summary>
        ///     The template command text builder is not contains.
        /// </summary>
        public const string TemplateCommandTextBuilderIsNotContains =
            "( \r\nSELECT  @(Model.asGuidTable).*  \r\nFROM  @(Model.fromTableName) AS @(Model.asGuidTable)\r\nWHERE NOT EXISTS ( SELECT 1 \r\nFROM  @(Model.nameTempTable) AS @(Model.asGuidTemp) \r\nWHERE  @(Model.joinKey) ))";

        /// <summary>
        ///     The template command text builder.
        /// </summary>
        public const string TemplateCommandTextBuilder =
            "( \r\nSELECT @(Model.AddZZZ_Index) @(Model.asGuidTable).*\r\nFROM @(Model.fromTableName) AS @(Model.asGuidTable)\r\nINNER JOIN @(Model.nameTempTable) AS @(Model.asGuidTemp)\r\nON @(Model.joinKey) )";

        /// <summary>
        ///     The template command text nothing builder.
        /// </summary>
        public const string TemplateCommandTextNothingBuilder =
            "( \r\nSELECT @(Model.asGuidTable).* \r\nFROM @(Model.fromTableName) AS @(Model.asGuidTable)\r\nWHERE @(Model.joinKey) )";

        /// <summary>
        ///     The template command text builder is not contains temporal.
        /// </summary>
        public const string TemplateCommandTextBuilderIsNotContainsTemporal =
            "( \r\nSELECT  @(Model.asGuidTable).*   @(Model.TemporalColumn)\r\nFROM  @(Model.fromTableName) AS @(Model.asGuidTable)\r\nWHERE NOT EXISTS ( SELECT 1 \r\nFROM  @(Model.nameTempTable) AS @(Model.asGuidTemp) \r\nWHERE  @(Model.joinKey) ))";

        /// <summary>
        ///     The template command text builder temporal.
        /// </summary>
        public const string TemplateCommandTextBuilderTemporal =
            "( \r\nSELECT @(Model.AddZZZ_Index) @(Model.asGuidTable).*  @(Model.TemporalColumn)\r\nFROM @(Model.fromTableName) AS @(Model.asGuidTable)\r\nINNER JOIN @(Model.nameTempTable) AS @(Model.asGuidTemp)\r\nON @(Model.joinKey) )";

        /// <summary>
        ///     The template command text nothing builder temporal.
        /// </summary>
        public const string TemplateCommandTextNothingBuilderTemporal =
            "( \r\nSELECT @(Model.asGuidTable).*  @(Model.TemporalColumn)\r\nFROM @(Model.fromTableName) AS @(Model.asGuidTable)\r\nWHERE @(Model.joinKey) )";

        /// <summary>
        /// Gets the key used by the HashCode to identify this instance.
        /// </summary>
        /// <returns>A System.String that represents the current System.Object.</returns>
        public override string GetKey()
        {
            // The key combines the element type with internalKey, so builders that differ in
            // either get different cache entries.
            return string.Format("IsIn;{0};{1}", typeof(T), internalKey);
        }

        /// <summary>
        /// Gets the type define for this instance.
        /// </summary>
        /// <returns>A System.Type that represents the current type.</returns>
        public override Type GetTypeOf()
        {
            return typeof(T);
        }

        /// <summary>
        ///     Command text builder postgre sql.
        /// </summary>
        /// <param name="schema">      The schema.</param>
        /// <param name="tableName">   Name of the table.</param>
        /// <param name="nameTempTable">          Name of the name temporary table.</param>
        /// <param name="KeyNamesBD">  The key names bd.</param>
        /// <param name="commandText"> The command text.</param>
        /// <param name="isLast">      True if is last, false if not.</param>
        /// <param name="isNotContains"> True if is not contains.</param>
        /// <returns>A string.</returns>
        [SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
        public static string CommandTextBuilderPostgreSQL(string schema, string tableName, string nameTempTable,
            List<string> KeyNamesBD, string commandText, bool isLast, bool isNotContains, bool addZZZIndex)
        {
            var tableNameWithSchema = "\"" + tableName + "\" AS ";
            var realTableName = "\"" + tableName + "\"";
            var schemaPrefix = "\"" + schema + "\".";

            realTableName = schemaPrefix + realTableName;

            // The probes run from most to least qualified, so the longest spelling present in the
            // command text is the one replaced. A shorter match would leave a dangling schema
            // prefix. IndexOf > 0 means a match at position 0 is treated as not found.
            if (commandText.IndexOf(schemaPrefix + tableNameWithSchema) > 0)
            {
                tableNameWithSchema = schemaPrefix + tableNameWithSchema;
            }
            else if (commandText.IndexOf(schema + "." + tableNameWithSchema) > 0)
            {
                tableNameWithSchema = schema + "." + tableNameWithSchema;
                realTableName = schema + "." + realTableName;
            }
            else if (commandText.IndexOf(schema + "." + tableName) > 0)
            {
                tableNameWithSchema = schema + "." + tableName + " AS ";
                realTableName = schema + "." + tableName;
            }
            else if (commandText.IndexOf(tableNameWithSchema) <= 0 && commandText.IndexOf(tableName) > 0)
            {
                if (schema == null)
                {
                    tableNameWithSchema = tableName + " AS ";
                    realTableName = tableName + (string.IsNullOrEmpty(tableName) ? "" : "");
                }
            }

            // If no spelling of the table was found, the rewrite cannot happen, so this throws
            // instead of returning unchanged text that would silently skip the filter.
            if (commandText.IndexOf(tableNameWithSchema) <= 0)
            {
                throw new Exception("Oops! The following table name `" + tableNameWithSchema +
                                    "` has not been found in the command text for the `WhereBulkContains` features.");
            }

            // Fresh GUID-based aliases avoid clashing with aliases already in the generated SQL or
            // with other builders' aliases.
            var asGuidTable = "\"ZZZ_" + Guid.NewGuid().ToString().Replace("-", "_") + "\"";
            var asGuidTemp = "\"ZZZ_" + Guid.NewGuid().ToString().Replace("-", "_") + "\"";

            // Each key column adds one equality, joined with AND. For example, keys Id and Code
            // give "t."Id" = s."Id" AND t."Code" = s."Code"".
            var joinKey = string.Join(" AND ", KeyNamesBD.Select(x => asGuidTable + ".\"" + x + "\" = " + asGuidTemp + ".\"" + x + "\""));

            var newTemplateCommandText = (isNotContains ? TemplateCommandTextBuilderIsNotContains : TemplateCommandTextBuilder)
                .Replace("@(Model.asGuidTable)", asGuidTable)
                .Replace("@(Model.fromTableName)", realTableName)
                .Replace("@(Model.nameTempTable)", nameTempTable.ToString())
                .Replace("@(Model.asGuidTemp)", asGuidTemp)
                .Replace("@(Model.joinKey)", joinKey)
                .Replace("@(Model.AddZZZ_Index)", addZZZIndex ? asGuidTemp + ".\"zzz_index\" AS \"" + IndexAliasName +
                                                "\"," : "");

            // The match ends with " AS ", so the replacement ends the same way and the alias that
            // follows in the command text still names the derived table.
            return commandText.Replace(tableNameWithSchema, newTemplateCommandText + "  AS ");
        }

        /// <summary>
        ///     Command text nothing builder postgre sql.
        /// </summary>
        /// <param name="schema">      The schema.</param>
        /// <param name="tableName">   Name of the table.</param>
        /// <param name="commandText"> The command text.</param>
        /// <param name="isLast">      True if is last, false if not.</param>
        /// <returns>A string.</returns>
        public string CommandTextNothingBuilderPostgreSQL(string schema, string tableName, string commandText, bool isLast)
        {
            var tableNameWithSchema = "\"" + tableName + "\" AS ";
            var realTableName = "\"" + tableName + "\"";
            var schemaPrefix = "\"" + schema + "\".";

            realTableName = schemaPrefix + realTableName;

            if (commandText.IndexOf(schemaPrefix + tableNameWithSchema) > 0)
            {
                tableNameWithSchema = schemaPrefix + tableNameWithSchema;
            }
            else if (commandText.IndexOf(schema + "." + tableNameWithSchema) > 0)
            {
                tableNameWithSchema = schema + "." + tableNameWithSchema;
                realTableName = schema + "." + realTableName;
            }
            else if (commandText.IndexOf(schema + "." + tableName) > 0)
            {
                tableNameWithSchema = schema + "." + tableName + " AS ";
                realTableName = schema + "." + tableName;
            }
            else if (commandText.IndexOf(tableNameWithSchema) <= 0 && commandText.IndexOf(tableName) > 0)
            {
                if (schema == null)
                {
                    tableNameWithSchema = tableName + " AS ";
                    realTableName = tableName + (string.IsNullOrEmpty(tableName) ? "" : "");
                }
            }

            if (commandText.IndexOf(tableNameWithSchema) <= 0)
            {
                throw new Exception("Oops! The following table name `" + tableNameWithSchema +
                                    "` has not been found in the command text for the `WhereBulkContains` features.");
            }

            // The schema prefix is applied once more if the quoted-schema form is present, so the
            // replacement covers the full spelling.
            tableNameWithSchema = commandText.IndexOf(schemaPrefix + tableNameWithSchema) > 0
                ? schemaPrefix + tableNameWithSchema
                : tableNameWithSchema;

            var asGuidTable = "\"ZZZ_" + Guid.NewGuid().ToString().Replace("-", "_") + "\"";

            // With no entities, the result is a constant predicate: "not contains" keeps every row
            // (1 = 1) and "contains" keeps none (1 = 0). No temporary table is needed.
            var joinKey = IsNotContains ? "1 = 1" : "1 = 0";

            var newTemplateCommandText = TemplateCommandTextNothingBuilder
                .Replace("@(Model.asGuidTable)", asGuidTable)
                .Replace("@(Model.fromTableName)", realTableName)
                .Replace("@(Model.joinKey)", joinKey);


            // The match ends with " AS ", so the replacement ends the same way and the alias that
            // follows in the command text still names the derived table.
            return commandText.Replace(tableNameWithSchema, newTemplateCommandText + "  AS ");
        }

        /// <summary>
        ///     Command text builder SQL.
        /// </summary>
        /// <param name="schema">      The schema.</param>
        /// <param name="tableName">   Name of the table.</param>
        /// <param name="nameTempTable">          Name of the name temporary table.</param>
        /// <param name="KeyNamesBD">  The key names bd.</param>
        /// <param name="commandText"> The command text.</param>
        /// <param name="isLast">      True if is last, false if not.</param>
        /// <param name="isNotContains"> True if is not contains.</param>
        /// <param name="isNotCTE">    True if this feature should not use CTE</param>
        /// <param name="temporalName">Name of the temporal.</param>
        /// <returns>A string.</returns>
        [SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
        public static string CommandTextBuilderSQL(string schema, string tableName, string nameTempTable,
            List<string> KeyNamesBD, string commandText, bool isLast, bool isNotContains, bool isNotCTE,
            bool addZZZIndex, Tuple<string, string> temporalName)
        {
            var schemaPrefix = "[" + schema + "].";
            var tableNameWithSchema = "[" + tableName + "] AS [";
            var realTableName = schemaPrefix + "[" + tableName + "]";

            // The probes check the bracketed schema first, then the unbracketed schema, and
            // otherwise use the bare "[table] AS [" form.
            if (commandText.IndexOf(schemaPrefix + tableNameWithSchema) > 0)
            {
                tableNameWithSchema = schemaPrefix + tableNameWithSchema;
            }
            else if (commandText.IndexOf(schema + "." + tableNameWithSchema) > 0)
            {
                tableNameWithSchema = schema + "." + tableNameWithSchema;
                realTableName = schema + "." + realTableName;
            }

            // If no spelling of the table was found, the rewrite cannot happen, so this throws
            // instead of returning unchanged text that would silently skip the filter.
            if (commandText.IndexOf(tableNameWithSchema) <= 0)
            {
                throw new Exception("Oops! The following table name `" + tableNameWithSchema +
                                    "` has not been found in the command text for the `WhereBulkContains` features.");
            }

            // Fresh GUID-based aliases avoid clashing with aliases already in the generated SQL or
            // with another builder's aliases in the same command. The dashes become underscores so
            // the name stays a plain identifier.
            var asGuidTable = "[ZZZ_" + Guid.NewGuid().ToString().Replace("-", "_") + "]";
            var asGuidTemp = "[ZZZ_" + Guid.NewGuid().ToString().Replace("-", "_") + "]";
            var asGuidCTE = "CTE_" + Guid.NewGuid().ToString().Replace("-", "_");
            var asGuidTemporalColumn = "";

            // For temporal tables, the two period columns are appended after "*" so they are still
            // selected explicitly by the derived table.
            if (temporalName != null)
            {
                asGuidTemporalColumn = ", " + asGuidTable + ".[" + temporalName.Item1 + "], " + asGuidTable + ".[" + temporalName.Item2 + "]";
            }

            // Only for composite keys with CheckForNullableKeyValue set, two NULLs in the same key
            // column also count as a match, since "=" alone is never true for NULL. For example,
            // keys (A, B) give "(t.[A] = s.[A] OR (t.[A] IS NULL AND s.[A] IS NULL)) AND (t.[B] =
            // ...)".
            var joinKey = WhereBulkContainsBuilder.CheckForNullableKeyValue && KeyNamesBD.Count > 1
                //For nullable type (int? and long?) we need to check if value are null (otherwise it's will not work)
                ? string.Join(" AND ", KeyNamesBD.Select(x => "(" + asGuidTable + ".[" + x + "] = " + asGuidTemp + ".[" + x + "] OR (" + asGuidTable + ".[" + x + "] IS NULL AND " + asGuidTemp + ".[" + x + "] IS NULL))"))
                : string.Join(" AND ", KeyNamesBD.Select(x => asGuidTable + ".[" + x + "] = " + asGuidTemp + ".[" + x + "]"));


            var templateCommandTextBuilder = "";
            if (isNotContains)
            {
                if (temporalName != null)
                {
                    templateCommandTextBuilder = TemplateCommandTextBuilderIsNotContainsTemporal;
                }
                else
                {
                    templateCommandTextBuilder = TemplateCommandTextBuilderIsNotContains;
                }
            }
            else
            {
                if (temporalName != null)
                {
                    templateCommandTextBuilder = TemplateCommandTextBuilderTemporal;
                }
                else
                {
                    templateCommandTextBuilder = TemplateCommandTextBuilder;
                }
            }

            var newTemplateCommandText = templateCommandTextBuilder
                .Replace("@(Model.asGuidTable)", asGuidTable)
                .Replace("@(Model.fromTableName)", realTableName)
                .Replace("@(Model.nameTempTable)", nameTempTable.ToString())
                .Replace("@(Model.asGuidTemp)", asGuidTemp)
                .Replace("@(Model.TemporalColumn)", asGuidTemporalColumn)
                .Replace("@(Model.joinKey)", joinKey)
                .Replace("@(Model.AddZZZ_Index)", addZZZIndex ? asGuidTemp +
                                                ".[ZZZ_Index] AS [" + IndexAliasName + "]," : "");

            string result;
            if (isNotCTE)
            {
                // Without a CTE the subquery replaces the table reference in place. The
                // replacement ends with " AS [" because the matched text ended with "AS [", which
                // keeps the existing alias and bracket in the command text valid.
                result = commandText.Replace(tableNameWithSchema, newTemplateCommandText + "  AS [");
            }
            else
            {
                //SAMPLE
                //WITH CTE_1 AS (SELECT * FROM [dbo].[Customers])
                //SELECT * FROM CTE_1

                //IF LAST => WITH
                //IF NOT ISLAST => COMMA
                var headCTE = "";
                // The first builder to reach here (isLast true) opens the WITH clause, and every
                // earlier one prepends ", name AS (...)". Because each call puts its head in front
                // of the text built so far, the builders run in list order while the result reads
                // back to front, so exactly one WITH ends up at the very start.
                if (isLast)
                    headCTE = "WITH " + asGuidCTE + " AS " + newTemplateCommandText;
                else
                    headCTE = ", " + asGuidCTE + " AS " + newTemplateCommandText;

                // The matched table reference is swapped for the CTE alias, so the outer query
                // reads from the CTE; the trailing " AS [" is kept so the original alias that
                // follows in the command text still attaches to it.
                commandText = commandText.Replace(tableNameWithSchema, "[" + asGuidCTE + "] AS [");
                result = headCTE + System.Environment.NewLine + System.Environment.NewLine + commandText.Trim();
            }

            return result;
        }

        /// <summary>
        ///     Command text nothing builder SQL.
        /// </summary>
        /// <param name="schema">      The schema.</param>
        /// <param name="tableName">   Name of the table.</param>
        /// <param name="commandText"> The command text.</param>
        /// <param name="isLast">      True if is last, false if not.</param>
        /// <param name="isNotCTE">    True if this feature should not use CTE</param>
        /// <param name="temporalName">Name of the temporal.</param>
        /// <returns>A string.</returns>
        public string CommandTextNothingBuilderSQL(string schema, string tableName, string commandText, bool isLast, bool isNotCTE, Tuple<string, string> temporalName)
        {
            var schemaPrefix = "[" + schema + "].";
            var tableNameWithSchema = "[" + tableName + "] AS [";
            var realTableName = schemaPrefix + "[" + tableName + "]";

            if (commandText.IndexOf(schemaPrefix + tableNameWithSchema) > 0)
            {
                tableNameWithSchema = schemaPrefix + tableNameWithSchema;
            }
            else if (commandText.IndexOf(schema + "." + tableNameWithSchema) > 0)
            {
                tableNameWithSchema = schema + "." + tableNameWithSchema;
                realTableName = schema + "." + realTableName;
            }

            // The bracketed schema prefix is added if the command text uses it, so the replacement
            // matches the full table reference.
            tableNameWithSchema = commandText.IndexOf(schemaPrefix + tableNameWithSchema) > 0
                ? schemaPrefix + tableNameWithSchema
                : tableNameWithSchema;

            // If no spelling of the table was found, the rewrite cannot happen, so this throws.
            if (commandText.IndexOf(tableNameWithSchema) <= 0)
            {
                throw new Exception("Oops! The following table name `" + tableNameWithSchema +
                                    "` has not been found in the command text for the `WhereBulkContains` features.");
            }

            var asGuidTable = "[ZZZ_" + Guid.NewGuid().ToString().Replace("-", "_") + "]";

            // With no entities, the result is a constant predicate: "not contains" keeps every row
            // (1 = 1) and "contains" keeps none (1 = 0). No temporary table is needed.
            var joinKey = IsNotContains ? "1 = 1" : "1 = 0";
            var asGuidTemporalColumn = "";

            if (temporalName != null)
            {
                asGuidTemporalColumn = ", " + asGuidTable + ".[" + temporalName.Item1 + "], " + asGuidTable + ".[" + temporalName.Item2 + "]";
            }

            var newTemplateCommandText = (temporalName != null ? TemplateCommandTextNothingBuilderTemporal : TemplateCommandTextNothingBuilder)
                .Replace("@(Model.asGuidTable)", asGuidTable)
                .Replace("@(Model.fromTableName)", realTableName)
                .Replace("@(Model.TemporalColumn)", asGuidTemporalColumn)
                .Replace("@(Model.joinKey)", joinKey);


            string result;
            if (isNotCTE)
            {
                // The matched text ended with "AS [", so the replacement ends the same way and the
                // original alias stays attached.
                result = commandText.Replace(tableNameWithSchema, newTemplateCommandText + "  AS [");
            }
            else
            {
                //SAMPLE
                //WITH CTE_1 AS (SELECT * FROM [dbo].[Customers])
                //SELECT * FROM CTE_1

                var asGuidCTE = "ZZZ_" + Guid.NewGuid().ToString().Replace("-", "_");

                //IF LAST => WITH
                //IF NOT ISLAST => COMMA
                var headCTE = "";
                if (isLast)
                    headCTE = "WITH " + asGuidCTE + " AS " + newTemplateCommandText;
                else
                    headCTE = ", " + asGuidCTE + " AS " + newTemplateCommandText;

                // The CTE alias takes the table's place and the original alias that follows is
                // kept.
                commandText = commandText.Replace(tableNameWithSchema, "[" + asGuidCTE + "] AS [");
                result = headCTE + System.Environment.NewLine + System.Environment.NewLine + commandText.Trim();
            }

            return result;
        }

        /// <summary>
        ///     Command text builder.
        /// </summary>
        /// <param name="schema">      The schema.</param>
        /// <param name="tableName">   Name of the table.</param>
        /// <param name="nameTempTable">          Name of the name temporary table.</param>
        /// <param name="KeyNamesBD">  The key names bd.</param>
        /// <param name="commandText"> The command text.</param>
        /// <param name="isLast">      True if is last, false if not.</param>
        /// <param name="isNotCTE">    True if this feature should not use CTE</param>
        /// <param name="temporalName">Name of the temporal.</param>
        /// <returns>A string.</returns>
        public override string CommandTextBuilder(string schema, string tableName, string nameTempTable,
            List<string> KeyNamesBD, string commandText, bool isLast, bool isNotCTE, Tuple<string, string> temporalName)
        {
            // The PostgreSQL path never uses a CTE or temporal columns, so isNotCTE and
            // temporalName are ignored there. Neither dispatch asks for the index column.
            if (IsPostgreSQL)
                return CommandTextBuilderPostgreSQL(schema, tableName, nameTempTable, KeyNamesBD, commandText, isLast, IsNotContains, false);
            return CommandTextBuilderSQL(schema, tableName, nameTempTable, KeyNamesBD, commandText, isLast, IsNotContains, isNotCTE, false, temporalName);
        }

        /// <summary>
        ///     Command text nothing builder.
        /// </summary>
        /// <param name="schema">      The schema.</param>
        /// <param name="tableName">   Name of the table.</param>
        /// <param name="commandText"> The command text.</param>
        /// <param name="isLast">      True if is last, false if not.</param>
        /// <param name="isNotCTE">    True if this feature should not use CTE</param>
        /// <param name="temporalName">Name of the temporal.</param>
        /// <returns>A string.</returns>
        public override string CommandTextNothingBuilder(string schema, string tableName, string commandText, bool isLast, bool isNotCTE, Tuple<string, string> temporalName)
        {
            if (IsPostgreSQL)
                return CommandTextNothingBuilderPostgreSQL(schema, tableName, commandText, isLast);
            return CommandTextNothingBuilderSQL(schema, tableName, commandText, isLast, isNotCTE, temporalName);
        }

        /// <summary>
        ///     Query if 'type' is primitive for me.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>true if primitive for me, false if not.</returns>
        [SuppressMessage("ReSharper", "PossibleMistakenCallToGetType.2")]
        public static bool IsPrimitiveForMe(Type type)
        {
            // Types here are bound as a single column value, not as an object whose properties are
            // read.
            if (type.IsPrimitive) return true;
            if (type == typeof(string)) return true;
            if (type == typeof(DateTime)) return true;
            if (type == typeof(Guid)) return true;
            if (type == typeof(TimeSpan)) return true;
            if (type == typeof(DateTimeOffset)) return true;
            if (type == typeof(decimal)) return true;

            return false;
        }

        /// <summary>
        ///     Bulk copy.
        /// </summary>
        /// <param name="context">   The context.</param>
        /// <param name="keyNames">  The key names.</param>
        /// <param name="entities">  The entities.</param>
        /// <param name="type2"></param>
        /// <returns>A StringBuilder.</returns>
        public static StringBuilder BulkCopy(DbContext context, List<string> keyNames, IEnumerable<object> entities,
            Type type2)
        {
            var columnInputNames = keyNames;

            var builder = new StringBuilder();

            // First() throws on an empty sequence. Callers reach this method only after the empty
            // case has returned. A null first element is treated as int.
            var first = entities.First();

            var columnType = first == null ? typeof(int) : first.GetType();
            // Scalar key lists, such as a List<int> or List<Guid?>, are wrapped into one-column
            // ExpandoObject rows named after the single key, so BulkInsert sees named columns.
            if (IsPrimitiveForMe(columnType)
                || (columnType.IsGenericType && columnType.GetGenericTypeDefinition() == typeof(Nullable<>)
                    && columnType.GetGenericArguments().All(x => x.IsValueType && IsPrimitiveForMe(x))))
            {
                // A bare scalar value can fill only one column, so more than one key name is
                // rejected here.
                if (columnInputNames.Count != 1)
                {
                    throw new Exception("Oops! only 1 key name is currently supported.");
                }

                var columnName = columnInputNames.First();

                var newEntities = new List<object>();

                entities.ToList().ForEach(x =>
                {
                    IDictionary<string, object> row = new ExpandoObject();
                    row.Add(columnName, x);
                    newEntities.Add(row);
                });

                entities = newEntities;
            }

            // The generic overload is used when the element type is T itself; otherwise the
            // runtime-type overload is used.
            if (type2 == typeof(T))
            {
                context.BulkInsert<T>(entities, x =>
                {
                    // The rows are only copied into a temporary table whose name is written into
                    // builder, not inserted into the entity's table.
                    x.InternalOptions.SkipInsertForInternalFeatures = true;
                    x.InternalOptions.ToCopyTableName = builder;
                    x.ColumnInputNames = columnInputNames;
                });
            }
            else
            {
                context.BulkInsert(type2, entities, x =>
                {
                    x.InternalOptions.SkipInsertForInternalFeatures = true;
                    x.InternalOptions.ToCopyTableName = builder;
                    x.ColumnInputNames = columnInputNames;
                });
            }

            return builder;
        }

        /// <summary>
        ///     Sets a provider.
        /// </summary>
        /// <param name="context">The context.</param>
        public void SetProvider(DbContext context)
        {
            // The provider is detected from the store command's type name, because the SQL dialect
            // (brackets or double quotes, CTE or not) depends on it.
            var dbConnection = ((EntityConnection)DataExportExtensions.GetObjectContext(context).Connection).StoreConnection.CreateCommand();

            var isSQLCE = dbConnection.GetType().FullName.Contains("MySql");
            var isSQLite = dbConnection.GetType().Name == "SqlCeCommand";
            var isOracleManaged = dbConnection.GetType().Namespace.Contains("Oracle");
            var isSQLiteADO = dbConnection.GetType().Namespace.Contains("SQLite");
            var isHana = dbConnection.GetType().Namespace.Contains("Hana");
            var isPostgreSQL = dbConnection.GetType().Name == "PgSqlCommand";
            IsPostgreSQL = isPostgreSQL || dbConnection.GetType().Name == "NpgsqlCommand";

            // Providers matched here are rejected before any SQL is built.
            if (isSQLCE || isSQLite || isSQLiteADO || isOracleManaged || isHana)
            {
                throw new Exception("Oops! Only SQL Server and ProgreSQL providers is currently supported for `WhereBulkContains`, `WhereBulkNotContains`, and `BulkRead` methods.");
            }
        }

        /// <summary>
        ///     Where bulk contains.
        /// </summary>
        /// <param name="context">This context.</param>
        /// <param name="commandText">The command text.</param>
        /// <param name="commandTableBuilders">The command table builders.</param>
        /// <param name="isNotCTE">    True if this feature should not use CTE</param>
        /// <param name="isNotSelectOnly">    True if the command is not a Select only</param>
        /// <returns>The new command text.</returns>
        [SuppressMessage("ReSharper", "RedundantTypeArgumentsOfMethod")]
        [SuppressMessage("ReSharper", "UnusedVariable")]
        public override string WhereBulkContains(DbContext context, string commandText,
            List<QueryHookCommandTableBuilder> commandTableBuilders, bool isNotCTE = false, bool isNotSelectOnly = false)
        {
            Tuple<string, string> temporalName = null;

            var i = 0;

            SetProvider(context);

            foreach (var x in commandTableBuilders)
            {
                i++;

                var whereBulkContainsBuilder = x.WhereBulkContainsBuilder;

                // An empty entity list needs no bulk copy; the constant predicate is applied and
                // the loop moves on to the later builders in the list.
                if (whereBulkContainsBuilder.Entities.Count() == 0)
                {
                    // The result is fed back into commandText, so rewrites made earlier in the
                    // loop are kept and later builders rewrite on top of it.
                    commandText = whereBulkContainsBuilder.CommandTextNothingBuilder(x.SchemaName, x.TableName, commandText, i == commandTableBuilders.Count, isNotCTE, temporalName);
                    continue;
                }

                var connection = context.Database.Connection;
                var schemaEntityType = x.SchemaEntityType;

                // The temporary table is created on this connection and is read by the later
                // query, so the connection has to stay open; a closed one is rejected rather than
                // opened here.
                if (connection.State != ConnectionState.Open)
                {
                    throw new Exception("Oops! The 'BulkRead' and 'WhereBulkContains' require the connection to be already opened for insert value in the database.");
                }

                var keyNames = new List<string>();
                var keyColumnNames = new List<string>();

                PopulateEntityMapping(whereBulkContainsBuilder.KeyNames, whereBulkContainsBuilder.KeyExpression, keyNames, keyColumnNames, schemaEntityType);


                // The builder is filled by BulkInsert with the name of the table the keys were
                // copied into. That name is then used as the join source.
                var builder = BulkCopy(context, keyNames, whereBulkContainsBuilder.Entities,
                    whereBulkContainsBuilder.GetType().GetGenericArguments()[0]);

                // commandText is fed back in on each pass, so every builder rewrites the output of
                // the previous one. isLast is true only on the final item.
                commandText = whereBulkContainsBuilder.CommandTextBuilder(x.SchemaName, x.TableName, builder.ToString(),
                    keyColumnNames, commandText, i == commandTableBuilders.Count, isNotCTE, temporalName);
            }

            return commandText;
        }


        /// <summary>
        ///     Extracts the key name using a key name or a key selector expression.
        /// </summary>
        /// <param name="keyNames">The key names.</param>
        /// <param name="keyExpression">The key expression.</param>
        /// <param name="keyNamesResult">The resulting key names.</param>
        /// <param name="keyColumnNames">The key column names.</param>
        /// <param name="schemaEntityType">The schema entity type.</param>
        internal static void PopulateEntityMapping(List<string> keyNames, LambdaExpression keyExpression, List<string> keyNamesResult, List<string> keyColumnNames, SchemaEntityType schemaEntityType)
        {
            // External-key accessors are dropped only when another accessor shares the same path,
            // so each property path keeps a single column.
            var firstScalarAccessors = schemaEntityType.EntityTypeMapping.MappingFragment.ScalarAccessors
                .Where(x => !x.IsExternalKey
                            || schemaEntityType.EntityTypeMapping.MappingFragment.ScalarAccessors.Count(y => y.AccessorPath == x.AccessorPath) == 1)
                .ToList();

            // A path still repeated after that filter cannot be mapped to one column, so this
            // throws.
            if (firstScalarAccessors
                .GroupBy(x => x.AccessorPath)
                .Any(x => x.Count() > 1))
            {
                throw new Exception("Oops! The 'BulkRead' and 'WhereBulkContains' method doesn't support the Entity Type '" + schemaEntityType.Name + "' because the same property name is repeated more than once. We are currently improving this feature.");
            }


            if (keyNames == null && keyExpression == null)
            {
                var nameKeys = schemaEntityType;
                // Keys are declared on the root of an inheritance chain, so the walk climbs to the
                // base type that has no parent.
                while (nameKeys.BaseType != null)
                {
                    nameKeys = nameKeys.BaseType;
                }
                var primaryKeys = nameKeys.Properties
                    .Where(x => x.IsPrimaryKey)
                    .Select(x => x.Name)
                    .ToList();

                // A keyless entity cannot be joined by key, so it is rejected.
                if (primaryKeys.Count() == 0)
                {
                    throw new Exception("Oops! No key has been found. Keyless entity is not supported.");
                }

                keyNamesResult.AddRange(primaryKeys);
                keyColumnNames.AddRange(firstScalarAccessors
                    .Where(x => keyNamesResult.Contains(x.AccessorPath))
                    .Select(x => x.ColumnName)
                    .ToList());

                // Primary keys are assumed to map, so the count check below is skipped.
                return;
            }
            else
            {
                // Explicit key names take priority over the selector expression.
                keyNamesResult.AddRange(keyNames != null ? keyNames : MemberNameExtractor.GetMemberNames(keyExpression).ToList());
                keyColumnNames.AddRange(firstScalarAccessors
                    .Where(x => keyNamesResult.Contains(x.AccessorPath))
                    .Select(x => x.ColumnName)
                    .ToList());
            }

            //Check if all keys are found
            if (keyNamesResult.Count != keyColumnNames.Count)
            {
                var ex = keyNamesResult.Where(x => firstScalarAccessors.Any(y => x == y.AccessorPath) == false);
                var exStr = string.Join(",", ex.ToList());

                throw new Exception("Oops! The following property names '" + exStr + "' has not been found in the entity type '" + schemaEntityType.Name + "'.");
            }
        }
    }
}
