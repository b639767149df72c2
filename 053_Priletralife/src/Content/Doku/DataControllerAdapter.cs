/*
 * Lets code written against the general doku item interface drive a controller typed to one
 * concrete item type. Each call is passed on to the wrapped controller. Results are widened to the
 * interface, and incoming items are cast down to the concrete type. Callers must therefore pass
 * items of that type, or the cast throws InvalidCastException.
 */
using Ari;
using Ql;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.EntityClasses;
namespace Priletra.life.Content.Doku;
public class DataControllerAdapter<TItemViewModelType> : IDataControllerBase<Interfaces.IDokuDataItem>
    where TItemViewModelType : Interfaces.IDokuDataItem
    {

    readonly IDataControllerBase<TItemViewModelType> Controller;

    public DataControllerAdapter(IDataControllerBase<TItemViewModelType> controller) => Controller = controller;
 
    /// <summary>
    /// Awaits the inner load, then widens each element to the interface and builds a new array.
    /// </summary>
    public async Task<Interfaces.IDokuDataItem[]> LoadDataAsync(LoadEventMessage parameter) => (await Controller.LoadDataAsync(parameter))
#pragma warning disable CS8619 // Die NULL-Zulässigkeit von Verweistypen im Wert entspricht nicht dem Zieltyp.
        .Cast<Interfaces.IDokuDataItem>().ToArray();
#pragma warning disable CS8619 // Die NULL-Zulässigkeit von Verweistypen im Wert entspricht nicht dem Zieltyp.

    public async Task<Interfaces.IDokuDataItem> StartAddAsync(Interfaces.IDokuDataItem template = null, object parameter = null)  //
        => await Controller.StartAddAsync((TItemViewModelType)template);

    public void StartEditAsync(Interfaces.IDokuDataItem item, object parameter = null)  //
        => Controller.StartEditAsync((TItemViewModelType)item);

    public async IAsyncEnumerable<Interfaces.IDokuDataItem> StartDeleteAsync(Interfaces.IDokuDataItem[] items, object parameter = null)  //
        {
        // Cast is lazy, so ToArray forces every item through the cast before the inner delete
        // starts; a wrongly typed item throws here.
        TItemViewModelType[] array = items.Cast<TItemViewModelType>().ToArray();
        // Yields each item as soon as the inner controller produces it, so results are streamed
        // instead of collected first.
        await foreach (var item in Controller.StartDeleteAsync(array))
            yield return item;
        }

    public void ActivateTn(Teilnahmeverlauf tn) => Controller.ActivateTn(tn);
    public Teilnahmeverlauf GetTn() => Controller.GetTn();
    }
