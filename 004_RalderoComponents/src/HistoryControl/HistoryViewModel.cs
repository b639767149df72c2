/*
 * Compares history versions of one object and lists the properties that differ. HistoryEntries
 * holds older versions, newest at index 0; EntityHistoryEntry is the current state.
 * ApplyEntityEntry must run first, because its Properties decide which names ProcessChanges
 * compares.
 */
using DevExpress.Mvvm;
using Raldero.Components.Helpers;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Raldero.Components.HistoryControl
{
	public class HistoryViewModel : ViewModelBase
	{
		public HistoryEntryViewModel EntityHistoryEntry;
		public HistoryViewModel()
		{
			HistoryEntries = new ObservableCollection<HistoryEntryViewModel>();
			Changes = new ObservableCollection<HistoryItemViewModel>();
			_SelectedItems = new ObservableCollection<HistoryEntryViewModel>();
			_SelectedItems.CollectionChanged += OnSelectedItemsChanged;
		}
		private ObservableCollection<HistoryEntryViewModel> _SelectedItems; 
		public ObservableCollection<HistoryItemViewModel> Changes { get; set; }
		public IEnumerable<HistoryEntryPropertyModel> Properties { get; set; }
		public ObservableCollection<HistoryEntryViewModel> HistoryEntries { get; }
		public HistoryEntryViewModel SelectedItem { get => GetProperty(() => SelectedItem); set => SetProperty(() => SelectedItem, value); }
		public ObservableCollection<HistoryEntryViewModel> SelectedItems => _SelectedItems;
		/// <summary>
		/// Only additions to the selection recompute Changes; removals leave the last result in
		/// place.
		/// </summary>
		private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if(e.Action == NotifyCollectionChangedAction.Add)
				this.ProcessChanges();
		}
		public void ApplyEntityEntry(HistoryEntryViewModel EntityHistoryEntry)
		{
			this.EntityHistoryEntry = EntityHistoryEntry;
			this.Properties = EntityHistoryEntry.Properties;
		}
		public void ProcessChanges()
		{
			Changes.Clear();
			HistoryEntryViewModel From = null;
			HistoryEntryViewModel To = null;
			// With several entries selected, From is the oldest one and To is the version just
			// after the newest one. For entries [v3, v2, v1] with v1 and v2 selected, From is v1
			// and To is v3. When the newest selected entry is at index 0, To is the current
			// entity.
			if(SelectedItems.Count() > 1)
			{
				var orderedValues = SelectedItems.OrderByDescending(x => x.Datum);
				From = orderedValues.Last();
				var Last = orderedValues.First();
				To = HistoryEntries.IndexOf(Last) == 0 ? EntityHistoryEntry : HistoryEntries[HistoryEntries.IndexOf(Last) - 1];
			}
			else if(SelectedItems.Count() == 1)
			{
				From = SelectedItems.Single();
				var indexOf = HistoryEntries.IndexOf(From);
				if(indexOf == 0)
				{
					To = EntityHistoryEntry;
				}
				else
				{
					To = HistoryEntries[indexOf - 1];
				}
			}
			if (From != null)
			{
				foreach (var Item in Properties)
				{
					// A name missing from a version gives null; a name that appears twice makes
					// SingleOrDefault throw.
					var newValue = To.Properties.Where(x => x.Name == Item.Name).Select(x => x.Value).SingleOrDefault();
					var oldValue = From.Properties.Where(x => x.Name == Item.Name).Select(x => x.Value).SingleOrDefault();
					// Strings compare by value, so only real differences, including null against
					// text, produce a row.
					if (newValue != oldValue)
						Changes.Add(new HistoryItemViewModel(Item.Name, oldValue, newValue));
				}
			}
		}
	}
}
