/*
 * Watches an object and, in nested form, the value-type and CommonValueTypeBase properties beneath
 * it, and reports every tracked change to a single root. Assigning LastValue unsubscribes from the
 * old object and tears down its child listeners. It then builds one child per tracked property and
 * subscribes to the new object through the weak PropertyChangedEventManager. A property
 * notification replaces the matching child's value, which rebuilds that child's subtree. The
 * change then climbs the Parent chain until the root invokes its callbacks.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Priletra.life
{
	public class EntityBaseChangedListener : IWeakEventListener, IDisposable
	{

		/// <summary>
		/// Keyed by property name, one child per tracked property; rebuilt by Init on every
		/// LastValue assignment and emptied by Clear.
		/// </summary>
		public Dictionary<string, EntityBaseChangedListener> SubListener = new Dictionary<string, EntityBaseChangedListener>();
		/// <summary>
		/// Null only for a root made by the public constructor; children forward changes to it
		/// instead of invoking callbacks.
		/// </summary>
		private EntityBaseChangedListener Parent;
		private Object _LastValue;

		public Action HasChangedInfoCallBack;
		public Action<object, PropertyChangedEventArgs> HasChangedCallBack;
		public EntityBaseChangedListener(CommonEntityBase Value)
		{
			LastValue = Value;
		}

		private EntityBaseChangedListener(Object Value, EntityBaseChangedListener Parent)
		{
			LastValue = Value;
			this.Parent = Parent;
		}

		public Object LastValue
		{
			get
			{
				return _LastValue;
			}
			set
			{
				// Boxed value types can raise no events and get no children, so only reference
				// values need unsubscribing and clearing.
				if(_LastValue != null && !_LastValue.GetType().IsValueType)
				{
					if (_LastValue is INotifyPropertyChanged)
						PropertyChangedEventManager.RemoveListener((INotifyPropertyChanged)_LastValue, this, string.Empty);

					if(SubListener.Any())
					{
						Clear();
					}
				}
				_LastValue = value;	
				if (_LastValue != null && !_LastValue.GetType().IsValueType)
				{
					// Children are built before subscribing, so a notification never finds a
					// missing SubListener entry.
					Init(_LastValue);
					if (_LastValue is INotifyPropertyChanged)
						PropertyChangedEventManager.AddListener((INotifyPropertyChanged)_LastValue, this, string.Empty);
				}
			}
		}

		private void Init(object value)
		{
			var prop = value.GetType().GetProperties();
			foreach (var pi in prop)
			{
				// Only value-type properties and CommonValueTypeBase subclasses get a child; every
				// other reference-typed property is not tracked.
				if (pi.PropertyType.IsValueType || pi.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)))
				{
					var entry = pi.GetValue(value);
					SubListener.Add(pi.Name, new EntityBaseChangedListener(entry, this));
				}
			}
		}

		private void Clear()
		{
			// ToArray lets entries be removed while iterating; setting a child's LastValue to null
			// unsubscribes it and clears its own children in turn.
			foreach(var listener in SubListener.ToArray())
			{
				SubListener.Remove(listener.Key);
				listener.Value.LastValue = null;
			}
		}

		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(PropertyChangedEventManager) && e is PropertyChangedEventArgs)
			{
				var args = (PropertyChangedEventArgs)e;
				// A null property name, or one with no child, is ignored but still reported as
				// handled below.
				if (args.PropertyName != null && SubListener.ContainsKey(args.PropertyName))
				{
					var sub = SubListener[args.PropertyName];
					var entry = sender.GetType().GetProperty(args.PropertyName).GetValue(sender);
					// Both sides are typed object, so != compares references; a value-type
					// property is boxed anew on each read, so for those this branch runs on every
					// notification.
					if (sub.LastValue != entry)
					{
						sub.LastValue = entry;
						HasChanged(sender, args);
					}
				}
				return true;
			}
			return false;

		}

		/// <summary>
		/// Walks up Parent until the root, which invokes both callbacks with the original sender,
		/// possibly a nested value object, and its args.
		/// </summary>
		private void HasChanged(object item, PropertyChangedEventArgs e)
		{
			if (Parent != null)
				Parent.HasChanged(item, e);
			else
			{
				HasChangedInfoCallBack?.Invoke();
				HasChangedCallBack?.Invoke(item, e);
			}
		}

		#region IDisposable Support
		private bool disposedValue = false;

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					HasChangedCallBack = null;
					// Assigning null runs the setter, which unsubscribes from the watched object
					// and tears down all children.
					LastValue = null;
					Parent = null;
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
