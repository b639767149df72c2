/*
 * Drives an address-book picker page in which a hamburger menu switches between site, address,
 * contact and contact-person views, and a search box filters the current view. Each list property
 * asks a SearchHelper for its collection and passes whether search is visible; the helpers draw on
 * the selected category or on the lazily loaded site list. Typing or switching views restarts a
 * delayed single-run search, and StartSearch filters the items of every category and hands the
 * matches to the helper for the active view. Modus decides which menu items exist, and Page must
 * be set before views change or collections report changes, because those paths call into it
 * directly.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using nistec.Controls;

using Microsoft.Extensions.Logging;

using NLog;

using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using System.Windows.Automation;


using Raldero.Assistenz;

using Raldero.Components;
using Raldero.Components.Colorize;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.Miscellaneous;
using Raldero.Components.Threading;
using Raldero.Components.UI;

using Priletra.life;
using Priletra.life.Global;
using Priletra.life.Navigation;
using Priletra.life.Options;
using Priletra.life.StaticLookups;

namespace Priletra.life
{
    public class KontaktePageViewModel : ViewModelBase, ISupportsHamburgerMenu, IDisposable
    {
		/// <summary>
		/// Owning page, assigned from outside; OnViewChanged and ChangedCollection call it without
		/// a null check, while the other members skip it when it is null.
		/// </summary>
		public KontaktePage Page = null;

		public ObservableCollection<FilterFeldColumn> KontaktMerkmale { get; private set; }= new();
		public ObservableCollection<FilterFeldColumn> AdresseMerkmale { get; private set; } = new();
		public ObservableCollection<FilterFeldColumn> AnsprechpartnerMerkmale { get; private set; } = new();
		
		#region 'lokale Variablen'
		/// <summary>
		/// Remembers the last non-null menu selection so that SelectFirstMenuItem restores it ahead
		/// of the view name saved in the settings.
		/// </summary>
		private object LastSelectedMenuItem = null;

		/// <summary>
		/// One helper per view; the base-collection delegates set in the constructor read
		/// SelectedKategorie each time they run, and StartSearch writes results into them.
		/// </summary>
		private SearchHelper<AdresseDataModel> _AdressenSearchHelper = null;
		private SearchHelper<KontaktDataModel> _KontakteSearchHelper = null;
		private SearchHelper<AnsprechpartnerDataModel> _AnsprechpartnerSearchHelper = null;

		/// <summary>
		/// Addresses of the current Mandant, independent of the selected category; they are only
		/// fetched through GetStandorte(true).
		/// </summary>
		private readonly AdressbuchDataModelLazyLoadObservableCollection<AdresseDataModel, AdresseDataModel.AdresseDataModelActMandant, FilterFelderAdressenDataModel> _Standorte = null;
		private readonly SearchHelper<AdresseDataModel> _StandorteSearchHelper = null;
		/// <summary>
		/// Backing field of SearchVisible; ClearKategories writes it directly so that
		/// OnSearchVisibleChanged does not run, which avoids the focus, menu and search side
		/// effects during a reload.
		/// </summary>
		bool _SearchVisible = false;
		private string _SearchString = null;

		/// <summary>
		/// Runs StartSearch only after input pauses, so each keystroke restarts the delay instead
		/// of triggering its own search.
		/// </summary>
		internal DelayedSubProcess Search = null;

		/// <summary>
		/// Created once by PrepareMenuItems and reused, so that OnModusChanged can match items by
		/// reference when it syncs the menu.
		/// </summary>
		private NavigationItem MandantenAdressenMenuItem = null;
		private NavigationItem AdressenMenuItem = null;
		private NavigationItem KontakteMenuItem = null;
		private NavigationItem AnsprechpartnerMenuItem = null;
		#endregion

		#region 'Konstruktor'
		public KontaktePageViewModel() : base()
		{
			#region 'SearchHelper erstellen'
			// The getters pass true so that a category's list loads on first access; with no
			// category selected the base collection is null.
			_AdressenSearchHelper = new SearchHelper<AdresseDataModel>
				  (
					GetBaseCollection: () => SelectedKategorie?.GetAdressen(true),
					EqualFunc: (x, y) => x.ID == y.ID
				  );
			_KontakteSearchHelper = new SearchHelper<KontaktDataModel>
				  (
					GetBaseCollection: () => SelectedKategorie?.GetKontakte(true),
					EqualFunc: (x, y) => x.ID == y.ID
				  );
			_AnsprechpartnerSearchHelper = new SearchHelper<AnsprechpartnerDataModel>
				  (
					GetBaseCollection: () => SelectedKategorie?.GetAnsprechpartner(true),
					EqualFunc: (x, y) => x.ID == y.ID
				  );
			#endregion

			#region 'Standorte'
			// The site list has its own search helper, whose base collection comes from
			// GetStandorte(true), not from the selected category.
			_Standorte = new AdressbuchDataModelLazyLoadObservableCollection<AdresseDataModel, AdresseDataModel.AdresseDataModelActMandant, FilterFelderAdressenDataModel>("Adressen", this);
			_StandorteSearchHelper = new SearchHelper<AdresseDataModel>
				  (
					GetBaseCollection: () => GetStandorte(true),
					EqualFunc: (x, y) => x.ID == y.ID
				  );
			#endregion

			// Verzögerung für die Suche
			Search = new DelayedSubProcess(Raldero.Infrastructure.Threading.ProcessExecutionMode.Single, StartSearch,
						StdDelay: 500, StdMaxDelay: 2000, 
						Priorität: DispatcherPriority.Normal);

			// Built with the default Modus at construction; later changes to Modus are synced in
			// place by OnModusChanged.
			HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
			HamburgerMenuBottomBarItems = new ReadOnlyCollection<IHamburgerMenuBottomBarItem>(InitializeBottomBarItems());
		}
		#endregion

		/// <summary>
		/// Resolved from the DevExpress service container on every read; if no service is
		/// registered, GetCurrentViewModel returns null.
		/// </summary>
		public DevExpress.Mvvm.INavigationService NavigationService { get => GetService<INavigationService>(); }
		public T GetCurrentViewModel<T>() where T : class => NavigationService?.Current as T;

		#region          'UI-Properties
		/// <summary>
		/// Setting Modus runs OnModusChanged, which rebuilds the menu to match the new mode.
		/// </summary>
		public KontaktePage.ModalModus Modus { get => GetValue<KontaktePage.ModalModus>(); set => SetValue(value, OnModusChanged); }
		public bool Multiselect { get => GetValue<bool>(); set => SetValue(value); }
		#endregion

		#region 'On-Ereignisse, On-Methoden / Def-Methoden'
		/// <summary>
		/// Runs on every change of HamburgerMenuSelectedItem. Focus is deferred to ContextIdle so
		/// that it happens after the newly shown view has been laid out, and the wait cursor is
		/// reset inside the same callback.
		/// </summary>
		private void OnViewChanged()
		{
			Mouse.OverrideCursor = Cursors.Wait;

			// Fokussieren des Suchfeldes oder Grids (Achtung: Kann die Grid-Inhalte zurücksetzen - wahrscheinlich wegen der Navigation zu einer anderen View)
			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
			{
				if (SearchVisible)
					Page.FocusSearch();
				else
					Page.FocusGrid();
				Mouse.OverrideCursor = null;
			}));
			// The view name is stored in the settings only in non-modal mode, so picking something
			// in a modal dialog never changes the view that opens next time.
			if (HamburgerMenuSelectedItem != null)
			{
				LastSelectedMenuItem = HamburgerMenuSelectedItem;
				if (Modus == KontaktePage.ModalModus.None && LastSelectedMenuItem is NavigationItem)
				{
					App.Settings.AdressBuchView = ((NavigationItem)LastSelectedMenuItem).Content.ToString();
				}
			}
			// Search results belong to one view, so an open search is rerun against the newly
			// selected view.
			if (SearchVisible)
			{
				Search.Start();
			}

			// AdressbücherVisible depends on the selected menu item.
			RaisePropertyChanged("AdressbücherVisible");
		}
		/// <summary>
		/// All list properties are raised because the helpers' base collections read
		/// SelectedKategorie. Resetting the cursor at SystemIdle lets the queued binding updates
		/// finish first.
		/// </summary>
		private void OnSelectedKategorieChanged(AdressbuchViewModel oldKategorie)
		{
			Mouse.OverrideCursor = Cursors.Wait;

			RaisePropertyChanged("SelectedKategorie");
			RaisePropertyChanged("Ansprechpartner");
			RaisePropertyChanged("Standorte");
			RaisePropertyChanged("Adressen");
			RaisePropertyChanged("Kontakte");
			RaisePropertyChanged("BetriebVisible");
			RaisePropertyChanged("KKasseVisible");

			Application.Current.Dispatcher.BeginInvoke(new Action(() => { Mouse.OverrideCursor = null; }),
				DispatcherPriority.SystemIdle);
		}
		/// <summary>
		/// Priority: the last selection, then (only in non-modal mode with a saved view name) the
		/// menu item whose content matches that name, then the first item. Example: non-modal,
		/// setting "Kontakte", no earlier selection → the Kontakte item. If the saved name is not
		/// in the current menu, the first item is used. InitializeMenuItems returns at least one
		/// item for every Modus, so First finds an item.
		/// </summary>
		public void SelectFirstMenuItem()
		{
			if ((Modus == KontaktePage.ModalModus.None) && !string.IsNullOrWhiteSpace(App.Settings.AdressBuchView))
			{
				// die bei der letzten Nutzung klappe aktivieren
				HamburgerMenuSelectedItem = LastSelectedMenuItem ??
					(HamburgerMenuItems.OfType<NavigationItem>().FirstOrDefault(x=> x.Content.ToString()== App.Settings.AdressBuchView) ?? HamburgerMenuItems.First());
			}
			else
			{
				HamburgerMenuSelectedItem = LastSelectedMenuItem ?? HamburgerMenuItems.First();
			}
		}
		/// <summary>
		/// Drops the categories and the site list, then raises every dependent property so that
		/// bindings re-query and the lazy getters load again.
		/// </summary>
		public void ClearForReload()
		{
			ClearKategories();
			_Standorte?.Clear();
			RaisePropertyChanged("SelectedKategorie");
			RaisePropertyChanged("AdressbücherVisible");
			RaisePropertyChanged("BetriebVisible");
			RaisePropertyChanged("SearchVisible");
			RaisePropertyChanged("KKasseVisible");
			RaisePropertyChanged("Kategorien");
			RaisePropertyChanged("Ansprechpartner");
			RaisePropertyChanged("Standorte");
			RaisePropertyChanged("Adressen");
			RaisePropertyChanged("Kontakte");
		}
		public ObservableCollection<AdressbuchViewModel> Kategorien { get; set; } = new ObservableCollection<AdressbuchViewModel>();
		/// <summary>
		/// Pending searches are cancelled first so that StartSearch does not enumerate categories
		/// that are being disposed. Invoke swaps in an empty collection synchronously on the UI
		/// thread before the old categories are disposed. The old collection is cleared on the
		/// dispatcher thread: immediately when already there, otherwise queued.
		/// </summary>
		private void ClearKategories()
		{
			Search.Cancel();
			_SearchVisible = false;
			_SearchString = null;
			lock (Kategorien)
			{
				var OldKategorien = Kategorien;
				Application.Current.Dispatcher.Invoke(() => Kategorien = new ObservableCollection<AdressbuchViewModel>());
				foreach (var k in OldKategorien)
				{
					k.Dispose();
				}
				if (Application.Current.Dispatcher.CheckAccess())
				{
					OldKategorien.Clear();
				}
				else
				{
					Application.Current.Dispatcher.BeginInvoke(new Action(() => OldKategorien.Clear()), DispatcherPriority.Normal);
				}
			}
		}
		/// <summary>
		/// OnSearchVisibleChanged and OnSelectedKategorieChanged raise these properties, so the
		/// helper is asked again with the current SearchVisible value each time.
		/// </summary>
		public ObservableCollection<AdresseDataModel> Adressen => _AdressenSearchHelper?.GetObservableCollection(SearchVisible);
		public ObservableCollection<KontaktDataModel> Kontakte => _KontakteSearchHelper?.GetObservableCollection(SearchVisible);
		public ObservableCollection<AnsprechpartnerDataModel> Ansprechpartner => _AnsprechpartnerSearchHelper?.GetObservableCollection(SearchVisible);

		/// <summary>
		/// With false, returns null until the site list has been loaded. With true, GetCollection
		/// is always called. Example: before any load, GetStandorte(false) returns null, while
		/// GetStandorte(true) returns the collection.
		/// </summary>
		public ObservableCollection<AdresseDataModel> GetStandorte(bool LoadIfEmpty)
		{
			if (!LoadIfEmpty)
			{
				if (!(_Standorte?.IsLoaded ?? false))
				{
					return null;
				}
			}
			return _Standorte?.GetCollection();
		}
		public ObservableCollection<AdresseDataModel> Standorte => _StandorteSearchHelper?.GetObservableCollection(SearchVisible);
		/// <summary>
		/// Only the four list names raise a property change; any other name still restarts the
		/// search so that results include changed items. FirstAdd null selects the first filtered
		/// grid row, but only if no row is current; true clears the current row; false leaves it as
		/// it is.
		/// </summary>
		public void ChangedCollection(string Name, bool? FirstAdd)
		{
			string[] PropList = { "Standorte", "Adressen", "Kontakte", "Ansprechpartner" };
			if (PropList.Contains(Name))
			{
				RaisePropertyChanged(Name);
			}
			Search.Start();
			// Bei Standorte, Adressen, Kontakte, Ansprechpartner wird immer der erste Eintrag markiert, 
			// es sei denn, es wurde mit true oder false etwas anderes vorgegeben
			if (FirstAdd == null && Page.AdressenGrid.CurrentItem == null)
			{
				Page.AdressenGrid.CurrentItem = Page.AdressenGrid.GetFilteredRows().FirstOrDefault();
			}
			else if (FirstAdd == true)
			{
				Page.AdressenGrid.CurrentItem = null;
			}
		}
		/// <summary>
		/// Setting a new category runs OnSelectedKategorieChanged, which notifies the lists and the
		/// visibility flags.
		/// </summary>
		public AdressbuchViewModel SelectedKategorie { get => GetValue<AdressbuchViewModel>(); set => SetValue(value, OnSelectedKategorieChanged); }
		/// <summary>
		/// With no category selected, the nullable comparison is false, so both flags are false.
		/// </summary>
		public bool BetriebVisible => SelectedKategorie?.KategorieArt == (int)Raldero.Types.Enums.FilterKategorieArten.Kooperationsbetriebe;
		public bool KKasseVisible => SelectedKategorie?.KategorieArt == (int)Raldero.Types.Enums.FilterKategorieArten.Krankenkassen;
		/// <summary>
		/// The setter acts only on a real change, so setting the same value twice does not re-run
		/// the focus and menu handling.
		/// </summary>
		public bool SearchVisible 
		{ 
			get => _SearchVisible; 
			set
			{
				if (_SearchVisible != value)
				{
					_SearchVisible = value;
					OnSearchVisibleChanged();
				}
			}
		}
		/// <summary>
		/// Hidden while searching and in the site view, because sites do not come from a category;
		/// the cast relies on every menu item being a NavigationItem.
		/// </summary>
		public bool AdressbücherVisible
		{ 
			get => !SearchVisible && HamburgerMenuSelectedItem != null && ((NavigationItem)HamburgerMenuSelectedItem).NavigationTarget != typeof(StandorteView);
		}
		/// <summary>
		/// When search opens, the lists of the active view are loaded for every category, because
		/// StartSearch searches all of them rather than only the selected one; the site list is
		/// fetched again so that newly created addresses appear.
		/// </summary>
		private void OnSearchVisibleChanged()
		{
			if (SearchVisible)
			{
				var Typ = ((NavigationItem)HamburgerMenuSelectedItem).NavigationTarget;
				if (Typ == typeof(StandorteView))
				{
					// Nachladen, falls nicht mehr aktuell (neuangelegte Anschrift fehlt sonst)
					GetStandorte(true);
				}
				else if (Typ == typeof(AdressenView))
				{
					foreach (var k in Kategorien)
					{
						k.GetAdressen(true);
					}
				}
				else if (Typ == typeof(KontakteView))
				{
					foreach (var k in Kategorien)
					{
						k.GetKontakte(true);
					}
				}
				else if (Typ == typeof(AnsprechpartnerView))
				{
					foreach (var k in Kategorien)
					{
						k.GetAnsprechpartner(true);
					}
				}
				Page?.FocusSearchInDispatcher(DispatcherPriority.Input);
			}
			else
			{
				// Setting SearchString to null starts Search again after the cancel; StartSearch
				// then sees null text and clears all four result sets.
				Search.Cancel();
				SearchString = null;
				Page?.FocusGrid();
			}
			// The hamburger menu is open while searching and closed otherwise.
			if (SearchVisible)
			{
				Page?.OpenHamburgerMenu();
			}
			else
			{
				Page?.CloseHamburgerMenu();
			}
			RaisePropertyChanged("SearchVisible");
			RaisePropertyChanged("AdressbücherVisible");
			RaisePropertyChanged("Ansprechpartner");
			RaisePropertyChanged("Standorte");
			RaisePropertyChanged("Adressen");
			RaisePropertyChanged("Kontakte");
		}
		/// <summary>
		/// Every set restarts the delay, even when the text is unchanged.
		/// </summary>
		public string SearchString 
		{ 
			get => _SearchString; 
			set 
			{
				_SearchString = value; 
				RaisePropertyChanged("SearchString");
				Search.Start();
			}
		}
		/// <summary>
		/// The text is lowercased once. Names, places and description fields match by substring,
		/// while postal code, debitor number and GKV number match only by prefix. An empty string
		/// matches every item, whereas null clears the results. Example: "ber" matches Anzeigename
		/// "Berger" and place "Oberhausen"; "101" matches postal code "10115".
		/// </summary>
		private void StartSearch()
		{
			string SearchString = this.SearchString?.ToLower();
			if (SearchString != null)
			{
				// The cast assumes a NavigationItem is selected whenever the search text is
				// non-null.
				var Typ = ((NavigationItem)HamburgerMenuSelectedItem).NavigationTarget;
				if (Typ == typeof(StandorteView))
				{
					// Only the Mandant's site list is searched here, not the categories; ToArray
					// takes a snapshot before filtering.
					_StandorteSearchHelper.UpdateSearchResults(
						(GetStandorte(true) ?? new object[0].OfType<AdresseDataModel>()).ToArray()
													.Where(x =>	x.Anzeigename.ToLower().Contains(SearchString) ||
																x.AdresseName.ToLower().Contains(SearchString) ||
																(x.AnschriftOrt?.ToLower().Contains(SearchString) ?? false) ||
																(x.AnschriftPlz?.StartsWith(SearchString) ?? false) ||
																(x.DebitorNr?.StartsWith(SearchString) ?? false) ||
																(x.GkvBetriebsnummer?.StartsWith(SearchString) ?? false) ||
																(x.Tätigkeiten?.ToLower().Contains(SearchString) ?? false) ||
																(x.Ausbildungsberufe?.ToLower().Contains(SearchString) ?? false)
													)
													.Distinct().ToArray()
					);
				}
				else if (Typ == typeof(AdressenView))
				{

					// Items from all categories are flattened together; Distinct drops repeats
					// according to the item type's equality, since one address can appear in
					// several address books.
					_AdressenSearchHelper.UpdateSearchResults(
						Kategorien.SelectMany(k => (k.GetAdressen(true) ?? new object[0].OfType<AdresseDataModel>()).ToArray(), (k, x) => new { k, x })
								  .Where(a => a.x.Anzeigename.ToLower().Contains(SearchString) ||
											  a.x.AdresseName.ToLower().Contains(SearchString) ||
											  (a.x.AnschriftOrt?.ToLower().Contains(SearchString) ?? false) ||
											  (a.x.AnschriftPlz?.StartsWith(SearchString) ?? false) ||
											  (a.x.DebitorNr?.StartsWith(SearchString) ?? false) ||
											  (a.x.GkvBetriebsnummer?.StartsWith(SearchString) ?? false) ||
											  (a.x.Tätigkeiten?.ToLower().Contains(SearchString) ?? false) ||
											  (a.x.Ausbildungsberufe?.ToLower().Contains(SearchString) ?? false)
								  )
								  .Select(x => x.x)
								  .Distinct().ToArray()
					);
				}
				else if (Typ == typeof(KontakteView))
				{
					_KontakteSearchHelper.UpdateSearchResults(
						Kategorien.SelectMany(k => (k.GetKontakte(true) ?? new object[0].OfType<KontaktDataModel>()).ToArray(), (k, x) => new { k, x })
								  .Where(a => a.x.Anzeigename.ToLower().Contains(SearchString) ||
											  (a.x.AnschriftOrt?.ToLower().Contains(SearchString) ?? false) ||
											  (a.x.AnschriftPlz?.StartsWith(SearchString) ?? false) ||
											  (a.x.DebitorNr?.StartsWith(SearchString) ?? false) ||
											  (a.x.GkvBetriebsnummer?.StartsWith(SearchString) ?? false) ||
											  (a.x.Tätigkeiten?.ToLower().Contains(SearchString) ?? false) ||
											  (a.x.Ausbildungsberufe?.ToLower().Contains(SearchString) ?? false)
								  )
								  .Select(x => x.x)
								  .Distinct().ToArray()
					);
				}
				else if (Typ == typeof(AnsprechpartnerView))
				{
					// Contact persons also match on first name, last name and the text of their
					// sites.
					_AnsprechpartnerSearchHelper.UpdateSearchResults(
						Kategorien.SelectMany(k => (k.GetAnsprechpartner(true) ?? new object[0].OfType<AnsprechpartnerDataModel>()).ToArray(), (k, x) => new { k, x })
									.Where(a => a.x.Anzeigename.ToLower().Contains(SearchString) ||
												(a.x.Vorname?.ToLower().Contains(SearchString) ?? false) ||
												a.x.Nachname.ToLower().Contains(SearchString) ||
												(a.x.AnschriftOrt?.ToLower().Contains(SearchString) ?? false) ||
												(a.x.AnschriftPlz?.StartsWith(SearchString) ?? false) ||
												(a.x.DebitorNr?.StartsWith(SearchString) ?? false) ||
												(a.x.GkvBetriebsnummer?.StartsWith(SearchString) ?? false) ||
												(a.x.Tätigkeiten?.ToLower().Contains(SearchString) ?? false) ||
												(a.x.Ausbildungsberufe?.ToLower().Contains(SearchString) ?? false) ||
												(a.x.Standorte?.ToLower().Contains(SearchString) ?? false)
									)
									.Select(x => x.x)
									.Distinct().ToArray()
					);
				}
			}
			else
			{
				// Null text clears the results of every helper, not only the active view's.
				_StandorteSearchHelper.ClearSearchResult();
				_AdressenSearchHelper.ClearSearchResult();
				_KontakteSearchHelper.ClearSearchResult();
				_AnsprechpartnerSearchHelper.ClearSearchResult();
			}
		}
		#endregion
		#region 'MenüItems'
		public ObservableCollection<IHamburgerMenuItem> HamburgerMenuItems { get; private set; }
		public ReadOnlyCollection<IHamburgerMenuBottomBarItem> HamburgerMenuBottomBarItems { get; private set; }
		public object HamburgerMenuSelectedItem { get => GetValue<object>(); set => SetValue(value, OnViewChanged); }
		/// <summary>
		/// Guarded by AdressenMenuItem so that the four items are created only once; each passes
		/// this view model as its navigation parameter.
		/// </summary>
		private void PrepareMenuItems()
		{
			if (AdressenMenuItem == null)
			{
				var padding = new Thickness(1);
				var brdRadius = new CornerRadius(4);
				MandantenAdressenMenuItem = new NavigationItem("Standorte") { NavigationTarget = typeof(StandorteView), NavigationTargetParameter = this, Glyph = "location-company", ToolTipText = "Standorte", Description = "Auswahl über die Adressen des aktuellen Mandanten.", IsAutoGlyph = false, GlyphBorderThickness = padding, GlyphCornerRadius = brdRadius };
				AdressenMenuItem = new NavigationItem("Adressen") { NavigationTarget = typeof(AdressenView), NavigationTargetParameter = this, Glyph = "mail-front", ToolTipText = "Adressen", Description = "Auswahl über die Adressen der Kontakte in einem Adressbuch.", IsAutoGlyph = false, GlyphBorderThickness = padding, GlyphCornerRadius = brdRadius };
				KontakteMenuItem = new NavigationItem("Kontakte") { NavigationTarget = typeof(KontakteView), NavigationTargetParameter = this, Glyph = "businesscard-company", ToolTipText = "Kontakte", Description = "Auswahl über die Kontakte in einem Adressbuch.", IsAutoGlyph = false, GlyphBorderThickness = padding, GlyphCornerRadius = brdRadius };
				AnsprechpartnerMenuItem = new NavigationItem("Ansprechpartner") { NavigationTarget = typeof(AnsprechpartnerView), NavigationTargetParameter = this, Glyph = "businesscard-company-employee", ToolTipText = "Ansprechpartner", Description = "Auswahl über die Ansprechpartner der Kontakte in einem Adressbuch.", IsAutoGlyph = false, GlyphBorderThickness = padding, GlyphCornerRadius = brdRadius };
			}
		}
		/// <summary>
		/// Maps Modus to the visible items; any Modus not listed, None included, falls to the
		/// default of three. Example: Standort → sites, then addresses.
		/// </summary>
		public IList<IHamburgerMenuItem> InitializeMenuItems()
		{
			PrepareMenuItems();
			switch (Modus)
			{
				case KontaktePage.ModalModus.KontaktOderAdresse:
					return new List<IHamburgerMenuItem> { AdressenMenuItem, KontakteMenuItem };
				case KontaktePage.ModalModus.Adresse:
					return new List<IHamburgerMenuItem> { AdressenMenuItem };
				case KontaktePage.ModalModus.Kontakt:
					return new List<IHamburgerMenuItem> { KontakteMenuItem };
				case KontaktePage.ModalModus.Ansprechpartner:
					return new List<IHamburgerMenuItem> { AnsprechpartnerMenuItem };
				case KontaktePage.ModalModus.Standort:
					return new List<IHamburgerMenuItem> { MandantenAdressenMenuItem, AdressenMenuItem };
				default:
					return new List<IHamburgerMenuItem> { AdressenMenuItem, KontakteMenuItem, AnsprechpartnerMenuItem };
			}
		}
		/// <summary>
		/// The menu collection is edited in place, not replaced, so bound controls keep the same
		/// instance. Example: going from the default to Standort removes Kontakte and
		/// Ansprechpartner, leaving [Adressen]; Standorte is then inserted at index 0, giving
		/// [Standorte, Adressen].
		/// </summary>
		private void OnModusChanged()
		{
			var StdItems = InitializeMenuItems();
			// Zunächst die Items entfernen, die nicht benötigt werden
			foreach (var Item in HamburgerMenuItems.ToArray())
			{
				if (!StdItems.Contains(Item))
				{
					HamburgerMenuItems.Remove(Item);
				}
			}
			// Jetzt die fehlenden Items nach ihrer Reihenfolge einfügen
			int i = 0;
			foreach (var Item in StdItems)
			{
				if (!HamburgerMenuItems.Contains(Item))
				{
					HamburgerMenuItems.Insert(i, Item);
				}
				i++;
			}
		}

		/// <summary>
		/// Blocked on a modal page or in any picker mode, where the message points to other routes.
		/// Otherwise it opens the predefined-data page in a new tab on the address-book
		/// configuration view.
		/// </summary>
		internal void GotoAdressbuchKonfig()
		{
			if ((Page?.IsModal ?? false) || Modus != KontaktePage.ModalModus.None)
			{
				Msg.Show(Page.Title, "Navigation nicht möglich", "Die Navigation zur Adressbuchkonfiguration ist hier nicht möglich. Rufen Sie dazu die Seite Adressverwaltung auf, um von dort aus zu navigieren. Alternativ können Sie über PRILETRA→Einstellungen→Voreinstellungen für Auswahllisten die Adressbuchkonfiguration öffnen.");
			}
			else
			{
				Priletra.life.Navigation.NavigationProvider.NavigateToPage<PredefinedDataPage>("Voreinstellungen für Auswahllisten", Navigator.PageManager.NewTabOption.AllwaysNew, typeof(AddressBookConfigView));
			}
		}
		/// <summary>
		/// Both bottom-bar items use KontaktePage.ShowCommand and differ only by CommandParameter;
		/// the configuration item is marked for alternate placement.
		/// </summary>
		public IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
		{
			var Ret = new List<IHamburgerMenuBottomBarItem>();
			var padding = new Thickness(1);
			var brdRadius = new CornerRadius(4);
			Ret.Add(new BottomBarCommandItem()
			{
				Glyph = "button-circle-find",
				Command = KontaktePage.ShowCommand,
				CommandParameter = "SUCHE",
				ToolTipText = "Suche",
				Description = "Öffnet die Suche über alle Adressbücher.",
				IsAutoGlyph = false,
				AutoGlyphType = AutoIconGeometryType.Geometric,
				GlyphBackground = Brushes.AliceBlue,
				GlyphForeground = Brushes.DarkBlue,
				GlyphBorderThickness = padding,
				GlyphCornerRadius = brdRadius,
			});
			Ret.Add(new BottomBarCommandItem()
			{
				Glyph = "address-book-business-gear-small",
				ToolTipText = "Adressbücher konfigurieren",
				Description = "Navigation zu den Adressbüchern.",
				Command = KontaktePage.ShowCommand,
				CommandParameter = "ADRESSBUCHKONFIG",
				IsAutoGlyph = false,
				IsAlternatePlacementItem = true,
				AutoGlyphType = AutoIconGeometryType.Geometric,
				GlyphBackground = Brushes.AliceBlue,
				GlyphForeground = Brushes.DarkBlue,
				GlyphBorderThickness = padding,
				GlyphCornerRadius = brdRadius,
			});
			return Ret;
		}
		#endregion
		#region 'Dispose'
		/// <summary>
		/// Guards against disposing twice.
		/// </summary>
		private bool disposedValue = false;
		/// <summary>
		/// ClearKategories runs first because it calls Search.Cancel, so Search must still exist.
		/// After the helpers are set to null, the list properties return null through their
		/// null-conditional access.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					ClearKategories();
					_AdressenSearchHelper.Dispose();
					_KontakteSearchHelper.Dispose(); 
					_AnsprechpartnerSearchHelper.Dispose();
					_AdressenSearchHelper = null;
					_KontakteSearchHelper = null;
					_AnsprechpartnerSearchHelper = null;
					Kategorien = null;
					AdressenMenuItem = null;
					KontakteMenuItem = null; 
					AnsprechpartnerMenuItem = null;
					LastSelectedMenuItem = null;
					Search.Dispose();
					Search = null;
					Page = null;
				}

				disposedValue = true;
			}
		}
		// ENDE 'Dispose'

		public void Dispose()
		{
			// Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in der Methode "Dispose(bool disposing)" weiter oben ein.
			Dispose(disposing: true);
		}
		#endregion
		protected override bool ChangeTrackingEnabled { get => false; }
	}
}
