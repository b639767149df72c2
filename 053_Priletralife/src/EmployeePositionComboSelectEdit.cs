/*
 * Provides a combo editor for picking an employee position of the current client, filled from a
 * database query and shared across instances through a static in-memory cache. The constructor
 * adopts the cached list if one exists, otherwise loads it synchronously, and binds that list as
 * the items source. A choice made in the select dialog goes from ActionExecute to DialogConfirmed,
 * which reloads the list in place when the chosen ID is not yet in it, then sets EditValue. A
 * configured cache time of zero turns caching off.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Editors.Settings;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;

namespace Priletra.life;

public class EmployeePositionComboSelectEdit : ComboSelectEditBase<PositionItemViewModel>
{
    /// <summary>
    /// Null until the first ToCache call with caching enabled; FromCache treats null as an empty
    /// cache. Once set, it points at the process-wide default cache, so the key used here shares
    /// that cache with any other user of it.
    /// </summary>
    private static MemoryCache Cache;
    /// <summary>
    /// Built once from the setting when the cache is first created; later changes to the setting do
    /// not reach it.
    /// </summary>
    private static CacheItemPolicy CachePolicy;

    #region Bindings

    public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register(
        nameof(DialogTitle), typeof(string), typeof(EmployeePositionComboSelectEdit), new FrameworkPropertyMetadata("Adresse wählen"));

    public static readonly DependencyProperty DialogDescriptionProperty = DependencyProperty.Register(
        nameof(DialogDescription), typeof(string), typeof(EmployeePositionComboSelectEdit), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty DialogIconKeyProperty = DependencyProperty.Register(
        nameof(DialogIconKey), typeof(string), typeof(EmployeePositionComboSelectEdit), new FrameworkPropertyMetadata(null));
    #endregion

    private readonly ObservableCollection<PositionItemViewModel> _Items = new ObservableCollection<PositionItemViewModel>();

    public EmployeePositionComboSelectEdit()
    {
        NewSelectedItems = new ObservableCollection<int>();

        DialogTitle = "Position auswählen";

        AddActionButton("edit");

        // Swaps _Items for the cached collection when one exists, so instances share the same list
        // and a reload refills it for all of them.
        FromCache(ref _Items, nameof(Items));

        // Empty when nothing was cached or the cached list was never filled; the synchronous run
        // blocks the constructor until the query returns.
        if (!Items.Any())
        {
            AsyncHelper.RunSync(LoadItems);
        }

        // OneTime is enough because the list object never changes after this point; reloads change
        // only its contents, which the ObservableCollection reports to the combo.
        Binding Bind = new Binding
        {
            Source = Items,
            Mode = BindingMode.OneTime
        };
        SetBinding(ItemsSourceProperty, Bind);
    }

    /// <summary>
    /// Refills the existing list in place once the query returns, so instances sharing it see the
    /// reloaded positions.
    /// </summary>
    private async Task LoadItems()
    {
        var Positions = await ItemsQuery.ToArrayAsync();
        Items.Clear();
        foreach (var Position in Positions)
        {
            Items.Add(Position);
        }
        // Stores the same list object under the key, so instances created later pick up this very
        // collection in FromCache.
        ToCache(nameof(Items), Items);
    }

    #region Actions

    public override void DialogConfirmed()
    {
        // Takes the first int among the selections and ignores anything else; with no int,
        // FirstOrDefault gives 0 and nothing happens.
        int NewID = ((System.Collections.IEnumerable)NewSelectedItems).OfType<int>().FirstOrDefault();

        if (NewID > 0)
        {
            // An ID missing from the list means the list is stale. Trim(100) asks the default
            // cache to evict all its entries. The reload is not awaited, so EditValue is set
            // before the new position appears in the list.
            if (!Items.Any(x => x.ID == NewID))
            {
                Cache?.Trim(100);
                var task = LoadItems();
            }

            EditValue = NewID;
        }
    }

    public override void DialogCancelled()
    {
    }


    public override void ActionExecute()
    {
        // The dialog yields the chosen position ID; any result that is not an int counts as a
        // cancel.
        var Result = Dialog.ShowSelectDialog<int?>(typeof(PositionenPage), DialogTitle,
            new DialogSettings() { LoadActionMenu = true });

        if (Result is int NewID)
        {
            // Stored before DialogConfirmed, which reads its first int.
            NewSelectedItems = new int[] { NewID };
            DialogConfirmed();
        }
        else
        {
            DialogCancelled();
        }
    }

    #endregion

    #region Properties

    public sealed override ObservableCollection<PositionItemViewModel> Items
    {
        get
        {
            return _Items;
        }
    }

    public sealed override string DialogTitle
    {
        get { return (string)GetValue(DialogTitleProperty); }
        set { SetValue(DialogTitleProperty, value); }
    }

    public override string DialogDescription
    {
        get { return (string)GetValue(DialogDescriptionProperty); }
        set { SetValue(DialogDescriptionProperty, value); }
    }

    public override string DialogIconKey
    {
        get { return (string)GetValue(DialogIconKeyProperty); }
        set { SetValue(DialogIconKeyProperty, value); }
    }

    /// <summary>
    /// Builds a fresh 1000 by 600 settings object on every read and discards assigned values, so
    /// callers cannot change the dialog size this way.
    /// </summary>
    public override DialogSettings DialogSettings
    {
        get
        {
            return new DialogSettings()
            {
                Width = 1000d,
                Height = 600d,
                Padding = new Thickness(0d)
            };
        }
        set { }
    }

    public override IQueryable<PositionItemViewModel> ItemsQuery
    {
        get
        {
            // Each read opens a new context. The query keeps only positions of the current
            // ClientId that are not flagged deleted, sorts them by Bezeichnung, projects them to
            // view models and reads them without change tracking.
            return GetDataContext().Positionen.OfType<Positionen>()
                .Where(Position => Position.MandantID == IdentityManager.ClientId &&
                    Position.TechDaten.Geloescht == false)
                .OrderBy(Position => Position.Bezeichnung)
                 .Select(Position => new PositionItemViewModel()
                 {
                     ID = Position.ID,
                     Bezeichnung = Position.Bezeichnung,
                     Beschreibung = Position.Beschreibung,
                     TechDaten = Position.TechDaten
                 }).AsNoTracking();
        }
    }

    #endregion

    #region Caching

    /// <summary>A context of its own for the positions query; it lives as long as the query it serves.</summary>
    private static Priletra.life.data.QlDataContext GetDataContext() => ConnectionManager.NewDataContext();

    private static void FromCache<T>(ref T Data, string CacheKey)
    {
        if (Cache == null)
        {
            return;
        }

        // Leaves Data unchanged when the key is missing or has expired.
        T Cached = (T)Cache.Get(CacheKey);

        if (Cached != null)
        {
            Data = Cached;
        }
    }

    private static void ToCache<T>(string CacheKey, T Data)
    {
        // With a cache time of zero the cache is never created, so FromCache finds nothing and
        // every new instance queries again.
        if (App.Settings.CommonCacheTime == 0)
        {
            return;
        }

        if (Cache == null)
        {
            InitializeCache();
        }

        CacheItem Item = new CacheItem(CacheKey, Data);
        Cache.Set(Item, CachePolicy);
    }

    private static void CacheItemRemoved(CacheEntryRemovedArguments arguments)
    {
        Log.Debug($"CACHE-removed: {arguments.CacheItem.Key}, because: {arguments.RemovedReason}");
    }

    /// <summary>
    /// Called lazily from ToCache. The TimeSpan is in seconds, so a setting of 300 evicts the list
    /// five minutes after its last access, and each FromCache read restarts that period.
    /// RemovedCallback logs each eviction with its reason.
    /// </summary>
    private static void InitializeCache()
    {
        //...by using the default memory cache...
        Cache = MemoryCache.Default;
        //...and setting the cache policy...
        CachePolicy = new CacheItemPolicy()
        {
            Priority = CacheItemPriority.Default,
            SlidingExpiration = new TimeSpan(0, 0, App.Settings.CommonCacheTime),
            RemovedCallback = CacheItemRemoved
        };
    }

    #endregion

}
