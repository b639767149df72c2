/*
 * Lets code that holds only an Entity Framework IDbSet<T> run the bulk and single-entity delete,
 * insert, merge, synchronize and update operations of Z.EntityFramework.Extensions, which are
 * called on a DbContext. Each operation ends in a call to EfQueryExtensions.GetDbContext, which
 * finds the context behind the set, and the arguments are then forwarded to the DbContext method
 * of the same name. No state is kept between calls. Per operation, the overloads take a
 * configuration callback, no configuration, or a BulkOperationOptions object turned into a
 * callback. The shorter async overloads all funnel into one four-argument overload per operation.
 * Three CreateBulkOptions helpers return new option objects.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

/// <summary>
/// Static extension class with no fields: every method gets its context from the set passed in, so
/// calls on different sets or threads share nothing here.
/// </summary>
public static class IDbSetExtensions
{
        /// <summary>
        /// The callback has type Action&lt;EntityBulkOperation&lt;T&gt;&gt;, so it is handed the
        /// operation object and can set it up; this method only passes it through, unchanged, to
        /// DbContext.BulkDelete.
        /// </summary>
        public static void BulkDelete<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              // The context is looked up again on every call rather than stored, so each call
              // works with the context found for the set it was given.
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkDelete(entities, bulkOperationFactory);
        }

        

        /// <summary>
        /// No-configuration form: forwards the one-argument DbContext.BulkDelete instead of passing
        /// a null callback, so the context method's own defaults apply.
        /// </summary>
        public static void BulkDelete<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkDelete(entities);
        }

        

        /// <summary>
        /// Options form: the BulkOperationOptions object is converted to a callback and the call
        /// then goes through the same context path as the callback overload above.
        /// </summary>
        public static void BulkDelete<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              // The cast gives the result of CreateCallbackAction the
              // Action<EntityBulkOperation<T>> type, so the call binds to the callback overload of
              // DbContext.BulkDelete.
              dbContext.BulkDelete(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }

        

        /// <summary>
        /// Async callback form without a token: delegates to the four-argument overload below
        /// rather than resolving the context itself.
        /// </summary>
        public static Task BulkDeleteAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              // CancellationToken.None can never be signalled, so an operation started this way
              // cannot be cancelled through a token.
              return @this.BulkDeleteAsync(entities, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// A call with only entities binds here and not to the next overload, even though that one
        /// has a defaulted token, because C# prefers a candidate that needs no default filled in.
        /// </summary>
        public static Task BulkDeleteAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              // A bare null would match both the Action and the BulkOperationOptions four-argument
              // overloads and fail to compile as ambiguous; the cast selects the callback overload
              // at 58.
              return @this.BulkDeleteAsync(entities, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        /// <summary>
        /// The token is optional here, but a call that omits it binds to the overload above; this
        /// one is reached only when a token is passed.
        /// </summary>
        public static Task BulkDeleteAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, CancellationToken cancellationToken = default(CancellationToken))
              where T : class
        {
              return @this.BulkDeleteAsync(entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async delete overload that every shorter async form ends in. It is not an async
        /// method, so if GetDbContext throws, the exception reaches the caller directly instead of
        /// being stored in a returned Task.
        /// </summary>
        public static Task BulkDeleteAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              // The context's Task is returned as is, without awaiting, so completion, faults and
              // cancellation are those of the context call.
              return dbContext.BulkDeleteAsync(entities, bulkOperationFactory, cancellationToken);
        }

        

        /// <summary>
        /// Example: BulkDeleteAsync(entities, options) goes here, then to 58 with the converted
        /// callback and CancellationToken.None, and finally to dbContext.BulkDeleteAsync(entities,
        /// callback, None).
        /// </summary>
        public static Task BulkDeleteAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              return @this.BulkDeleteAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        /// <summary>
        /// Same as the overload above, but the caller's token is passed through to the context
        /// call.
        /// </summary>
        public static Task BulkDeleteAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.BulkDeleteAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }

        

        /// <summary>
        /// Insert counterpart of the delete callback overload: resolves the context from the set
        /// and forwards entities and callback to DbContext.BulkInsert.
        /// </summary>
        public static void BulkInsert<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkInsert(entities, bulkOperationFactory);
        }

              

        /// <summary>
        /// Forwards the one-argument DbContext.BulkInsert, so no callback is supplied at all.
        /// </summary>
        public static void BulkInsert<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkInsert(entities);
        }
        

        /// <summary>
        /// Turns the options into a typed callback so it can reach the callback form of
        /// DbContext.BulkInsert.
        /// </summary>
        public static void BulkInsert<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              // The cast to Action<EntityBulkOperation<T>> picks the callback overload of the
              // context method.
              dbContext.BulkInsert(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }
        

        /// <summary>
        /// Passes CancellationToken.None, so the insert started here cannot be cancelled by a
        /// token.
        /// </summary>
        public static Task BulkInsertAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.BulkInsertAsync(entities, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// Cast null callback and CancellationToken.None both flow to 124, which makes the context
        /// call.
        /// </summary>
        public static Task BulkInsertAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              return @this.BulkInsertAsync(entities, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        /// <summary>
        /// Unlike the matching delete overload, the token has no default here, so a call with only
        /// entities can bind only to the overload above.
        /// </summary>
        public static Task BulkInsertAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, CancellationToken cancellationToken)
              where T : class
        {
              // The null is cast so the compiler chooses the callback overload at 124 over the
              // options overload at 138.
              return @this.BulkInsertAsync(entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async insert overload: the only async insert method that resolves the context.
        /// Exceptions from GetDbContext are thrown synchronously, before any Task exists.
        /// </summary>
        public static Task BulkInsertAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              // Returns the context's Task unawaited; the caller observes its result and faults.
              return dbContext.BulkInsertAsync(entities, bulkOperationFactory, cancellationToken);
        }
        

        /// <summary>
        /// Example: BulkInsertAsync(entities, options) runs CreateCallbackAction once, then 124
        /// receives that callback with CancellationToken.None.
        /// </summary>
        public static Task BulkInsertAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              return @this.BulkInsertAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        /// <summary>
        /// Same conversion as above, with the caller's token kept for the context call.
        /// </summary>
        public static Task BulkInsertAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.BulkInsertAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }
        

        /// <summary>
        /// Merge form with a configuration callback: looks up the context and forwards to
        /// DbContext.BulkMerge.
        /// </summary>
        public static void BulkMerge<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              // Context resolution happens before anything is forwarded, so an error finding the
              // context stops the call before any merge work begins.
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkMerge(entities, bulkOperationFactory);
        }

        

        /// <summary>
        /// Uses the one-argument DbContext.BulkMerge, so no callback is passed.
        /// </summary>
        public static void BulkMerge<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkMerge(entities);
        }

        

        /// <summary>
        /// Options are converted to a callback first, then the call follows the callback route.
        /// </summary>
        public static void BulkMerge<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              // The cast gives the callback the delegate type the context's BulkMerge callback
              // overload takes.
              dbContext.BulkMerge(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }

        

        /// <summary>
        /// Uncancellable async merge: forwards to 190 with CancellationToken.None.
        /// </summary>
        public static Task BulkMergeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.BulkMergeAsync(entities, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// Shortest async merge form; it reaches 190 with a null callback and
        /// CancellationToken.None.
        /// </summary>
        public static Task BulkMergeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              return @this.BulkMergeAsync(entities, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        /// <summary>
        /// Token has no default, so this overload is chosen only when the caller passes one.
        /// </summary>
        public static Task BulkMergeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, CancellationToken cancellationToken)
              where T : class
        {
              // The typed null avoids an ambiguous call between the callback overload at 190 and
              // the options overload at 205.
              return @this.BulkMergeAsync(entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async merge overload; every other async merge form ends here. GetDbContext runs
        /// synchronously, so its exceptions are thrown directly instead of through the Task.
        /// </summary>
        public static Task BulkMergeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              return dbContext.BulkMergeAsync(entities, bulkOperationFactory, cancellationToken);
        }

        

        /// <summary>
        /// Example: BulkMergeAsync(entities, options) calls 190 as BulkMergeAsync(entities,
        /// callback, CancellationToken.None), which then calls dbContext.BulkMergeAsync with those
        /// same three arguments.
        /// </summary>
        public static Task BulkMergeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              return @this.BulkMergeAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        /// <summary>
        /// Options plus token: converts the options and keeps the token.
        /// </summary>
        public static Task BulkMergeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.BulkMergeAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }

        

        /// <summary>
        /// Synchronize form with a callback: resolves the context from the set, then forwards to
        /// DbContext.BulkSynchronize.
        /// </summary>
        public static void BulkSynchronize<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkSynchronize(entities, bulkOperationFactory);
        }

        

        /// <summary>
        /// Forwards the one-argument DbContext.BulkSynchronize, so the context method applies its
        /// own defaults.
        /// </summary>
        public static void BulkSynchronize<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkSynchronize(entities);
        }

        

        /// <summary>
        /// Converts the options to a callback so the call can use the callback overload of
        /// DbContext.BulkSynchronize.
        /// </summary>
        public static void BulkSynchronize<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              // The cast selects the callback overload of the context method.
              dbContext.BulkSynchronize(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }

        

        /// <summary>
        /// Routes to 258 with CancellationToken.None, so this synchronize cannot be cancelled by a
        /// token.
        /// </summary>
        public static Task BulkSynchronizeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.BulkSynchronizeAsync(entities, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// Reaches 258 with a typed null callback and no cancellation.
        /// </summary>
        public static Task BulkSynchronizeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              return @this.BulkSynchronizeAsync(entities, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        /// <summary>
        /// This overload is only reached when a token is passed, since the token parameter has no
        /// default.
        /// </summary>
        public static Task BulkSynchronizeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, CancellationToken cancellationToken)
              where T : class
        {
              // The null is cast to the callback type so that overload resolution picks 258 and
              // not 273.
              return @this.BulkSynchronizeAsync(entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async synchronize overload. The context lookup runs before a Task exists, so a
        /// failure there is thrown to the caller directly.
        /// </summary>
        public static Task BulkSynchronizeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              // The Task from the context is handed back without awaiting.
              return dbContext.BulkSynchronizeAsync(entities, bulkOperationFactory, cancellationToken);
        }

        

        /// <summary>
        /// Options are converted once; the resulting callback and CancellationToken.None go to 258.
        /// </summary>
        public static Task BulkSynchronizeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              return @this.BulkSynchronizeAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        /// <summary>
        /// Same as above, but the caller's token is passed through.
        /// </summary>
        public static Task BulkSynchronizeAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.BulkSynchronizeAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }

        

        /// <summary>
        /// Update form with a callback: looks up the context and forwards entities and callback to
        /// DbContext.BulkUpdate.
        /// </summary>
        public static void BulkUpdate<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkUpdate(entities, bulkOperationFactory);
        }

        

        /// <summary>
        /// Uses the one-argument DbContext.BulkUpdate, so no callback is supplied.
        /// </summary>
        public static void BulkUpdate<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkUpdate(entities);
        }

        

        /// <summary>
        /// Turns the options into a callback for the context's callback overload.
        /// </summary>
        public static void BulkUpdate<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.BulkUpdate(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }

        

        /// <summary>
        /// Uncancellable async update; delegates to 326 with CancellationToken.None.
        /// </summary>
        public static Task BulkUpdateAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.BulkUpdateAsync(entities, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// Reaches 326 with a null callback and CancellationToken.None.
        /// </summary>
        public static Task BulkUpdateAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities)
              where T : class
        {
              return @this.BulkUpdateAsync(entities, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        /// <summary>
        /// Token has no default here; without a token a call binds to the overload above.
        /// </summary>
        public static Task BulkUpdateAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, CancellationToken cancellationToken)
              where T : class
        {
              return @this.BulkUpdateAsync(entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async update overload; the only async update method that resolves the context.
        /// GetDbContext exceptions are thrown synchronously.
        /// </summary>
        public static Task BulkUpdateAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              return dbContext.BulkUpdateAsync(entities, bulkOperationFactory, cancellationToken);
        }

        

        /// <summary>
        /// Example: BulkUpdateAsync(entities, options) becomes BulkUpdateAsync(entities, callback,
        /// CancellationToken.None) at 326.
        /// </summary>
        public static Task BulkUpdateAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options)
              where T : class
        {
              return @this.BulkUpdateAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        /// <summary>
        /// Options plus token, passed to 326 after conversion.
        /// </summary>
        public static Task BulkUpdateAsync<T>(this IDbSet<T> @this, IEnumerable<T> entities, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.BulkUpdateAsync(entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }

        

        /// <summary>
        /// Single-entity form: takes one entity, not a sequence, and forwards it with the callback
        /// to DbContext.SingleDelete.
        /// </summary>
        public static void SingleDelete<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleDelete(entity, bulkOperationFactory);
        }

        

        /// <summary>
        /// Forwards the one-argument DbContext.SingleDelete, so no callback is passed.
        /// </summary>
        public static void SingleDelete<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleDelete(entity);
        }

        

        /// <summary>
        /// Converts the options to a callback so the call binds to the callback overload of
        /// DbContext.SingleDelete.
        /// </summary>
        public static void SingleDelete<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleDelete(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }

        

        /// <summary>
        /// Forwards to 394 with CancellationToken.None, so this delete cannot be cancelled by a
        /// token.
        /// </summary>
        public static Task SingleDeleteAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.SingleDeleteAsync(entity, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// A call with just the entity binds here rather than to the defaulted-token overload
        /// below, because it needs no default filled in.
        /// </summary>
        public static Task SingleDeleteAsync<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              return @this.SingleDeleteAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        /// <summary>
        /// Like BulkDeleteAsync, the token is optional, but it is only reached when a token is
        /// actually passed.
        /// </summary>
        public static Task SingleDeleteAsync<T>(this IDbSet<T> @this, T entity, CancellationToken cancellationToken = default(CancellationToken))
              where T : class
        {
              // The typed null keeps the call from being ambiguous between 394 and the options
              // overload at 409.
              return @this.SingleDeleteAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async single-delete overload. GetDbContext runs before a Task exists, so its
        /// exceptions reach the caller directly.
        /// </summary>
        public static Task SingleDeleteAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              return dbContext.SingleDeleteAsync(entity, bulkOperationFactory, cancellationToken);
        }

        

        /// <summary>
        /// Example: SingleDeleteAsync(entity, options) ends at 394 as SingleDeleteAsync(entity,
        /// callback, CancellationToken.None).
        /// </summary>
        public static Task SingleDeleteAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              return @this.SingleDeleteAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        public static Task SingleDeleteAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleDeleteAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }

        

        /// <summary>
        /// Single-entity insert with a callback: resolves the context and forwards to
        /// DbContext.SingleInsert.
        /// </summary>
        public static void SingleInsert<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleInsert(entity, bulkOperationFactory);
        }

              

        /// <summary>
        /// Uses the one-argument DbContext.SingleInsert, so the context method's own defaults
        /// apply.
        /// </summary>
        public static void SingleInsert<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleInsert(entity);
        }
        

        /// <summary>
        /// Converts the options to a callback, then follows the callback route.
        /// </summary>
        public static void SingleInsert<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleInsert(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }
        

        public static Task SingleInsertAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.SingleInsertAsync(entity, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// Reaches 460 with a null callback and CancellationToken.None.
        /// </summary>
        public static Task SingleInsertAsync<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              return @this.SingleInsertAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        /// <summary>
        /// Token has no default, so this overload needs an explicit token.
        /// </summary>
        public static Task SingleInsertAsync<T>(this IDbSet<T> @this, T entity, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleInsertAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async single-insert overload; the context lookup happens synchronously, and the
        /// context's Task is returned unawaited.
        /// </summary>
        public static Task SingleInsertAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              return dbContext.SingleInsertAsync(entity, bulkOperationFactory, cancellationToken);
        }
        

        /// <summary>
        /// Converts the options to a callback and forwards it with CancellationToken.None to 460.
        /// </summary>
        public static Task SingleInsertAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              return @this.SingleInsertAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        public static Task SingleInsertAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleInsertAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }
        

        /// <summary>
        /// Single-entity merge with a callback, forwarded to DbContext.SingleMerge after the
        /// context lookup.
        /// </summary>
        public static void SingleMerge<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleMerge(entity, bulkOperationFactory);
        }

        

        /// <summary>
        /// One-argument DbContext.SingleMerge; no callback is supplied.
        /// </summary>
        public static void SingleMerge<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleMerge(entity);
        }

        

        /// <summary>
        /// Converts the options to a callback for DbContext.SingleMerge.
        /// </summary>
        public static void SingleMerge<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleMerge(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }

        

        public static Task SingleMergeAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.SingleMergeAsync(entity, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// Ends at 526 with a typed null callback and CancellationToken.None.
        /// </summary>
        public static Task SingleMergeAsync<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              return @this.SingleMergeAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        public static Task SingleMergeAsync<T>(this IDbSet<T> @this, T entity, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleMergeAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async single-merge overload that every async single-merge form ends in;
        /// exceptions from the context lookup are thrown before any Task is returned.
        /// </summary>
        public static Task SingleMergeAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              return dbContext.SingleMergeAsync(entity, bulkOperationFactory, cancellationToken);
        }

        

        /// <summary>
        /// Options are converted once; the callback and CancellationToken.None go to 526.
        /// </summary>
        public static Task SingleMergeAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              return @this.SingleMergeAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        public static Task SingleMergeAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleMergeAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }

        

        /// <summary>
        /// Single-entity synchronize with a callback, forwarded to DbContext.SingleSynchronize.
        /// </summary>
        public static void SingleSynchronize<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleSynchronize(entity, bulkOperationFactory);
        }

        

        /// <summary>
        /// One-argument DbContext.SingleSynchronize; no callback is supplied.
        /// </summary>
        public static void SingleSynchronize<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleSynchronize(entity);
        }

        

        /// <summary>
        /// Converts the options to a callback for DbContext.SingleSynchronize.
        /// </summary>
        public static void SingleSynchronize<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleSynchronize(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }

        

        public static Task SingleSynchronizeAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.SingleSynchronizeAsync(entity, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// Ends at 594 with no callback and CancellationToken.None.
        /// </summary>
        public static Task SingleSynchronizeAsync<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              return @this.SingleSynchronizeAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        public static Task SingleSynchronizeAsync<T>(this IDbSet<T> @this, T entity, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleSynchronizeAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async single-synchronize overload; it resolves the context synchronously and
        /// returns the context's Task unawaited.
        /// </summary>
        public static Task SingleSynchronizeAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              return dbContext.SingleSynchronizeAsync(entity, bulkOperationFactory, cancellationToken);
        }

        

        /// <summary>
        /// Options become a callback, which goes to 594 with CancellationToken.None.
        /// </summary>
        public static Task SingleSynchronizeAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              return @this.SingleSynchronizeAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        public static Task SingleSynchronizeAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleSynchronizeAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }

        

        /// <summary>
        /// Single-entity update with a callback, forwarded to DbContext.SingleUpdate.
        /// </summary>
        public static void SingleUpdate<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleUpdate(entity, bulkOperationFactory);
        }

        

        /// <summary>
        /// One-argument DbContext.SingleUpdate; no callback is passed.
        /// </summary>
        public static void SingleUpdate<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleUpdate(entity);
        }

        

        /// <summary>
        /// Converts the options to a callback so the callback overload of DbContext.SingleUpdate is
        /// used.
        /// </summary>
        public static void SingleUpdate<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              dbContext.SingleUpdate(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
        }

        

        public static Task SingleUpdateAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
              where T : class
        {
              return @this.SingleUpdateAsync(entity, bulkOperationFactory, CancellationToken.None);
        }

        /// <summary>
        /// Ends at 662 with a typed null callback and CancellationToken.None.
        /// </summary>
        public static Task SingleUpdateAsync<T>(this IDbSet<T> @this, T entity)
              where T : class
        {
              return @this.SingleUpdateAsync(entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
        }

        public static Task SingleUpdateAsync<T>(this IDbSet<T> @this, T entity, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleUpdateAsync(entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
        }

        /// <summary>
        /// Central async single-update overload, the last of the forwarding chains; the context
        /// lookup runs synchronously and the context's Task is returned as is.
        /// </summary>
        public static Task SingleUpdateAsync<T>(this IDbSet<T> @this, T entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
              where T : class
        {
              DbContext dbContext = EfQueryExtensions.GetDbContext(@this);
              return dbContext.SingleUpdateAsync(entity, bulkOperationFactory, cancellationToken);
        }

        

        public static Task SingleUpdateAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options)
              where T : class
        {
              return @this.SingleUpdateAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
        }

        /// <summary>
        /// Options plus token: converts the options to a callback and keeps the caller's token.
        /// </summary>
        public static Task SingleUpdateAsync<T>(this IDbSet<T> @this, T entity, BulkOperationOptions options, CancellationToken cancellationToken)
              where T : class
        {
              return @this.SingleUpdateAsync(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
        }

    
    // CreateBulkOptions<T>

    public static EntityBulkOperationOptions<T> CreateBulkOptions<T>(this DbContext @this)
        where T : class
    {
        // Each call returns a new, unconfigured object, so settings made on one never reach
        // another; nothing is read from the context.
        return new EntityBulkOperationOptions<T>();
    }

    /// <summary>
    /// Non-generic variant returning plain BulkOperationOptions, the type the options overloads
    /// above accept and convert with CreateCallbackAction.
    /// </summary>
    public static BulkOperationOptions CreateBulkOptions(this DbContext @this)
    {
        return new BulkOperationOptions();
    }

    /// <summary>
    /// Same as the generic DbContext helper, but attached to a DbSet&lt;T&gt;; the set itself is
    /// not used to build the result.
    /// </summary>
    public static EntityBulkOperationOptions<T> CreateBulkOptions<T>(this DbSet<T> @this)
        where T : class
    {
        return new EntityBulkOperationOptions<T>();
    }
}
