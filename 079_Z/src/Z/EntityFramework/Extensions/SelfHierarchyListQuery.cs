/*
 * Turns an Entity Framework query into one recursive SQL command that returns the query's own rows
 * and then, level by level, the rows linked to them through a self-referencing relationship, and
 * materializes them as entities. Execute builds the options from the join selector and the
 * configuration callback. CreateCommand takes the SQL and parameters of the source query (the
 * starting rows) and of a set-wide query (the rows the recursion may reach), gives their
 * parameters separate names and fills RecursiveQueryTemplate. ReadResults runs the command through
 * the interception dispatcher and uses each row's depth to filter and order the entities.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Builds one recursive CTE that returns the starting rows (level 0) and every self-referencing
    /// descendant, tagging each row with its depth in DRALAVEL_Recursion.
    /// </summary>
    internal class SelfHierarchyListQuery<T> where T : class
    {
        /// <summary>
        /// The default structure of a self hierarchy query.
        /// </summary>
        public const string RecursiveQueryTemplate = @"
WITH
    SelfHierarchyQueryOuter AS (@(sqlMaster)),
    SelfHierarchyQueryInner AS (@(sqlHierarchy)),
	SelfHierarchyQuery AS (SELECT A.*, 0 AS DRALAVEL_Recursion FROM (SELECT * FROM SelfHierarchyQueryOuter) AS A 
									UNION ALL
									SELECT B.*, DRALAVEL_Recursion + 1 AS DRALAVEL_Recursion FROM  (SELECT * FROM SelfHierarchyQueryInner) AS B
									INNER JOIN SelfHierarchyQuery AS C ON @(keyJoins) 
                                    WHERE DRALAVEL_Recursion < @(maxRecursion)
                                    )

@(selectFinal)
FROM	SelfHierarchyQuery
";
        /// <summary>
        /// Table aliases removed from a projection's select list so its column references point at
        /// columns of SelfHierarchyQuery; only these exact prefixes are removed, and any other
        /// alias stays in the text.
        /// </summary>
        public static List<string> ExtentAliases = new List<string>
        {
            "[Extent1].",
            "[Extent2].",
            "[Extent3].",
            "[Extent4].",
            "[Extent5].",
            "[Extent6].",
            "[Extent7].",
            "[Extent8].",
            "[Extent9].",
            "[Filter1].",
            "[Filter2].",
            "[Filter3].",
            "[Filter4].",
            "[Filter5].",
            "[Filter6].",
        };

        /// <summary>
        /// Selects the navigation that links a row to its relatives; BuildJoinCondition reads its
        /// member path and accepts a single property whose type is either T or a generic type.
        /// </summary>
        public Expression<Func<T, object>> JoinSelector;
        public Action<SelfHierarchyListOptions<T>> ConfigureOptions;
        public IQueryable<T> Source;

        /// <summary>
        /// True when the source expression's text names an anonymous type; CreateCommand then works
        /// on the query under the final Select and rebuilds the select list from the source's SQL.
        /// </summary>
        public bool IsAnonymousProjection;

        public SelfHierarchyListQuery(IQueryable<T> query, Expression<Func<T, object>> joinExpression, Action<SelfHierarchyListOptions<T>> options)
        {
            Source = query;
            JoinSelector = joinExpression;
            ConfigureOptions = options;

            IsAnonymousProjection = query.Expression.ToString().Contains("<>f__AnonymousType");
        }

        public List<T> Execute()
        {
            // The join selector is set before the callback runs, so the callback can replace it or
            // clear it and use ColumnMappings instead.
            var options = new SelfHierarchyListOptions<T>();
            options.JoinExpression = JoinSelector;

            if (ConfigureOptions != null)
                ConfigureOptions(options);


            // The context comes from the source query, so the command runs on that context's
            // connection.
            var context = EfQueryExtensions.GetDbContext<T>(Source);
            var command = CreateCommand(context, options);

            return ReadResults(context, command, options);
        }

        public DbCommand CreateCommand(DbContext context, SelfHierarchyListOptions<T> options)
        {
            // Query
            Expression expression = Source.Expression;

            // A projection is accepted only as the outermost Select; its first argument, the query
            // under it, becomes the expression the recursion works on, and another anonymous type
            // inside that query is rejected.
            if (IsAnonymousProjection)
            {
                var methodCall = expression as MethodCallExpression;
                if (methodCall != null)
                {
                    if (methodCall.Method.Name != "Select")
                        throw new Exception("The projection (anonymous type) must be the last part of the Query when using ToSelfHierarchyList");
                }


                Expression selectExpression = methodCall.Arguments[0];
                if (selectExpression.ToString().Contains("<>f__AnonymousType"))
                    throw new Exception("The projection (anonymous type) cannot be used within another projection when using ToSelfHierarchyList");

                expression = selectExpression;
            }
            
            var objectContext = DataExportExtensions.GetObjectContext(context);
            var command = EfQueryExtensions.CreateCommand(objectContext);

            IQueryable masterQuery;
            // Without a projection the recursive part reads the whole set of T, optionally
            // narrowed by SelfHierarchyQuery, so descendants are not limited by the source query's
            // own filters.
            if (!IsAnonymousProjection)
            {
                masterQuery = EfQueryExtensions.GetDbContext<T>(Source).Set<T>();

                if (options.SelfHierarchyQuery != null)
                    masterQuery = options.SelfHierarchyQuery(masterQuery as IQueryable<T>);
            }
            else
            {
                // The query under the Select must have a type with exactly one generic argument,
                // such as IQueryable<X>; X names the set the recursive part reads.
                var hierarchyType = expression.Type;
                if (!hierarchyType.IsGenericType || hierarchyType.GetGenericArguments().Length > 1)
                    throw new Exception("The self hierarchy type could not be found.");

                hierarchyType = hierarchyType.GetGenericArguments()[0];
                masterQuery = EfQueryExtensions.GetDbContext<T>(Source).Set(hierarchyType);
            }


            // Include
            var includeExpression = new SelfHierarchyListIncludeVisitor();
            // Navigations included by the source but not by the master query are added to it, so
            // the recursive part loads the same navigations as the starting rows.
            includeExpression.Visit(expression);

            var masterIncludeExpression = new SelfHierarchyListIncludeVisitor();
            masterIncludeExpression.Visit(masterQuery.Expression);

            var includes = includeExpression.Navigations.Distinct().ToList();
            var masterIncludes = masterIncludeExpression.Navigations.Distinct().ToList();

            var missingIncludes = includes.Except(masterIncludes).ToList();
            foreach (var include in missingIncludes)
                masterQuery = masterQuery.Include(include);


            // ObjectQuery
            ObjectQuery objectQuery = Source.GetObjectQuery();

            // For a projection the object query is rebuilt from the query under the Select, so the
            // starting rows are entities rather than projected values.
            if (IsAnonymousProjection)
                objectQuery = EfQueryExtensions.UnwrapObjectQuery(Source.Provider.CreateQuery(expression));

            // A no-tracking source is switched to AppendOnly before its SQL is read; this changes
            // the merge option of the object query itself.
            if (objectQuery.MergeOption == MergeOption.NoTracking)
                objectQuery.MergeOption = MergeOption.AppendOnly;

            // parameters
            var objectQueryParameters = CommandParameterBuilder.GetObjectParameters(objectQuery, false);
            var masterQueryParameters = CommandParameterBuilder.GetObjectParameters(EfQueryExtensions.UnwrapObjectQuery(masterQuery), false);

            // Each loop uses its own prefix, so parameters of the two queries keep distinct names.
            int recursionCount = 1;
            // Example: "@p__linq__0" in the starting query becomes "@Z_1_p__linq__0" and the same
            // name in the recursive query becomes "@Z_2_p__linq__0", so both parameters can sit on
            // the one command.
            string sqlMaster = objectQueryParameters.Item1;
            foreach (DbParameter dbParameter in objectQueryParameters.Item2)
            {
                var parameterName = dbParameter.ParameterName;
                if (parameterName.StartsWith("@"))
                    parameterName = parameterName.Substring(1);

                var newParameterName = "Z_" + recursionCount + "_" + parameterName;

                var newDbParameter = command.CreateParameter();
                EfQueryExtensions.CopyParameterAs(newDbParameter, dbParameter, newParameterName);

                command.Parameters.Add(newDbParameter);
                sqlMaster = sqlMaster.Replace("@" + parameterName, "@" + newParameterName);
            }


            // Moves the prefix to Z_2_ for the recursive query's parameters.
            recursionCount++;
            string sqlHierarchy = masterQueryParameters.Item1;
            foreach (DbParameter dbParameter in masterQueryParameters.Item2)
            {
                var parameterName = dbParameter.ParameterName;
                if (parameterName.StartsWith("@"))
                    parameterName = parameterName.Substring(1);

                var newParameterName = "Z_" + recursionCount + "_" + parameterName;

                var newDbParameter = command.CreateParameter();
                EfQueryExtensions.CopyParameterAs(newDbParameter, dbParameter, newParameterName);

                command.Parameters.Add(newDbParameter);
                sqlHierarchy = sqlHierarchy.Replace("@" + parameterName, "@" + newParameterName);
            }


            // selectFinal
            string selectFinal = "SELECT *";

            // The text before the first "FROM [" in the source's SQL is its select list; for
            // example "SELECT [Extent1].[Id] AS [Id]" becomes "SELECT [Id] AS [Id],
            // DRALAVEL_Recursion", which keeps the depth column for the reader.
            if (IsAnonymousProjection)
            {
                var exploreQuery = Source.ToString();
                selectFinal = exploreQuery.Substring(0, exploreQuery.IndexOf("FROM [")).Trim() + ", DRALAVEL_Recursion";
                foreach (var alias in ExtentAliases)
                {
                    selectFinal = selectFinal.Replace(alias, "");
                }
            }

            // SQL
            string sql = RecursiveQueryTemplate
                .Replace("@(sqlMaster)", AddTopPercent(sqlMaster))
                .Replace("@(sqlHierarchy)", AddTopPercent(sqlHierarchy))
                .Replace("@(keyJoins)", BuildJoinCondition(context, options))
                .Replace("@(maxRecursion)", options.MaxRecursion.ToString())
                .Replace("@(selectFinal)", selectFinal);

            // The recursion stops through WHERE DRALAVEL_Recursion < MaxRecursion on the joined
            // row C; with MaxRecursion 2, rows at depth 0 and 1 find children, so depths 0, 1 and
            // 2 can come back.
            command.CommandText = sql;

            return command;
        }

        /// <summary>
        /// Opens the connection only if it is not open, and the finally block closes it only in
        /// that case, so a connection opened by the caller stays open.
        /// </summary>
        public List<T> ReadResults(DbContext context, DbCommand command, SelfHierarchyListOptions<T> options)
        {
            bool wasOpen = false;
            try
            {
                if (context.Database.Connection.State != ConnectionState.Open)
                {
                    context.Database.Connection.Open();
                    wasOpen = true;
                }

                var dbContext = DataExportExtensions.GetObjectContext(context);

                var interceptionContext = EfQueryExtensions.GetInterceptionContext(dbContext);
                var resultList = new List<Tuple<int, T>>();
                // RecursionDataReader wraps the dispatched reader and collects each row's depth in
                // RecursionValues; index counts materialized entities and is used as the position
                // in that list.
                using (var result = DbInterception.Dispatch.Command.Reader(command, new DbCommandInterceptionContext(interceptionContext)))
                using (var reader = new RecursionDataReader(result))
                using (var entities = CommandParameterBuilder.Materialize<T>(Source.GetObjectQuery(), reader))
                {
                    int index = 0;
                    while (entities.MoveNext())
                    {
                        var recursionCount = reader.RecursionValues[index];
                        // Rows deeper than FlatListRecursionLevel are still read but are left out
                        // of the result.
                        if (recursionCount <= options.FlatListRecursionLevel)
                            resultList.Add(new Tuple<int, T>(recursionCount, entities.Current));

                        index++;
                    }
                }


                // OrderBy is stable, so level 0 comes first in read order; Distinct then keeps the
                // first occurrence of each equal entity, which is the one from its lowest level.
                return resultList.OrderBy(x => x.Item1).Select(x => x.Item2).Distinct().ToList();
            }
            finally
            {
                if (wasOpen)
                    context.Database.Connection.Close();
            }
        }

        /// <summary>
        /// Builds the ON clause of the recursive join, where B is a candidate row and C is a row
        /// already found; the pairs come from the model's first relationship set or from
        /// ColumnMappings.
        /// </summary>
        internal static string BuildJoinCondition<T>(DbContext context, SelfHierarchyListOptions<T> options) where T : class
        {
            var columnsMapping = new List<SelfHierarchyListColumnMapping>();
            if (options.JoinExpression != null)
            {
                var members = ExpressionEvaluator.GetMemberInfoPath(options.JoinExpression);
                // A navigation of type T: the ends are swapped when the second end is "0..1", so
                // aEnd is the "0..1" end; columns of the two ends are paired by their index.
                if (members.Length == 1 && ((PropertyInfo)members[0]).PropertyType == typeof(T))
                {
                    var associationMapping = context.GetModel().Entity<T>().Info.EntitySet.RelationshipSets.First();

                    var aEnd = associationMapping.Ends[0];
                    var bEnd = associationMapping.Ends[1];
                    if (bEnd.Multiplicity == "0..1")
                    {
                        var tempAEnd = bEnd;
                        bEnd = aEnd;
                        aEnd = tempAEnd;
                    }

                    for (int i = 0; i < aEnd.AssociationSetEnd.AssociationEndMapping.ScalarProperties.Count; i++)
                    {
                        var aColumnName = aEnd.AssociationSetEnd.AssociationEndMapping.ScalarProperties[i].ColumnName;
                        var bColumnName = bEnd.AssociationSetEnd.AssociationEndMapping.ScalarProperties[i].ColumnName;
                        columnsMapping.Add(new SelfHierarchyListColumnMapping(aColumnName, bColumnName));
                    }
                }
                else if (members.Length == 1 && ((PropertyInfo)members[0]).PropertyType.IsGenericType)
                {
                    var associationMapping = context.GetModel().Entity<T>().Info.EntitySet.RelationshipSets.First();

                    var aEnd = associationMapping.Ends[0];
                    var bEnd = associationMapping.Ends[1];
                    if (aEnd.Multiplicity == "0..1")
                    {
                        var tempAEnd = bEnd;
                        bEnd = aEnd;
                        aEnd = tempAEnd;
                    }

                    for (int i = 0; i < aEnd.AssociationSetEnd.AssociationEndMapping.ScalarProperties.Count; i++)
                    {
                        var aColumnName = aEnd.AssociationSetEnd.AssociationEndMapping.ScalarProperties[i].ColumnName;
                        var bColumnName = bEnd.AssociationSetEnd.AssociationEndMapping.ScalarProperties[i].ColumnName;
                        columnsMapping.Add(new SelfHierarchyListColumnMapping(aColumnName, bColumnName));
                    }
                }
                else
                {
                    throw new Exception(ExceptionMessages.GeneralErrorMessage);
                }
            }
            else if (options.ColumnMappings != null)
            {
                // Explicit mappings are used as given; with neither a join expression nor mappings
                // the list stays empty and the condition is an empty string.
                columnsMapping = options.ColumnMappings;
            }


            // Example: mapping Id to ParentId gives "C.[Id] = B.[ParentId]", finding children of
            // found rows, while InverseMapping gives "B.[Id] = C.[ParentId]", finding their
            // parents; several pairs are joined with AND.
            if (options.InverseMapping)
                return string.Join(" AND ", columnsMapping.Select(i => "B." + QuoteName(i.ColumnName) + " = C." + QuoteName(i.RecursiveColumnName)));

            return string.Join(" AND ", columnsMapping.Select(i => "C." + QuoteName(i.ColumnName) + " = B." + QuoteName(i.RecursiveColumnName)));
        }

        /// <summary>
        /// SQL Server accepts ORDER BY inside a CTE or subquery only with TOP, and every SELECT in
        /// the text is matched. The atomic group stops the regex from skipping DISTINCT to pass the
        /// lookahead, so "SELECT DISTINCT [a]" becomes "SELECT DISTINCT TOP 100 PERCENT  [a]"
        /// rather than putting TOP before DISTINCT.
        /// </summary>
        private static string AddTopPercent(string sql)
        {
            // Places TOP after an optional DISTINCT and skips a SELECT that already has TOP.
            return Regex.Replace(sql.Trim(), @"\bSELECT\b(?>(\s+DISTINCT\b)?)(?!\s+TOP\b)", "SELECT$1 TOP 100 PERCENT ");
        }

        /// <summary>
        /// Brackets a column name and doubles each "]" inside it; a null name becomes "[]".
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }
    }
}
