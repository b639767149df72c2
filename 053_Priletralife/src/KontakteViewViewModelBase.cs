/*
 * Provides shared view-model logic for grids that display a collection owned by a
 * KontaktePageViewModel. LoadData takes the parent from the navigation parameter. Setting the
 * parent moves weak PropertyChanged listeners, covering the items property and the KKasseVisible
 * and BetriebVisible flags, from the old parent to the new one. Matching notifications are
 * re-raised here so that bindings refresh. The non-generic layer holds the grid and the filter
 * columns read by the views' code-behind, and the generic layer tracks selection.
 */
using DevExpress.Xpf.Grid;
using Raldero.Components.BaseClasses;
using Raldero.Components.Collections;
using Raldero.Components.Commands;
using Raldero.Components.GridControl;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Ql.Notifications;
using Ql.Notifications.Kde;
using Ql.Xpf.Notifications.v25_2 ;
using Priletra.connect.core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Hlp;
using Priletra.life.Lage;
using static Priletra.life.Message;
using Raldero.Infrastructure.BaseClasses;
using Priletra.life.Navigation;
using Priletra.life.Services.Archive;
using Priletra.life.Services.ArchiveNav;
using Priletra.life.Services.Dms;
using Priletra.life.Services.Notifications;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Priletra.life
{
	public abstract class KontakteViewViewModelBase : NavigationAwareDataViewModelBase
	{
		/// <summary>
		/// The owning view assigns this after InitializeComponent. BeginDataUpdate and
		/// EndDataUpdate dereference it, so they cannot run before then.
		/// </summary>
		public Raldero.Components.GridControl.GridControl AdressenGrid;
		public ObservableCollection<FilterFeldColumn> Merkmale { get => GetValue<ObservableCollection<FilterFeldColumn>>(); set => SetValue(value); }

		public void BeginDataUpdate() => this.AdressenGrid.BeginDataUpdate();
		public void EndDataUpdate() => this.AdressenGrid.EndDataUpdate();
	}

	public abstract class KontakteViewViewModelBase<T> : KontakteViewViewModelBase, IWeakEventListener
	{
		private readonly Func<KontaktePageViewModel, IEnumerable<FilterFeldColumn>> GetMerkmale;
		/// <summary>
		/// Names the parent property that holds the items. It serves both as the listener filter
		/// and to recognise incoming change events.
		/// </summary>
		private readonly string ItemsPropertyName;

		public abstract ObservableCollection<T> Items  { get; }

		public KontakteViewViewModelBase(string ItemsPropertyName, Func<KontaktePageViewModel, IEnumerable<FilterFeldColumn>> GetMerkmale)
		{
			this.ItemsPropertyName = ItemsPropertyName;
			this.GetMerkmale = GetMerkmale;
			this.SelectedItems = new List<T>();
		}


		public override void LoadData(LoadEventMessage data)
		{
			ParentViewModel = (KontaktePageViewModel)NavigationParameter;

			// Filter columns are built only once. If the parent offers none, Merkmale stays null
			// or empty and a later LoadData tries again.
			if (Merkmale == null || !Merkmale.Any())
			{
				var merkmale = GetMerkmale(ParentViewModel).ToArray();

				if (merkmale.Any())
				{
					Merkmale = new ObservableCollection<FilterFeldColumn>(merkmale);
				}
			}
		}

		/// <summary>
		/// OnParentViewModelChanged is the change callback and receives the previous parent.
		/// </summary>
		public KontaktePageViewModel ParentViewModel { get => GetValue<KontaktePageViewModel>(); private set => SetValue(value, OnParentViewModelChanged); }

		private void OnParentViewModelChanged(KontaktePageViewModel oldViewModel)
		{
			// Listeners come off the old parent first so that it no longer drives this view model.
			// Weak listeners keep the parent from holding this view model alive.
			if (oldViewModel != null)
			{
				PropertyChangedEventManager.RemoveListener(oldViewModel, this, ItemsPropertyName);
				PropertyChangedEventManager.RemoveListener(oldViewModel, this, nameof(ParentViewModel.KKasseVisible));
				PropertyChangedEventManager.RemoveListener(oldViewModel, this, nameof(ParentViewModel.BetriebVisible));
			}
			if (ParentViewModel != null)
			{
				PropertyChangedEventManager.AddListener(ParentViewModel, this, ItemsPropertyName);
				PropertyChangedEventManager.AddListener(ParentViewModel, this, nameof(ParentViewModel.KKasseVisible));
				PropertyChangedEventManager.AddListener(ParentViewModel, this, nameof(ParentViewModel.BetriebVisible));
			}
			// All three properties read through ParentViewModel, so each one is refreshed after
			// any parent change.
			RaisePropertyChanged(nameof(Items));
			RaisePropertyChanged(nameof(KKasseVisible));
			RaisePropertyChanged(nameof(BetriebVisible));
		}

		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Any PropertyChanged event is handled and reported as handled. Other event args
			// return false.
			if (e is PropertyChangedEventArgs)
			{
				ObservableCollectionChanged(sender, (PropertyChangedEventArgs)e);
				return true;
			}
			return false;
		}

		private void ObservableCollectionChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == ItemsPropertyName)
			{
				RaisePropertyChanged(nameof(Items));
				RaisePropertyChanged(nameof(SelectedItem));
				// The check runs later on the UI dispatcher. If the old selection is missing from
				// the new items, the first filtered grid row is selected, or default(T) if none
				// remains.
				Application.Current.Dispatcher.BeginInvoke((Action)(() =>
				{
					if (AdressenGrid != null)
					{
						if (SelectedItem == null || !(Items?.Contains(SelectedItem) ?? false))
							SelectedItem = AdressenGrid.GetFilteredRows<T>().FirstOrDefault();
					}
				}));
			}
			else if (e.PropertyName == "KKasseVisible")
			{
				RaisePropertyChanged(nameof(KKasseVisible));
			}
			else if (e.PropertyName == "BetriebVisible")
			{
				RaisePropertyChanged(nameof(BetriebVisible));
			}
		}

		public bool BetriebVisible
		{
			get
			{
				// Logs on every read. Without a parent, both visibility flags default to true.
				Log.Debug($"SET BetriebVisible TO {ParentViewModel?.BetriebVisible ?? true}");
				return ParentViewModel?.BetriebVisible ?? true;
			}
		}
		
		public bool KKasseVisible => ParentViewModel?.KKasseVisible ?? true;

		public T SelectedItem { get => GetValue<T>(); set => SetValue(value);  }
		public List<T> SelectedItems { get => GetValue<List<T>>(); set => SetValue(value); }

		/// <summary>
		/// Loading is always allowed. Saving is never requested, and SaveData reports success
		/// without storing anything.
		/// </summary>
		public override bool LoadDataRequested(LoadEventMessage data) { return true; }
		
		public override bool SaveDataRequested(SaveEventMessage data) { return false; }

		public override bool SaveData(SaveEventMessage data) { return true; }
	}
}
