using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Z.EntityFramework.Plus;
using System.Threading;
using System.Threading.Tasks;

#if !Z_EntityFramework_Plus
using Z.EntityFramework.Extensions;

#endif

public static class BulkReadAsyncExtensions
{
    public static Task<List<T>> BulkReadAsync<T>(this IQueryable<T> query, IEnumerable list, CancellationToken cancellationToken = default) where T : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsKillAfterUse(query, list, true).ToListAsync(cancellationToken);
    }

    public static Task<List<T>> BulkReadAsync<T>(this IQueryable<T> query, IEnumerable list, Expression<Func<T, object>> keyExpression, CancellationToken cancellationToken = default) where T : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsWithKeyExpression(query, list, keyExpression, true).ToListAsync(cancellationToken);
    }

    public static Task<List<T>> BulkReadAsync<T>(this IQueryable<T> query, IEnumerable list, List<string> keyNames, CancellationToken cancellationToken = default) where T : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsWithKeyNames(query, list, keyNames, true).ToListAsync(cancellationToken);
    }

    public static Task<List<T>> BulkReadAsync<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> selector, IEnumerable list, CancellationToken cancellationToken = default) where T : class where TChild : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsChild(query, selector, list, true).ToListAsync(cancellationToken);
    }

    public static Task<List<T>> BulkReadAsync<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> selector, IEnumerable list, Expression<Func<TChild, object>> keyExpression, CancellationToken cancellationToken = default) where T : class where TChild : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsChildWithKeyExpression(query, selector, list, keyExpression, true).ToListAsync(cancellationToken);
    }

    public static Task<List<T>> BulkReadAsync<T, TChild>(this IQueryable<T> query, Expression<Func<T, IEnumerable<TChild>>> selector, IEnumerable list, Expression<Func<TChild, object>> keyExpression, CancellationToken cancellationToken = default) where T : class where TChild : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsChildCollection(query, selector, list, keyExpression, true).ToListAsync(cancellationToken);
    }

    public static Task<List<T>> BulkReadAsync<T, TChild>(this IQueryable<T> query, Expression<Func<T, TChild>> selector, IEnumerable list, List<string> keyNames, CancellationToken cancellationToken = default) where T : class where TChild : class
    {
        return WhereBulkContainsExtensions.WhereBulkContainsChildWithKeyNames(query, selector, list, keyNames, true).ToListAsync(cancellationToken);
    }
}
