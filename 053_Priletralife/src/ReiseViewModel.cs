/*
 * Edits one trip on a map. It wraps a Reisen entity, exposes its fields for binding and keeps an
 * ordered Targets list of stops whose first entry, FirstTarget, is the start address. A start
 * address comes in through the StartAddressItem setter, and further stops come from a selection
 * dialog filled by PrepareDefaultRecipients. Stops are then geocoded one after another by the
 * chain StartSearch, TrySearchAsync and SearchRouteCallback. A route calculation copies Targets
 * into Route and writes the resulting legs back onto the stops by index. The fields
 * CurrentSearchTarget, DirectCalcRoute and SelectedTargetLocationAfterSearch carry intent across
 * these callbacks. An HTTP 401 from the map service ends the session and closes the page.
 */
using DevExpress.Map;
using DevExpress.Map.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.ModuleInjection;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Map;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Maps.MapControl.WPF;
using Ql;
using Raldero.Components.Dialogs;
using Raldero.Enums;
using Raldero.Infrastructure.BasicTypes;
using Raldero.Module.Maps.Models;
using Raldero.Module.Maps.ViewModels;
using Raldero.Components.UI;
using Raldero.Tokens;
using Priletra.life.Documents;
using Priletra.life.Identity;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Commands;
using NLog;
using System.Collections.ObjectModel;
using System.Net;
using System.Windows.Threading;

namespace Priletra.life
{
    /// <summary>
    /// Targets is the editable, ordered list of stops. Route is refilled from it before every
    /// calculation, and calculated legs are mapped back onto Targets by position, so both lists
    /// must keep the same order.
    /// </summary>
    public class ReiseViewModel : MapLocationViewModel
    {
        #region Fields & Properties

        /// <summary>
        /// Only its Id is read: LoadDataAsync loads the trip with that Id, and a null or zero Id
        /// makes LoadDataAsync return null.
        /// </summary>
        public ReiseViewModel InitialReise;
        /// <summary>
        /// Assigned only in LoadDataAsync. DeleteSelectedTarget saves its soft-delete flag through
        /// this context, so deletion relies on LoadDataAsync having run first.
        /// </summary>
        private QlDataContext db;
        /// <summary>
        /// Set by the DOUBLECLICK command when the selected stop has no location yet. At the end of
        /// the search chain it triggers a calculation, and CalculateRouteCompleted then selects
        /// that stop's location on the map and resets the flag.
        /// </summary>
        private bool SelectedTargetLocationAfterSearch;
        /// <summary>
        /// Static, so one credentials provider serves every instance. It is built from the
        /// BingApiKey of whichever instance reads the property first and is reused afterwards, even
        /// by instances whose key differs.
        /// </summary>
        private static ApplicationIdCredentialsProvider _BingApiCredentialsProvider;
        private ReisezielViewModel _SelectedTarget;
        private AdressenBase _StartAddressItem;
        /// <summary>
        /// The start stop. ApplyStartAddress creates or reuses it, SetLoadedStartAddressItem builds
        /// it from the first stored stop, and SetAsStartWaypoint replaces it. OnDbEntryChanged only
        /// fills Targets while it is set.
        /// </summary>
        private ReisezielViewModel FirstTarget;

        //private fields
        private readonly ObservableCollection<ReisezielViewModel> _Targets = new ObservableCollection<ReisezielViewModel>();
        /// <summary>
        /// Address candidates shown in the target selection dialog. PrepareDefaultRecipients
        /// appends to it and never clears it. AddResultRecipient skips IDs already present, so
        /// repeating ADD does not list the same person or company twice.
        /// </summary>
        private ObservableCollection<RecipientSourceViewModel> _Recipients = new ObservableCollection<RecipientSourceViewModel>();
        /// <summary>
        /// Receives the picks made in the selection dialog; TargetsAddAsync empties it before each
        /// dialog.
        /// </summary>
        private ObservableCollection<RecipientSourceViewModel> _SelectedRecipients = new ObservableCollection<RecipientSourceViewModel>();

        //internal fields
        internal ReisePage Parent = null;

        //public properties
        public Microsoft.Maps.MapControl.WPF.ApplicationIdCredentialsProvider BingApiCredentialsProvider
        {
            get
            {
                // Lazy creation on first read, using the key that InitStaticBingApiKey has already
                // placed in BingApiKey.
                if (_BingApiCredentialsProvider == null)
                {
                    Log.Info($"{nameof(ReiseViewModel)} - Init {nameof(ApplicationIdCredentialsProvider)}");
                    _BingApiCredentialsProvider = new Microsoft.Maps.MapControl.WPF.ApplicationIdCredentialsProvider(BingApiKey);
                }
                return _BingApiCredentialsProvider;
            }
        }
        /// <summary>
        /// Release key from the database settings, used by InitStaticBingApiKey as the last
        /// fallback.
        /// </summary>
        public string StaticBingApiKey
        {
            get
            {
                return App.DbSettings.BingReleaseApiKey;
            }
        }
        #region Reise
        public string Bezeichnung
        {
            get
            {
                return DbEntry?.Bezeichnung;
            }
            // The setter writes into DbEntry without a null check, so DbEntry must be set; the
            // getter returns null instead.
            set
            {
                DbEntry.Bezeichnung = value;
                SetValue(value);
            }
        }
        public string Bemerkungen
        {
            get
            {
                return DbEntry?.Bemerkungen;
            }
            set
            {
                DbEntry.Bemerkungen = value;
                SetValue(value);
            }
        }
        public int? Id
        {
            get
            {
                return DbEntry?.Id;
            }
            // value.Value throws for null, so only a non-null Id can be assigned.
            set
            {
                DbEntry.Id = value.Value;
                SetValue(value);
            }
        }
        public string Reisende
        {
            // Returns the placeholder when the traveller list exists but is empty. Otherwise the
            // names are joined with comma and space, e.g. travellers A and B give "A, B".
            get
            {
                if (DbEntry?.Reisende?.Any() == false) { return "- keine -"; }
                return string.Join(", ", DbEntry?.Reisende?.Select(x => x.Personenname));
            }
        }
        public Reisestatus? Status
        {
            get
            {
                return DbEntry?.Status;
            }
            // Like Id, assigning null throws because of value.Value.
            set
            {
                DbEntry.Status = value.Value;
                SetValue(value);
            }
        }
        public TechDatenType TechDaten
        {
            get
            {
                return DbEntry?.TechDaten;
            }
        }
        public ZeitraumType Zeitraum
        {
            get
            {
                return DbEntry?.Zeitraum;
            }
        }
        #endregion
        #region Targets
        public ObservableCollection<ReisezielViewModel> Targets
        {
            get { return _Targets; }
        }
        public IEnumerable<ReisezielViewModel> AllTargets => Targets;
        public ReisezielViewModel SelectedTarget
        {
            get { return _SelectedTarget; }
            // Keeps the map's selected leg in step with the list selection. Selecting null, or a
            // stop without a calculated leg, leaves SelectedLegItem as it was.
            set
            {
                _SelectedTarget = value;
                SetValue(value);
                if (_SelectedTarget?.Leg != null)
                {
                    SelectedLegItem = _SelectedTarget.Leg;
                }
            }
        }
        public ObservableCollection<RecipientSourceViewModel> Recipients
        {
            get { return _Recipients; }
            set
            {
                _Recipients = value;
                SetValue(value);
            }
        }
        public ObservableCollection<RecipientSourceViewModel> SelectedRecipients
        {
            get { return _SelectedRecipients; }
            set
            {
                _SelectedRecipients = value;
                SetValue(value);
            }
        }
        /// <summary>
        /// Written by UpdateTopRowIndex with the index of the selected stop in Targets.
        /// </summary>
        public int TopRowIndex
        {
            get
            {
                return GetValue<int>();
            }
            set
            {
                SetValue(value);
            }
        }

        public Reisen DbEntry
        {
            get
            {

                return GetValue<Reisen>();
            }
            // SetValue runs OnDbEntryChanged after a change; that method fills Targets and raises
            // all properties forwarded from the entity.
            set
            {
                SetValue(value, OnDbEntryChanged);
            }
        }

        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Starts a new trip with status Geplant and the current user as its only traveller, named
        /// by FullName and by UserName when FullName is null. FirstTarget is still null here, so
        /// OnDbEntryChanged adds no stops.
        /// </summary>
        public ReiseViewModel()
        {
            DbEntry = new Reisen()
            {
                Status = Reisestatus.Geplant
            };

            DbEntry.Reisende.Add(new Reisende()
            {
                PersonID = MainModule.ActUser.UserId,
                Personenname = MainModule.ActUser.FullName ?? MainModule.ActUser.UserName
            });

            Initialze();
        }

        /// <summary>
        /// Wraps an existing trip entity. Targets are filled from it only if FirstTarget has
        /// already been set.
        /// </summary>
        public ReiseViewModel(Reisen DbEntry)
        {
            this.DbEntry = DbEntry;
            Initialze();
        }
        #endregion

        #region Methods and Functions



        /// <summary>
        /// Shared by both constructors: it creates RouteCommand, picks the map key and hooks the
        /// mode and optimization callbacks so that later changes reach every stop.
        /// </summary>
        private void Initialze()
        {
            AdaptRouteCommand();
            InitStaticBingApiKey();
            RoutingOptimizationChangedCallback = OnRoutingOptimizationChanged;
            RoutingModeChangedCallback = OnRoutingModeChanged;
        }
        private void InitStaticBingApiKey()
        {
            // Key precedence: a non-empty personal client key wins; otherwise the debug key when
            // BingMapsUseDebugKey is set; otherwise the release key. E.g. an empty personal key
            // with the debug flag off yields StaticBingApiKey.
            var clientKey = !string.IsNullOrEmpty(App.ClientDbSettings.BingMapsPersonalKey);

            BingApiKey = !clientKey
                ? App.DbSettings.BingMapsUseDebugKey
                    ? App.DbSettings.BingDebugApiKey
                    : StaticBingApiKey
                : App.ClientDbSettings.BingMapsPersonalKey;

            // Logs only which kind of key was chosen, not the key itself.
            Log.Info($"{nameof(ReiseViewModel)} - {nameof(BingApiKey)} {(clientKey ? "#Personalkey#" : "#Systemkey#")} initialized");
        }
        private void OnDbEntryChanged()
        {
            // Targets is appended to, not cleared. The first non-deleted stop by position is
            // already wrapped by FirstTarget, so Skip(1) keeps it from being added twice. Example:
            // stops at positions 1, 2 and 3 with 2 deleted give Targets = FirstTarget, then stop
            // 3.
            if (DbEntry?.Reiseziele != null && FirstTarget != null)
            {
                Targets.Add(FirstTarget);
                DbEntry.Reiseziele.Where(x => x.TechDaten.Geloescht == false).OrderBy(x => x.Positionsnummer).Skip(1).ForEach(x => { Targets.Add(new ReisezielViewModel(x, this)); });

                // Recalculates only if every stop already has a location; see RefreshRoute.
                RefreshRoute();
            }



            // These properties read straight from DbEntry, so bindings have to be told that the
            // source entity changed.
            RaisePropertiesChanged(new string[] {
                nameof(Bezeichnung),
                nameof(Bemerkungen),
                nameof(Id),
                nameof(Reisende),
                nameof(Status),
                nameof(TechDaten),
                nameof(Zeitraum)
            });
        }
        /// <summary>
        /// Copies Targets into Route in list order and starts a calculation whose completion sets
        /// only legs, not distance or time. It does nothing when Targets is empty or when any stop
        /// still lacks a Location.
        /// </summary>
        private void RefreshRoute()
        {
            if (Targets.Count > 0)
            {
                //don't recalc if the location of at least one target is unknown
                if (!Targets.Any(x => x?.Location == null))
                {
                    Route.Clear();


                    this.Targets.ForEach(x => { Route.Add(x); });

                    // CALC can execute only when Route holds more than one stop, so the refill
                    // must be announced to the command.
                    RouteCommand.RaiseCanExecuteChanged();

                    try
                    {
                        // Exceptions raised synchronously by the call are handled here; failures
                        // reported later arrive in CalculateLoadedRouteCompleted.
                        this.CalculateRoute(CalculateLoadedRouteCompleted);
                    }
                    catch (WebException ex)
                    {
                        // Unauthorized ends the map session through OnUnauthorizedException; any
                        // other web error propagates unchanged.
                        if (ex.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            OnUnauthorizedException();

                        }
                        else { throw; }
                    }
                }
            };
        }
        /// <summary>
        /// Completion callback for RefreshRoute. On error it marks the route as not calculated,
        /// clears the busy state, and then either ends the session on 401 or shows the error
        /// message. On success it hands legs to the stops by index.
        /// </summary>
        private void CalculateLoadedRouteCompleted(Exception CalculationError)
        {
            if (CalculationError != null)
            {
                IsRouteCalced = false;
                ClearBusy();
                if (CalculationError is WebException && (CalculationError as WebException).Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    OnUnauthorizedException();
                    return;
                }

                Msg.Show("Reise bearbeiten", "Berechnung nicht möglich", CalculationError.Message);
                return;
            }

            var Counter = 0;
            if (CalcedRoute.Any() == true)
            {
                // Leg i is stored on Targets[i], in order. E.g. two legs go to Targets[0] and
                // Targets[1], and any further stop keeps its previous Leg.
                CalcedRoute.First().Legs.ForEach(x => { var ZielVM = Targets[Counter]; if (ZielVM != null) { ZielVM.Leg = x; } Counter++; });
                // Positions are renumbered only after the legs are set.
                UpdateWaypoints();
                ClearBusy();
            }
        }
        #region StartAddressItem
        public AdressenBase StartAddressItem
        {
            get { return _StartAddressItem; }
            set
            {
                // Clearing counts only as going from a value to null. Setting null when it is
                // already null neither clears nor applies.
                var isClearing = _StartAddressItem != null && value == null;
                _StartAddressItem = value;

                // Clearing soft-deletes the start stop but leaves it in Targets and in
                // FirstTarget. Applying copies the new address into that stop or creates it.
                if (isClearing)
                {
                    ClearStartAddress();
                }
                else if (value != null)
                {
                    ApplyStartAddress();
                }

                // AllTargets is raised as well, because the start stop may have been inserted or
                // changed.
                RaisePropertiesChanged(new[] { nameof(StartAddressItem), nameof(AllTargets) });
            }
        }
        /// <summary>
        /// Marks the start stop deleted with time and user acronym. It stays referenced by
        /// FirstTarget, so a later ApplyStartAddress revives it by resetting the flag instead of
        /// creating a second start row.
        /// </summary>
        private void ClearStartAddress()
        {
            var techDaten = FirstTarget.TechDaten;
            techDaten.Geloescht = true;
            techDaten.GeloeschtDatum = DateTime.Now;
            techDaten.GeloeschtUser = MainModule.ActUser.Acronym;
        }
        /// <summary>
        /// Copies the chosen start address onto the start stop, creating the stop and its database
        /// row on first use. It then drops all locations and starts geocoding again, because the
        /// route origin has changed.
        /// </summary>
        private void ApplyStartAddress()
        {
            // Field-by-field copy, so later edits to the stop's address leave the picked address
            // object's Anschrift untouched.
            var Anschrift = new AdressenType()
            {
                HausNr = StartAddressItem.Anschrift.HausNr,
                Ort = StartAddressItem.Anschrift.Ort,
                Plz = StartAddressItem.Anschrift.Plz,
                Postfach = StartAddressItem.Anschrift.Postfach,
                Strasse = StartAddressItem.Anschrift.Strasse,
                Straße = StartAddressItem.Anschrift.Straße,
                Zustellzusatz = StartAddressItem.Anschrift.Zustellzusatz
            };

            // Reuses the existing start stop's address object when there is one; otherwise it
            // creates a new one seeded with the picked display name.
            var Address = FirstTarget?.ZielAdresse ?? new AdressenBase() { Anzeigename = this.StartAddressItem.Anzeigename };

            Address.Anschrift = Anschrift;
            Address.LandID = StartAddressItem.LandID;
            Address.BundeslandID = StartAddressItem.BundeslandID;
            // Both arguments are the same object, so CreateBezeichnung returns the
            // name-plus-display-name form; e.g. name A and display name Zentrale give "A
            // (Zentrale)".
            Address.Anzeigename = CreateBezeichnung(StartAddressItem, StartAddressItem);

            // On first use the row joins the trip and the stop goes to index 0. A reused stop only
            // has its deleted flag reset.
            if (FirstTarget == null)
            {
                FirstTarget = new ReisezielViewModel(this);
                DbEntry.Reiseziele.Add(FirstTarget.DbEntry);
                Targets.Insert(0, FirstTarget);
            }
            else
            {
                FirstTarget.TechDaten.Geloescht = false;
            }
            // Walking maps to Fuß; every other travel mode maps to Sonstige.
            FirstTarget.Beförderungsmittel = RoutingMode == DevExpress.Xpf.Map.BingTravelMode.Walking ? Fahrtkostenarten.Fuß : Fahrtkostenarten.Sonstige;
            FirstTarget.RouteModus = (Raldero.Enums.BingTravelMode)RoutingMode;
            FirstTarget.RouteOptimierung = (Raldero.Enums.BingRouteOptimization)RoutingOptimization;
            FirstTarget.ZielAdresse = Address;
            // The start stop always gets position 1.
            FirstTarget.Positionsnummer = 1;
            FirstTarget.Bezeichnung = Address.Anzeigename;
            // The previous geocoding result belongs to the old address, so the selected location
            // and the map pin are dropped.
            FirstTarget.SelectedLocation = null;
            FirstTarget.MapItem.Location = null;


            // Every stop is searched again. RefreshRoute then recalculates only once all stops
            // have locations.
            IsRouteCalced = false;
            ClearLocationOnTargets();
            StartSearch();
            RefreshRoute();
        }
        /// <summary>
        /// Load path: builds FirstTarget from the first stored stop and sets the backing field
        /// directly, so the setter's ApplyStartAddress (copy, search, route) does not run. The stop
        /// is not added to Targets here; OnDbEntryChanged does that.
        /// </summary>
        internal void SetLoadedStartAddressItem(Reiseziele Target)
        {
            FirstTarget = new ReisezielViewModel(Target, this);
            _StartAddressItem = Target.StartAdresse;

            // Restores the trip's routing optimization and mode from the values stored on the
            // start stop.
            SetProperty(() => RoutingOptimization, (DevExpress.Xpf.Map.BingRouteOptimization)FirstTarget.RouteOptimierung);
            SetProperty(() => RoutingMode, (DevExpress.Xpf.Map.BingTravelMode)FirstTarget.RouteModus);

            // Dependent boolean mode flags bound in the view, raised by name so they reflect the
            // restored mode and optimization.
            RaisePropertiesChanged(new[] {
                "IsWalkingMode",
                "IsDrivingMode",
                "IsMinimizeDistanceMode",
                "IsMinimizeTimeMode"
            });

            RaisePropertiesChanged(new[] { nameof(StartAddressItem) });
            RaisePropertiesChanged(new[] { nameof(AllTargets) });
        }
        #endregion
        /// <summary>
        /// Every route action goes through one command; its string parameter selects the action in
        /// both delegates.
        /// </summary>
        private void AdaptRouteCommand()
        {
            RouteCommand = new RelayCommand<string>("RouteCommand", RouteCommandExecuted, RouteCommandCanExecute);
        }
        private bool RouteCommandCanExecute(string Parameter)
        {
            // HasSelection excludes the start stop, so START, TARGET and DELETE never apply to it.
            // E.g. a selected second stop that is already the end waypoint enables START and
            // DELETE but not TARGET.
            var HasSelection = (SelectedTarget != null && SelectedTarget != FirstTarget);

            switch (Parameter)
            {
                case "ADD":
                    return true;
                case "START":
                    return HasSelection && SelectedTarget.WaypointType != RouteWaypointTypes.Start;
                case "TARGET":
                    return HasSelection && SelectedTarget.WaypointType != RouteWaypointTypes.End;
                case "CALC":
                    // A route needs at least two stops.
                    return (Route?.Count ?? 0) > 1;
                case "EDIT":
                    return true;
                case "DELETE":
                    return HasSelection;
                case "DOUBLECLICK":
                    return SelectedTarget != null;
                case "BACK":
                    return true;
            }
            // Unknown parameters are disabled.
            return false;
        }
        /// <summary>
        /// async void command handler. ADD awaits the recipient preparation and the dialog. After
        /// any action the route state properties are raised and CanExecute is re-evaluated.
        /// </summary>
        private async void RouteCommandExecuted(string Parameter)
        {

            switch (Parameter)
            {
                case "ADD":
                    // New stops need an existing start address, because the start stop must come
                    // first in Targets.
                    if (StartAddressItem != null)
                    {
                        await TargetsAddAsync();
                        // All stops, including those already located, lose their locations and are
                        // searched again.
                        ClearLocationOnTargets();
                        StartSearch();
                    }
                    else
                    {
                        Msg.Show("Reise bearbeiten", "Vorgang nicht möglich", "Es wurde noch keine Startadresse angegeben, daher kann kein weiteres Ziel hinzugefügt werden.<br/><br/>Tragen Sie eine Startadresse ein und wiederholen Sie den Vorgang.");
                    }
                    break;
                case "START":
                    SetAsStartWaypoint(SelectedTarget);
                    break;
                case "TARGET":
                    SetAsTargetWaypoint(SelectedTarget);
                    break;
                case "EDIT":
                    IsRouteCalced = false;
                    break;
                case "DELETE":
                    DeleteSelectedTarget();
                    break;
                case "DOUBLECLICK":
                    // A stop without a location starts the search chain, and the selection follows
                    // when the chain completes. Otherwise its known location is selected on the
                    // map at once.
                    if (_SelectedTarget?.SelectedLocation == null)
                    {
                        ClearLocationOnTargets();
                        SelectedTargetLocationAfterSearch = true;
                        StartSearch();
                    }
                    else
                    {
                        if (_SelectedTarget == null) { break; };
                        SelectedItem = _SelectedTarget?.SelectedLocation;
                    }
                    break;
                case "CALC":
                    // Three outcomes. If some stop lacks a location, all stops are searched and
                    // the calculation runs at the end of the chain. If every location is known and
                    // none is marked Ambiguous, the calculation runs now. Otherwise the ambiguous
                    // stops are reported.
                    if (StartAddressItem != null && Targets.Any())
                    {
                        if (AllTargets.Any(x => x.Location == null))
                        {
                            // Route is refilled before the search so that the calculation at the
                            // end of the chain uses the current order.
                            Route.Clear();
                            AllTargets.ForEach(x => { Route.Add(x); });
                            StartSearchAndCalcRoute();
                        }
                        else if (!AllTargets.Where(x => x.SelectedLocation != null).Any(x => x.SelectedLocation.MatchCode == "Ambiguous"))
                        {
                            IsRouteCalced = true;
                            TryCalculateRoute();

                        }
                        else
                        {
                            Msg.Show("Reise bearbeiten", "Berechnung nicht möglich", "Es befinden sich Ziele mit keiner Übereinstimmung in Ihrer Liste.<br/><br/>Korrigieren Sie Ihre Zielauswahl und wiederholen Sie den Vorgang.");
                        }
                    }
                    else if (StartAddressItem == null)
                    {
                        Msg.Show("Reise bearbeiten", "Berechnung nicht möglich", "Es wurde noch keine Startadresse angegeben, daher kann die Route nicht berechnet werden.<br/><br/>Tragen Sie eine Startadresse und weitere Ziele ein, danach können Sie den Vorgang wiederholen.");
                    }
                    else if (!Targets.Any())
                    {
                        Msg.Show("Reise bearbeiten", "Berechnung nicht möglich", "Es wurden noch keine Ziele angegeben, daher kann die Route nicht berechnet werden.<br/><br/>Fügen Sie mindestens ein Ziel hinzu und wiederholen Sie den Vorgang.");
                    }
                    break;
            }

            RaisePropertiesChanged(new string[] {
                nameof(HasRoute),
                nameof(RouteVisibility),
                nameof(IsRouteCalced),
            });

            RouteCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Moves the stop to index Route.Count − 1. Route is filled from Targets, so with equal
        /// counts this is the last position; e.g. with four stops the stop moves to index 3.
        /// </summary>
        internal void SetAsTargetWaypoint(ReisezielViewModel Target)
        {
            Targets.Move(Targets.IndexOf(Target), Route.Count - 1);
            RebuildRoute();
        }
        internal void SetAsStartWaypoint(ReisezielViewModel Target)
        {
            // Makes the stop the new start. The backing field is set directly, so the setter
            // neither copies the address nor soft-deletes the previous start stop.
            Targets.Move(Targets.IndexOf(Target), 0);
            FirstTarget = Target;
            _StartAddressItem = FirstTarget.ZielAdresse;

            RaisePropertiesChanged([nameof(StartAddressItem)]);
            RaisePropertiesChanged([nameof(AllTargets)]);
            RebuildRoute();
        }
        /// <summary>
        /// Marks the route as outdated, searches for stops still lacking a location, and
        /// recalculates if all stops are located.
        /// </summary>
        internal void RebuildRoute()
        {
            IsRouteCalced = false;
            StartSearch();
            RefreshRoute();
        }
        /// <summary>
        /// Resets each stop's chosen location, map pin and candidate list, so the next search
        /// starts from scratch for every stop.
        /// </summary>
        private void ClearLocationOnTargets()
        {
            Targets.ForEach(x =>
            {
                x.SelectedLocation = null;
                x.MapItem.Location = null;
                x.Locations.Clear();
            });
        }

        /// <summary>
        /// Completion callback for CALC and the search chain. Unlike CalculateLoadedRouteCompleted,
        /// it also stores distance and time on each stop and rethrows errors other than 401.
        /// </summary>
        private void CalculateRouteCompleted(Exception CalulationError)
        {
            if (CalulationError != null)
            {
                IsRouteCalced = false;
                if (CalulationError is WebException && (CalulationError as WebException).Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    OnUnauthorizedException();
                    return;
                }

                throw CalulationError;
            }

            var Counter = 0;

            CalcedRoute.First().Legs.ForEach(x =>
            {
                var ZielVM = Targets[Counter];
                if (ZielVM != null)
                {
                    ZielVM.Entfernung = (decimal)x.Distance;
                    // Time is stored in seconds; a leg of 1 h 30 min gives 5400.
                    ZielVM.Zeit = (decimal)x.Time.TotalSeconds;
                    ZielVM.Leg = x;
                }

                Counter++;

            });

            UpdateWaypoints();

            // Completes a DOUBLECLICK; the flag is used once and then reset.
            if (SelectedTargetLocationAfterSearch)
            {
                SelectedItem = _SelectedTarget?.SelectedLocation;
                SelectedTargetLocationAfterSearch = false;
            }
        }
        internal void UpdateTopRowIndex()
        {
            // IndexOf yields −1 when nothing is selected or the selection is not in Targets.
            TopRowIndex = Targets.IndexOf(SelectedTarget);
        }
        /// <summary>
        /// Soft delete: the row is flagged and saved before the stop leaves Targets and Route, then
        /// the route is rebuilt without it.
        /// </summary>
        internal void DeleteSelectedTarget()
        {
            var target = SelectedTarget;

            if (target != null)
            {
                SetBusy("Einträge werden gelöscht...");

                target.TechDaten.Geloescht = true;
                target.TechDaten.GeloeschtDatum = DateTime.Now;
                target.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                db.SaveChanges();


                Targets.Remove(target);
                Route.Remove(target);

                RebuildRoute();

                ClearBusy();
            }
        }
        /// <summary>
        /// Builds the recipient list, shows the selection dialog, and on OK appends one new stop
        /// per picked address. The caller starts geocoding afterwards.
        /// </summary>
        private async Task TargetsAddAsync()
        {
            SetBusy("Die Adressauswahl wird vorbereitet...");
            await PrepareDefaultRecipients();
            ClearBusy();

            // Fixed starting size, no padding and a resizable window for the selection dialog.
            Raldero.Components.Dialogs.DialogSettings dialogSettings = Dialog.Settings;
            dialogSettings.Width = 1000;
            dialogSettings.Height = 600;
            dialogSettings.Padding = new System.Windows.Thickness(0);
            dialogSettings.ResizeMode = System.Windows.ResizeMode.CanResize;

            if (SelectedRecipients == null)
            {
                SelectedRecipients = new ObservableCollection<RecipientSourceViewModel>();
            }
            // Cleared so that only picks from this dialog session become stops.
            SelectedRecipients.Clear();

            var Result = Raldero.Components.Dialogs.Dialog.ShowEditDialog("Zieladresse(n) auswählen", new TargetSelectView() { Targets = Recipients, SelectedTargets = SelectedRecipients }, this);


            if (Result == Raldero.Components.Dialogs.DialogResult.Ok)
            {
                // Route is emptied here and rebuilt from all stops after the new ones have been
                // appended.
                Route.Clear();
                this.SelectedRecipients.ForEach(x =>
                {
                    // Field-by-field copy of the picked address, as in ApplyStartAddress.
                    var Address = new AdressenType()
                    {
                        HausNr = x.Address.Anschrift.HausNr,
                        Ort = x.Address.Anschrift.Ort,
                        Plz = x.Address.Anschrift.Plz,
                        Postfach = x.Address.Anschrift.Postfach,
                        Strasse = x.Address.Anschrift.Strasse,
                        Straße = x.Address.Anschrift.Straße,
                        Zustellzusatz = x.Address.Anschrift.Zustellzusatz
                    };

                    // Passing the same address twice makes CreateBezeichnung return its
                    // name-plus-display-name label.
                    var NewZieladresse = new AdressenBase()
                    {
                        Anschrift = Address,
                        LandID = x.Address.LandID,
                        BundeslandID = x.Address.BundeslandID,
                        Anzeigename = CreateBezeichnung(x.Address, x.Address)
                    };

                    this.Targets.Add(new ReisezielViewModel(this)
                    {
                        Beförderungsmittel = RoutingMode == DevExpress.Xpf.Map.BingTravelMode.Walking ? Fahrtkostenarten.Fuß : Fahrtkostenarten.Sonstige,
                        RouteModus = (Raldero.Enums.BingTravelMode)RoutingMode,
                        RouteOptimierung = (Raldero.Enums.BingRouteOptimization)RoutingOptimization,
                        ZielAdresse = NewZieladresse,
                        Bezeichnung = NewZieladresse.Anzeigename

                    });

                    // The new stop's row joins the trip so that it is saved with it.
                    this.DbEntry.Reiseziele.Add(this.Targets.Last().DbEntry);
                });

                // New stops have no location yet; ADD clears all locations and starts the search
                // once this method returns.
                this.AllTargets.ForEach(x => { Route.Add(x); });
                UpdateWaypoints();
                IsRouteCalced = false;
            }
        }
        /// <summary>
        /// RenumberWaypoints sets PositionNumber, which is copied into the stored Positionsnummer
        /// (null becomes 0). The display is refreshed in a second pass, only after every stop has
        /// its new number.
        /// </summary>
        internal void UpdateWaypoints()
        {
            RenumberWaypoints();
            this.AllTargets.ForEach(x =>
            {
                x.Positionsnummer = x.PositionNumber ?? 0;
                Raldero.Components.UI.ViewModelBase.Log.Debug($"{x.Bezeichnung} PositionNumber: {x.PositionNumber} Postionsnummer: {x.Positionsnummer} PositionsnummerAnzeige: {x.PositionsnummerAnzeige}");
            });

            this.AllTargets.ForEach(x => { x.UpdatePositionNumberDisplay(); });
        }
        public void OnRoutingOptimizationChanged()
        {

            // Pushes the routing optimization to every stop. Iterating a ToArray snapshot keeps
            // the loop unaffected by changes to Targets.
            foreach (var Target in AllTargets.ToArray())
            {
                Target.RouteOptimierung = (Raldero.Enums.BingRouteOptimization)RoutingOptimization;
            }
        }
        public void OnRoutingModeChanged()
        {
            // Same pattern for the travel mode.
            foreach (var Target in AllTargets.ToArray())
            {
                Target.RouteModus = (Raldero.Enums.BingTravelMode)RoutingMode;
            }
        }
        /// <summary>
        /// Geocodes the address text of the current search target. An exception thrown
        /// synchronously goes to the same callback as an asynchronous failure, and that callback
        /// rethrows anything but 401.
        /// </summary>
        private void TrySearchAsync()
        {
            try
            {
                this.SearchAsync(CurrentSearchTarget.ZielAdresse.Anschrift.ToString(), SearchRouteCallback);
            }
            catch (Exception ex)
            {
                SearchRouteCallback(ex);
            }

        }
        /// <summary>
        /// Same routing of synchronous exceptions into the completion callback as in
        /// TrySearchAsync.
        /// </summary>
        private void TryCalculateRoute()
        {
            try
            {
                this.CalculateRoute(CalculateRouteCompleted);
            }
            catch (Exception ex)
            {
                CalculateRouteCompleted(ex);
            }
        }

        /// <summary>
        /// Clears the shared map session id on ReisePage, warns the user and closes the page
        /// through Parent, so Parent must be set.
        /// </summary>
        private void OnUnauthorizedException()
        {
            ReisePage.MapSessionID = null;

            Msg.Show("Reise bearbeiten", "Sitzung abgelaufen", "Die Sitzung bei Bing Maps ist abgelaufen, Ihre Arbeit wird gespeichert und der Programmbereich geschlossen.<br/><br/>Wenn Sie mit der Bearbeitung Ihrer Reise fortfahren wollen, dann Öffnen Sie die Reise '" + Bezeichnung + "' erneut.", MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);

            Parent.ClosePage(false);
        }

        #region Search
        /// <summary>
        /// Stop currently being geocoded in the chain; it is re-picked after each result.
        /// </summary>
        private ReisezielViewModel CurrentSearchTarget;
        /// <summary>
        /// Set by StartSearchAndCalcRoute so that the chain ends with a calculation. It is reset
        /// when the chain finishes or stops for lack of results.
        /// </summary>
        private bool DirectCalcRoute;
        /// <summary>
        /// Starts the chain with the first stop lacking a location, and SearchRouteCallback
        /// continues it. A stop with empty address text aborts the whole action with a message
        /// before any search starts.
        /// </summary>
        private void StartSearch()
        {
            if (!AllTargets.Any(x => string.IsNullOrEmpty(x.ZielAdresse.Anschrift.ToString())))
            {
                SetBusy("Adressen werden abgerufen...");
                CurrentSearchTarget = AllTargets.Where(x => x.Location == null).FirstOrDefault();
                if (CurrentSearchTarget != null)
                {
                    TrySearchAsync();
                }
            }
            else
            {
                Msg.Show("Reise bearbeiten", "Vorgang nicht möglich", "Mindestens ein Ziel hat keine Anschrift hinterlegt, der Vorgang wird abgebrochen.<br/><br/>Korrigieren Sie Ihre Zielauswahl und wiederholen Sie den Vorgang.");
            }
        }
        private void StartSearchAndCalcRoute()
        {
            DirectCalcRoute = true;
            StartSearch();
        }
        /// <summary>
        /// One step of the chain: stores the candidates found for CurrentSearchTarget, moves on to
        /// the next stop lacking a location, and when none is left decides whether to calculate.
        /// </summary>
        private void SearchRouteCallback(Exception SearchError)
        {
            if (SearchError != null)
            {
                if (SearchError is WebException && (SearchError as WebException).Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    OnUnauthorizedException();
                    return;
                }

                throw SearchError;
            }

            // No candidates stops the whole chain and clears both intent flags, so no calculation
            // follows.
            if (!this.Locations.Any())
            {
                ClearBusy();
                DirectCalcRoute = false;
                SelectedTargetLocationAfterSearch = false;
                Msg.Show("Reise bearbeiten", "Vorgang nicht möglich", "Für das Ziel '" + CurrentSearchTarget.Bezeichnung + "' wurde keine Adresse gefunden.<br/><br/>Korrigieren Sie Ihre Zielauswahl und wiederholen Sie den Vorgang.");
                return;
            }

            // Each candidate is handed to the current stop, which decides which one becomes its
            // location.
            this.Locations.ForEach(x => { CurrentSearchTarget.AddLocation(x); });

            // The chain advances by looking again for stops whose Location is still null, and it
            // ends when none remains.
            CurrentSearchTarget = AllTargets.Where(x => x.Location == null).FirstOrDefault();

            if (CurrentSearchTarget != null)
            {
                TrySearchAsync();
            }
            else
            {
                ClearBusy();
                // A calculation needs more than one stop. The CALC path marks the route as
                // calculated first; the DOUBLECLICK path calculates without setting that flag.
                if (DirectCalcRoute && AllTargets.Count() > 1)
                {
                    IsRouteCalced = true;
                    TryCalculateRoute();
                }
                else if (SelectedTargetLocationAfterSearch && AllTargets.Count() > 1)
                {
                    TryCalculateRoute();
                }

                DirectCalcRoute = false;
            }
        }
        #endregion
        /// <summary>
        /// Label for an address: the holder's name from ToName, or if that is blank the company
        /// display name or the person's name, followed by the address display name in brackets.
        /// When start and target are different objects the target's label is returned; otherwise
        /// the start's label is returned.
        /// </summary>
        private string CreateBezeichnung(AdressenBase StartAddress, AdressenBase TargetAddress)
        {
            string SenderIdentity = (string.IsNullOrWhiteSpace(StartAddress.ToName()) ?
                    (StartAddress is FirmenAdressen ? (StartAddress as FirmenAdressen).Firma.Anzeigename : (StartAddress as PersonenAdressen).Person.ToName()) :
                    StartAddress.ToName())
                + " (" + StartAddress.Anzeigename + ")";

            string Destination = string.Empty;

            if (TargetAddress != null && StartAddress != TargetAddress)
            {
                Destination = (string.IsNullOrWhiteSpace(TargetAddress.ToName()) ?
                    (TargetAddress is FirmenAdressen ? (TargetAddress as FirmenAdressen).Firma.Anzeigename : (TargetAddress as PersonenAdressen).Person.ToName()) :
                    TargetAddress.ToName())
                + " (" + TargetAddress.Anzeigename + ")" ?? "";
                return Destination;
            }

            return SenderIdentity ?? "";
        }

        #endregion
        #region Routing-Methods and Functions
        /// <summary>
        /// Collects company and person IDs linked to the current user, the client, the active
        /// participant, the active registration and the active order. It loads their addresses in
        /// bulk and turns them into labelled recipients. It uses its own context, which is disposed
        /// in finally, and returns true once it completes.
        /// </summary>
        private async Task<bool> PrepareDefaultRecipients()
        {
            #region Daten

            FirmenAdressen[] Adressen;
            FirmenBase[] Firmen;

            PersonenAdressen[] PAdressen;
            PersonenBase[] Personen;

            #endregion
            #region LoadData
            var db = ConnectionManager.NewDataContext(nameof(PrepareDefaultRecipients));

            try
            {


                #region Kontakte

                // Companies are read from the Kontakte set.
                var BetreuungInstitute = db.Kontakte;
                var AdressenFirmen = db.FirmenAdressen.Where(d => d.TechDaten.Geloescht == false);
                var AdressenPersonen = db.PersonenAdressen.Where(d => d.TechDaten.Geloescht == false);

                // Each of these context values may be missing; the queries below run only for
                // those that are present.
                var TnvID = MainModule.TeilnehmerOperations.GetActiveRegistration()?.ID;
                var PersonID = MainModule.TeilnehmerOperations.Active?.ID;
                var AuftragID = AuftragContainer.HasAuftrag ? AuftragContainer.AktivAuftragID : (int?)null;
                var FirmenIDs = new List<int>();
                var PersonenIDs = new List<int>();

                List<int> NeoQuelle = new List<int>();
                // The current user and the client are always included.
                PersonenIDs.Add(MainModule.ActUser.UserId);
                FirmenIDs.Add(IdentityManager.ClientId);
                if (PersonID != null) { PersonenIDs.Add(PersonID.Value); }

                // Null when there is no active registration or no row for it. The projection
                // fetches only the four IDs.
                var Träger = TnvID.HasValue
                    ? await db.Teilnahmeverlauf
                        .Where(d => d.ID == TnvID.Value)
                        .Select(d => new
                        {
                            KostenträgerID = d.Debitor != null ? d.Debitor.DebitorID : (int?)null
                            ,
                            KostenträgerApID = d.DebitorAnsprechpartnerID
                            ,
                            BetreuungKontaktID = d.BetreuungKontaktID
                            ,
                            BetreuungKontaktAnsprechpartnerID = d.BetreuungKontaktAnsprechpartnerID
                        })
                        .SingleOrDefaultAsync()
                    : null;

                if (Träger != null)
                {
                    // Companies of the registration's non-deleted internships that have a company
                    // set.
                    NeoQuelle = await db.Praktika.Where(d => d.TeilnahmeverlaufID == TnvID.Value && d.BetriebID.HasValue && d.TechDaten.Geloescht == false).Select(d => d.BetriebID.Value).ToListAsync();

                    FirmenIDs.AddRange(NeoQuelle);

                    FirmenIDs.AddRange(
                        new int?[] { Träger.BetreuungKontaktID, Träger.KostenträgerID }
                    .Where(e => e.HasValue)
                    .Select(x => x.Value)
                    );

                    PersonenIDs.AddRange(
                        new int?[] { Träger.BetreuungKontaktAnsprechpartnerID, Träger.KostenträgerApID }
                        .Where(e => e.HasValue)
                        .Select(x => x.Value)
                        );
                }

                SchuldatenAllgemein Allgemeine = null;
                SchuldatenAkademisch Akademische = null;
                SchuldatenBeruflich Berufliche = null;
                BerufsdatenAusbildungen Ausbildung = null;

                if (PersonID.HasValue)
                {

                    // The current (IstAktuell), non-deleted record of each kind;
                    // SingleOrDefaultAsync yields null when none exists, and null records are
                    // filtered out below.
                    Allgemeine = await db.SchuldatenAllgemein.Where(y => y.SchuldatenTeilnehmerID == PersonID && y.IstAktuell == true && y.TechDaten.Geloescht == false).SingleOrDefaultAsync();
                    Akademische = await db.SchuldatenAkademisch.Where(y => y.SchuldatenTeilnehmerID == PersonID && y.IstAktuell == true && y.TechDaten.Geloescht == false).SingleOrDefaultAsync();
                    Berufliche = await db.SchuldatenBeruflich.Where(y => y.SchuldatenTeilnehmerID == PersonID && y.IstAktuell == true && y.TechDaten.Geloescht == false).SingleOrDefaultAsync();
                    Ausbildung = await db.BerufsdatenAusbildungen.Where(y => y.BerufsdatenTeilnehmerID == PersonID && y.IstAktuell == true && y.TechDaten.Geloescht == false).SingleOrDefaultAsync();

                    FirmenIDs.AddRange(new SchuldatenBase[] { Allgemeine, Akademische, Berufliche }.Where(x => x != null && x.InstitutID.HasValue).Select(x => x.InstitutID.Value));

                    if (Ausbildung?.AusbildungsbetriebID.HasValue == true)
                    {
                        FirmenIDs.Add(Ausbildung.AusbildungsbetriebID.Value);
                        if (Ausbildung.AnsprechpartnerBetriebID.HasValue)
                        {
                            PersonenIDs.Add(Ausbildung.AnsprechpartnerBetriebID.Value);
                        }
                    }
                }

                // Placeholder with the same property names, types and order as the query
                // projection, so the compiler uses one anonymous type and the query result can be
                // assigned to it.
                var Krankenversicherung = new
                {
                    KrankenkasseID = (int?)null
                    ,
                    RentenanstaltID = (int?)null
                    ,
                    VersorgungsamtID = (int?)null
                };

                if (PersonID.HasValue)
                {
                    Krankenversicherung = await db.PersonenInfos.Where(d => d.PersonID == PersonID.Value)
                        .Select(d => new
                        {
                            KrankenkasseID = d.KrankenkasseID
                            ,
                            RentenanstaltID = d.RentenanstaltID
                            ,
                            VersorgungsamtID = d.VersorgungsamtID
                        })
                        .SingleOrDefaultAsync();

                    // SingleOrDefaultAsync yields null when the person has no info row, hence this
                    // check and the ?. used later.
                    if (Krankenversicherung != null)
                    {
                        FirmenIDs.AddRange(
                            new int?[] { Krankenversicherung.KrankenkasseID, Krankenversicherung.RentenanstaltID, Krankenversicherung.VersorgungsamtID }
                           .Where(e => e.HasValue)
                           .Select(x => x.Value)
                           );
                    }
                }


                // Same single-anonymous-type placeholder. All seven IDs are added to the company
                // list and later looked up among companies.
                var TeilnehmerDVA = new
                {
                    AmtsgerichtID = (int?)null
                    ,
                    BezugspersonID = (int?)null
                    ,
                    KostenträgerWerkstattID = (int?)null
                    ,
                    KostenträgerWohnheimID = (int?)null
                    ,
                    SorgerechtID = (int?)null
                    ,
                    UnterbringungEinrichtungID = (int?)null
                    ,
                    ZivilrechtlicherBetreuerID = (int?)null
                };

                if (PersonID.HasValue)
                {
                    TeilnehmerDVA = await db.TeilnehmerInfos.Where(d => d.TeilnehmerID == PersonID)
                        .Select(d => new
                        {
                            AmtsgerichtID = d.AmtsgerichtID
                            ,
                            BezugspersonID = d.BezugspersonID
                            ,
                            KostenträgerWerkstattID = d.KostenträgerWerkstattID
                            ,
                            KostenträgerWohnheimID = d.KostenträgerWohnheimID
                            ,
                            SorgerechtID = d.SorgerechtID
                            ,
                            UnterbringungEinrichtungID = d.UnterbringungEinrichtungID
                            ,
                            ZivilrechtlicherBetreuerID = d.ZivilrechtlicherBetreuerID
                        })
                        .SingleOrDefaultAsync();

                    if (TeilnehmerDVA != null)
                    {
                        FirmenIDs.AddRange(
                            new int?[] {
                            TeilnehmerDVA.AmtsgerichtID
                            ,
                            TeilnehmerDVA.BezugspersonID
                            ,
                            TeilnehmerDVA.KostenträgerWerkstattID
                            ,
                            TeilnehmerDVA.KostenträgerWohnheimID
                            ,
                            TeilnehmerDVA.SorgerechtID
                            ,
                            TeilnehmerDVA.UnterbringungEinrichtungID
                            ,
                            TeilnehmerDVA.ZivilrechtlicherBetreuerID
                            }.Where(e => e.HasValue)
                        .Select(x => x.Value)
                        );
                    }
                }

                TeilnehmerZustaendigkeiten[] TnZustaendigkeiten = null;

                if (TnvID.HasValue)
                {
                    // Include loads the linked Zustaendigkeit so that its Bezeichnung can serve as
                    // a fallback label. Only rows with an employee are loaded here, so in the
                    // later loop each of them goes through the person branch.
                    TnZustaendigkeiten = await db.TeilnehmerZustaendigkeiten
                        .Include("Zustaendigkeit")
                        .Where(d => d.TeilnahmeverlaufID == TnvID && d.TechDaten.Geloescht == false && d.MitarbeiterID.HasValue)
                        .ToArrayAsync();

                    PersonenIDs.AddRange(TnZustaendigkeiten.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value));
                    FirmenIDs.AddRange(TnZustaendigkeiten.Where(x => x.KontaktID.HasValue).Select(x => x.KontaktID.Value));
                }

                MedDatZuständigkeiten[] MedZustaendigkeiten = null;

                if (PersonID.HasValue)
                {
                    // Both employee and contact rows are loaded here, and the loop below picks the
                    // person branch when an employee is set.
                    MedZustaendigkeiten = await db.MedDatZuständigkeiten
                        .Include("Zustaendigkeit")
                        .Where(d => d.TechDaten.Geloescht == false && d.PersonID == PersonID)
                        .ToArrayAsync();

                    PersonenIDs.AddRange(MedZustaendigkeiten.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value));
                    FirmenIDs.AddRange(MedZustaendigkeiten.Where(x => x.KontaktID.HasValue).Select(x => x.KontaktID.Value));
                }

                AuftraegeZustaendigkeiten[] AufZustaendigkeiten = null;

                if (AuftragID.HasValue)
                {
                    AufZustaendigkeiten = await db.AuftraegeZustaendigkeiten
                        .Include("Zustaendigkeit")
                        .Where(d => d.TechDaten.Geloescht == false && d.AuftragID == AuftragID)
                        .ToArrayAsync();

                    PersonenIDs.AddRange(AufZustaendigkeiten.Where(x => x.MitarbeiterID.HasValue).Select(x => x.MitarbeiterID.Value));
                    FirmenIDs.AddRange(AufZustaendigkeiten.Where(x => x.KontaktID.HasValue).Select(x => x.KontaktID.Value));
                }

                // Debtors of the active order with their optional contact person; null when there
                // is no active order.
                var Debitoren = AuftragID.HasValue
                    ? await db.AuftraegeDebitoren
                        .Where(d => d.TechDaten.Geloescht == false && d.AuftragID == AuftragID)
                        .Select(d => new
                        {
                            DebitorID = d.DebitorID
                            ,
                            DebitorAnsprechpartnerID = d.DebitorAnsprechpartnerID
                        })
                        .ToArrayAsync()
                    : null;

                if (Debitoren != null)
                {
                    PersonenIDs.AddRange(
                        Debitoren.Where(x => x.DebitorAnsprechpartnerID.HasValue).Select(x => x.DebitorAnsprechpartnerID.Value)
                        );
                    FirmenIDs.AddRange(Debitoren.Select(x => x.DebitorID));
                }

                // Four bulk queries. EF Core turns Contains on the ID lists into a set filter in
                // SQL, so each table is read once instead of once per ID.
                Adressen = await AdressenFirmen.Where(d => FirmenIDs.Contains(d.FirmaId) && d.TechDaten.Geloescht == false).ToArrayAsync();
                Firmen = await BetreuungInstitute.Where(d => FirmenIDs.Distinct().Contains(d.ID)).ToArrayAsync();
                PAdressen = await AdressenPersonen.Where(d => PersonenIDs.Distinct().Contains(d.PersonID) && d.TechDaten.Geloescht == false).ToArrayAsync();
                Personen = await db.PersonenBase.Where(d => PersonenIDs.Distinct().Contains(d.ID)).ToArrayAsync();

                #endregion


                // The client record itself, passed below as a one-element company list so that the
                // client's own addresses appear as recipients.
                var IhrMandant = await db.Mandanten.Where(d => d.ID == IdentityManager.ClientId).SingleOrDefaultAsync();

                // Order matters: AddResultRecipient skips an ID that is already present, so the
                // first call for an ID fixes its source label. E.g. if the debtor ID equals the
                // care contact ID, it is listed as Kostenträger and the later Maßnahmebetreuung
                // call adds nothing.
                if (PersonID.HasValue) { AddResultRecipient(RecipientSourceTypes.AdresseTeilnehmer, PersonID, Personen, PAdressen); }
                AddResultRecipient(RecipientSourceTypes.AdresseMitarbeiter, MainModule.ActUser.UserId, Personen, PAdressen);
                AddResultRecipient(RecipientSourceTypes.AdresseMandanten, Priletra.life.Identity.IdentityManager.ClientId, [IhrMandant], Adressen);

                if (Träger != null)
                {
                    // Each internship company becomes a Vermittlung recipient.
                    foreach (var item in NeoQuelle)
                    {
                        AddResultRecipient(RecipientSourceTypes.Vermittlung, item, Firmen, Adressen);
                    }
                    AddResultRecipient(RecipientSourceTypes.Kostenträger, Träger.KostenträgerID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Kostenträger, Träger.KostenträgerApID, Personen, PAdressen);
                    AddResultRecipient(RecipientSourceTypes.Maßnahmebetreuung, Träger.BetreuungKontaktID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Maßnahmebetreuung, Träger.BetreuungKontaktAnsprechpartnerID, Personen, PAdressen);
                }

                if (PersonID.HasValue)
                {
                    AddResultRecipient(RecipientSourceTypes.Schule, Allgemeine?.InstitutID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Schule, Akademische?.InstitutID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Schule, Berufliche?.InstitutID, Firmen, Adressen);


                    AddResultRecipient(RecipientSourceTypes.Ausbildung, Ausbildung?.AusbildungsbetriebID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Ausbildung, Ausbildung?.AnsprechpartnerBetriebID, Personen, PAdressen);

                    AddResultRecipient(RecipientSourceTypes.Krankenversicherung, Krankenversicherung?.KrankenkasseID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Rentenanstalt, Krankenversicherung?.RentenanstaltID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Versorgungsamt, Krankenversicherung?.VersorgungsamtID, Firmen, Adressen);

                    AddResultRecipient(RecipientSourceTypes.Amtsgericht, TeilnehmerDVA?.AmtsgerichtID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.UnterbringungEinrichtung, TeilnehmerDVA?.UnterbringungEinrichtungID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Werkstatt, TeilnehmerDVA?.KostenträgerWerkstattID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Wohnheim, TeilnehmerDVA?.KostenträgerWohnheimID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Bezugsperson, TeilnehmerDVA?.BezugspersonID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.Sorgerecht, TeilnehmerDVA?.SorgerechtID, Firmen, Adressen);
                    AddResultRecipient(RecipientSourceTypes.ZivilrechtlicherBetreuer, TeilnehmerDVA?.ZivilrechtlicherBetreuerID, Firmen, Adressen);
                }



                if (TnZustaendigkeiten != null)
                {
                    foreach (var item in TnZustaendigkeiten)
                    {
                        // The row's own label when it has one, else the label of its
                        // responsibility type.
                        string Bezeichnung = !string.IsNullOrEmpty(item.Bezeichnung) ? item.Bezeichnung : item.Zustaendigkeit.Bezeichnung;
                        if (item.MitarbeiterID != null) { AddResultRecipient(RecipientSourceTypes.Zuständigkeit, item.MitarbeiterID, Personen, PAdressen, Bezeichnung); }
                        else if (item.KontaktID != null) { AddResultRecipient(RecipientSourceTypes.Zuständigkeit, item.KontaktID, Firmen, Adressen, Bezeichnung); }
                    }
                }

                if (MedZustaendigkeiten != null)
                {
                    foreach (var item in MedZustaendigkeiten)
                    {
                        string Bezeichnung = !string.IsNullOrEmpty(item.Bezeichnung) ? item.Bezeichnung : item.Zustaendigkeit.Bezeichnung;
                        if (item.MitarbeiterID != null) { AddResultRecipient(RecipientSourceTypes.MedZuständigkeit, item.MitarbeiterID, Personen, PAdressen, Bezeichnung); }
                        else if (item.KontaktID != null) { AddResultRecipient(RecipientSourceTypes.MedZuständigkeit, item.KontaktID, Firmen, Adressen, Bezeichnung); }
                    }
                }

                if (AufZustaendigkeiten != null)
                {
                    foreach (var item in AufZustaendigkeiten)
                    {
                        string Bezeichnung = !string.IsNullOrEmpty(item.Bezeichnung) ? item.Bezeichnung : item.Zustaendigkeit.Bezeichnung;
                        if (item.MitarbeiterID != null) { AddResultRecipient(RecipientSourceTypes.Zuständigkeit, item.MitarbeiterID, Personen, PAdressen, Bezeichnung); }
                        else if (item.KontaktID != null) { AddResultRecipient(RecipientSourceTypes.Zuständigkeit, item.KontaktID, Firmen, Adressen, Bezeichnung); }
                    }
                }

                if (Debitoren != null)
                {
                    foreach (var item in Debitoren)
                    {
                        AddResultRecipient(RecipientSourceTypes.Debitoren, item.DebitorID, Firmen, Adressen);
                        AddResultRecipient(RecipientSourceTypes.Debitoren, item.DebitorAnsprechpartnerID, Personen, PAdressen);
                    }
                }

                db.DetectChanges();
            }
            finally
            {
                if (db != null) { await db.DisposeAsync(); }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Runs synchronously on the caller's context. It stores db for later saves, loads the trip
        /// named by InitialReise.Id and sets up the start stop. It returns the Reisen entity, or
        /// null for a missing or zero Id.
        /// </summary>
        internal object LoadDataAsync(QlDataContext db, System.ComponentModel.BackgroundWorker worker, object argument, bool close)
        {
            var ReiseId = InitialReise?.Id;

            this.db = db;
            if (ReiseId != null)
            {
                if (ReiseId != 0)
                {
                    // Single throws if no trip has this Id.
                    var @result = db.Reisen.Single(x => x.Id == ReiseId.Value);
                    // Same position order and deleted filter as OnDbEntryChanged, so the first
                    // element here is the stop that OnDbEntryChanged skips.
                    var Ziele = db.Reiseziele.OrderBy(x => x.Positionsnummer).Where(x => x.ReiseId == ReiseId.Value && x.TechDaten.Geloescht == false).ToArray();
                    // Start and target address IDs of all stops, each listed once; stops without a
                    // target address contribute only their start address.
                    var AdressIds = Ziele.Select(x => x.StartAdresseID).Concat(Ziele.Where(x => x.ZielAdresseID != null).Select(x => x.ZielAdresseID.Value)).Distinct();
                    // Loads those address rows into the same context as the stops.
                    var AdressBase = db.AdressenBase.Where(d => AdressIds.Contains(d.ID)).ToArray();

                    if (Ziele.Any())
                    {
                        // Runs on the application dispatcher because it creates a view model and
                        // raises property changes.
                        App.Current.Dispatcher.Invoke(() => { SetLoadedStartAddressItem(Ziele.First()); });
                    }

                    return result;
                }
            };

            return null;
        }
        internal bool CanLoadData(object argument)
        {
            // Loading is always allowed.
            return true;
        }
        #endregion




        /// <summary>
        /// Adds one recipient per address of the person that has both postcode and city, unless a
        /// person recipient with this ID already exists. E.g. a person with two addresses, one
        /// without postcode, yields one recipient. Personen must hold exactly one entry with this
        /// ID, since Single is used.
        /// </summary>
        private void AddResultRecipient(RecipientSourceTypes Source, int? ID, IEnumerable<PersonenBase> Personen, IEnumerable<PersonenAdressen> Adressen, string NameOverride = null)
        {
            if (ID != null)
            {
                if (!Recipients.Any(d => d.PrimaryId == ID.Value && d.IsPersonAddress == true))
                {
                    // CurrentDispatcher belongs to the calling thread, so Invoke runs the
                    // additions synchronously on that thread.
                    Dispatcher.CurrentDispatcher.Invoke(() =>
                    {
                        Adressen.Where(d => d.PersonID == ID.Value && !string.IsNullOrEmpty(d.Anschrift.Plz) && !string.IsNullOrEmpty((d.Anschrift.Ort))).ForEach(x =>
                        {
                            Recipients.Add(new RecipientSourceViewModel(ReferenceType.Person, Personen.Single(d => d.ID == ID.Value).ToName(), Source, x, ID.Value, NameOverride));
                        });
                    });
                }
            }
        }
        /// <summary>
        /// Company counterpart: the duplicate check uses IsCompanyAddress, addresses are matched by
        /// FirmaId, and the recipient is typed Kontakt. As before, only addresses with postcode and
        /// city are added, and Firmen must hold exactly one entry with this ID.
        /// </summary>
        private void AddResultRecipient(RecipientSourceTypes Source, int? ID, IEnumerable<FirmenBase> Firmen, IEnumerable<FirmenAdressen> Adressen, string NameOverride = null)
        {
            if (ID != null)
            {
                if (!Recipients.Any(d => d.PrimaryId == ID.Value && d.IsCompanyAddress == true))
                {
                    Dispatcher.CurrentDispatcher.Invoke(() =>
                    {
                        Adressen.Where(d => d.FirmaId == ID.Value && !string.IsNullOrEmpty(d.Anschrift.Plz) && !string.IsNullOrEmpty((d.Anschrift.Ort))).ForEach(x =>
                        {
                            Recipients.Add(new RecipientSourceViewModel(ReferenceType.Kontakt, Firmen.Single(d => d.ID == ID.Value).ToName(), Source, x, ID.Value, NameOverride));

                        });
                    });
                }
            }
        }
    }
}
