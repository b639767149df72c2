using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Priletra.clip.Common;
/// <summary>
/// Warppy class für readonlyobservablecollection welche dessen add methode offen macht so wie setter und getter für die colleciotn
/// </summary>
/// <typeparam name="T"></typeparam>
public class ConcurrentObservableCollectionHolder<T> : ViewModelBase
{
    private ObservableCollection<T> InnerObservable;
    public ReadOnlyObservableCollection<T> Collection;

    /// <summary>
    /// init collection to be thread safe with the given items
    /// </summary>
    /// <param name="items"></param>
    public ConcurrentObservableCollectionHolder(params T[] items)
    {
        this.InnerObservable = new ObservableCollection<T>(items);
        this.Collection      = new ReadOnlyObservableCollection<T>(this.InnerObservable);
    }

    /// <summary>
    /// init collection to be thread safe and have no items at initiation
    /// </summary>
    public ConcurrentObservableCollectionHolder()
    {
        this.InnerObservable = new ObservableCollection<T>();
        this.Collection      = new ReadOnlyObservableCollection<T>(this.InnerObservable);
    }

    /// <summary>
    /// Unset or null reads as true.
    /// </summary>
    public bool? IsEnabled
    {
        get => this.GetValue<bool?>() ?? true;
        set => this.SetValue(value);
    }

    private Action<T> ActionAdd => this.Add;

    public virtual void Add(T item)
    {
        // Duplicates are skipped only on the UI thread, so the check reads the collection
        // in the same order as the queued changes.
        if (App.Current.Dispatcher.Thread == Thread.CurrentThread && this.Collection.Contains(item))
        {
            return;
        }

        if (App.Current.Dispatcher.Thread != Thread.CurrentThread)
        {
            // Re-enters this same method on the UI thread, where the duplicate check runs
            // before the add.
            App.Current.Dispatcher.BeginInvoke(this.ActionAdd, DispatcherPriority.Background, item);
        }
        else
        {
            this.InnerObservable.Add(item);
        }
    }

    private Action<T[]> ActionAddArr => this.Add;

    public virtual void Add(T[] items)
    {
        if (App.Current.Dispatcher.Thread != Thread.CurrentThread)
        {
            App.Current.Dispatcher.BeginInvoke(this.ActionAddArr, DispatcherPriority.Background, items);
        }
        else
        {
            foreach (var item in items)
            {
                // Duplicates are skipped one by one, so a batch adds only items that are not
                // already present.
                if (!this.Collection.Contains(item))
                {
                    this.InnerObservable.Add(item);
                }
            }
        }
    }

    private Action<T> ActionRemove => this.Remove;

    public virtual void Remove(T item)
    {
        if (App.Current.Dispatcher.Thread == Thread.CurrentThread && !this.Collection.Contains(item))
        {
            return;
        }

        if (App.Current.Dispatcher.Thread != Thread.CurrentThread)
        {
            App.Current.Dispatcher.BeginInvoke(this.ActionRemove, DispatcherPriority.Background, item);
        }
        else
        {
            this.InnerObservable.Remove(item);
        }
    }

    private Action<int, T> ActionInsert => this.Insert;

    public virtual void Insert(int index, T item)
    {
        if (App.Current.Dispatcher.Thread == Thread.CurrentThread && this.Collection.Contains(item))
        {
            return;
        }

        if (App.Current.Dispatcher.Thread != Thread.CurrentThread)
        {
            // The index is applied when the queued call runs, against the collection as it is at
            // that point.
            App.Current.Dispatcher.BeginInvoke(this.ActionInsert, DispatcherPriority.Background, index, item);
        }
        else
        {
            this.InnerObservable.Insert(index, item);
        }
    }

    private Action ActionClear => this.Clear;

    public virtual void Clear()
    {
        if (App.Current.Dispatcher.Thread != Thread.CurrentThread)
        {
            // An empty argument array, since Clear takes no parameters.
            App.Current.Dispatcher.BeginInvoke(this.ActionClear, DispatcherPriority.Background, new object[] { });
        }
        else
        {
            this.InnerObservable.Clear();
        }
    }
}
