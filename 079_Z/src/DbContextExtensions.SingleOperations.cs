using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Data.Entity;
using Microsoft.CSharp.RuntimeBinder;
using System.Linq.Expressions;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;
using System.Threading;
using System.Threading.Tasks;

public static partial class DbContextExtensions
{
	#region BulkUpdateAsync

	#region BulkUpdateAsync - 2 Parameters
	/// <code>
	/// context.BulkUpdateAsync(entities, cancellationToken);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.BulkUpdateAsync(entities, bulkOperation => bulkOperation.BatchTimeout = 60, cancellationToken);
	/// </code>
	/// <summary>
	/// Updates entities in the database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entities">List of entities to update to database.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<object> entities,
		CancellationToken cancellationToken)
		where T : class
	{
		// The null is cast so that overload resolution picks the factory overload rather than an
		// options overload. The factory overload then replaces the null.
		return BulkUpdateAsync<T>(@this, entities, (Action<EntityBulkOperation<T>>)null, cancellationToken);
	}

	/// <code>
	/// context.BulkUpdateAsync(entities, cancellationToken);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.BulkUpdateAsync(entities, bulkOperation => bulkOperation.BatchTimeout = 60, cancellationToken);
	/// </code>
	/// <summary>
	/// Updates entities in the database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entities">List of entities to update to database.</param>
	/// <param name="bulkOperationFactory">The bulk operation factory action to execute.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static async Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<object> entities, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
		where T : class
	{
		// The factory is replaced by the value returned here before the work is queued. The lambda
		// below captures the local, so it sees the replaced factory, not the caller's.
		bulkOperationFactory = BulkUpdateOptionsExtenal(bulkOperationFactory);

		// Task.Run checks the token only before the delegate starts. Once BulkUpdate is running it
		// is not given the token, so cancelling then does not stop it, and the returned task
		// completes when BulkUpdate returns.
		await Task.Run(() => @this.BulkUpdate<T>(entities, bulkOperationFactory), cancellationToken);
	}
	#endregion

	#region BulkUpdateAsync - 3 Parameters

	/// <code>
	/// context.BulkUpdateAsync(type, entities, bulkOperation => bulkOperation.BatchTimeout = 60);
	/// </code>
	/// <summary>
	/// Updates the specified entities.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entities">The entities.</param>
	/// <param name="bulkOperationFactory">The bulk operation factory action to execute.</param>
	public static Task BulkUpdateAsync(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory)
	{
		return BulkUpdateAsync(@this, type, entities, bulkOperationFactory, CancellationToken.None);
	}

	/// <code>
	/// context.BulkUpdateAsync(type, entities);
	/// </code>
	/// <summary>
	/// Updates the specified entities.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entities">The entities.</param>
	public static Task BulkUpdateAsync(this DbContext @this, Type type, IEnumerable<object> entities)
	{
		// The null is cast so that the Action<BulkOperation> overload is chosen.
		// CancellationToken.None means the call cannot be cancelled.
		return BulkUpdateAsync(@this, type, entities, (Action<BulkOperation>)null, CancellationToken.None);
	}

	/// <code>
	/// context.BulkUpdateAsync(type, entities, cancellationToken);
	/// </code>
	/// <summary>
	/// Updates the specified entities.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entities">The entities.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task BulkUpdateAsync(this DbContext @this, Type type, IEnumerable<object> entities,
		CancellationToken cancellationToken)
	{
		return BulkUpdateAsync(@this, type, entities, (Action<BulkOperation>)null, cancellationToken);
	}
	/// <code>
	/// context.BulkUpdateAsync(type, entities, cancellationToken);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.BulkUpdateAsync(type, entities, bulkOperation => bulkOperation.BatchTimeout = 60, cancellationToken);
	/// </code>
	/// <summary>
	/// Updates the specified entities.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entities">The entities.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task BulkUpdateAsync(this DbContext @this, Type type, IEnumerable<object> entities, Action<BulkOperation> bulkOperationFactory,
		CancellationToken cancellationToken)
	{
		// Every non-generic BulkUpdateAsync overload ends here. The operation kind is fixed to
		// Update, and the type, entities, factory and token are passed on unchanged.
		return BulkOperationDispatcher.BulkExecuteAsync(@this, type, entities, bulkOperationFactory, cancellationToken, BulkOperationActionType.Update);
	}

	#endregion

	#region BulkUpdateAsync - 3 Parameters with specific options

	/// <code>
	/// context.BulkUpdateAsync(entities, options);
	/// </code>
	/// <summary>
	/// Updates the entities with the specified BulkOperationOptions options.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entities">The entities.</param>
	/// <param name="options">The options.</param>
	public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<object> entities,
		BulkOperationOptions options) where T : class
	{
		// This explicit cast throws at run time if the delegate from CreateCallbackAction is not
		// an Action<EntityBulkOperation<T>> for this T.
		return BulkUpdateAsync<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
	}
	/// <code>
	/// context.BulkUpdateAsync(entities, options, cancellationToken);
	/// </code>
	/// <summary>
	/// Updates the entities with the specified BulkOperationOptions options.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entities">The entities.</param>
	/// <param name="options">The options.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task BulkUpdateAsync<T>(this DbContext @this, IEnumerable<object> entities,
		BulkOperationOptions options, CancellationToken cancellationToken) where T : class
	{
		// This explicit cast throws at run time if the delegate from CreateCallbackAction is not
		// an Action<EntityBulkOperation<T>> for this T.
		return BulkUpdateAsync<T>(@this, entities, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
	}

	/// <code>
	/// context.BulkUpdateAsync(type, entities, options);
	/// </code>
	/// <summary>
	/// Updates the entities with the specified BulkOperationOptions options.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entities">The entities.</param>
	/// <param name="options">The options.</param>
	public static Task BulkUpdateAsync(this DbContext @this, Type type,
		IEnumerable<object> entities, BulkOperationOptions options)
	{
		// This call runs before CreateCallbackAction, so the callback is built from options that
		// have already been through it. The generic overloads skip this call.
		options.EnsureNonGenericOptions();

		return BulkUpdateAsync(@this, type, entities, options.CreateCallbackAction(), CancellationToken.None);
	}
	/// <code>
	/// context.BulkUpdateAsync(type, entities, options, cancellationToken);
	/// </code>
	/// <summary>
	/// Updates the entities with the specified BulkOperationOptions options.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entities">The entities.</param>
	/// <param name="options">The options.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task BulkUpdateAsync(this DbContext @this, Type type, IEnumerable<object> entities,
		BulkOperationOptions options, CancellationToken cancellationToken)
	{
		// This runs before the callback is created, the same as the overload without a token.
		options.EnsureNonGenericOptions();

		return BulkUpdateAsync(@this, type, entities, options.CreateCallbackAction(), cancellationToken);
	}

	#endregion

	#endregion

	#region Synchronous Operations

	#region SingleDelete

	/// <code>
	/// context.SingleDelete(entity);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.SingleDelete(entity, bulkOperation => bulkOperation.BatchTimeout = 60);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	public static void SingleDelete<T>(this DbContext @this, object entity)
		where T : class
	{
		@this.SingleDelete<T>(entity, (Action<EntityBulkOperation<T>>)null);
	}

	/// <code>
	/// context.SingleDelete(entity);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.SingleDelete(entity, bulkOperation => bulkOperation.BatchTimeout = 60);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="bulkOperationFactory">The bulk operation factory action to execute.</param>
	public static void SingleDelete<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
		where T : class
	{
		// Every generic Single method replaces the factory here first. Only the returned value is
		// handed to the bulk call below.
		bulkOperationFactory = BulkUpdateOptionsExtenal(bulkOperationFactory);

		// A null entity never matches this pattern, so it goes to the List<object> branch. An
		// entity of an unrelated type goes there as well instead of throwing.
		if (entity is T tEntity)
		{
			// Call BulkDelete for List<T> to avoid Object copy
			@this.BulkDelete(new List<T>() { tEntity }, bulkOperationFactory);
		}
		else
		{
			// Reached for null or for an entity that is not a T. The list is typed object, so it
			// binds to the object-list overload of BulkDelete.
			@this.BulkDelete(new List<object>() { entity }, bulkOperationFactory);
		}
	}

	/// <code>
	/// context.SingleDelete(type, entity);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	public static void SingleDelete(this DbContext @this, Type type, object entity)
	{
		@this.SingleDelete(type, entity, (Action<BulkOperation>)null);
	}

	/// <code>
	/// context.SingleDelete(type, entity);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.SingleDelete(type, entity, bulkOperation => bulkOperation.BatchTimeout = 60);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="bulkOperationFactory">The bulk operation factory action to execute.</param>
	public static void SingleDelete(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
	{
		// The factory is passed through MarkCompleted2, and only its result reaches BulkDelete.
		// Passing the caller's factory directly would skip that step.
		bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

		@this.BulkDelete(type, new List<object>() { entity }, bulkOperationFactory);
	}

	#endregion

	#region SingleDelete - With specific options

	/// <code>
	/// context.SingleDelete(entity, options);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="options">The options.</param>
	public static void SingleDelete<T>(this DbContext @this, object entity,
		BulkOperationOptions options) where T : class
	{
		// This explicit cast throws at run time if the delegate from CreateCallbackAction is not
		// an Action<EntityBulkOperation<T>> for this T.
		@this.SingleDelete<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
	}
	/// <code>
	/// context.SingleDelete(type, entity, options);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="type">The type.</param>
	/// <param name="options">The options.</param>
	public static void SingleDelete(this DbContext @this, Type type, object entity,
		BulkOperationOptions options)
	{
		// This runs before CreateCallbackAction, so the callback comes from options that have been
		// through it. The generic SingleDelete<T> overload does not call it.
		options.EnsureNonGenericOptions();

		@this.SingleDelete(type, entity, options.CreateCallbackAction());
	}

	#endregion

	#endregion

	#region SingleDeleteAsync

	#region SingleDeleteAsync - 3 Parameters

	/// <code>
	/// context.SingleDeleteAsync(entity, cancellationToken);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.SingleDeleteAsync(entity, bulkOperation => bulkOperation.BatchTimeout = 60, cancellationToken);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="bulkOperationFactory">The bulk operation factory action to execute.</param>
	public static Task SingleDeleteAsync<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
		where T : class
	{
		return SingleDeleteAsync<T>(@this, entity, bulkOperationFactory, CancellationToken.None);
	}

	/// <code>
	/// context.SingleDeleteAsync(entity);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	public static Task SingleDeleteAsync<T>(this DbContext @this, object entity)
		where T : class
	{
		return SingleDeleteAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
	}

	/// <code>
	/// context.SingleDeleteAsync(entity, cancellationToken);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task SingleDeleteAsync<T>(this DbContext @this, object entity, CancellationToken cancellationToken = default(CancellationToken))
		where T : class
	{
		// This overload has an optional token, so SingleDeleteAsync<T>(entity) could bind to
		// either it or the one-argument overload above. The compiler prefers the overload without
		// the default parameter.
		return SingleDeleteAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
	}

	/// <code>
	/// context.SingleDeleteAsync(entity, cancellationToken);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.SingleDeleteAsync(entity, bulkOperation => bulkOperation.BatchTimeout = 60, cancellationToken);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="bulkOperationFactory">The bulk operation factory action to execute.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static async Task SingleDeleteAsync<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
		where T : class
	{
		// The factory is replaced before the one-element list is built and awaited.
		bulkOperationFactory = BulkUpdateOptionsExtenal(bulkOperationFactory);

		// The cast throws InvalidCastException when entity is not a T. Unlike SingleDelete<T>,
		// this path has no List<object> fallback. A null entity passes the cast and becomes a
		// one-element list holding null.
		await @this.BulkDeleteAsync(new List<T>() { (T)entity }, bulkOperationFactory, cancellationToken);
	}

	#endregion

	#region SingleDeleteAsync - 4 Parameters

	/// <code>
	/// context.SingleDeleteAsync(type, entity, cancellationToken);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.SingleDeleteAsync(type, entity, bulkOperation => bulkOperation.BatchTimeout = 60, cancellationToken);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="bulkOperationFactory">The bulk operation factory action to execute.</param>
	public static Task SingleDeleteAsync(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
	{
		return SingleDeleteAsync(@this, type, entity, bulkOperationFactory, CancellationToken.None);
	}

	/// <code>
	/// context.SingleDeleteAsync(type, entity);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	public static Task SingleDeleteAsync(this DbContext @this, Type type, object entity)
	{
		return SingleDeleteAsync(@this, type, entity, (Action<BulkOperation>)null, CancellationToken.None);
	}

	/// <code>
	/// context.SingleDeleteAsync(type, entity, cancellationToken);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task SingleDeleteAsync(this DbContext @this, Type type, object entity, CancellationToken cancellationToken)
	{
		return SingleDeleteAsync(@this, type, entity, (Action<BulkOperation>)null, cancellationToken);
	}

	/// <code>
	/// context.SingleDeleteAsync(type, entity, cancellationToken);
	/// // OR It also supports an optional BulkOperation option Action
	/// context.SingleDeleteAsync(type, entity, bulkOperation => bulkOperation.BatchTimeout = 60, cancellationToken);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="type">The type.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="bulkOperationFactory">The bulk operation factory action to execute.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task SingleDeleteAsync(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
	{
		// As in the synchronous overload, only the factory returned by MarkCompleted2 reaches
		// BulkDeleteAsync.
		bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

		return @this.BulkDeleteAsync(type, new List<object>() { entity }, bulkOperationFactory, cancellationToken);
	}

	#endregion

	#region SingleDeleteAsync - 2 Parameters with specific options

	/// <code>
	/// context.SingleDeleteAsync(entity, options);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="options">The options.</param>
	public static Task SingleDeleteAsync<T>(this DbContext @this, object entity, BulkOperationOptions options) where T : class
	{
		return SingleDeleteAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
	}
	/// <code>
	/// context.SingleDeleteAsync(entity, options, cancellationToken);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="options">The options.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task SingleDeleteAsync<T>(this DbContext @this, object entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
	{
		return SingleDeleteAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
	}

	#endregion

	#region SingleDeleteAsync - 3 Parameters with specific options

	/// <code>
	/// context.SingleDeleteAsync(type, entity, options);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="type">The type.</param>
	/// <param name="options">The options.</param>
	public static Task SingleDeleteAsync(this DbContext @this, Type type, object entity, BulkOperationOptions options)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		return SingleDeleteAsync(@this, type, entity, options.CreateCallbackAction(), CancellationToken.None);
	}

	/// <code>
	/// context.SingleDeleteAsync(type, entity, options, cancellationToken);
	/// </code>
	/// <summary>
	/// Deletes the specified entity to database in one operation.
	/// </summary>
	/// <param name="this">The context.</param>
	/// <param name="entity">Entity object to delete to database.</param>
	/// <param name="type">The type.</param>
	/// <param name="options">The options.</param>
	/// <param name="cancellationToken">The cancellation token.</param>
	public static Task SingleDeleteAsync(this DbContext @this, Type type, object entity, BulkOperationOptions options, CancellationToken cancellationToken)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		return SingleDeleteAsync(@this, type, entity, options.CreateCallbackAction(), cancellationToken);
	}

	#endregion


	#endregion

	#region SingleInsert

	/// <summary>
	/// A one-entity insert with no factory. It passes a typed null, so the factory overload below
	/// does the work.
	/// </summary>
	public static void SingleInsert<T>(this DbContext @this, object entity)
		where T : class
	{
		@this.SingleInsert<T>(entity, (Action<EntityBulkOperation<T>>)null);
	}

	/// <summary>
	/// Wraps the entity in a one-element list and inserts it through BulkInsert, choosing the
	/// List&lt;T&gt; overload when the entity is a T.
	/// </summary>
	public static void SingleInsert<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
		where T : class
	{
		// The factory is replaced first, and both branches below receive the replaced factory.
		bulkOperationFactory = BulkUpdateOptionsExtenal(bulkOperationFactory);

		// A null entity or one that is not a T skips this branch and goes to the List<object>
		// overload below.
		if (entity is T tEntity)
		{
			// Call BulkInsert for List<T> to avoid Object copy
			@this.BulkInsert(new List<T>() { tEntity }, bulkOperationFactory);
		}
		else
		{
			// Reached for null or for an entity that is not a T. The list is typed object, so it
			// binds to the object-list overload of BulkInsert.
			@this.BulkInsert(new List<object>() { entity }, bulkOperationFactory);
		}
	}

	public static void SingleInsert(this DbContext @this, Type type, object entity)
	{
		@this.SingleInsert(type, entity, (Action<BulkOperation>)null);
	}

	/// <summary>
	/// A one-entity insert where the entity type is given at run time rather than as a type
	/// argument.
	/// </summary>
	public static void SingleInsert(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
	{
		// Only the factory returned by MarkCompleted2 reaches BulkInsert. The caller's factory is
		// never passed on directly.
		bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

		@this.BulkInsert(type, new List<object>() { entity }, bulkOperationFactory);
	}

	#endregion

	#region SingleInsert - With specific options

	public static void SingleInsert<T>(this DbContext @this, object entity,
		BulkOperationOptions options) where T : class
	{
		@this.SingleInsert<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
	}

	public static void SingleInsert(this DbContext @this, Type type, object entity,
		BulkOperationOptions options)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		@this.SingleInsert(type, entity, options.CreateCallbackAction());
	}

	#endregion


	#region SingleInsertAsync

	#region SingleInsertAsync - 3 Parameters

	public static Task SingleInsertAsync<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
		where T : class
	{
		return SingleInsertAsync<T>(@this, entity, bulkOperationFactory, CancellationToken.None);
	}

	public static Task SingleInsertAsync<T>(this DbContext @this, object entity)
		where T : class
	{
		return SingleInsertAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
	}

	public static Task SingleInsertAsync<T>(this DbContext @this, object entity, CancellationToken cancellationToken)
		where T : class
	{
		return SingleInsertAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
	}

	/// <summary>
	/// Unlike the synchronous SingleInsert&lt;T&gt;, this path always casts to T before inserting.
	/// </summary>
	public static async Task SingleInsertAsync<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
		where T : class
	{
		// The factory is replaced before the one-element list is built and awaited.
		bulkOperationFactory = BulkUpdateOptionsExtenal(bulkOperationFactory);

		// The cast throws InvalidCastException when entity is not a T, and there is no
		// List<object> fallback as in SingleInsert<T>. A null entity becomes a one-element list
		// holding null.
		await @this.BulkInsertAsync(new List<T>() { (T)entity }, bulkOperationFactory, cancellationToken);
	}

	#endregion

	#region SingleInsertAsync - 4 Parameters

	public static Task SingleInsertAsync(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
	{
		return SingleInsertAsync(@this, type, entity, bulkOperationFactory, CancellationToken.None);
	}

	public static Task SingleInsertAsync(this DbContext @this, Type type, object entity)
	{
		return SingleInsertAsync(@this, type, entity, (Action<BulkOperation>)null, CancellationToken.None);
	}

	public static Task SingleInsertAsync(this DbContext @this, Type type, object entity, CancellationToken cancellationToken)
	{
		return SingleInsertAsync(@this, type, entity, (Action<BulkOperation>)null, cancellationToken);
	}

	/// <summary>
	/// Each synchronous and asynchronous non-generic insert ends in a one-element
	/// List&lt;object&gt;. The entity is not checked against type before the call.
	/// </summary>
	public static Task SingleInsertAsync(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
	{
		// Only the factory returned by MarkCompleted2 reaches BulkInsertAsync.
		bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

		return @this.BulkInsertAsync(type, new List<object>() { entity }, bulkOperationFactory, cancellationToken);
	}

	#endregion

	#region SingleInsertAsync - With specific options

	public static Task SingleInsertAsync<T>(this DbContext @this, object entity, BulkOperationOptions options) where T : class
	{
		return SingleInsertAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
	}

	public static Task SingleInsertAsync<T>(this DbContext @this, object entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
	{
		return SingleInsertAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
	}

	public static Task SingleInsertAsync(this DbContext @this, Type type, object entity, BulkOperationOptions options)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		return SingleInsertAsync(@this, type, entity, options.CreateCallbackAction(), CancellationToken.None);
	}

	public static Task SingleInsertAsync(this DbContext @this, Type type, object entity, BulkOperationOptions options, CancellationToken cancellationToken)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		return SingleInsertAsync(@this, type, entity, options.CreateCallbackAction(), cancellationToken);
	}

	#endregion

	#endregion


	#region SingleMerge

	/// <summary>
	/// A one-entity merge with no factory. It passes a typed null, so the factory overload below
	/// does the work.
	/// </summary>
	public static void SingleMerge<T>(this DbContext @this, object entity)
		where T : class
	{
		@this.SingleMerge<T>(entity, (Action<EntityBulkOperation<T>>)null);
	}

	/// <summary>
	/// Wraps the entity in a one-element list and merges it through BulkMerge, choosing the
	/// List&lt;T&gt; overload when the entity is a T.
	/// </summary>
	public static void SingleMerge<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
		where T : class
	{
		// The factory is replaced first, and both branches below receive the replaced factory.
		bulkOperationFactory = BulkUpdateOptionsExtenal(bulkOperationFactory);

		// A null entity or one that is not a T skips this branch and goes to the List<object>
		// overload below.
		if (entity is T tEntity)
		{
			// Call BulkMerge for List<T> to avoid Object copy
			@this.BulkMerge(new List<T>() { tEntity }, bulkOperationFactory);
		}
		else
		{
			// Reached for null or for an entity that is not a T. The list is typed object, so it
			// binds to the object-list overload of BulkMerge.
			@this.BulkMerge(new List<object>() { entity }, bulkOperationFactory);
		}
	}

	public static void SingleMerge(this DbContext @this, Type type, object entity)
	{
		@this.SingleMerge(type, entity, (Action<BulkOperation>)null);
	}

	public static void SingleMerge(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
	{
		// Only the factory returned by MarkCompleted2 reaches BulkMerge.
		bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

		@this.BulkMerge(type, new List<object>() { entity }, bulkOperationFactory);
	}

	#endregion

	#region SingleMerge - With specific options

	public static void SingleMerge<T>(this DbContext @this, object entity,
		BulkOperationOptions options) where T : class
	{
		@this.SingleMerge<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
	}

	public static void SingleMerge(this DbContext @this, Type type, object entity,
		BulkOperationOptions options)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		@this.SingleMerge(type, entity, options.CreateCallbackAction());
	}

	#endregion


	#region SingleMergeAsync

	#region SingleMergeAsync - 3 Parameters

	public static Task SingleMergeAsync<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
		where T : class
	{
		return SingleMergeAsync<T>(@this, entity, bulkOperationFactory, CancellationToken.None);
	}

	public static Task SingleMergeAsync<T>(this DbContext @this, object entity)
		where T : class
	{
		return SingleMergeAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)null, CancellationToken.None);
	}

	public static Task SingleMergeAsync<T>(this DbContext @this, object entity, CancellationToken cancellationToken)
		where T : class
	{
		return SingleMergeAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)null, cancellationToken);
	}

	/// <summary>
	/// Unlike the synchronous SingleMerge&lt;T&gt;, this path always casts to T before merging.
	/// </summary>
	public static async Task SingleMergeAsync<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory, CancellationToken cancellationToken)
		where T : class
	{
		// The factory is replaced before the one-element list is built and awaited.
		bulkOperationFactory = BulkUpdateOptionsExtenal(bulkOperationFactory);

		// The cast throws InvalidCastException when entity is not a T, and there is no
		// List<object> fallback as in SingleMerge<T>. A null entity becomes a one-element list
		// holding null.
		await @this.BulkMergeAsync(new List<T>() { (T)entity }, bulkOperationFactory, cancellationToken);
	}

	#endregion

	#region SingleMergeAsync - 4 Parameters

	public static Task SingleMergeAsync(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
	{
		return SingleMergeAsync(@this, type, entity, bulkOperationFactory, CancellationToken.None);
	}

	public static Task SingleMergeAsync(this DbContext @this, Type type, object entity)
	{
		return SingleMergeAsync(@this, type, entity, (Action<BulkOperation>)null, CancellationToken.None);
	}

	public static Task SingleMergeAsync(this DbContext @this, Type type, object entity, CancellationToken cancellationToken)
	{
		return SingleMergeAsync(@this, type, entity, (Action<BulkOperation>)null, cancellationToken);
	}

	/// <summary>
	/// Each non-generic merge ends in a one-element List&lt;object&gt;. The entity is not checked
	/// against type before the call.
	/// </summary>
	public static Task SingleMergeAsync(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory, CancellationToken cancellationToken)
	{
		// Only the factory returned by MarkCompleted2 reaches BulkMerge.
		bulkOperationFactory = BulkOperationActionExtensions.MarkCompleted2(bulkOperationFactory);

		return @this.BulkMergeAsync(type, new List<object>() { entity }, bulkOperationFactory, cancellationToken);
	}

	#endregion

	#region SingleMergeAsync - With specific options

	public static Task SingleMergeAsync<T>(this DbContext @this, object entity, BulkOperationOptions options) where T : class
	{
		return SingleMergeAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), CancellationToken.None);
	}

	public static Task SingleMergeAsync<T>(this DbContext @this, object entity, BulkOperationOptions options, CancellationToken cancellationToken) where T : class
	{
		return SingleMergeAsync<T>(@this, entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction(), cancellationToken);
	}

	public static Task SingleMergeAsync(this DbContext @this, Type type, object entity, BulkOperationOptions options)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		return SingleMergeAsync(@this, type, entity, options.CreateCallbackAction(), CancellationToken.None);
	}

	public static Task SingleMergeAsync(this DbContext @this, Type type, object entity, BulkOperationOptions options, CancellationToken cancellationToken)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		return SingleMergeAsync(@this, type, entity, options.CreateCallbackAction(), cancellationToken);
	}

	#endregion

	#endregion

	#region SingleSynchronize

	/// <summary>
	/// A one-entity synchronize with no factory. It passes a typed null, so the factory overload
	/// below does the work.
	/// </summary>
	public static void SingleSynchronize<T>(this DbContext @this, object entity)
		where T : class
	{
		@this.SingleSynchronize<T>(entity, (Action<EntityBulkOperation<T>>)null);
	}

	/// <summary>
	/// Wraps the entity in a one-element list and synchronizes it through BulkSynchronize, choosing
	/// the List&lt;T&gt; overload when the entity is a T.
	/// </summary>
	public static void SingleSynchronize<T>(this DbContext @this, object entity, Action<EntityBulkOperation<T>> bulkOperationFactory)
		where T : class
	{
		// The factory is replaced first, and both branches below receive the replaced factory.
		bulkOperationFactory = BulkUpdateOptionsExtenal(bulkOperationFactory);

		// A null entity or one that is not a T skips this branch and goes to the List<object>
		// overload below.
		if (entity is T tEntity)
		{
			// Call BulkSynchronize for List<T> to avoid Object copy
			@this.BulkSynchronize(new List<T>() { tEntity }, bulkOperationFactory);
		}
		else
		{
			// Reached for null or for an entity that is not a T. The list is typed object, so it
			// binds to the object-list overload of BulkSynchronize.
			@this.BulkSynchronize(new List<object>() { entity }, bulkOperationFactory);
		}
	}

	public static void SingleSynchronize(this DbContext @this, Type type, object entity)
	{
		@this.SingleSynchronize(type, entity, (Action<BulkOperation>)null);
	}

	/// <summary>
	/// A one-entity synchronize where the entity type is given at run time. The factory is wrapped
	/// in a closure rather than passed through MarkCompleted2.
	/// </summary>
	public static void SingleSynchronize(this DbContext @this, Type type, object entity, Action<BulkOperation> bulkOperationFactory)
	{
		// The caller's factory, which may be null, is stored as the closure's completed field. The
		// delegate passed on is always the closure's Notify method, so BulkSynchronize never
		// receives a null factory from this overload. This is the only non-generic Single method
		// here that wraps the factory this way instead of through MarkCompleted2.
		bulkOperationFactory = new Action<BulkOperation>(new BulkOperationFactoryClosure() { completed = bulkOperationFactory }.Notify);

		@this.BulkSynchronize(type, new List<object>() { entity }, bulkOperationFactory);
	}

	#endregion

	#region SingleSynchronize - With specific options

	public static void SingleSynchronize<T>(this DbContext @this, object entity,
		BulkOperationOptions options) where T : class
	{
		@this.SingleSynchronize<T>(entity, (Action<EntityBulkOperation<T>>)options.CreateCallbackAction());
	}

	public static void SingleSynchronize(this DbContext @this, Type type, object entity,
		BulkOperationOptions options)
	{
		// This runs before the callback is created. Only the non-generic overloads call it.
		options.EnsureNonGenericOptions();

		@this.SingleSynchronize(type, entity, options.CreateCallbackAction());
	}

	#endregion
}
