/*
 * Hosts the bookings screen. The constructor builds the page view model, gives its line and grid
 * sub-view-models a `Parent` link back to it, and makes it the `DataContext`. Static routed
 * commands feed the action menu. Their CanExecute handlers read view-model flags, and their
 * Executed handlers either call the view model's `Start*` methods or navigate to another page in a
 * background tab. Switching views navigates to a `BookingPage` with the view type as parameter,
 * which `NavigatedTo` applies. `RefreshData` hands batch, fiscal year, view and account to the
 * base refresh once a fiscal year and batch exist, and otherwise starts initialization.
 */
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.OData.UriParser;
using Priletra.life.Controls;
using Priletra.life.Content.Finanzen;
using Priletra.life.Content.Finanzen.Rechnungswesen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Models;
using Priletra.life.Navigation;
using Priletra.life.Pads;
using Priletra.life.Pages;
using Priletra.life.src.Priletra.life.Content.SecondaryNavigation;
using Priletra.life.src.Priletra.life.Controls;
using Priletra.life.src.Priletra.life.Navigation;
using Raldero.Types.Enums;
using PriletraIndexSearch.IO;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Priletra.life.Content.Finanzen
{
    public partial class BookingPage : BasePage
	{
		/// <summary>
		/// The `DataContext` is taken from this property only in the constructor, so the bindings
		/// keep the instance assigned there.
		/// </summary>
		public BookingPageViewModel ViewModel { get; set; }

		/// <summary>
		/// Static, so every `BookingPage` instance shares this command object. Its parameter is a
		/// page `Type`, either `ProduktePage` or `OptionenPage`, as given in `ActivateActionMenu`.
		/// </summary>
		public static RoutedCommand GotoCommand { get; set; } = new RoutedCommand();

		/// <summary>
		/// Its parameter is one of the strings "Add", "Edit" or "Delete", which the two handlers
		/// below switch on.
		/// </summary>
		public static RoutedCommand BookingCommand { get; set; } = new RoutedCommand();

		/// <summary>
		/// Its parameter is a boxed `BookingViewType` that names the view to switch to.
		/// </summary>
		public static RoutedCommand ViewCommand { get; set; } = new RoutedCommand();

		public static RoutedCommand EbWerteCommand { get; set; } = new RoutedCommand();

		public static RoutedCommand PrüfungenCommand { get; set; } = new RoutedCommand();

		/// <summary>
		/// Switches the booking batch; it is enabled only while the booking line is in Add mode.
		/// </summary>
		public static RoutedCommand BatchCommand { get; set; } = new RoutedCommand();

		public BookingPage()
			: base()
		{
			this.ViewModel = new BookingPageViewModel();
			// Both sub-view-models get `Parent` set to the page view model, so they share the
			// state held there.
			this.ViewModel.BookingLine = new BookingLineViewModel { Parent = this.ViewModel };
			this.ViewModel.BookingGrid = new BookingGridViewModel { Parent = this.ViewModel };
			// Set before `InitializeComponent` so that bindings created while the XAML loads
			// already see the view model.
			this.DataContext = this.ViewModel;
			this.InitializeComponent();
		}

		/// <summary>
		/// `this()` runs first, so `ViewModel` exists before the preselected view is stored.
		/// </summary>
		public BookingPage(BookingViewType PreselectedViewTyp)
			: this()
		{
			this.ViewModel.ActiveView = PreselectedViewTyp;
		}

        public override void NavigatedTo(object[] Params)
		{
			// Only `Params[0]` is read, and an empty array leaves the view as it is. The unboxing
			// cast throws if the first element is not a `BookingViewType`.
			if (Params.Length != 0)
			{
				BookingViewType bookingViewType = (BookingViewType)Params[0];
				if (this.ViewModel.ActiveView != bookingViewType)
				{
					this.ViewModel.ActiveView = bookingViewType;
				}
			}
		}

		/// <summary>
		/// Each menu item pairs a command with the parameter its handlers expect: strings for
		/// bookings, `BookingViewType` values for views and page types for navigation. The close
		/// entry uses an event handler instead of a command.
		/// </summary>
		protected override void ActivateActionMenu()
		{
			base.AddMenuItem(new RoutedEventHandler(this.CloseAndSaveActionMenu), "Schließen", Priletra.Navigator.BasePageCore.Icons.Back, false, IconColors.Black, IconColors.White, false);
			base.AddMenuItem(BatchCommand, "Buchungsstapel wechseln", Priletra.Navigator.BasePageCore.Icons.Settings2);
			base.AddMenuItem(ViewCommand, BookingViewType.Buchungskonto, "Ansicht: Kontoblatt", "Buchungen-small");
			base.AddMenuItem(ViewCommand, BookingViewType.Primanota, "Ansicht: Primanota", "Primanota-small", true, false);
			base.AddMenuItem(BookingCommand, "Add", "Neue Buchung", Priletra.Navigator.BasePageCore.Icons.add, true, IconColors.White, IconColors.White, false);
			base.AddMenuItem(BookingCommand, "Edit", "Buchung bearbeiten", Priletra.Navigator.BasePageCore.Icons.edit, false);
			base.AddMenuItem(BookingCommand, "Delete", "Buchung löschen", Priletra.Navigator.BasePageCore.Icons.Remove, false);
			base.AddMenuItem(GotoCommand, typeof(ProduktePage), "Produkte bearbeiten", Priletra.Navigator.BasePageCore.Icons.AddItem, true, IconColors.Blue);
			base.AddMenuItem(GotoCommand, typeof(OptionenPage), "Einstellungen ändern", Priletra.Navigator.BasePageCore.Icons.Settings);
		}

		/// <summary>
		/// Navigation to the two target pages is always enabled.
		/// </summary>
		private void GotoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void GotoCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// Any parameter other than the two known page types, including null, ends in
			// `NotImplementedException`.
			Type type = e.Parameter as Type;
			string pageTitle;
			if (type == typeof(ProduktePage))
			{
				pageTitle = "Produktgruppen und Produkte";
			}
			else
			{
				if (!(type == typeof(OptionenPage)))
				{
					throw new NotImplementedException();
				}
				pageTitle = "Lokale Einstellungen";
			}
			NavigationProvider.NavigateToPage(type, pageTitle, Priletra.Navigator.PageManager.NewTabOption.NewTabBackground, Array.Empty<object>());
		}

		/// <summary>
		/// The parameter's string form picks which view-model flag enables the item. A null or
		/// unknown parameter throws, and that happens on every requery of the command.
		/// </summary>
		private void BookingCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			string? text = e.Parameter?.ToString();
			if (text != null)
			{
				switch (text)
				{
					case "Add":
						{
							e.CanExecute = this.ViewModel.CanAddBooking;
							break;
						}
					case "Edit":
						{
							e.CanExecute = this.ViewModel.CanEditBooking;
							break;
						}
					case "Delete":
						{
							e.CanExecute = this.ViewModel.CanDeleteBooking;
							break;
						}
					default:
						throw new NotImplementedException();
				}
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Mirrors the CanExecute switch and hands each action to the matching view-model `Start*`
		/// method.
		/// </summary>
		private void BookingCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			string? text = e.Parameter?.ToString();
			if (text != null)
			{
				switch (text)
				{
					case "Add":
						{
							this.ViewModel.StartAddBooking();
							break;
						}
					case "Edit":
						{
							this.ViewModel.StartEditBooking();
							break;
						}
					case "Delete":
						{
							this.ViewModel.StartDeleteBooking();
							break;
						}
					default:
						throw new NotImplementedException();
				}
			}
			else
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// A view can be chosen only when it is not already active. For example, with `ActiveView`
		/// set to `Primanota`, the `Primanota` item is disabled and `Buchungskonto` is enabled.
		/// Unknown values are disabled here, whereas the Executed handler throws on them.
		/// </summary>
		private void ViewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			BookingViewType bookingViewType = (BookingViewType)e.Parameter;
			switch (bookingViewType)
			{
				case BookingViewType.Buchungskonto:
					{
						e.CanExecute = (this.ViewModel.ActiveView != BookingViewType.Buchungskonto);
						break;
					}
				case BookingViewType.Opos:
					{
						e.CanExecute = (this.ViewModel.ActiveView != BookingViewType.Opos);
						break;
					}
				case BookingViewType.Primanota:
					{
						e.CanExecute = (this.ViewModel.ActiveView != BookingViewType.Primanota);
						break;
					}
				default:
					e.CanExecute = false;
					break;
			}
		}

		/// <summary>
		/// Each view navigates to a `BookingPage` in a background tab, with its own title and the
		/// view type as the navigation parameter.
		/// </summary>
		private void ViewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			switch ((BookingViewType)e.Parameter)
			{
				case BookingViewType.Buchungskonto:
					NavigationProvider.NavigateToPage<BookingPage>("Buchungen - Kontoblatt", Priletra.Navigator.PageManager.NewTabOption.NewTabBackground, BookingViewType.Buchungskonto);
					break;
				case BookingViewType.Opos:
					NavigationProvider.NavigateToPage<BookingPage>("Buchungen - Offene Posten", Priletra.Navigator.PageManager.NewTabOption.NewTabBackground, BookingViewType.Opos);
					break;
				case BookingViewType.Primanota:
					NavigationProvider.NavigateToPage<BookingPage>("Buchungen - Primanota", Priletra.Navigator.PageManager.NewTabOption.NewTabBackground, BookingViewType.Primanota);
					break;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Enabled under the same condition as adding a new booking.
		/// </summary>
		private void EbWerteCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.ViewModel.CanAddBooking;
		}

		private void EbWerteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private void PrüfungenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void PrüfungenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
		}

		private void BatchCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// A batch change is only allowed while the booking line is in Add (Erfassung) mode. A null
			// BookingLine gives false.
			e.CanExecute = (this.ViewModel.BookingLine?.Mode == BookingLineModes.Add);
		}

		private void BatchCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.ViewModel.StartChangeBatch();
		}

		/// <summary>
		/// The background-load overrides do no work and report success.
		/// </summary>
		protected override bool LoadDataAsyncBegin(object Argument)
		{
			return true;
		}

		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			return null;
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			return true;
		}

		/// <summary>
		/// With both a fiscal year and a batch set, the base refresh receives the array {batch ID,
		/// fiscal-year ID, `(int)ActiveView`, `CurrentAccount`}. Otherwise the view is defaulted
		/// first, then initialization or a batch change is started. For example, with a fiscal
		/// year, no batch and view `Buchungskonto`, nothing further happens. The method always
		/// returns true.
		/// </summary>
		public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
		{
			if (this.ViewModel.CurrentFiscalYear != null && this.ViewModel.CurrentBookingBatch != null)
			{
				base.RefreshData(new int[]
				{
					this.ViewModel.CurrentBookingBatch.DbEntry.ID,
					this.ViewModel.CurrentFiscalYear.ID,
					(int)this.ViewModel.ActiveView,
					this.ViewModel.CurrentAccount
				}, ForceRefresh);
			}
			else
			{
				// An unset view, meaning the enum's zero value, falls back to `Primanota` before
				// the checks below.
				if (this.ViewModel.ActiveView == default(BookingViewType))
				{
					this.ViewModel.ActiveView = BookingViewType.Primanota;
				}
				if (this.ViewModel.CurrentFiscalYear == null)
				{
					this.ViewModel.Initialize();
				}
				else if (this.ViewModel.ActiveView == BookingViewType.Primanota)
				{
					this.ViewModel.StartChangeBatch();
				}
			}
			return true;
		}

		/// <summary>
		/// Reports success without storing anything.
		/// </summary>
		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			return true;
		}

		public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return default;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return default;
		}
	}
}
