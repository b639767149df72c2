using System;
using System.Linq;
using System.Linq.Expressions;
using Z.BulkOperations;

public static partial class DbContextExtensions
{

    #region UpdateFromQuery

    /// <summary>
    /// Perform a Update for each entities matching the IQueryable.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Type of the entity.
    /// </typeparam>
    /// <param name="query">
    /// Queryable to extend.
    /// </param>
    /// <param name="updateExpression">
    /// Expression for creating a new entity based on the matched entities.
    /// </param>
    /// <returns>
    /// The number of updated entities.
    /// </returns>
    /// <example>
    /// <code>
    /// // Performant way the update at once all the user records with AspNetUsers_ prefix as AspNetUsers2_
    /// User.Where(p => p.Name.StartWith("AspNetUsers_")).UpdateFromQuery(p => new User() { Name = p.Name.Replace("AspNetUsers_", "AspNetUsers2_") });
    /// </code>
    /// </example>
    public static int UpdateFromQuery<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, TEntity>> updateExpression) where TEntity : class
    {
        // The cast selects the factory overload, because a bare null would be ambiguous here.
        return query.UpdateFromQuery(updateExpression, (Action<BulkOperation>)null);
    }

    /// <summary>
    /// Perform a Update for each entities matching the IQueryable.
    /// </summary>
    /// <typeparam name="TEntity">
    /// Type of the entity. 
    /// </typeparam>
    /// <param name="query">
    /// Queryable to extend.
    /// </param>
    /// <param name="updateExpression">
    /// Expression for creating a new entity based on the matched entities.
    /// </param>
    /// <param name="bulkOperationFactory">
    /// The bulk operation factory.
    /// </param>
    /// <returns>
    /// The number of updated entities.
    /// </returns>
    /// <example>
    /// <code>
    /// // Performant way the update at once all the user records with AspNetUsers_ prefix as AspNetUsers2_
    /// User.Where(p => p.Name.StartWith("AspNetUsers_")).UpdateFromQuery(p => new User() { Name = p.Name.Replace("AspNetUsers_", "AspNetUsers2_") });
    /// </code>
    /// </example>
    public static int UpdateFromQuery<TEntity>(this IQueryable<TEntity> query, Expression<Func<TEntity, TEntity>> updateExpression, Action<Z.BulkOperations.BulkOperation> bulkOperationFactory)
        where TEntity : class
    {
        // The last argument is false, and this synchronous entry point always passes false to
        // ExecuteBatchUpdate.
        return ExecuteBatchUpdate(query, updateExpression, bulkOperationFactory, false);
    }

    #endregion
}
