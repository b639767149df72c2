/*
 * An observable collection that attaches a change listener to the entity behind each item it
 * holds. It listens to its own CollectionChanged through the weak CollectionChangedEventManager.
 * Added items get an EntityBaseChangedListener on the entity the getter returns, and removed or
 * replaced items have theirs disposed. Any property change reported by an item's listener sets a
 * flag and fans out to an event and two callbacks.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Priletra.life
{
	public class EntityBaseListItemChangedListener<T>: ObservableCollection<T>, IWeakEventListener, IDisposable
	{
		public delegate void ItemPropertychangedEventHandler(object sender, PropertyChangedEventArgs e);

		public event ItemPropertychangedEventHandler ItemPropertychanged;

		/// <summary>
		/// Keyed by the item itself, so an item that Equals one already held makes Dictionary.Add
		/// throw when added.
		/// </summary>
		private readonly Dictionary<T, EntityBaseChangedListener> ListenerDictionary = new Dictionary<T, EntityBaseChangedListener>();
		private Func<T, CommonEntityBase> Getter;
		/// <summary>
		/// Set on the first item change and never reset by this class.
		/// </summary>
		public bool HasItemPropertychanged = false;

		public Action ItemPropertychangedInfoCallback;
		public Action<object, PropertyChangedEventArgs> ItemPropertychangedCallback;

		public EntityBaseListItemChangedListener(Func<T, CommonEntityBase> EntityGetter)
		{
			Getter = EntityGetter;
			// The collection listens to its own notifications, so plain Add, Remove and Clear
			// calls keep the listeners in step.
			CollectionChangedEventManager.AddListener(this, this);
		}

		/// <summary>
		/// Fires in a fixed order: flag, info callback, event, then the object-and-args callback.
		/// </summary>
		private void ItemChanged(object item, PropertyChangedEventArgs e)
		{
			HasItemPropertychanged = true;
			ItemPropertychangedInfoCallback?.Invoke();
			ItemPropertychanged?.Invoke(item, e);
			ItemPropertychangedCallback?.Invoke(item, e);
		}

		private void AddItems(IEnumerable<T> Items)
		{
			foreach(var Item in Items)
			{
				// Only HasChangedCallBack is wired, so the item listener's info callback stays
				// unset and ItemChanged supplies that signal instead.
				ListenerDictionary.Add(Item, new EntityBaseChangedListener(Getter(Item)) { HasChangedCallBack = ItemChanged });
			}
		}

		private void DelItems(IEnumerable<T> Items)
		{
			foreach (var Item in Items)
			{
				// The indexer throws KeyNotFoundException for an item that never got a listener.
				var Object = ListenerDictionary[Item];
				ListenerDictionary.Remove(Item);
				Object.Dispose();
			}
		}

		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(CollectionChangedEventManager) && e is NotifyCollectionChangedEventArgs)
			{
				var args = (NotifyCollectionChangedEventArgs)e;

				switch (args.Action)
				{
					case NotifyCollectionChangedAction.Add:
						AddItems(args.NewItems.OfType<T>());
						break;
					case NotifyCollectionChangedAction.Remove:
						DelItems(args.OldItems.OfType<T>());
						break;						
					case NotifyCollectionChangedAction.Replace:
						DelItems(args.OldItems.OfType<T>());
						AddItems(args.NewItems.OfType<T>());
						break;
					// After a Reset the collection is empty, so every listener is disposed; Move
					// needs no change and is not handled.
					case NotifyCollectionChangedAction.Reset:
						DelItems(ListenerDictionary.Keys.ToArray());
						break;
				}
				// Returns true for every collection notification, including actions the switch
				// skips.
				return true;
			}
			return false;

		}

		#region IDisposable Support
		private bool disposedValue = false;

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					ItemPropertychangedInfoCallback = null;
					ItemPropertychangedCallback = null;
					// Clear raises a Reset, which ReceiveWeakEvent handles by disposing every item
					// listener.
					Clear();
					Getter = null;
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}
		#endregion
	}
}
