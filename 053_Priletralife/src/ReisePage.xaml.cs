/*
 * Hosts the map view for a ReiseViewModel and wires the XAML geocode, search and route providers
 * to it, so the view model gets their results through events. Loading runs through the base page's
 * async hooks: LoadDataAsyncBegin clears the targets, LoadDataAsync renews the context and
 * delegates to the view model, and LoadDataAsyncComplete stores the loaded Reisen entry. Saving
 * adds a new trip to the context, chains the start addresses of its destinations, and retries
 * after errors if the user asks. A static map session ID is shared by all instances and copied
 * into the view model's BingApiKey.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Map;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Map;
using Microsoft.EntityFrameworkCore;
using Microsoft.Maps.MapControl.WPF;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Strings = Priletra.life.Resources.Strings;
using Priletra.Navigator;
using Raldero.Types.Enums;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Enums;
using Raldero.Module.Maps;
using Raldero.Module.Maps.Models;
using Raldero.Module.Maps.ViewModels;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using seltania.controlsWPF.ValueConverter;

namespace Priletra.life
{
	/// <summary>
	/// Interaktionslogik für ReisePage.xaml
	/// </summary>
	public partial class ReisePage : BasePage
	{
		/// <summary>
		/// Shared by every ReisePage instance. It is filled at most once, in ReisePage_Loaded, and
		/// later constructors copy it into their new view model.
		/// </summary>
		internal static string MapSessionID = null;

		/// <summary>
		/// After a drag-and-drop reorder, the first target must be the start waypoint. If it is
		/// not, it is promoted to start; otherwise only the route is rebuilt. Targets must not be
		/// empty, because First() throws on an empty sequence.
		/// </summary>
		private void GridDragDropSorting_SortOrderChanged(object sender, EventArgs e)
		{
			if (ViewModel.Targets.First().WaypointType != Raldero.Infrastructure.BasicTypes.RouteWaypointTypes.Start)
			{
				ViewModel.SetAsStartWaypoint(ViewModel.Targets.First());
			}
			else
			{
				ViewModel.RebuildRoute();
			}
		}

		public new DependencyObject ParentView { get; set; }

		public ReiseViewModel ViewModel { get; private set; }

		public ReisePage()
		{
			InitializeComponent();
			
			Loaded += ReisePage_Loaded;

	        ViewModel = new ReiseViewModel { Parent = this };

			// Reuses a session ID already obtained by an earlier page instance, so its credentials
			// need not be fetched again.
			if (MapSessionID != null && ViewModel.BingApiKey != MapSessionID)
			{
				Log.Info("MapsControl - SessionID applied");
				ViewModel.BingApiKey = MapSessionID;
			}
			
            this.DataContext = ViewModel;

            // These templates are static on MapLocationViewModel, so only the first page instance
            // looks them up in its resources. FindResource throws if a key is missing.
            if (MapLocationViewModel.PushPinTemplate == null)
				MapLocationViewModel.PushPinTemplate = (DataTemplate)FindResource("PushPinTemplate");

			if (MapLocationViewModel.WayPointTemplate == null)
				MapLocationViewModel.WayPointTemplate = (DataTemplate)FindResource("WayPointTemplate");

			if (MapLocationViewModel.RoutePushPinTemplate == null)
				MapLocationViewModel.RoutePushPinTemplate = (DataTemplate)FindResource("RoutePushPinTemplate");

			if (MapLocationViewModel.RouteWayPointTemplate == null)
				MapLocationViewModel.RouteWayPointTemplate = (DataTemplate)FindResource("RouteWayPointTemplate");

			// The view model receives the XAML providers and their events, so search and route
			// results flow back into it.
			ViewModel.GeoProvider = this.geocodeProvider;
			ViewModel.SearchProvider = this.searchProvider;
			ViewModel.RouteProvider = this.routeProvider;

			this.searchProvider.WebRequest += ViewModel.SearchProviderWebRequest;
			this.searchProvider.SearchCompleted += ViewModel.SearchProviderSearchCompleted;

			this.routeProvider.WebRequest += ViewModel.RouteProviderWebRequest;
			this.routeProvider.RouteCalculated += ViewModel.RouteProviderCalculationCompleted;
			this.routeProvider.LayerItemsGenerating += ViewModel.RouteProviderLayerItemsGenerating;

			ViewModel.ZoomToRegion = this.BingMap.ZoomToRegion;
		}

		public ReisePage(ReiseViewModel Reise): this()
		{
			// Runs after the parameterless constructor, so the view model and the provider wiring
			// already exist.
			ViewModel.InitialReise = Reise;
		}

		public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
		{
			return default;
		}

		public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
		{
			return default;
		}

		protected override void ActivateActionMenu()
		{
			this.AddMenuItem(CloseAndSaveActionMenu, "Schließen", BasePageCore.Icons.iconSave,
				false, BasePageCore.IconColors.iconNone, BasePageCore.IconColors.iconInformationCircle, false);
		}

		public override object GetReturnValue()
		{
			return base.GetReturnValue();
		}

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			ViewModel.SetBusy("Reise wird abgerufen...");
			ViewModel.Targets.Clear();

			// Targets are cleared first, so any load starts from an empty list. The base page
			// receives whatever CanLoadData returns.
			return ViewModel.CanLoadData(Argument);
		}

		protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
		{
			// The context is renewed before the worker reads from db.
			RenewContext(worker);

			return ViewModel.LoadDataAsync(db, worker, Argument, Close);
		}

		protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
		{
		}

		protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
		{
			if (Exception != null)
			{
				ViewModel.ClearBusy();

				Msg.Show("Reise laden",
						 "Fehler beim Laden",
						 "Die Reise konnte nicht geladen werden.",
						 MsgButtons.OK,
						 MsgIcons.stop,
						 MsgResult.OK,
						 Exception);

				// False would make the base page load again (BasePageCore LoadDataAsyncCompleteDelayed).
				return true;
			}

			// A null result leaves the current DbEntry unchanged. The busy state is cleared in
			// both branches.
			if (LoadedData != null)
				this.ViewModel.DbEntry = (Reisen)LoadedData;

			ViewModel.ClearBusy();

			return true;
		}

		protected override bool SaveData(bool Cancel, bool Closing = false)
		{
			// The loop repeats only when the error dialog answer is neither Ignore nor Abort.
			while (true)
			{
				try
				{
					if (Cancel)
					{
						ViewModel.ClearBusy();
					}
					else
					{
						if (!string.IsNullOrEmpty(ViewModel.Bezeichnung))
						{
							// Only an entry that is not tracked by the context and still has Id 0
							// is added, and only such an entry gets its start addresses chained.
							if (!db.IsInContext(ViewModel.DbEntry) && ViewModel.DbEntry.Id == 0)
							{
								db.Reisen.Add(ViewModel.DbEntry);

								// Reisequelle ermitteln
								AdressenBase ReiseQuelle = ViewModel.DbEntry.Reiseziele
								.OrderBy(x => x.Positionsnummer)
								.Select(x => x.StartAdresse ?? x.ZielAdresse)
								.FirstOrDefault();

								// Reisequelle setzen
								foreach (Reiseziele Ziel in ViewModel.DbEntry.Reiseziele.OrderBy(x => x.Positionsnummer)) {
									// Each destination starts where the previous one ended. For
									// example, with positions 1, 2 and 3, a first start address A
									// and destination addresses B, C and D, the start addresses
									// become A, B and C. If the first destination has no start
									// address, its own destination address is used as its start.
									Ziel.StartAdresse = ReiseQuelle;

									ReiseQuelle = Ziel.ZielAdresse;
								}
							}
						}
						else
						{
							MsgCustomButtons buttons = new MsgCustomButtons
							{
								Button1Content = "Korrigieren",
								Button2Content = "Verwerfen",
								MsgButtons = Raldero.Components.Dialogs.MsgButtons.YesNo
							};

							MsgResult answer = Msg.Show("Reise speichern",
														"Fehlende Angabe",
														"Es wurde keine Bezeichnung für die Reise angegeben, daher kann die Reise nicht gespeichert werden." +
														"<br/><br/>Korrigieren Sie die Angabe und wiederholen Sie den Vorgang, oder verwerfen Sie die Reise.",
														buttons,
														MsgIcons.information,
														MsgResult.Yes);

							// A Yes answer returns false without saving. Any other answer marks
							// ReisenPage for reload and returns true, also without saving.
							if (answer == MsgResult.Yes)
								return false;
							else
							{
								MustReload(typeof(ReisenPage));

								return true;
							}
						}

						// SaveChanges runs while dbLock is held, so it cannot overlap other code
						// that enters the same lock.
						using (dbLock.EnterScope())
						{
							db.SaveChanges();
						}

						MustReload(typeof(ReisenPage));
					}

					ViewModel.ClearBusy();

            		return true;
        		}
        		catch (Exception e)
        		{
            		ViewModel.ClearBusy();
 
            		// Fehleranzeige für den Anwender
            		MsgResult answer = Msg.Show(Strings.SaveErrorMessageDialogTilte,
                        						Strings.SaveErrorMessageTitle,
                                   				Strings.SaveErrorMessageIgnoreCancelRetry,
                                   				MsgButtons.AbortRetryIgnore,
                                   				MsgIcons.stop,
                                   				MsgResult.Abort,
                                   				e);

                	// Ignore counts as done and returns true. Abort returns false. Any other
                	// answer, including Retry, repeats the whole save.
                	switch (answer)
					{
                		case MsgResult.Ignore:
                    		return true;
						case MsgResult.Abort: // Abbruch
							return false;
						default: // Wiederholung
							continue;
					}
        		}
			}
		}

		private void ReisePage_Loaded(object sender, RoutedEventArgs e)
		{
			// Credentials are requested only while no session ID is stored. SessionID is checked
			// right after GetCredentials returns, so only a value the callback has set by then is
			// kept.
			if (MapSessionID == null)
			{
				string SessionID = null;
				MapCoreControl.CredentialsProvider.GetCredentials(
					(Credentials x) => SessionID = x.ApplicationId);

				if (SessionID != null)
				{
					Log.Info("MapsControl - Neue SessionID erhalten");
					Log.Debug("MapsControl - Neue SessionID erhalten");
					MapSessionID = SessionID;
				}
			}

			if (MapSessionID != null)
			{
				ViewModel.BingApiKey = MapSessionID;
				Log.Info("ReisePage_Loaded - SessionID applied");
			}
			else
			{
				Log.Info("ReisePage_Loaded - MapSessionID is Nothing");
			}

			// The BingMap is shown and MapCoreControl is hidden, which leaves MapCoreControl
			// serving only as the credentials source.
			BingMap.Visibility = Visibility.Visible;
			MapCoreControl.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Adds a JPG snapshot of the current map under the tag "Karte", alongside the header data.
		/// AllTargets needs at least one entry and CalcedRoute needs at least one calculated route,
		/// otherwise First() or [0] throws.
		/// </summary>
		private void ExecutePrint(ReisePrintSettingsViewModel Settings, bool Preview, bool Design)
		{
			EntityDataProvider.NavigationProperties NavigationProperties = new
				EntityDataProvider.NavigationProperties("Reise", "", null);

			Dictionary<string, object> SimpleTags = new Dictionary<string, object>();
			SimpleTags.Add("Karte", MainModule.GetJpgImage(BingMap, 1d, 100));

			var Kopf = new
			{
				Bezeichnung = this.ViewModel.Bezeichnung,
				Zeitraum = this.ViewModel.Zeitraum,
				Bemerkungen = this.ViewModel.Bemerkungen,
				Quelle = ViewModel.AllTargets.First(),
				Status = EnumToDisplayNameConverter.Instance.Convert(ViewModel.Status.Value)
			};

			Print(PrintDocument.Reiseplan,
				  new { Kopf, Targets = ViewModel.Targets, Zwischenziele = ViewModel.AllTargets, Legs = ViewModel.CalcedRoute[0].Legs }, NavigationProperties, SimpleTags, Preview, Design);
		}

		public delegate void ZoomToRegionDelegate();
	}
}
