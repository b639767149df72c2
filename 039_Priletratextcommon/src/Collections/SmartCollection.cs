/*
 * Base for Collection<T> types that raise their own change events and batch item refreshes through
 * two delayed helpers. StartUpdate sets IsUpdating and schedules the overridable Update; once it
 * finishes, Count, Item[] and Reset notifications are handed to a further delayed process and
 * IsUpdating is cleared. FireChanged gathers edited items into a pending list, and a short delay
 * later the batch is replayed as one Move event per item, or as a single Reset when more than 20
 * items are pending. Among the Collection<T> hooks only ClearItems raises an event, so plain adds
 * and removes stay silent.
 */
namespace Priletra.text.common.Collections
{
    using Raldero.Components;
    using Raldero.Components.Threading;
    using Raldero.Components.UI;
    using Priletra.text.common.Models;
    using System;
    using System.Buffers;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;

    public abstract class SmartCollection<T> : Collection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at tick 0; LastUpdated reports this value until a subclass changes it.
        /// </summary>
        protected DateTime LastUpdate = new DateTime(0);
        protected bool needAnotherUpdate = false;

        public DateTime LastUpdated => LastUpdate;

        DelayedSubProcess UpdateLater;
        /// <summary>
        /// Holds items reported by FireChanged that wait for the next batch. It is also the lock
        /// object that guards both lists.
        /// </summary>
        List<T> listoftoupadteobjects = new List<T>();
        /// <summary>
        /// Snapshot of the batch being replayed; FireChanged also skips items found here.
        /// </summary>
        T[] processinglistoftoupadteobjects;
        DelayedSubProcess UpdateBeginLater;

        public bool IsUpdating { get; set; }

        public SmartCollection() : base()
        {
            this.UpdateLater = new DelayedSubProcess(ProcessExecutionMode.HaltAndReview, async () =>
            {
                await this.Update();
                // IsUpdating is cleared right after this process is started, without waiting for
                // the notifications to run.
                new Raldero.Components.Threading.DelayedProcess<object>(ProcessExecutionMode.HaltUntilIdel, (obj) =>
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                    this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }).Start();
                IsUpdating = false;
            });
            this.UpdateBeginLater = new DelayedSubProcess(ProcessExecutionMode.HaltAndReview, UpdateBeginLaterExecute);
        }

        public void StartUpdate()
        {
            IsUpdating = true;
            UpdateLater.Start(50);
        }

        /// <summary>
        /// Fordert die Aktualisierung dieser Collection an.
        /// </summary>
        public virtual async Task Update()
        {
            
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs under the pending-list lock. It moves the pending items into the snapshot and
        /// empties the list, so items reported from now on start a new batch. More than 20 items
        /// collapse into one Reset; otherwise each item gets a Move event at its current index,
        /// e.g. an item at index 3 yields new index 3 and old index 4.
        /// </summary>
        private void UpdateBeginLaterExecute()
        {
            lock (listoftoupadteobjects)
            {
                processinglistoftoupadteobjects = new T[listoftoupadteobjects.Count + 1];
                processinglistoftoupadteobjects = listoftoupadteobjects.ToArray();
                listoftoupadteobjects.Clear();
                if (processinglistoftoupadteobjects.Count() > 20)
                {
                    this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    processinglistoftoupadteobjects = null;
                    return;
                }
                foreach (var obj in processinglistoftoupadteobjects)
                {
                    var i = this.IndexOf(obj);
                    if (i < 0)
                        return;
                    this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, obj, i, i + 1));
                }
                processinglistoftoupadteobjects = null;
            }
        }

        /// <summary>
        /// Duplicates are ignored while an item is pending or being processed. The check and add
        /// take the lock on the pending list.
        /// </summary>
        public void FireChanged(T obj)
        {
            // The delayed run starts only if none is already waiting, so many calls within the
            // delay share one batch.
            if (!this.UpdateBeginLater.IsWaiting)
                UpdateBeginLater.Start(100);
            lock (listoftoupadteobjects)
            {
                // Contains uses Equals, so an item equal to one already pending or in process is
                // dropped.
                if (listoftoupadteobjects.Contains(obj) || (processinglistoftoupadteobjects?.Contains(obj) ?? false))
                    return;
                listoftoupadteobjects.Add(obj);
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // Collection<T> raises no events itself, so clearing announces a Reset here.
            this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            this.CollectionChanged?.Invoke(this, e);
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, e);
        }
    }
}
