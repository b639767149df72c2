/*
 * Runs common LINQ terminal operators on an IQueryable through QlDataContext.ExecuteFunction
 * instead of calling them directly. Each extension method builds a lambda that applies one
 * standard operator, capturing any predicate, selector, item or seed, and hands the query plus
 * that lambda to ExecuteFunction, which returns the lambda's result, so the query executes inside
 * that call. The methods share no state and need no call order; they differ only in the operator
 * and in the result type passed as ExecuteFunction's second generic argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Linq.Expressions;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    public static class SafeSQLExtentions
    {
        /// <summary>
        /// DebuggerStepThrough makes the debugger step over these thin wrappers rather than stop
        /// inside them, keeping single-stepping on the calling code and the code the lambda
        /// reaches.
        /// </summary>
        [DebuggerStepThrough]
        public static T[] ToArraySafe<T>(this IQueryable<T> Enumeration)
        {
            // ToArray materializes every row the query returns; an empty query yields an empty
            // array, not null.
            return QlDataContext.ExecuteFunction<IQueryable<T>, T[]>(Enumeration, x => x.ToArray());
        }

        [DebuggerStepThrough]
        public static List<T> ToListSafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, List<T>>(Enumeration, x => x.ToList());
        }

        /// <summary>
        /// First throws InvalidOperationException when the query has no rows; FirstOrDefaultSafe
        /// suits cases where absence is expected.
        /// </summary>
        [DebuggerStepThrough]
        public static T FirstSafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.First());
        }
        /// <summary>
        /// The predicate stays an expression tree, so Queryable.First hands it to the query
        /// provider as part of the query instead of testing fetched rows in memory.
        /// </summary>
        [DebuggerStepThrough]
        public static T FirstSafe<T>(this IQueryable<T> Enumeration, Expression<Func<T, bool>> predicate)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.First(predicate));
        }

        /// <summary>
        /// Single throws when the query returns zero rows or more than one, so it doubles as a
        /// uniqueness check.
        /// </summary>
        [DebuggerStepThrough]
        public static T SingleSafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.Single());
        }
        [DebuggerStepThrough]
        public static T SingleSafe<T>(this IQueryable<T> Enumeration, Expression<Func<T, bool>> predicate)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.Single(predicate));
        }

        /// <summary>
        /// Returns default(T) on an empty query, e.g. null for an entity type or 0 for int.
        /// </summary>
        [DebuggerStepThrough]
        public static T FirstOrDefaultSafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.FirstOrDefault());
        }
        public static T FirstOrDefaultSafe<T>(this IQueryable<T> Enumeration, Expression<Func<T, bool>> predicate)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.FirstOrDefault(predicate));
        }

        /// <summary>
        /// SingleOrDefault returns default(T) for zero rows but still throws for two or more.
        /// </summary>
        [DebuggerStepThrough]
        public static T SingleOrDefaultSafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.SingleOrDefault());
        }
        public static T SingleOrDefaultSafe<T>(this IQueryable<T> Enumeration, Expression<Func<T, bool>> predicate)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.SingleOrDefault(predicate));
        }

        [DebuggerStepThrough]
        public static bool AnySafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, bool>(Enumeration, x => x.Any());
        }
        [DebuggerStepThrough]
        public static bool AnySafe<T>(this IQueryable<T> Enumeration, Expression<Func<T, bool>> predicate)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, bool>(Enumeration, x => x.Any(predicate));
        }

        [DebuggerStepThrough]
        public static bool ContainsSafe<T>(this IQueryable<T> Enumeration, T Item)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, bool>(Enumeration, x => x.Contains(Item));
        }


        [DebuggerStepThrough]
        public static int CountSafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, int>(Enumeration, x => x.Count());
        }
        [DebuggerStepThrough]
        public static int CountSafe<T>(this IQueryable<T> Enumeration, Expression<Func<T, bool>> predicate)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, int>(Enumeration, x => x.Count(predicate));
        }

        /// <summary>
        /// Separate overloads exist per numeric type because Queryable.Sum has one overload per
        /// type and a generic T cannot choose among them; e.g. an IQueryable&lt;int&gt; binds to
        /// the int overload here.
        /// </summary>
        [DebuggerStepThrough]
        public static long SumSafe(this IQueryable<long> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<long>, long>(Enumeration, x => x.Sum());
        }
        [DebuggerStepThrough]
        public static int SumSafe(this IQueryable<int> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<int>, int>(Enumeration, x => x.Sum());
        }
        [DebuggerStepThrough]
        public static double SumSafe(this IQueryable<double> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<double>, double>(Enumeration, x => x.Sum());
        }
        [DebuggerStepThrough]
        public static decimal SumSafe(this IQueryable<decimal> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<decimal>, decimal>(Enumeration, x => x.Sum());
        }
        /// <summary>
        /// The nullable overloads mirror Queryable.Sum's nullable variants, whose result type
        /// admits null, unlike the non-nullable ones above.
        /// </summary>
        [DebuggerStepThrough]
        public static long? SumSafe(this IQueryable<long?> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<long?>, long?>(Enumeration, x => x.Sum());
        }
        [DebuggerStepThrough]
        public static int? SumSafe(this IQueryable<int?> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<int?>, int?>(Enumeration, x => x.Sum());
        }
        [DebuggerStepThrough]
        public static double? SumSafe(this IQueryable<double?> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<double?>, double?>(Enumeration, x => x.Sum());
        }
        [DebuggerStepThrough]
        public static decimal? SumSafe(this IQueryable<decimal?> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<decimal?>, decimal?>(Enumeration, x => x.Sum());
        }

        /// <summary>
        /// Without a selector the elements themselves are compared; on an empty query the standard
        /// operator throws for non-nullable value types and returns null otherwise.
        /// </summary>
        [DebuggerStepThrough]
        public static T MaxSafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.Max());
        }
        /// <summary>
        /// The selector stays an expression tree, so only the selected value's maximum is asked of
        /// the provider; T2 is that value's type, e.g. a selector picking an int property makes T2
        /// int.
        /// </summary>
        [DebuggerStepThrough]
        public static T2 MaxSafe<T, T2>(this IQueryable<T> Enumeration, Expression<Func<T, T2>> selector)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T2>(Enumeration, x => x.Max<T, T2>(selector));
        }
        [DebuggerStepThrough]
        public static T MinSafe<T>(this IQueryable<T> Enumeration)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T>(Enumeration, x => x.Min());
        }
        [DebuggerStepThrough]
        public static T2 MinSafe<T, T2>(this IQueryable<T> Enumeration, Expression<Func<T, T2>> selector)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T2>(Enumeration, x => x.Min<T, T2>(selector));
        }

        /// <summary>
        /// Func is a plain delegate, not an Expression, so this binds to Enumerable.Aggregate: all
        /// rows are fetched and folded in memory. For example, seed 0 with (acc, v) =&gt; acc + v
        /// over values 1, 2, 3 gives 1, then 3, then 6.
        /// </summary>
        [DebuggerStepThrough]
        public static T2 AggregateSafe<T, T2>(this IQueryable<T> Enumeration, T2 Seed, Func<T2, T, T2> Func)
        {
            return QlDataContext.ExecuteFunction<IQueryable<T>, T2>(Enumeration, x => x.Aggregate<T, T2>(Seed, Func));
        }

    }
}
