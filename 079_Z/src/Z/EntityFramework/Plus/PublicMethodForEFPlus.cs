using System;
using System.Data.Common;
using System.Linq;
using Z.EntityFramework.Plus;

namespace Z.EntityFramework.Plus
{
    /// <summary>
    /// Methods defined for all EF+ features.
    /// </summary>
    public static class PublicMethodForEFPlus
    {
        /// <summary>
        /// Define an interceptor to be call before the command is executed.
        /// </summary>
        public static IQueryable<T> InterceptorCommandExecuting<T>(this IQueryable<T> @this, Action<DbCommand> action)
        {
            // The action runs on the DbCommand before it executes, so it can read or rewrite
            // CommandText and parameters. It takes effect only when this query runs.
            var builder = new InterceptorCommandExecutingBuilder<T>
            {
                Action = action
            };

            return QueryHookManager.Hook(@this, builder);
        }

        /// <summary>
        /// Replace all left joins by inner joins in context queries.
        /// </summary>
        public static IQueryable<T> ReplaceAllLeftJoinByInnerJoin<T>(this IQueryable<T> @this)
        {
            // This is plain text replacement on the final SQL, so it acts on every LEFT OUTER JOIN
            // in the command, including joins the query needed to keep rows with no match. The
            // text is case sensitive and must match exactly as the provider writes it.
            return @this.InterceptorCommandExecuting(i => i.CommandText = i.CommandText.Replace("LEFT OUTER JOIN", "INNER JOIN"));
        }

        /// <summary>
        /// Define a table hint with a value formated. Example: "WITH (XLOCK, ROWLOCK)"
        /// </summary>
        /// <param name="hint">The table hint value.</param>
        /// <param name="types">The types which need the specified table hint.</param>
        public static IQueryable<T> WithHint<T>(this IQueryable<T> @this, string hint, params Type[] types)
        {
            IQueryable<T> result = @this;

            // A null or empty types array falls back to the query's own element type T. The
            // Count() call is LINQ over an array and only checks its length.
            if (types == null || types.Count() == 0)
            {
                var builder = new TableHintBuilder<T>
                {
                    Hint = hint
                };

                result = QueryHookManager.Hook(@this, builder);
            }
            else
            {
                foreach (Type type in types)
                {
                    // Each requested type gets its own TableHintBuilder<type>, built by reflection
                    // because the type is only known at run time; the cast to the non-generic base
                    // gives access to the hint property whatever the type argument is.
                    TableHintBuilder typedBuilder = (TableHintBuilder)Activator.CreateInstance(typeof(TableHintBuilder<>).MakeGenericType(type));
                    // Hooks chain on result, not on @this, so every type in the list adds its
                    // builder to the same query; passing two types adds two hooks.
                    result = QueryHookManager.Hook(result, typedBuilder);
                    // The hint is set after the builder is hooked, so it must be read when the
                    // command runs rather than when Hook is called. Moving it before Hook is
                    // harmless only if Hook does not read it.
                    typedBuilder.Hint = hint;
                }
            }

            return result;
        }

        /// <summary>Define a table hint with a value formated. Example: "ROWLOCK".</summary>
        /// <param name="hint">The table hint value.</param>
        /// <param name="types">The types which need the specified table hint.</param>
        public static IQueryable<T> WithHint<T>(this IQueryable<T> @this, SqlServerTableHintFlags hint, params Type[] types)
        {
            IQueryable<T> result = @this;

            if (types == null || types.Count() == 0)
            {
                var builder = new TableHintBuilder<T>
                {
                    SqlServerTableHint = hint
                };

                // Unlike the string overload, this hooks result, but result still equals @this
                // here, so both behave the same.
                result = QueryHookManager.Hook(result, builder);
            }
            else
            {
                foreach (Type type in types)
                {
                    // Same per-type pattern as the string overload, storing the flags value
                    // instead of a literal hint.
                    TableHintBuilder typedBuilder = (TableHintBuilder)Activator.CreateInstance(typeof(TableHintBuilder<>).MakeGenericType(type));
                    result = QueryHookManager.Hook(result, typedBuilder);
                    typedBuilder.SqlServerTableHint = hint;
                }
            }

            return result;
        }


        /// <summary>
        /// Define a temporal table as of to create a subquery on an history table.
        /// </summary>
        /// <param name="dateTime">The datetime specified.</param>
        /// <param name="types">The types which need the specified temporal table  as of subquery.</param>
        public static IQueryable<T> TemporalTableAsOf<T>(this IQueryable<T> @this, DateTime dateTime, params Type[] types)
        {
            IQueryable<T> result = @this;

            if (types == null || types.Count() == 0)
            {
                // AsOf uses only StartDateTime, so EndDateTime keeps its default.
                var builder = new TemporalTableBuilder<T>
                {
                    FilterKind = TemporalTableFilterKind.AsOf,
                    StartDateTime = dateTime
                };

                result = QueryHookManager.Hook(@this, builder);
            }
            else
            {
                foreach (Type type in types)
                {
                    // Each type gets its own TemporalTableBuilder<type>. With several types, the
                    // same filter applies to the history table of each one.
                    TemporalTableBuilder typedBuilder = (TemporalTableBuilder)Activator.CreateInstance(typeof(TemporalTableBuilder<>).MakeGenericType(type));
                    result = QueryHookManager.Hook(result, typedBuilder);
                    // FilterKind and the dates are set after hooking, as with table hints, so the
                    // builder has to be filled in before the query executes.
                    typedBuilder.FilterKind = TemporalTableFilterKind.AsOf;
                    typedBuilder.StartDateTime = dateTime;
                }
            }

            return result;
        }

        /// <summary>
        /// Define a temporal table from to create a subquery on an history table.
        /// </summary>
        /// <param name="startDateTime">The start datetime.</param>
        /// <param name="endDateTime">The end datetime specified.</param>
        /// <param name="types">The types which need the specified temporal table  as of subquery.</param>
        public static IQueryable<T> TemporalTableFromTo<T>(this IQueryable<T> @this, DateTime startDateTime, DateTime endDateTime, params Type[] types)
        {
            IQueryable<T> result = @this;

            if (types == null || types.Count() == 0)
            {
                // FromTo, Between and ContainedIn take the same two dates and differ only in
                // FilterKind. The start and end are passed as given; nothing here checks that
                // start comes before end.
                var builder = new TemporalTableBuilder<T>
                {
                    FilterKind = TemporalTableFilterKind.FromTo,
                    StartDateTime = startDateTime,
                    EndDateTime = endDateTime
                };

                result = QueryHookManager.Hook(@this, builder);
            }
            else
            {
                foreach (Type type in types)
                {
                    TemporalTableBuilder typedBuilder = (TemporalTableBuilder)Activator.CreateInstance(typeof(TemporalTableBuilder<>).MakeGenericType(type));
                    result = QueryHookManager.Hook(result, typedBuilder);
                    typedBuilder.FilterKind = TemporalTableFilterKind.FromTo;
                    typedBuilder.StartDateTime = startDateTime;
                    typedBuilder.EndDateTime = endDateTime;
                }
            }

            return result;
        }

        /// <summary>
        /// Define a temporal table between to create a subquery on an history table.
        /// </summary>
        /// <param name="startDateTime">The start datetime.</param>
        /// <param name="endDateTime">The end datetime specified.</param>
        /// <param name="types">The types which need the specified temporal table  as of subquery.</param>
        public static IQueryable<T> TemporalTableBetween<T>(this IQueryable<T> @this, DateTime startDateTime, DateTime endDateTime, params Type[] types)
        {
            IQueryable<T> result = @this;

            if (types == null || types.Count() == 0)
            {
                var builder = new TemporalTableBuilder<T>
                {
                    FilterKind = TemporalTableFilterKind.Between,
                    StartDateTime = startDateTime,
                    EndDateTime = endDateTime
                };

                result = QueryHookManager.Hook(@this, builder);
            }
            else
            {
                foreach (Type type in types)
                {
                    TemporalTableBuilder typedBuilder = (TemporalTableBuilder)Activator.CreateInstance(typeof(TemporalTableBuilder<>).MakeGenericType(type));
                    result = QueryHookManager.Hook(result, typedBuilder);
                    typedBuilder.FilterKind = TemporalTableFilterKind.Between;
                    typedBuilder.StartDateTime = startDateTime;
                    typedBuilder.EndDateTime = endDateTime;
                }
            }

            return result;
        }

        /// <summary>Define a temporal table contained in to create a subquery on an history table.</summary>
        /// <param name="startDateTime">The start datetime.</param>
        /// <param name="endDateTime">The end datetime.</param>
        /// <param name="types">The types which need the specified temporal table  as of subquery.</param>
        public static IQueryable<T> TemporalTableContainedIn<T>(this IQueryable<T> @this, DateTime startDateTime, DateTime endDateTime, params Type[] types)
        {
            IQueryable<T> result = @this;

            if (types == null || types.Count() == 0)
            {
                var builder = new TemporalTableBuilder<T>
                {
                    FilterKind = TemporalTableFilterKind.ContainedIn,
                    StartDateTime = startDateTime,
                    EndDateTime = endDateTime
                };

                result = QueryHookManager.Hook(@this, builder);
            }
            else
            {
                foreach (Type type in types)
                {
                    TemporalTableBuilder typedBuilder = (TemporalTableBuilder)Activator.CreateInstance(typeof(TemporalTableBuilder<>).MakeGenericType(type));
                    result = QueryHookManager.Hook(result, typedBuilder);
                    typedBuilder.FilterKind = TemporalTableFilterKind.ContainedIn;
                    typedBuilder.StartDateTime = startDateTime;
                    typedBuilder.EndDateTime = endDateTime;
                }
            }

            return result;
        }

        /// <summary>
        /// Define a temporal table all to create a subquery on an history table.
        /// </summary>
        /// <param name="types">The types which need the specified temporal table  as of subquery.</param>
        public static IQueryable<T> TemporalTableAll<T>(this IQueryable<T> @this, params Type[] types)
        {
            IQueryable<T> result = @this;

            if (types == null || types.Count() == 0)
            {
                // All sets no dates, so the builder gets only the filter kind.
                var builder = new TemporalTableBuilder<T>
                {
                    FilterKind = TemporalTableFilterKind.All
                };

                result = QueryHookManager.Hook(@this, builder);
            }
            else
            {
                foreach (Type type in types)
                {
                    TemporalTableBuilder typedBuilder = (TemporalTableBuilder)Activator.CreateInstance(typeof(TemporalTableBuilder<>).MakeGenericType(type));
                    result = QueryHookManager.Hook(result, typedBuilder);
                    typedBuilder.FilterKind = TemporalTableFilterKind.All;
                }
            }

            return result;
        }
    }
}
