/*
 * Defines the controller behind documentation lists. It gets and activates the current
 * Teilnahmeverlauf and loads items for a LoadEventMessage. It also starts adding, editing and
 * deleting items of one IDokuDataItem type.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku;

public interface IDataControllerBase
{
    Teilnahmeverlauf GetTn();
    void ActivateTn(Teilnahmeverlauf tn);
}

/// <summary>
/// StartAddAsync's template defaults to default(T), which is null for reference item types.
/// StartDeleteAsync returns an async stream, so callers receive deleted items one by one as they
/// are produced.
/// </summary>
public interface IDataControllerBase<TItemViewModelType> : IDataControllerBase
    where TItemViewModelType : IDokuDataItem
{
    Task<TItemViewModelType[]> LoadDataAsync(LoadEventMessage parameter);
    Task<TItemViewModelType> StartAddAsync(TItemViewModelType template = default, object? parameter = null);
    void StartEditAsync(TItemViewModelType item, object? parameter = null);

    /// <summary>
    /// Deletes the items from the database.
    /// </summary>
    /// <param name="items">The items to be deleted.</param>
    /// <param name="parameter">Don't use!</param>
    IAsyncEnumerable<TItemViewModelType> StartDeleteAsync(TItemViewModelType[] items, object? parameter = null);
}
