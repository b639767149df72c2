using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Infrastructure.Pluralization;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Z.EntityFramework.Extensions;

namespace Z.EntityFramework.Plus
{
    #region Hook

    /// <summary>A query hook command table builder.</summary>
    public class QueryHookCommandTableBuilder
    {
        /// <summary>The schema name.</summary>
        public string SchemaName;

        /// <summary>The name of the table.</summary>
        public string TableName;

        /// <summary>The temporal table builder.</summary>
        public TemporalTableBuilder TemporalTableBuilder;

        /// <summary>The table hint builder.</summary>
        public TableHintBuilder TableHintBuilder;

        /// <summary>The where bulk contains builder.</summary>
        public WhereBulkContainsBuilder WhereBulkContainsBuilder;

        /// <summary>The interceptor command executing builder.</summary>
        public InterceptorCommandExecutingBuilder InterceptorCommandExecutingBuilder;

        /// <summary>Type of the schema entity.</summary>
        public Extensions.Core.SchemaObjectModel.SchemaEntityType SchemaEntityType;

        /// <summary>Gets the replace by.</summary>
        ///
        /// <param name="schemaTableSectionName">Name of the schema table section.</param>
        /// <param name="asAliasSectionName">  Name of the as alias section.</param>
        /// <param name="command">             The command.</param>
        ///
        /// <returns>The replace by.</returns>
        public string GetReplaceBy(string schemaTableSectionName, string asAliasSectionName, DbCommand command)
        {
            // Builds the text that replaces the table reference: schema and table, then any FOR
            // SYSTEM_TIME clause, then the alias, then any WITH table hint, in the order SQL
            // Server expects.
            var replaceBy = schemaTableSectionName;

            // With date parameters disabled, the dates are written straight into the SQL as text
            // through String.Format, using an invariant ISO 8601 DateTime format.
            if (TemporalTableBuilder != null && TemporalTableManager.DisableDateTimeParameter)
            {
                switch (TemporalTableBuilder.FilterKind)
                {
                    case TemporalTableFilterKind.AsOf:
                        replaceBy += String.Format(CultureInfo.InvariantCulture, "FOR SYSTEM_TIME AS OF '{0:yyyy-MM-dd'T'HH:mm:ss.fffffff}' ", TemporalTableBuilder.StartDateTime);
                        break;

                    case TemporalTableFilterKind.FromTo:
                        replaceBy += String.Format(CultureInfo.InvariantCulture, "FOR SYSTEM_TIME FROM '{0:yyyy-MM-dd'T'HH:mm:ss.fffffff}' TO '{1:yyyy-MM-dd'T'HH:mm:ss.fffffff}' ", TemporalTableBuilder.StartDateTime, TemporalTableBuilder.EndDateTime);
                        break;

                    case TemporalTableFilterKind.Between:
                        replaceBy += String.Format(CultureInfo.InvariantCulture, "FOR SYSTEM_TIME BETWEEN '{0:yyyy-MM-dd'T'HH:mm:ss.fffffff}' AND '{1:yyyy-MM-dd'T'HH:mm:ss.fffffff}' ", TemporalTableBuilder.StartDateTime, TemporalTableBuilder.EndDateTime);
                        break;

                    case TemporalTableFilterKind.ContainedIn:
                        replaceBy += String.Format(CultureInfo.InvariantCulture, "FOR SYSTEM_TIME CONTAINED IN ('{0:yyyy-MM-dd'T'HH:mm:ss.fffffff}', '{1:yyyy-MM-dd'T'HH:mm:ss.fffffff}') ", TemporalTableBuilder.StartDateTime, TemporalTableBuilder.EndDateTime);
                        break;

                    case TemporalTableFilterKind.All:
                        replaceBy += "FOR SYSTEM_TIME ALL ";
                        break;
                }
            }

            // With date parameters enabled, each date goes in as a DateTime2 parameter, so the SQL
            // text does not depend on how the date formats as text.
            if (TemporalTableBuilder != null && !TemporalTableManager.DisableDateTimeParameter)
            {
                var kind = TemporalTableBuilder.FilterKind;

                // A new Guid is used for each name, with dashes turned into underscores to make a
                // valid parameter name, so the names never clash with parameters already on the
                // command or added for other tables.
                var startParam = "@" + Guid.NewGuid().ToString().Replace("-", "_");
                string endParam = "@" + Guid.NewGuid().ToString().Replace("-", "_");

                // Only AsOf takes a single date; every other kind, All included, is treated as
                // using an end date.
                bool hasEndParam = true;
                switch (kind)
                {
                    case TemporalTableFilterKind.AsOf:
                        replaceBy += "FOR SYSTEM_TIME AS OF " + startParam + " ";
                        hasEndParam = false;
                        break;

                    case TemporalTableFilterKind.FromTo:
                        replaceBy += "FOR SYSTEM_TIME FROM " + startParam + " TO " + endParam + " ";
                        break;

                    case TemporalTableFilterKind.Between:
                        replaceBy += "FOR SYSTEM_TIME BETWEEN " + startParam + " AND " + endParam + " ";
                        break;

                    case TemporalTableFilterKind.ContainedIn:
                        replaceBy += "FOR SYSTEM_TIME CONTAINED IN (" + startParam + ", " + endParam + ") ";
                        break;

                    case TemporalTableFilterKind.All:
                        replaceBy += "FOR SYSTEM_TIME ALL ";
                        break;
                }

                // The start parameter is always added once a temporal builder is set, even for
                // All, whose clause has no placeholder.
                var startCommandParameter = command.CreateParameter();
                startCommandParameter.ParameterName = startParam;
                startCommandParameter.Value = TemporalTableBuilder.StartDateTime;
                startCommandParameter.DbType = DbType.DateTime2;
                command.Parameters.Add(startCommandParameter);

                if (hasEndParam)
                {
                    var endCommandParameter = command.CreateParameter();
                    endCommandParameter.ParameterName = endParam;
                    endCommandParameter.Value = TemporalTableBuilder.EndDateTime;
                    endCommandParameter.DbType = DbType.DateTime2;
                    command.Parameters.Add(endCommandParameter);
                }
            }

            // The alias must follow the FOR SYSTEM_TIME clause and come before the WITH hint.
            replaceBy += asAliasSectionName;

            if (TableHintBuilder != null)
            {
                // A raw hint string takes precedence, and when one is set the flag values are
                // ignored.
                if (!string.IsNullOrEmpty(TableHintBuilder.Hint))
                {
                    replaceBy += " WITH (" + TableHintBuilder.Hint + ")";
                }
                // ReSharper disable once RedundantCast
                else if ((int) TableHintBuilder.SqlServerTableHint != 0)
                {
                    // Each flag set in the value adds its keyword. For example, NOLOCK together
                    // with ROWLOCK gives " WITH (NOLOCK, ROWLOCK)", with keywords always listed in
                    // the order of these checks.
                    replaceBy += " WITH (";

                    var tableHints = new List<string>();
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.FORCESCAN) ==
                        SqlServerTableHintFlags.FORCESCAN)
                        tableHints.Add("FORCESCAN");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.FORCESEEK) ==
                        SqlServerTableHintFlags.FORCESEEK)
                        tableHints.Add("FORCESEEK");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.HOLDLOCK) ==
                        SqlServerTableHintFlags.HOLDLOCK)
                        tableHints.Add("HOLDLOCK");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.NOLOCK) ==
                        SqlServerTableHintFlags.NOLOCK)
                        tableHints.Add("NOLOCK");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.NOWAIT) ==
                        SqlServerTableHintFlags.NOWAIT)
                        tableHints.Add("NOWAIT");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.PAGLOCK) ==
                        SqlServerTableHintFlags.PAGLOCK)
                        tableHints.Add("PAGLOCK");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.READCOMMITTED) ==
                        SqlServerTableHintFlags.READCOMMITTED)
                        tableHints.Add("READCOMMITTED");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.READCOMMITTEDLOCK) ==
                        SqlServerTableHintFlags.READCOMMITTEDLOCK)
                        tableHints.Add("READCOMMITTEDLOCK");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.READPAST) ==
                        SqlServerTableHintFlags.READPAST)
                        tableHints.Add("READPAST");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.READUNCOMMITTED) ==
                        SqlServerTableHintFlags.READUNCOMMITTED)
                        tableHints.Add("READUNCOMMITTED");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.REPEATABLEREAD) ==
                        SqlServerTableHintFlags.REPEATABLEREAD)
                        tableHints.Add("REPEATABLEREAD");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.ROWLOCK) ==
                        SqlServerTableHintFlags.ROWLOCK)
                        tableHints.Add("ROWLOCK");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.SERIALIZABLE) ==
                        SqlServerTableHintFlags.SERIALIZABLE)
                        tableHints.Add("SERIALIZABLE");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.SNAPSHOT) ==
                        SqlServerTableHintFlags.SNAPSHOT)
                        tableHints.Add("SNAPSHOT");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.TABLOCK) ==
                        SqlServerTableHintFlags.TABLOCK)
                        tableHints.Add("TABLOCK");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.TABLOCKX) ==
                        SqlServerTableHintFlags.TABLOCKX)
                        tableHints.Add("TABLOCKX");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.UPDLOCK) ==
                        SqlServerTableHintFlags.UPDLOCK)
                        tableHints.Add("UPDLOCK");
                    if ((TableHintBuilder.SqlServerTableHint & SqlServerTableHintFlags.XLOCK) ==
                        SqlServerTableHintFlags.XLOCK)
                        tableHints.Add("XLOCK");

                    replaceBy += String.Join(", ", tableHints);
                    replaceBy += ")";
                }
            }

            return replaceBy;
        }
    }

    /// <summary>A query hook manager.</summary>
    public static class QueryHookManager
    {
        /// <summary>The hook prefix.</summary>
        public static string HookPrefix = "ZZZQueryHook" + ";";

        /// <summary>The command interceptor.</summary>
        private static DbCommandInterceptor _commandInterceptor;

        /// <summary>Initializes static members of the Z.EntityFramework.Plus.QueryHookManager class.</summary>
        static QueryHookManager()
        {
            // The interceptor is registered once, when the manager is first touched, and applies
            // to every command run through Entity Framework after that.
            _commandInterceptor = new QueryHookCommandInterceptor();
            DbInterception.Add(_commandInterceptor);

            // A ConditionalWeakTable keys the dictionaries by context without keeping a context
            // alive, so each context's hook actions go away with the context.
            CacheWeakHookActionDictionary = new ConditionalWeakTable<DbContext, ConcurrentDictionary<string, BaseQueryHookAction>>();
        }

        /// <summary>Gets or sets the cache weak hook action dictionary.</summary>
        ///
        /// <value>The cache weak hook action dictionary.</value>
        public static ConditionalWeakTable<DbContext, ConcurrentDictionary<string, BaseQueryHookAction>> CacheWeakHookActionDictionary { get; set; }

        /// <summary>Adds or gets a hook action dictionary.</summary>
        ///
        /// <param name="context">The context.</param>
        ///
        /// <returns>The new or existing hook action dictionary.</returns>
        public static ConcurrentDictionary<string, BaseQueryHookAction> AddOrGetHookActionDictionary(DbContext context)
        {
            // Returns the same dictionary for a context on every call and creates an empty one on
            // first use.
            return CacheWeakHookActionDictionary.GetOrCreateValue(context);
        }

        /// <summary>Associates a hook with the query.</summary>
        ///
        /// <typeparam name="T">Generic type parameter.</typeparam>
        /// <param name="query">    The query to act on.</param>
        /// <param name="hookAction">The query hook action to execute.</param>
        ///
        /// <returns>An <see cref="IQueryable{T}" />.</returns>
        public static IQueryable<T> Hook<T>(IQueryable<T> query, BaseQueryHookAction hookAction)
        {
            // Extract previous hook
            var visitor = new QueryHookVisitor();
            // Visiting strips any hook predicate already on the query and records its key in
            // CurrentHook.
            var optimalQuery = visitor.Visit(query.Expression);

            // Generate new prefix
            string key = hookAction.GetKey();
            var hookKeyHolder = new HookKeyHolder<T>();
            hookKeyHolder.HookKey = HookPrefix + key;

            if (!string.IsNullOrEmpty(visitor.CurrentHook))
            {
                // The query is rebuilt from the visited expression so the earlier marker predicate
                // is dropped, while its key is kept by joining it to the new one, one key per
                // line.
                query = query.Provider.CreateQuery<T>(optimalQuery);
                // Example: with an earlier key "ZZZQueryHook;A" and a new key "B", the holder ends
                // up with "ZZZQueryHook;A", a newline, then "ZZZQueryHook;B".
                hookKeyHolder.HookKey = visitor.CurrentHook + Environment.NewLine + hookKeyHolder.HookKey;
            }

            // Add current mapping
            var dict = AddOrGetHookActionDictionary(EfQueryExtensions.GetDbContext(query));
            // GetOrAdd keeps the first action stored under a key, so a later action whose GetKey
            // returns the same text is never stored and the earlier one is used.
            dict.GetOrAdd(key, hookAction);

            var arg = Expression.Parameter(typeof (T), "x");
            // The predicate compares a fixed marker constant against a field on a captured holder
            // object, so the hook key travels inside the expression tree and the query is left
            // unchanged at run time; QueryHookVisitor finds hooks by matching this exact constant
            // text.
            return query.Where(Expression.Lambda<Func<T, bool>>(
                Expression.NotEqual(
                    Expression.Constant("ZZZQueryHook;", typeof (string)),
                    Expression.Field(Expression.Constant(hookKeyHolder, typeof (HookKeyHolder<T>)), typeof(HookKeyHolder<T>).GetField(nameof(HookKeyHolder<T>.HookKey), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))),
                    new[] {arg}));
        }

        /// <summary>Holds the hook key of a query.</summary>
        private sealed class HookKeyHolder<TEntity>
        {
            /// <summary>The hook key.</summary>
            public string HookKey;
        }
    }

    /// <summary>A Query Hook visitor.</summary>
    public class QueryHookVisitor : ExpressionVisitor
    {
        /// <summary>Information describing the current.</summary>
        public string CurrentHook;

        /// <summary>Visit binary.</summary>
        ///
        /// <param name="node">The node.</param>
        ///
        /// <returns>An Expression.</returns>
        protected override Expression VisitBinary(BinaryExpression node)
        {
            if (node.Left.NodeType == ExpressionType.Constant &&
                ((ConstantExpression) node.Left).Value != null &&
                ((ConstantExpression) node.Left).Value.ToString() == "ZZZQueryHook;")
            {
                // The right side is the holder field access, so compiling and invoking it reads
                // back the hook key stored when the hook was added.
                string hookName =  Expression.Lambda<Func<string>>(node.Right).Compile()();
                CurrentHook = hookName;
                // The hook comparison is replaced by a constant true so that re-hooking a query
                // does not stack a second marker predicate on the first.
                return Expression.Constant(true);
            }

            return base.VisitBinary(node);
        }
    }

    #region Table Hint

    /// <summary>A table hint builder.</summary>
    public abstract class TableHintBuilder : BaseQueryHookAction
    {
        /// <summary>The hint.</summary>
        private string hint;

        /// <summary>The SQL server table hint.</summary>
        private SqlServerTableHintFlags sqlServerTableHint;

        /// <summary>Gets or sets the hint.</summary>
        ///
        /// <value>The hint.</value>
        public string Hint
        {
            get { return hint; }
            set { hint = value; }
        }

        /// <summary>Gets or sets the SQL Server hint.</summary>
        ///
        /// <value>The SQL Server hint.</value>
        public SqlServerTableHintFlags SqlServerTableHint
        {
            get { return sqlServerTableHint; }
            set { sqlServerTableHint = value; }
        }
    }

    /// <summary>A table hint builder for &lt;T&gt;</summary>
    ///
    /// <typeparam name="T">Generic type parameter.</typeparam>
    public class TableHintBuilder<T> : TableHintBuilder
    {
        /// <summary>Gets the key.</summary>
        ///
        /// <returns>The key.</returns>
        public override string GetKey()
        {
            // The key holds the entity type, the raw hint text and the flag value, so two builders
            // with identical settings share one entry in the context's dictionary.
            return String.Format("TableHint;{0};{1};{2}", typeof (T), Hint, SqlServerTableHint);
        }

        /// <summary>Gets the type of the .</summary>
        ///
        /// <returns>The type of the .</returns>
        public override Type GetTypeOf()
        {
            return typeof (T);
        }
    }

    #endregion

    #region Temporal Table

    /// <summary>A temporal table builder.</summary>
    public abstract class TemporalTableBuilder : BaseQueryHookAction
    {
        /// <summary>The filter kind.</summary>
        private TemporalTableFilterKind filterKind;

        /// <summary>The start date and time.</summary>
        private DateTime startDateTime;

        /// <summary>The end date and time.</summary>
        private DateTime endDateTime;

        /// <summary>Gets or sets the kind of the filter.</summary>
        ///
        /// <value>The filter kind.</value>
        public TemporalTableFilterKind FilterKind
        {
            get { return filterKind; }
            set { filterKind = value; }
        }

        /// <summary>Gets or sets the start date time.</summary>
        ///
        /// <value>The start date time.</value>
        public DateTime StartDateTime
        {
            get { return startDateTime; }
            set { startDateTime = value; }
        }

        /// <summary>Gets or sets the end date time.</summary>
        ///
        /// <value>The end date time.</value>
        public DateTime EndDateTime
        {
            get { return endDateTime; }
            set { endDateTime = value; }
        }
    }

    /// <summary>A temporal table builder for &lt;T&gt;</summary>
    ///
    /// <typeparam name="T">Generic type parameter.</typeparam>
    public class TemporalTableBuilder<T> : TemporalTableBuilder
    {
        /// <summary>Gets the key.</summary>
        ///
        /// <returns>The key.</returns>
        public override string GetKey()
        {
            // The key includes both dates even for AsOf and All, so builders that differ only in
            // an unused end date still get different keys.
            return String.Format(CultureInfo.InvariantCulture, "TemporalTableBuilder;{0};{1};{2:o};{3:o}", typeof(T), FilterKind, StartDateTime, EndDateTime);
        }

        /// <summary>Gets the type of the .</summary>
        ///
        /// <returns>The type of the .</returns>
        public override Type GetTypeOf()
        {
            return typeof (T);
        }
    }

    /// <summary>A temporal table manager.</summary>
    public static class TemporalTableManager
    {
        /// <summary>true to disable, false to enable the date time parameter.</summary>
        private static bool _disableDateTimeParameter;

        /// <summary>Gets or sets the disable date time parameter.</summary>
        ///
        /// <value>The disable date time parameter.</value>
        public static bool DisableDateTimeParameter
        {
            get { return _disableDateTimeParameter; }
            set { _disableDateTimeParameter = value; }
        }
    }

    #endregion

    #region Filter

    /// <summary>A where in hook builder.</summary>
    public abstract class WhereBulkContainsBuilder : BaseQueryHookAction
    {
        /// <summary>true to check for nullable key value.</summary>
        private static bool checkForNullableKeyValue;

        /// <summary>Gets or sets the check for nullable key value.</summary>
        ///
        /// <value>The check for nullable key value.</value>
        public static bool CheckForNullableKeyValue
        {
            get { return checkForNullableKeyValue; }
            set { checkForNullableKeyValue = value; }
        }

        /// <summary>true if this object is not contains.</summary>
        private bool isNotContains;

        /// <summary>Gets or sets a value indicating whether this object is not contains.</summary>
        ///
        /// <value>true if this object is not contains, false if not.</value>
        public bool IsNotContains
        {
            get { return isNotContains; }
            set { isNotContains = value; }
        }

        /// <summary>true to kill me after use.</summary>
        private bool killMeAfterUse;

        /// <summary>Gets or sets a value indicating whether the kill me after use.</summary>
        ///
        /// <value>true if kill me after use, false if not.</value>
        public bool KillMeAfterUse
        {
            get { return killMeAfterUse; }
            set { killMeAfterUse = value; }
        }
        
        /// <summary>
        /// Each new instance gets its own Guid, so instances are told apart even when their other
        /// settings are equal.
        /// </summary>
        private Guid internalKeyValue = Guid.NewGuid();
        /// <summary>Identifier for the internal.</summary>
        public Guid internalKey
        {
            get { return internalKeyValue; }
            set { internalKeyValue = value; }
        }

        /// <summary>The entities.</summary>
        private IEnumerable<object> entities;

        /// <summary>Gets or sets the entities.</summary>
        ///
        /// <value>The entities.</value>
        public IEnumerable<object> Entities
        {
            get { return entities; }
            set { entities = value; }
        }

        /// <summary>The key expression.</summary>
        private LambdaExpression keyExpression;

        /// <summary>Gets or sets the key expression.</summary>
        ///
        /// <value>The key expression.</value>
        public LambdaExpression KeyExpression
        {
            get { return keyExpression; }
            set { keyExpression = value; }
        }


        /// <summary>The key names.</summary>
        private List<string> keyNames;

        /// <summary>Gets or sets a list of names of the keys.</summary>
        ///
        /// <value>A list of names of the keys.</value>
        public List<string> KeyNames
        {
            get { return keyNames; }
            set { keyNames = value; }
        }

        /// <summary>Command text nothing builder.</summary>
        ///
        /// <param name="schema">      The schema.</param>
        /// <param name="tableName">   Name of the table.</param>
        /// <param name="commandText"> The command text.</param>
        /// <param name="isLast">      true if is last, false if not.</param>
        /// <param name="isNotCTE">    true to force if the query is a SelectOnly and not a CTE.</param>
        /// <param name="temporalName">Name of the temporal table and their row.</param>
        ///
        /// <returns>A string.</returns>
        public abstract string CommandTextNothingBuilder(string schema, string tableName, string commandText, bool isLast, bool isNotCTE, Tuple<string, string> temporalName);

        /// <summary>Command Text Builder.</summary>
        ///
        /// <param name="schema">        The schema.</param>
        /// <param name="tableName">     Name of the table.</param>
        /// <param name="nameTempTable"> Name of the name temp table.</param>
        /// <param name="KeyNamesBD">    Name of the key names bd.</param>
        /// <param name="commandText">   The command text.</param>
        /// <param name="isLast">        true if is last, false if not.</param>
        /// <param name="isNotCTE">      true to force if the query is a SelectOnly and not a CTE.</param>
        /// <param name="temporalName">  Name of the temporal table and their row.</param>
        ///
        /// <returns>A string.</returns>
        public abstract string CommandTextBuilder(string schema, string tableName, string nameTempTable, List<string> KeyNamesBD, string commandText, bool isLast, bool isNotCTE, Tuple<string, string> temporalName);

        /// <summary>Where in.</summary>
        ///
        /// <param name="context">              The context.</param>
        /// <param name="commandText">          The command text.</param>
        /// <param name="commandTableBuilders"> List of command table builders.</param>
        /// <param name="isNotCTE">             (Optional) true to force if the query is a SelectOnly and not a CTE.</param>
        /// <param name="isNotSelectOnly">      (Optional) true to force if the query is a SelectOnly.</param>
        ///
        /// <returns>A string.</returns>
        public abstract string WhereBulkContains(DbContext context, string commandText, List<QueryHookCommandTableBuilder> commandTableBuilders, bool isNotCTE = false, bool isNotSelectOnly = false);
    }

    #endregion

    #endregion
}
