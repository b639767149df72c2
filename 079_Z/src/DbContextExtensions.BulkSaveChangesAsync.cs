using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Z.BulkOperations;
using Z.EntityFramework.Extensions;

/// <summary>A database context extensions.</summary>
public static partial class DbContextExtensions
{
#if !NET45 && !NET40
    /// <summary>A DbContext extension method that asynchronous bulk save changes.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this)
    {
        await Task.Run(() => BulkSaveChanges(@this)).ConfigureAwait(false);
    }
#endif

#if !NET45 && !NET40
    /// <summary>A DbContext extension method that asynchronous bulk save changes.</summary>
    /// <param name="this">      The context to act on.</param>
    /// <param name="cancellationToken">  The cancellation token.</param>
    public static async Task BulkSaveChangesAsync(this DbContext @this, CancellationToken cancellationToken)
    {
        Action<BulkOperation> action = null;
        action = BulkOperationActionExtensions.WithCancellation(action, cancellationToken);
        await Task.Run(() => BulkSaveChanges(@this, action), cancellationToken).ConfigureAwait(false);
    }
#endif

#if !NET45 && !NET40
    /// <summary>A DbContext extension method that asynchronous bulk save changes.</summary>
    /// <param name="this">The @this to act on.</param>
    /// <param name="action">The action.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, Action<BulkOperation> action)
    {
        await Task.Run(() => BulkSaveChanges(@this, action)).ConfigureAwait(false);
    }

    /// <summary>A DbContext extension method that asynchronous bulk save changes.</summary>
    /// <param name="this">      The context to act on.</param>
    /// <param name="action">    The action.</param>
    /// <param name="cancellationToken">  The cancellation token.</param>
    public static async Task BulkSaveChangesAsync(this DbContext @this, Action<BulkOperation> action, CancellationToken cancellationToken)
    {
        action = BulkOperationActionExtensions.WithCancellation(action, cancellationToken);
        await Task.Run(() => BulkSaveChanges(@this, action), cancellationToken).ConfigureAwait(false);
    }
#endif

#if !NET45 && !NET40
    /// <summary>A DbContext extension method that asynchronous bulk save changes.</summary>
    /// <param name="this">       The context to act on.</param>
    /// <param name="saveChanges">true to save changes.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool saveChanges)
    {
        await Task.Run(() => BulkSaveChanges(@this, saveChanges)).ConfigureAwait(false);
    }
#endif

#if !NET45 && !NET40
    /// <summary>A DbContext extension method that asynchronous bulk save changes.</summary>
    /// <param name="this">       The context to act on.</param>
    /// <param name="saveChanges">true to save changes.</param>
    /// <param name="cancellationToken">  The cancellation token.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool saveChanges, CancellationToken cancellationToken)
    {
        Action<BulkOperation> action = null;
        action = BulkOperationActionExtensions.WithCancellation(action, cancellationToken);
        await Task.Run(() => BulkSaveChanges(@this, saveChanges, action), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>A DbContext extension method that asynchronous bulk save changes.</summary>
    /// <param name="this">       The context to act on.</param>
    /// <param name="saveChanges">true to save changes.</param>
    /// <param name="action">     The action.</param>
    /// <returns>A Task.</returns>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool saveChanges, Action<BulkOperation> action)
    {
        await Task.Run(() => BulkSaveChanges(@this, saveChanges, action)).ConfigureAwait(false);
    }

    /// <summary>A DbContext extension method that asynchronous bulk save changes.</summary>
    /// <param name="this">       The context to act on.</param>
    /// <param name="saveChanges">true to save changes.</param>
    /// <param name="action">     The action.</param>
    /// <param name="cancellationToken">  The cancellation token.</param>
    public static async Task BulkSaveChangesAsync(this DbContext @this, bool saveChanges, Action<BulkOperation> action, CancellationToken cancellationToken)
    {
        action = BulkOperationActionExtensions.WithCancellation(action, cancellationToken);
        await Task.Run(() => BulkSaveChanges(@this, saveChanges, action), cancellationToken).ConfigureAwait(false);
    }
#endif
}
