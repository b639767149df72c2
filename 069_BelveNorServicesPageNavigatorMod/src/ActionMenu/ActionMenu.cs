using System.Collections.ObjectModel;

namespace BelveNor.Services.PageNavigatorModule.ActionMenu;

/// <summary>Stellt eine Auflistung von Aktionselementen dar, die für die Steuerung einer seitenweiten Aktionsleiste verwendet werden.</summary>
public class ActionMenu
{
    /// <summary>Ruft eine nur lesbare Beobachtersammlung der Elemente im <see cref="ActionMenu"/> ab.</summary>
    public ReadOnlyObservableCollection<ActionMenuItemBase> Observable { get; }

    /// <summary>Die verwaltete Liste des Aktionsmenüs.</summary>
    private readonly ObservableCollection<ActionMenuItemBase> List = [];

    /// <summary>Interner Buffer für die Zwischenspeicherung der einzelnen Menüelemente</summary>
    private readonly Dictionary<string, ActionMenuItemBase> Items = [];

    /// <summary>Initialisiert das <see cref="ActionMenu"/>-Objekt.</summary>
    internal ActionMenu(List<ActionMenuItemBase> itemList, object? DataContext)
    {
        // Sorting by Order first keeps the inserts below cheap. LINQ orderby is stable, so items
        // with equal Order keep their list order.
        foreach (var item in from i in itemList orderby i.Order select i)
        {
            // DataContext is set before the item enters the observable list, so bindings are in
            // place when the bar first sees it.
            item.DataContext = DataContext;
            // A repeated key replaces the earlier item rather than adding a second one.
            this[item.Key] = item;
        }
        // Wraps the live list, so later indexer changes reach the bar without a new collection.
        Observable = new ReadOnlyObservableCollection<ActionMenuItemBase>(List);
    }

    /// <summary>Ruft das unter dem angegebenen Schlüssel gefundene <see cref="ActionMenuItemBase"/> ab oder legt es fest.
    /// Ein <b>null</b>-Verweis wird zurückgegeben, wenn das Element nicht gefunden wird. Wird <b>null</b> an den <b>set</b>-Block
    /// übergeben, wird das <see cref="ActionMenuItemBase"/>-Element aus dem <see cref="ActionMenu"/> entfernt.</summary>
    public ActionMenuItemBase? this[string key]
    {
        get
        {
            lock (Items)
                return Items.ContainsKey(key) ? Items[key] : null;
        }
        set
        {
            lock (Items)
            {
                // On the derived item types this throws NotSupportedException if the item already
                // has a different key. It runs before any change, so the menu stays untouched.
                if (value != null) value.Key = key;
                if (Items.ContainsKey(key))
                {
                    // The old item leaves the list first so that a replacement or re-insert never
                    // shows twice.
                    List.Remove(Items[key]);
                    if (value != null) Items[key] = value;
                    else Items.Remove(key);
                }
                else if (value != null)
                    Items.Add(key, value);
                if (value != null)
                {
                    // Order 0 means "append". With orders 10 and 20 present, the new item gets 21.
                    // This write to Order is permanent. Into an empty list it stays 0.
                    if (value.Order == 0 && List.Any()) value.Order = List.Max(i => i.Order + 1);
                    // The item goes after every item with Order less than or equal to its own.
                    // Inserting 3 into 1,3,3,5 gives index 3, so equal orders keep arrival order.
                    // This relies on the list already being sorted.
                    List.Insert(List.TakeWhile(i => i.Order <= value.Order).Count(), value);
                }
            }
        }
    }
}
