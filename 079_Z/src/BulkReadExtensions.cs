using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Z.EntityFramework.Plus;

#if !Z_EntityFramework_Plus
using Z.EntityFramework.Extensions;

#endif

public static class BulkReadExtensions
{
    public static List<T> BulkRead<T>(this IQueryable<T> query, IEnumerable list) where T : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsKillAfterUse(query, list, true).ToList();
    }

    public static List<T> BulkRead<T>(this IQueryable<T> query, IEnumerable list, Expression<Func<T, object>> keyExpression) where T : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsWithKeyExpression(query, list, keyExpression, true).ToList();
    }

    public static List<T> BulkRead<T>(this IQueryable<T> query, IEnumerable list, List<string> keyNames) where T : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsWithKeyNames(query, list, keyNames, true).ToList();
    }

    public static List<T> BulkRead<T>(this IQueryable<T> query, IEnumerable list, params string[] keyNames) where T : class
    {
        if (keyNames != null && keyNames.Length > 0)
        {
            return WhereBulkContainsExtensions.WhereBulkContainsWithKeyNames(query, list, keyNames.ToList(), true).ToList();
        }

        return WhereBulkContainsExtensions.WhereBulkContainsKillAfterUse(query, list, true).ToList();
    }

    public static List<T> BulkRead<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> selector, IEnumerable list) where T : class where TChild : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsChild(query, selector, list, true).ToList();
    }

    public static List<T> BulkRead<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> selector, IEnumerable list, Expression<Func<TChild, object>> keyExpression) where T : class where TChild : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsChildWithKeyExpression(query, selector, list, keyExpression, true).ToList();
    }

    public static List<T> BulkRead<T, TChild>(this IQueryable<T> query, Expression<Func<T, IEnumerable<TChild>>> selector, IEnumerable list, Expression<Func<TChild, object>> keyExpression) where T : class where TChild : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsChildCollection(query, selector, list, keyExpression, true).ToList();
    }

    public static List<T> BulkRead<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> selector, IEnumerable list, List<string> keyNames) where T : class where TChild : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsChildWithKeyNames(query, selector, list, keyNames, true).ToList();
    }

    public static List<T> BulkRead<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> selector, IEnumerable list, params string[] keyNames) where T : class where TChild : class
    {
        if (keyNames != null && keyNames.Length > 0)
        {
            return WhereBulkContainsExtensions.WhereBulkContainsChildWithKeyNames(query, selector, list, keyNames.ToList(), true).ToList();
        }

        return WhereBulkContainsExtensions.WhereBulkContainsChild(query, selector, list, true).ToList();
    }
}
