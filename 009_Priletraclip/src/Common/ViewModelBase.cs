/*
 * Base for view models that keep property values in a name-keyed concurrent dictionary and raise
 * PropertyChanged on the UI dispatcher thread. Setters call SetValue, which skips unchanged
 * values, stores or removes the value, notifies at once or after a delay, and queues an optional
 * change callback on the thread pool. IsBusy uses that callback to announce the derived IsNotBusy
 * as well.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Priletra.clip.Common;

public abstract class ViewModelBase : INotifyPropertyChanged
{
    public static Dispatcher Dispatcher => App.Current.Dispatcher;

    #region INotifyPropertyChanged and backing field

    public bool IsNotBusy => !this.IsBusy;
    public bool IsBusy { get => this.GetValue<bool>(); set => this.SetValue(value, changedAction: this.OnIsBusyChanged); }

    /// <summary>
    /// Called from a thread-pool thread, so this notification goes through RaisePropertyChanged's
    /// dispatcher marshaling.
    /// </summary>
    protected virtual void OnIsBusyChanged(bool newValue, bool oldValue)
    {
        this.RaisePropertyChanged(nameof(this.IsNotBusy));
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Created on the first SetValue; a missing key means the property holds its default.
    /// </summary>
    protected ConcurrentDictionary<string, Object> BackingFields { get; set; }

    protected T GetValue<T>([CallerMemberName] string propertyName = null)
    {
        if (propertyName == null)
            throw new ArgumentNullException("propertyName");

        object value;

        // Returns default(T) when nothing was set or the stored object is not a T.
        if ((BackingFields?.TryGetValue(propertyName, out value) ?? false) && value is T)
        {
            return (T)value;
        }

        return default(T);
    }

    protected bool SetValue<T>(T newValue, [CallerMemberName] string propertyName = null, bool forceUpdate = false, TimeSpan? delay = null, Action<T, T> changedAction = null)
    {
        if (propertyName == null)
            throw new ArgumentNullException("propertyName");

        BackingFields ??= new ConcurrentDictionary<string, object>();

        T oldValue = this.GetValue<T>(propertyName);

        // forceUpdate raises the notification even when the new value equals the current one.
        if (!forceUpdate && EqualityComparer<T>.Default.Equals(newValue, oldValue))
        {
            return false;
        }

        // A null removes the entry, which GetValue reads back as default(T), that same null.
        if (newValue != null)
        {
            BackingFields[propertyName] = newValue;
        }
        else
        {
            BackingFields.TryRemove(propertyName, out _);
        }

        if (delay is null)
        {
            RaisePropertyChanged(propertyName);
        }
        else
        {
            RaisePropertyChangedDelayed(delay.Value, propertyName);
        }

        if (changedAction != null)
        {
            // The callback runs on a thread-pool thread, possibly before the UI has handled the
            // queued notification.
            ThreadPool.QueueUserWorkItem(o => changedAction(newValue, oldValue));
        }

        return true;
    }


    public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
    {
        if (propertyName == null)
            throw new ArgumentNullException("propertyName");

        var args = new PropertyChangedEventArgs(propertyName);

        // Off the UI thread the event is queued at Background priority, so handlers run on the
        // dispatcher thread.
        if (Dispatcher.Thread != System.Threading.Thread.CurrentThread)
        {
            Dispatcher.BeginInvoke(this.ActionPropertyChanged, DispatcherPriority.Background, args);
        }
        else
        {
            this.InvokePropertyChanged(args);
        }
    }

    /// <summary>
    /// The caller does not wait; the delay elapses on the thread pool before RaisePropertyChanged
    /// marshals back.
    /// </summary>
    public async void RaisePropertyChangedDelayed(TimeSpan delay, [CallerMemberName] string propertyName = null)
    {
        if (propertyName == null)
            throw new ArgumentNullException("propertyName");

        await Task.Run(async () =>
        {
            await Task.Delay(delay);
            this.RaisePropertyChanged(propertyName);
        });
    }

    private Action<PropertyChangedEventArgs> ActionPropertyChanged => this.InvokePropertyChanged;

    private void InvokePropertyChanged(PropertyChangedEventArgs args)
    {
        this.PropertyChanged?.Invoke(this, args);
    }

    #endregion
}
