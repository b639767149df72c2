/*
 * Builds and runs one SQL statement that inserts the rows of a LINQ query straight into a table,
 * so no entities are loaded into memory. CreateBatchInsert checks the caller's settings and reads
 * the provider from the command type. It then calls, in order, ResolveTableName (target table and
 * mapping), BuildSelect (projected query) and BuildInsertSql (INSERT text built from the
 * projection's generated SQL). These steps share their results through the instance fields, so the
 * order matters. Execute and ExecuteAsync give the finished command to the caller's Executing
 * callback and then run it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Z.EntityFramework.Extensions.Core.Infrastructure;
using Z.EntityFramework.Extensions.Core.Mapping;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

namespace Z.EntityFramework.Extensions
{
    internal class InsertFromQuery<T> where T : class
    {
        /// <summary>
        /// The inner query is wrapped so that the outer SELECT can pick columns by their aliases in
        /// the INSERT column order. BuildInsertSql replaces each brace placeholder with text.
        /// </summary>
        internal const string InsertFromQueryTemplate = "\r\n-- NOTE: The second select is added since Entity Framework generates the SQL, and we cannot guarantee column orders otherwise.\r\nINSERT INTO {TableName} ({InsertColumnNames})\r\nSELECT {SelectColumnNames}\r\nFROM ({SelectStatement})\r\n";

        /// <summary>
        /// Appended to the template to alias the wrapped query, except when the Hana/Oracle flags
        /// are set.
        /// </summary>
        public string StagingAliasSuffix = " AS StagingTable";
        public string DatabaseName;
        public DbCommand Command;
        public DbContext Context;
        public DbModel Model;
        public bool UsesSourceTypeAsTarget;
        /// <summary>
        /// Set only when the table comes from the model, which means EntityType holds a mapping
        /// that BuildInsertSql can read column names from.
        /// </summary>
        public bool IsTableResolved;
        public SchemaEntityType EntityType;
        public ObjectContext EfObjectContext;
        public IQueryable<T> SourceQuery;
        public string SchemaName;
        private Expression<Func<T, object>> SelectExpression;
        public IQueryable<object> ProjectedQuery;
        public string TableName;
        public bool HasQueryHook;
        public bool UsesSquareBrackets;
        public bool IsMySql;
        public bool IsPostgres;
        public bool IsSQLite;
        public bool IsHanaOrOracle;
        public bool IsDevartOracle;
        public bool IsSqlCe;
        /// <summary>
        /// Set only for the IsDevartOracle provider; when true, ResolveTableName leaves the table
        /// name unquoted.
        /// </summary>
        public bool RequiresIdentifierQuoting;
        /// <summary>
        /// Set by BuildProjection; tells BuildInsertSql to take the insert columns from
        /// ColumnNames.
        /// </summary>
        public bool IsProjectionRebuilt;
        /// <summary>
        /// Store column names of the insertable mapped properties, filled by BuildProjection.
        /// </summary>
        private List<string> ColumnNames;
        public Type TargetType;

        #region Constructor

        /// <summary>
        /// Returns the affected-row count reported by the helper. The Executing callback sees the
        /// command after its text and parameters are set, so it can inspect or change them before
        /// they run.
        /// </summary>
        public int Execute(IQueryable<T> query, Action<BatchInsert<T>> batchInsertBuilder)
        {
            var batchInsert = CreateBatchInsert(query, batchInsertBuilder);

            if (batchInsert.Executing != null)
                batchInsert.Executing(Command);

            return SqlCommandHelper.ExecuteNonQuery(EfObjectContext, Command, Context, HasQueryHook);
        }

        public Task<int> ExecuteAsync(IQueryable<T> query, Action<BatchInsert<T>> batchInsertBuilder, CancellationToken cancellationToken = default)
        {
            var batchInsert = CreateBatchInsert(query, batchInsertBuilder);

            if (batchInsert.Executing != null)
                batchInsert.Executing(Command);

            return SqlCommandHelper.ExecuteNonQueryAsync(EfObjectContext, Command, cancellationToken, Context, HasQueryHook);
        }

        /// <summary>
        /// Runs the builder on a fresh BatchInsert, checks its settings, records the provider
        /// flags, then builds Command. Any invalid setting throws before the context is touched.
        /// </summary>
        public BatchInsert<T> CreateBatchInsert(IQueryable<T> query, Action<BatchInsert<T>> batchInsertBuilder)
        {
            var batchInsert = new BatchInsert<T>();
            batchInsertBuilder?.Invoke(batchInsert);

            if (batchInsert.TableType != null)
            {
                if (!string.IsNullOrEmpty(batchInsert.TableName))
                    throw new Exception("Oops! The 'TableType' cannot be specified when a 'TableName' is already specified.");
            }

            if (batchInsert.SelectExpression == null)
                throw new Exception("Oops! The 'SelectExpression' cannot be null.");

            if (batchInsert.DatabaseName != null)
            {
                if (string.IsNullOrEmpty(batchInsert.SchemaName))
                    throw new Exception("Oops! The 'SchemaName' must be specified when the database name is specified.");
            }

            // Detects an OrderBy in the expression tree, because the ordered query becomes a
            // derived table inside the template's FROM.
            var set = new OrderByVisitor();
            set.Visit(query.Expression);

            if (set.HasOrderBy)
            {
                // Adding Take makes the provider emit a row limit alongside the ordering (TOP in
                // SQL Server), which SQL Server requires for an ORDER BY inside a derived table.
                // With int.MaxValue, no rows are dropped.
                query = query.Take(int.MaxValue);
            }

            try
            {
                // HasQueryHook is passed on to command-text generation and execution. ToString can
                // throw when no context can be reached yet, hence the catch.
                if (query.ToString().Contains("ZZZQueryHook;"))
                    HasQueryHook = true;
            }
            catch
            {
                // Must supress exception since at this stage the context can not be retrieved which can throw an exception
            }

            SourceQuery = query;
            SchemaName = batchInsert.SchemaName;
            SelectExpression = batchInsert.SelectExpression;
            DatabaseName = batchInsert.DatabaseName;
            TableName = batchInsert.TableName;
            TargetType = batchInsert.TableType;

            try
            {
                Context = EfQueryExtensions.GetDbContext(query);
            }
            catch (Exception)
            {
                // Turns a failed lookup on an EF Core query into a clearer message; any other
                // failure is rethrown unchanged.
                if (query.GetType().FullName.StartsWith("Microsoft.EntityFrameworkCore"))
                    throw new Exception("Oops! It looks like you currently try to use the `Batch Insert` feature from EF 6 with an EF Core query.");
                
                throw;
            }

            EfObjectContext = DataExportExtensions.GetObjectContext(Context);
            Model = DbContextExtensions.GetModel(Context);
            // An anonymous-type projection body means the query's own entity type T is the insert
            // target.
            UsesSourceTypeAsTarget = ReflectionExtensions.IsAnonymousType(batchInsert.SelectExpression.Body.Type);
           
            // Used here only to detect the provider; BuildInsertSql replaces it with the command
            // that actually runs.
            Command = EfQueryExtensions.CreateCommand(EfObjectContext);

            IsMySql = Command.GetType().Name == "MySqlCommand";
            IsSqlCe = Command.GetType().Name == "SqlCeCommand";
            IsSQLite = Command.GetType().Namespace.Contains("SQLite");
            IsPostgres = Command.GetType().Name == "PgSqlCommand" || Command.GetType().Name == "NpgsqlCommand";
            IsDevartOracle = Command.GetType().Namespace.Contains("Devart.Data.Oracle");

            if(IsDevartOracle)
                RequiresIdentifierQuoting = OracleQuotingWorkarounds.IsQuotingDisabled();
            
            // The namespace test would also match the IsDevartOracle types, so they are excluded
            // to keep the two flags exclusive.
            IsHanaOrOracle = !IsDevartOracle && (Command.GetType().Namespace.Contains("Hana") || Command.GetType().Namespace.Contains("Oracle"));

            // Bracket quoting is the fallback for every provider that is not detected above.
            UsesSquareBrackets = !IsDevartOracle && !IsMySql && !IsSqlCe && !IsSQLite && !IsPostgres && !IsHanaOrOracle;

            // Order matters: BuildInsertSql needs EntityType from ResolveTableName and
            // ProjectedQuery and ColumnNames from BuildSelect.
            ResolveTableName();
            BuildSelect();
            BuildInsertSql();

            return batchInsert;
        }

        #endregion

        #region Methods

        /// <summary>
        /// An explicit TableName wins and is only qualified. Example: DatabaseName "db", SchemaName
        /// "s", TableName "t" gives "db.s.t". Otherwise the target type is looked up in the model
        /// by its simple name.
        /// </summary>
        public void ResolveTableName()
        {
            if (!string.IsNullOrEmpty(TableName))
            {
                if(!string.IsNullOrEmpty(DatabaseName))
                    this.TableName = DatabaseName + "." + SchemaName + "." + TableName;
                else if (!string.IsNullOrEmpty(SchemaName))
                    this.TableName = SchemaName + "." + TableName;
                
                return;
            }
            
            Type type = null;

            // Priority: explicit TableType, then T for anonymous projections, then the
            // projection's result type.
            if (TargetType != null)
                type = TargetType;
            else
                type = UsesSourceTypeAsTarget ? typeof(T) : SelectExpression.Body.Type;

            EntityType = Model.ConceptualModel.EntityTypes.Find(x => x.Name == type.Name);
            
            if (EntityType.IsTPC || EntityType.IsTPH || EntityType.IsTPT)
                throw new Exception("Oops! Inheritance is not yet supported in the 'InsertFromQuery' feature.");
            
            // Empty database or schema names are passed as null, which lets the mapping supply its
            // own defaults.
            TableName = EntityType.EntityTypeMapping.MappingFragment.StoreEntitySet.GetDestinationTableName(Context, string.IsNullOrEmpty(DatabaseName) ? null : DatabaseName, string.IsNullOrEmpty(SchemaName) ? null : SchemaName);

            if (IsHanaOrOracle || IsDevartOracle)
            {
                // The table name is quoted for the Hana/Oracle flags unless
                // RequiresIdentifierQuoting is true.
                if (!RequiresIdentifierQuoting)
                    TableName = SchemaLoader.QuoteQualifiedName(TableName);
            }

            IsTableResolved = true;
        }

        /// <summary>
        /// Three cases: an anonymous projection is used as written; an identity lambda or a
        /// class-typed non-initializer body is rebuilt from the mapping; a member initializer is
        /// converted by ProjectionBuilder.
        /// </summary>
        public void BuildSelect()
        {
            if (UsesSourceTypeAsTarget)
            {
                ProjectedQuery = SourceQuery.Select(SelectExpression);
                return;
            }

            if (SelectExpression.Body.NodeType == ExpressionType.Parameter || (!(SelectExpression.Body is MemberInitExpression) && SelectExpression.Body.Type.IsClass && SelectExpression.Body.Type != typeof(object)))
            {
                var projection = BuildProjection(SelectExpression);
                ProjectedQuery = SourceQuery.Select(projection);
                return;
            }

            var selectExpression = ProjectionBuilder.BuildMemberInitProjection(SelectExpression);
            ProjectedQuery = SourceQuery.Select(selectExpression);
        }

        /// <summary>
        /// Replaces the caller's lambda with one that reads every insertable mapped property of T.
        /// The values are packed into nested pair types that the query provider can translate.
        /// </summary>
        public Expression<Func<T, object>> BuildProjection(Expression<Func<T, object>> sourceExpression)
        {
            var type = typeof(T);
            var entityType = Model.ConceptualModel.EntityTypes.Find(x => x.Name == type.Name);

            if (entityType == null)
                throw new Exception("No entity type has been found in the model for: '" + typeof(T).FullName + "'");
            
            if (entityType.IsTPC || entityType.IsTPH || entityType.IsTPT)
                throw new Exception("Oops! Inheritance is not yet supported in the 'InsertFromQuery' feature.");
            
            // Identity and computed properties are left out because the database generates their
            // values.
            var columnNames = entityType.Properties
                                         .Where(x => !x.IsComputed && x.StoreGeneratedPattern != "Identity")
                                         .Select(x => x.Name)
                                         .ToList();

            var accessors = entityType.EntityTypeMapping.MappingFragment.ScalarAccessors
                                  .Where(x => !x.IsIdentity && !x.IsComputed)
                                  .ToList();

            // Keeps accessor order; the check below makes sure both name lists cover the same set
            // of properties.
            ColumnNames = accessors.Where(x => columnNames.Contains(x.AccessorPath))
                                   .Select(x => x.ColumnName)
                                   .ToList();

            columnNames = columnNames.Where(x => accessors.Any(y => y.AccessorPath == x))
                                     .ToList();

            if (columnNames.Count != ColumnNames.Count)
            {
                throw new Exception("Oops! The number of properties doesn't match the number that should have been found.");
            }

            var parameterExpression = sourceExpression.Parameters[0];

            var bindings = columnNames.Select(item =>
            {
                var property = typeof(T).GetProperty(item);
                var memberExpression = Expression.Property(parameterExpression, property);
                return Expression.Bind(property, memberExpression);
            }).ToList();

            var queryType = ProjectionBuilder.TwoKeyPrototype.GetType().GetGenericTypeDefinition();

            // Reversing the list puts the first property outermost. For bindings A, B, C the
            // result is Pair(A, Pair(B, C)).
            bindings.Reverse();

            Expression selectMemberAssignments = null;

            // A single property has no pair to nest into, so it is wrapped in a one-member type.
            if (bindings.Count == 1)
            {
                var singleType = ProjectionBuilder.SingleKeyPrototype.GetType().GetGenericTypeDefinition().MakeGenericType(((PropertyInfo)bindings[0].Member).PropertyType);
                selectMemberAssignments = Expression.New(singleType.GetConstructors()[0], new List<Expression> { bindings[0].Expression }, new List<MemberInfo> { singleType.GetProperties()[0] });
            }

            // The first pass pairs the last two bindings; each later pass wraps the pair built so
            // far with one more property.
            for (var i = 1; i < bindings.Count; i++)
            {
                if (i == 1)
                {
                    var type2 = queryType.MakeGenericType(((PropertyInfo)bindings[i].Member).PropertyType, ((PropertyInfo)bindings[i - 1].Member).PropertyType);
                    var info = type2.GetConstructors()[0];

                    var expressions = new List<Expression> { bindings[i].Expression, bindings[i - 1].Expression };
                    var members = new List<MemberInfo> { type2.GetProperties()[0], type2.GetProperties()[1] };
                    
                    selectMemberAssignments = Expression.New(info, expressions, members);
                    continue;
                }

                var type1 = queryType.MakeGenericType(((PropertyInfo)bindings[i].Member).PropertyType, selectMemberAssignments.Type);
                var info1 = type1.GetConstructors()[0];
                
                var expressions1 = new List<Expression> { bindings[i].Expression, selectMemberAssignments };
                var members1 = new List<MemberInfo> { type1.GetProperties()[0], type1.GetProperties()[1] };
                selectMemberAssignments = Expression.New(info1, expressions1, members1);
            }

            var selectExpression = Expression.Lambda<Func<T, object>>(selectMemberAssignments, sourceExpression.Parameters[0]);

            this.IsProjectionRebuilt = true;
            return selectExpression;
        }

        /// <summary>
        /// Combines the template with the projection's generated SQL. The insert columns come from
        /// the target mapping or the projection, and the select columns come from the aliases the
        /// provider emitted.
        /// </summary>
        public void BuildInsertSql()
        {
            string insertColumn;
            string selectColumn;

            var commandText = IsHanaOrOracle || IsDevartOracle
                ? InsertFromQueryTemplate
                : InsertFromQueryTemplate + StagingAliasSuffix;

            var objectQuery = EfQueryExtensions.GetObjectQuery<object>(ProjectedQuery);
            var commandTextAndParameters = EfQueryExtensions.GetCommandTextAndParameters(objectQuery, HasQueryHook);
            // Each column's Index points into the alias list parsed below, which links projection
            // members to aliases in the generated SQL.
            var columns = SqlCommandHelper.GetColumns(objectQuery);

            if (UsesSourceTypeAsTarget)
            {
                // IsDevartOracle names stay unquoted here and in the branches below.
                insertColumn = string.Join(", ", columns.Select(x => IsDevartOracle ? x.ColumnName : QuoteIdentifier(x.ColumnName)));
            }
            else if (IsProjectionRebuilt)
            {
                insertColumn = string.Join(", ", ColumnNames.Select(x => IsDevartOracle ? x : QuoteIdentifier(x)));
            }
            else
            {
                var member = SelectExpression.Body as MemberInitExpression;

                var memberList = member.Bindings.Select(a => a.Member).ToList();

                // Without a resolved table (explicit TableName), member names are used directly as
                // column names.
                if (IsTableResolved)
                {
                    var tableMapping = this.EntityType.EntityTypeMapping.MappingFragment;

                    Func<MemberInfo, string> findColumnNameFunc;
                    
                    if (IsDevartOracle)
                        findColumnNameFunc = (x) => tableMapping.ScalarProperties.Find(p => p.Name == x.Name).ColumnName;
                    else
                        findColumnNameFunc = (x) => QuoteIdentifier(tableMapping.ScalarProperties.Find(p => p.Name == x.Name).ColumnName);

                    insertColumn = string.Join(", ", memberList.Select(findColumnNameFunc));
                }
                else
                {
                    if (IsDevartOracle)
                    {
                        insertColumn = string.Join(", ", memberList.Select(x => x.Name));
                    }
                    else
                    {
                        insertColumn = string.Join(", ", memberList.Select(x => QuoteIdentifier(x.Name)));
                    }
                }
            }

            List<string> stagingColumnNames;

            // Each provider's SQL is split on commas and the alias of each selected item is taken.
            // Example: "`Extent1`.`Id`" has no " AS ", so the text after the dot gives "`Id`".
            if (IsMySql)
            {
                var queries = commandTextAndParameters.Item1.Split(new[] { "," }, StringSplitOptions.None).ToList();

                stagingColumnNames = new List<string>();
                var stop = false;

                foreach (var itemQuery in queries)
                {
                    var queryLine = itemQuery.Trim();

                    // The first piece carries the SELECT keyword on an earlier line, so only its
                    // last line is kept.
                    if (queryLine.StartsWith("SELECT"))
                        queryLine = queryLine.Split(new [] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries).Last();

                    else if (queryLine.Contains("FROM "))
                    {
                        // The piece holding FROM ends the select list: its first line is the last
                        // column, and the loop stops after it.
                        queryLine = queryLine.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).First();
                        stop = true;
                    }

                    // Pieces inside a CONCAT( call are skipped, since those commas split a single
                    // expression.
                    if (!queryLine.Contains("CONCAT("))
                    {
                        if (queryLine.Contains(" AS "))
                        {
                            var stagingColumnName = queryLine.Split(new [] {" AS "}, StringSplitOptions.RemoveEmptyEntries)[1];
                            stagingColumnNames.Add(stagingColumnName);
                        }
                        else
                        {
                            var stagingColumnName = queryLine.Split('.')[1];
                            stagingColumnNames.Add(stagingColumnName);
                        }

                        if (stop)
                            break;
                    }
                }
            }
            else if (IsPostgres)
            {
                var querys = commandTextAndParameters.Item1.Split(new[] { "," }, StringSplitOptions.None).ToList();

                stagingColumnNames = new List<string>();
                var stop = false;

                foreach (var itemQuery in querys)
                {
                    var queryLine = itemQuery.Trim();

                    if (queryLine.StartsWith("SELECT"))
                        queryLine = queryLine.Split(new[] { "SELECT" }, StringSplitOptions.RemoveEmptyEntries).Last();

                    else if (queryLine.Contains("FROM "))
                    {
                        queryLine = queryLine.Split(new[] { "FROM " }, StringSplitOptions.RemoveEmptyEntries).First();
                        stop = true;
                    }

                    if (queryLine.Contains(" AS \""))
                    {
                        var stagingColumnName = queryLine.Split(new[] { " AS \"" }, StringSplitOptions.RemoveEmptyEntries)[1];
                        // Splitting on the quoted AS removes the opening quote, so it is added
                        // back: "x" AS "Name" gives "Name".
                        stagingColumnNames.Add("\"" + stagingColumnName);
                    }
                    else
                    {
                        var stagingColumnName = queryLine.Split('.')[1];
                        stagingColumnNames.Add(stagingColumnName);
                    }

                    if (stop)
                        break;
                }
            }
            else if (IsDevartOracle)
            {
                // Newlines are removed first, so SELECT and FROM are matched on the joined text
                // rather than by line.
                var querys = commandTextAndParameters.Item1.Replace(Environment.NewLine, "").Split(new[] { "," }, StringSplitOptions.None).ToList();

                stagingColumnNames = new List<string>();
                var stop = false;

                foreach (var itemQuery in querys)
                {
                    var queryLine = itemQuery.Trim();

                    if (queryLine.StartsWith("SELECT"))
                        queryLine = queryLine.Split(new[] { "SELECT" }, StringSplitOptions.RemoveEmptyEntries).Last();

                    if (queryLine.Contains("FROM "))
                    {
                        queryLine = queryLine.Split(new[] { "FROM " }, StringSplitOptions.RemoveEmptyEntries).First();
                        stop = true;
                    }

                    if (queryLine.Contains("' AS "))
                    {
                        var stagingColumnName = queryLine.Split(new[] { "' AS " }, StringSplitOptions.RemoveEmptyEntries)[1];
                        stagingColumnNames.Add("\"" + stagingColumnName + "\"");
                    }
                    else if (queryLine.Contains(" AS "))
                    {
                        var stagingColumnName = queryLine.Split(new[] { " AS " }, StringSplitOptions.RemoveEmptyEntries)[1];
                        stagingColumnNames.Add("\"" + stagingColumnName + "\"");
                    }
                    else
                    {
                        var stagingColumnName = queryLine.Split('.')[1];
                        stagingColumnNames.Add(stagingColumnName);
                    }

                    if (stop)
                        break;
                }
            }
            else if (IsHanaOrOracle)
            {
                // Every text piece after the first begins with an alias. ExtractAlias cuts it to
                // the alias and puts the removed quote back.
                stagingColumnNames = commandTextAndParameters.Item1.Split(new[] { " AS \"" }, StringSplitOptions.None).Skip(1).ToList()
                    .Select(x => ExtractAlias(x, "\"")).ToList();
            }
            else
            {
                stagingColumnNames = commandTextAndParameters.Item1.Split(new[] { " AS [" }, StringSplitOptions.None).Skip(1).ToList()
                   .Select(x => ExtractAlias(x, "[")).ToList();
            }

            // Maps each projected column to its alias in column order, which gives the SELECT list
            // the same order as the INSERT list.
            selectColumn = string.Join(", ", columns.Select(x => stagingColumnNames[x.Index]));

            commandText = commandText.Replace("{TableName}", TableName)
                .Replace("{InsertColumnNames}", insertColumn)
                .Replace("{SelectColumnNames}", selectColumn)
                .Replace("{SelectStatement}", commandTextAndParameters.Item1);

            // A new command gets the final text and the parameters captured from the projected
            // query.
            Command = EfQueryExtensions.CreateCommand(EfObjectContext);
            Command.CommandText = commandText;
            SqlCommandHelper.AddParameters(Command, commandTextAndParameters.Item2);
        }

        /// <summary>
        /// Cuts the alias from text that follows " AS [" or " AS \"". Example: "Id], \r\n..." has
        /// its space before the newline, so the text up to the space, without the comma, is "Id]",
        /// giving "[Id]". When the newline comes first, the text before it is used; if there is no
        /// newline, it returns null.
        /// </summary>
        private static string ExtractAlias(string value, string prefix)
        {
            var newLineIndex = value.IndexOf(Environment.NewLine, StringComparison.OrdinalIgnoreCase);
            var spaceIndex = value.IndexOf(' ');

            if (spaceIndex < newLineIndex && spaceIndex > -1)
                return prefix + value.Substring(0, spaceIndex - 1).Trim();

            if (newLineIndex > -1)
                return prefix + value.Substring(0, newLineIndex).Trim();

            return null;
        }

        /// <summary>
        /// The first matching flag decides the quote style. Example: "Name" becomes "[Name]" under
        /// the bracket fallback or the IsSqlCe flag, and "`Name`" under IsMySql.
        /// </summary>
        internal string QuoteIdentifier(string value)
        {
            if (this.UsesSquareBrackets || this.IsSqlCe)
                value = "[" + value + "]";
            else if(this.IsPostgres)
                value = "\"" + value + "\"";
            else if (this.IsMySql)
                value = "`" + value + "`";
            else if (IsSQLite)
                value = "\"" + value + "\"";
            else if (this.IsHanaOrOracle || this.IsDevartOracle)
                value = "\"" + value + "\"";

            return value;
        }

        #endregion
    }
}
