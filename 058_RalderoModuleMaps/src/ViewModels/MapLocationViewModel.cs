/*
 * Backs a map screen that runs address searches and builds routes on top of the DevExpress Bing
 * map providers. Typed address text or explicit search calls fill Locations. Selecting an entry
 * recenters the map and asks the view to zoom. Route commands assemble an ordered list of
 * waypoints and send it to the route provider. The provider's completion handler turns the
 * returned legs into the CalcedRoute model and selects the first leg. Completion handlers and
 * optional caller callbacks share stored delegate fields, and every provider phase is bracketed by
 * splash-screen messages sent through DefaultMessenger.
 */
using DevExpress.Xpf.Map;
using DevExpress.Map;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Infrastructure;
using Raldero.Infrastructure.BasicTypes;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.WebProxy;
using Raldero.Module.Maps.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;


#nullable disable
namespace Raldero.Module.Maps.ViewModels;

public class MapLocationViewModel : DataViewModelBase
{
  /// <summary>
  /// Assigned by the view and called from UpdateMapLocation with a north-west corner, a south-east
  /// corner and a padding value. It has no null check, so it must be set before any selection that
  /// carries a bounding box or leg.
  /// </summary>
  public System.Action<CoordPoint, CoordPoint, double> ZoomToRegion;
  /// <summary>
  /// Static templates shared by all instances and assigned from outside this class; of these, only
  /// RouteWayPointTemplate is read here, in RouteProviderLayerItemsGenerating.
  /// </summary>
  public static DataTemplate PushPinTemplate;
  public static DataTemplate WayPointTemplate;
  public static DataTemplate RoutePushPinTemplate;
  public static DataTemplate RouteWayPointTemplate;
  /// <summary>
  /// Stored by the callback overloads of SearchAsync and CalculateRoute and read in the matching
  /// completion handler. No shown code clears them, so a stored callback also fires on later
  /// completions started without one.
  /// </summary>
  private System.Action<System.Exception> SearchProviderSearchCompletedCallback;
  private System.Action<System.Exception> RouteProviderCalculationCompletedCallback;
  /// <summary>
  /// Invoked after a mode or optimization change, once the provider is set and any recalculation
  /// has been started.
  /// </summary>
  public System.Action RoutingOptimizationChangedCallback;
  public System.Action RoutingModeChangedCallback;

  /// <summary>
  /// The command is built first. The collections are created before anything can read the Has*
  /// properties. Setting RoutingMode and RoutingOptimization here runs their change handlers, which
  /// return early because RouteProvider is still null.
  /// </summary>
  public MapLocationViewModel()
  {
    this.RouteCommand = new RelayCommand<string>("RouteCommand", new System.Action<string>(this.RouteCommandExecuted), new System.Func<string, bool>(this.RouteCommandCanExecute));
    this.MapCenter = new GeoPoint(54.1969, 9.1215);
    this.MapZoomLevel = 15;
    this.MapItems = new ObservableCollection<MapItemModel>();
    this.Locations = new ObservableCollection<MapItemModel>();
    this.RouteLocations = new ObservableCollection<MapPolyline>();
    this.Route = new ObservableCollection<RouteItemModel>();
    this.CalcedRoute = new ObservableCollection<CalcedRouteItemModel>();
    this.MapViewKind = BingMapKind.Road;
    this.RoutingMode = BingTravelMode.Driving;
    this.RoutingOptimization = BingRouteOptimization.MinimizeTime;
  }

  /// <summary>
  /// Matches generated pushpins to waypoints by position: the pushpin at index i gets Route[i] as
  /// its Information. For example, three waypoints yield pushpins 0, 1 and 2 paired with Route[0],
  /// Route[1] and Route[2]. This relies on the layer producing no more pushpins than Route holds.
  /// </summary>
  public void RouteProviderLayerItemsGenerating(object sender, LayerItemsGeneratingEventArgs args)
  {
    MapPushpin[] MapPushPins = args.Items.OfType<MapPushpin>().ToArray<MapPushpin>();
    MapPushPins.ForEach<MapPushpin>(x =>
    {
      x.MarkerTemplate = MapLocationViewModel.RouteWayPointTemplate;
      x.Information = this.Route[System.Array.IndexOf<MapPushpin>(MapPushPins, x)];
    });
  }

  /// <summary>
  /// The callback stays stored in the field, so recalculations triggered later by mode or
  /// optimization changes also report to it.
  /// </summary>
  public void CalculateRoute(System.Action<System.Exception> Callback)
  {
    this.RouteProviderCalculationCompletedCallback = Callback;
    this.CalculateRoute();
  }

  /// <summary>
  /// Runs when the route provider finishes. Legs are converted into CalcedRouteItemModel objects
  /// appended to CalcedRoute, which CalculateRoute cleared beforehand. A cancelled calculation
  /// skips conversion but still refreshes HasRouteWaypoints and runs the callback with null.
  /// </summary>
  public void RouteProviderCalculationCompleted(object sender, BingRouteCalculatedEventArgs e)
  {
    this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, "Ergebnisse werden verarbeitet...", true));
    if (!e.Cancelled)
    {
      if (e.Error != null)
      {
        // When a caller supplied a callback, the splash is closed, the callback receives the error
        // and the method returns at once. The leg selection below is skipped in that case.
        if (this.RouteProviderCalculationCompletedCallback != null)
        {
          this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, true));
          this.RouteProviderCalculationCompletedCallback(e.Error);
          return;
        }
        this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, true));
        // Without a callback the provider error propagates to whoever raised the event, after the
        // splash has been closed.
        throw e.Error;
      }
      e.CalculationResult.RouteResults.OfType<BingRouteResult>().ForEach<BingRouteResult>(x => this.CalcedRoute.Add(new CalcedRouteItemModel()
      {
        Distance = x.Distance,
        BoundingBox = x.BoundingBox,
        RoutePath = x.RoutePath,
        Time = x.Time,
        TrafficTime = x.TrafficTime,
        Legs = x.Legs.Select<BingRouteLeg, RouteLegItemModel>((System.Func<BingRouteLeg, RouteLegItemModel>) (y => new RouteLegItemModel()
        {
          Description = y.Description,
          Distance = y.Distance,
          EndLocation = y.EndLocation,
          EndPoint = y.EndPoint,
          StartLocation = y.StartLocation,
          StartPoint = y.StartPoint,
          Time = y.Time,
          Itinerary = new RouteItineraryItemModel[1]
          {
            new RouteItineraryItemModel()
            {
              // Each leg's itinerary is bracketed by intermediate points: leg i starts with
              // IntermediatePoints[i] and Route[i] and ends with IntermediatePoints[i + 1] and
              // Route[i + 1]. With three waypoints there are two legs. Leg 0 uses points 0 and 1,
              // and leg 1 uses points 1 and 2, so Route and IntermediatePoints must line up index
              // for index.
              ManeuverInstruction = e.CalculationResult.IntermediatePoints[x.Legs.IndexOf(y)].Description,
              Location = e.CalculationResult.IntermediatePoints[x.Legs.IndexOf(y)].Location,
              IsIntermediatePoint = true,
              RouteItem = this.Route[x.Legs.IndexOf(y)]
            }
          }.Union<RouteItineraryItemModel>(y.Itinerary.Select<BingItineraryItem, RouteItineraryItemModel>((System.Func<BingItineraryItem, RouteItineraryItemModel>) (z => new RouteItineraryItemModel()
          {
            CompassDirection = z.CompassDirection,
            Detail = z.Detail,
            Details = z.Details,
            Distance = new double?(z.Distance),
            Location = z.Location,
            Maneuver = z.Maneuver,
            ManeuverInstruction = z.ManeuverInstruction,
            SideOfStreet = z.SideOfStreet,
            Signs = z.Signs,
            Time = z.Time,
            TowardsRoadName = z.TowardsRoadName,
            Warnings = z.Warnings.Select<BingItineraryItemWarning, ItineraryWarningItemModel>((System.Func<BingItineraryItemWarning, ItineraryWarningItemModel>) (u => new ItineraryWarningItemModel()
            {
              Severity = u.Severity,
              Text = u.Text,
              Type = u.Type
            }))
          }))).Append<RouteItineraryItemModel>(new RouteItineraryItemModel()
          {
            ManeuverInstruction = e.CalculationResult.IntermediatePoints[x.Legs.IndexOf(y) + 1].Description,
            Location = e.CalculationResult.IntermediatePoints[x.Legs.IndexOf(y) + 1].Location,
            IsIntermediatePoint = true,
            RouteItem = this.Route[x.Legs.IndexOf(y) + 1]
          })
        }))
      }));
    }
    // HasRouteWaypoints is computed, so it is raised by hand after CalcedRoute has been filled.
    // Selecting the first leg then moves the map through SelectedLegItemChanged.
    this.RaisePropertiesChanged(nameof (HasRouteWaypoints));
    if (this.HasRouteWaypoints)
      this.SelectedLegItem = this.CalcedRoute.First<CalcedRouteItemModel>().Legs.First<RouteLegItemModel>();
    System.Action<System.Exception> waitCallback = this.RouteProviderCalculationCompletedCallback;
    if (waitCallback != null)
      waitCallback(null);
    this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, true));
  }

  /// <summary>
  /// Raised for each outgoing route request. It opens the splash that
  /// RouteProviderCalculationCompleted later closes, clears any drawn route polylines, and sets the
  /// request's user agent and proxy.
  /// </summary>
  public void RouteProviderWebRequest(object sender, MapWebRequestEventArgs e)
  {
    this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, "Die Route wird berechnet...", true));
    this.RouteLocations.Clear();
    e.UserAgent = "Priletra.life";
    e.Proxy = (System.Net.IWebProxy) new Raldero.Infrastructure.WebProxy.WebProxy();
  }

  public override void LoadData(LoadEventMessage data)
  {
  }

  public override bool LoadDataRequested(LoadEventMessage data) => true;

  public override void SaveData(SaveEventMessage data)
  {
  }

  public RelayCommand<string> RouteCommand { get; set; }

  /// <summary>
  /// STEP and CALC need at least two waypoints, because a step is inserted before the last one and
  /// a route needs two ends. ADD and START only need a selected search result.
  /// </summary>
  private bool RouteCommandCanExecute(string Parameter)
  {
    switch (Parameter)
    {
      case "ADD":
        return this.SelectedItem != null;
      case "START":
        return this.SelectedItem != null;
      case "STEP":
        return this.HasRoute && this.Route.Count >= 2 && this.SelectedItem != null;
      case "TARGET":
        return this.HasRoute && this.SelectedItem != null;
      case "CALC":
        return this.HasRoute && this.Route.Count >= 2;
      case "EDIT":
        return true;
      case "BACK":
        return true;
      case "DOUBLECLICK":
        return true;
      default:
        return false;
    }
  }

  /// <summary>
  /// Each insert case keeps WaypointType and PositionNumber consistent by hand instead of calling
  /// RenumberWaypoints.
  /// </summary>
  private void RouteCommandExecuted(string Parameter)
  {
    switch (Parameter)
    {
      case "ADD":
        // The new item always becomes the last, numbered Count + 1. On an empty route it stays
        // Start. With one waypoint it becomes End. With two or more it becomes End and the
        // previous last is demoted to Step. For example, with Start and End present, the new item
        // is numbered 3 and the old End becomes Step.
        RouteItemModel e1 = new RouteItemModel(this.SelectedItem, this.Route.Count + 1, RouteWaypointTypes.Start);
        if (this.Route.Count == 1)
          e1.WaypointType = RouteWaypointTypes.End;
        else if (this.Route.Count > 1)
        {
          e1.WaypointType = RouteWaypointTypes.End;
          this.Route.Last<RouteItemModel>().WaypointType = RouteWaypointTypes.Step;
        }
        this.Route.Add(e1);
        break;
      case "START":
        // The new item takes position 1. A single existing waypoint becomes End at position 2.
        // With several, the old first becomes Step and every existing number is shifted up by one
        // before the insert at index 0.
        RouteItemModel e2 = new RouteItemModel(this.SelectedItem, 1, RouteWaypointTypes.Start);
        if (this.Route.Count == 1)
        {
          this.Route.First<RouteItemModel>().WaypointType = RouteWaypointTypes.End;
          this.Route.First<RouteItemModel>().PositionNumber = new int?(2);
        }
        else if (this.Route.Count > 1)
        {
          this.Route.First<RouteItemModel>().WaypointType = RouteWaypointTypes.Step;
          this.Route.ForEach<RouteItemModel>(x =>
          {
            x.PositionNumber++;
          });
        }
        this.Route.Insert(0, e2);
        break;
      case "STEP":
        // The new item goes just before the last one and takes the last item's old number, while
        // the last moves up one. For example, with three waypoints the new item is numbered 3 and
        // the End becomes 4.
        RouteItemModel e3 = new RouteItemModel(this.SelectedItem, this.Route.Count, RouteWaypointTypes.Step);
        this.Route.Last<RouteItemModel>().PositionNumber++;
        this.Route.Insert(this.Route.Count - 1, e3);
        break;
      case "TARGET":
        // A single existing waypoint keeps its type here, because demotion to Step only happens
        // when there are already two or more.
        RouteItemModel e4 = new RouteItemModel(this.SelectedItem, this.Route.Count + 1, RouteWaypointTypes.End);
        if (this.Route.Count > 1)
          this.Route.Last<RouteItemModel>().WaypointType = RouteWaypointTypes.Step;
        this.Route.Add(e4);
        break;
      case "CALC":
        this.IsRouteCalced = true;
        this.CalculateRoute();
        break;
      case "EDIT":
        this.IsRouteCalced = false;
        break;
    }
    // Every command outcome can change whether a route exists and which commands are allowed, so
    // both are refreshed after each execution.
    this.RaisePropertiesChanged("HasRoute", "RouteVisibility");
    this.RouteCommand.RaiseCanExecuteChanged();
  }

  /// <summary>
  /// Clears CalcedRoute first because the completion handler only appends. Waypoints are sent in
  /// Route order, which is the order the completion handler relies on when indexing Route by leg.
  /// </summary>
  public void CalculateRoute()
  {
    this.CalcedRoute.Clear();
    List<RouteWaypoint> waypoints = new List<RouteWaypoint>();
    this.Route.ForEach<RouteItemModel>(x => waypoints.Add(new RouteWaypoint(x.Name, x.Location)));
    this.RouteProvider.CalculateRoute((IList<RouteWaypoint>) waypoints);
  }

  /// <summary>
  /// Wraps a search result in a RouteItemModel with type None and number 0. These placeholders are
  /// corrected by RenumberWaypoints once the insert succeeds.
  /// </summary>
  public bool InsertWayPoint(
    MapItemModel SourceMapItem,
    RouteItemModel targetRouteItem,
    bool InsertBefore)
  {
    return this.InsertWayPoint(new RouteItemModel(SourceMapItem, 0, RouteWaypointTypes.None), targetRouteItem, InsertBefore);
  }

  /// <summary>
  /// The target index is that of targetRouteItem, plus one when inserting after it. An item already
  /// in Route is moved instead. Because removing it first shifts later items, the index drops by
  /// one when the item came from before the target. For example, moving index 0 to after index 2
  /// gives target 3 and a final index 2. Only the insert path returns true and renumbers.
  /// </summary>
  public bool InsertWayPoint(
    RouteItemModel SourceRouteItem,
    RouteItemModel targetRouteItem,
    bool InsertBefore)
  {
    int num = this.Route.IndexOf(targetRouteItem) + (!InsertBefore ? 1 : 0);
    if (this.Route.Contains(SourceRouteItem))
    {
      int oldIndex = this.Route.IndexOf(SourceRouteItem);
      this.Route.Move(oldIndex, oldIndex < num ? num - 1 : num);
      return false;
    }
    this.Route.Insert(num, SourceRouteItem);
    this.RenumberWaypoints();
    return true;
  }

  /// <summary>
  /// Rebuilds both type and number from list position: first is Start, last is End, the rest are
  /// Step, numbered from 1. A single item is First, so it becomes Start.
  /// </summary>
  public void RenumberWaypoints()
  {
    this.Route.ForEach<RouteItemModel>(x =>
    {
      x.WaypointType = this.Route.First<RouteItemModel>() == x ? RouteWaypointTypes.Start : (this.Route.Last<RouteItemModel>() == x ? RouteWaypointTypes.End : RouteWaypointTypes.Step);
      x.PositionNumber = new int?(this.Route.IndexOf(x) + 1);
    });
  }

  /// <summary>
  /// Opens the splash that SearchProviderSearchCompleted closes.
  /// </summary>
  public void SearchProviderWebRequest(object sender, MapWebRequestEventArgs e)
  {
    this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, "Suche wird durchgeführt...", true));
  }

  public void SearchProviderSearchCompleted(object sender, BingSearchCompletedEventArgs e)
  {
    // This follows the same pattern as the route handler. A stored callback receives the error
    // after the splash is closed, and the method returns early, leaving the auto-selection below
    // unrun.
    this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, "Ergebnisse werden verarbeitet...", true));
    if (!e.Cancelled)
    {
      if (e.Error != null)
      {
        if (this.SearchProviderSearchCompletedCallback != null)
        {
          this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, true));
          this.SearchProviderSearchCompletedCallback(e.Error);
          return;
        }
        this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, true));
        throw e.Error;
      }
      // The address fields use a conditional cast-and-null check, so a result without an address
      // leaves all of them null.
      e.RequestResult.SearchResults.OfType<BingLocationInformation>().ForEach<BingLocationInformation>(x => this.Locations.Add(new MapItemModel()
      {
        Location = x.Location,
        Name = x.DisplayName,
        ConfidenceLevel = x.Confidence,
        BoundingBox = x.BoundingBox,
        MatchCode = x.MatchCode,
        LocationInformation = x,
        Locality = ((BingAddress) x.Address)?.Locality,
        AddressLine = ((BingAddress) x.Address)?.AddressLine,
        AdminDistrict = ((BingAddress) x.Address)?.AdminDistrict,
        AdminDistrict2 = ((BingAddress) x.Address)?.District,
        CountryRegion = ((BingAddress) x.Address)?.CountryRegion,
        PostalCode = ((BingAddress) x.Address)?.PostalCode,
        EntityType = x.EntityType
      }));
    }
    this.RaisePropertiesChanged("HasLocations", "LocationsVisibility");
    // Auto-selection only fills an empty selection. It recenters and zooms the map through
    // SelectedItemChanged, which needs ZoomToRegion to be set when the result has a bounding box.
    if (this.HasLocations && this.SelectedItem == null)
      this.SelectedItem = this.Locations.First<MapItemModel>();
    this.DefaultMessenger.Send<ShowSplashScreenMessage>(new ShowSplashScreenMessage(this, true));
    System.Action<System.Exception> completedCallback = this.SearchProviderSearchCompletedCallback;
    if (completedCallback == null)
      return;
    completedCallback(null);
  }

  public override bool SaveDataRequested(SaveEventMessage data) => true;

  /// <summary>
  /// SetValue runs the callback so the three derived view flags refresh whenever the kind changes.
  /// </summary>
  public BingMapKind MapViewKind
  {
    get => this.GetProperty<BingMapKind>(() => this.MapViewKind);
    set
    {
      this.SetValue<BingMapKind>(value, () => this.RaisePropertiesChanged("IsRoadView", "IsAreaView", "IsHybridView"), nameof (MapViewKind));
    }
  }

  /// <summary>
  /// The assigned value is ignored. Any assignment, true or false, selects Road, so these three
  /// flags act as one-of selectors over MapViewKind.
  /// </summary>
  public bool IsRoadView
  {
    get => this.MapViewKind == BingMapKind.Road;
    set => this.MapViewKind = BingMapKind.Road;
  }

  public bool IsAreaView
  {
    get => this.MapViewKind == BingMapKind.Area;
    set => this.MapViewKind = BingMapKind.Area;
  }

  public bool IsHybridView
  {
    get => this.MapViewKind == BingMapKind.Hybrid;
    set => this.MapViewKind = BingMapKind.Hybrid;
  }

  public GeoPoint MapCenter
  {
    get => this.GetProperty<GeoPoint>(() => this.MapCenter);
    set => this.SetProperty<GeoPoint>(() => this.MapCenter, value);
  }

  public int MapZoomLevel
  {
    get => this.GetProperty<int>(() => this.MapZoomLevel);
    set => this.SetProperty<int>(() => this.MapZoomLevel, value);
  }

  public bool ShowSearchPanel
  {
    get => this.GetProperty<bool>(() => this.ShowSearchPanel);
    set => this.SetProperty<bool>(() => this.ShowSearchPanel, value);
  }

  public bool IsRouteCalced
  {
    get => this.GetProperty<bool>(() => this.IsRouteCalced);
    set
    {
      // Switching between editing and calculated mode changes whether the search panel and
      // location list are shown.
      this.SetValue<bool>(value, () => this.RaisePropertiesChanged("LocationsVisibility", "SearchVisibility"), nameof (IsRouteCalced));
    }
  }

  public string FreeAddress
  {
    get => this.GetProperty<string>(() => this.FreeAddress);
    // FreeAddress, Street, City and PostalCode all trigger UpdateLocation. Only FreeAddress is
    // searched, so editing the other three re-runs the current FreeAddress search when it is not
    // blank.
    set => this.SetValue<string>(value, new System.Action(this.SearchPhraseChanged), nameof (FreeAddress));
  }

  public string Street
  {
    get => this.GetProperty<string>(() => this.Street);
    set => this.SetValue<string>(value, new System.Action(this.SearchPhraseChanged), nameof (Street));
  }

  public string City
  {
    get => this.GetProperty<string>(() => this.City);
    set => this.SetValue<string>(value, new System.Action(this.SearchPhraseChanged), nameof (City));
  }

  public string PostalCode
  {
    get => this.GetProperty<string>(() => this.PostalCode);
    set => this.SetValue<string>(value, new System.Action(this.SearchPhraseChanged), nameof (PostalCode));
  }

  public string BingApiKey
  {
    get => this.GetProperty<string>(() => this.BingApiKey);
    set => this.SetProperty<string>(() => this.BingApiKey, value);
  }

  /// <summary>
  /// Turns blank or whitespace text into null, which IsSearchEmpty uses to suppress searches.
  /// </summary>
  public string ResolvedSearchPrase
  {
    get => string.IsNullOrWhiteSpace(this.FreeAddress) ? null : this.FreeAddress;
  }

  public ObservableCollection<MapItemModel> MapItems
  {
    get => this.GetProperty<ObservableCollection<MapItemModel>>(() => this.MapItems);
    set => this.SetProperty<ObservableCollection<MapItemModel>>(() => this.MapItems, value);
  }

  public ObservableCollection<MapItemModel> Locations
  {
    get => this.GetProperty<ObservableCollection<MapItemModel>>(() => this.Locations);
    set
    {
      // Replacing the collection refreshes the derived flags. Adding to it does not, which is why
      // the search handler raises them itself.
      this.SetValue<ObservableCollection<MapItemModel>>(value, () => this.RaisePropertiesChanged("HasLocations", "LocationsVisibility"), nameof (Locations));
    }
  }

  public MapItemModel SelectedItem
  {
    get => this.GetProperty<MapItemModel>(() => this.SelectedItem);
    set => this.SetValue<MapItemModel>(value, new System.Action(this.SelectedItemChanged), nameof (SelectedItem));
  }

  public ObservableCollection<RouteItemModel> Route
  {
    get
    {
      return this.GetProperty<ObservableCollection<RouteItemModel>>(() => this.Route);
    }
    set
    {
      this.SetValue<ObservableCollection<RouteItemModel>>(value, () => this.RaisePropertiesChanged("HasRoute", "RouteVisibility"), nameof (Route));
    }
  }

  public RouteItemModel SelectedRouteItem
  {
    get
    {
      return this.GetProperty<RouteItemModel>(() => this.SelectedRouteItem);
    }
    set
    {
      this.SetValue<RouteItemModel>(value, new System.Action(this.SelectedRouteItemChanged), nameof (SelectedRouteItem));
    }
  }

  public ObservableCollection<CalcedRouteItemModel> CalcedRoute
  {
    get
    {
      return this.GetProperty<ObservableCollection<CalcedRouteItemModel>>(() => this.CalcedRoute);
    }
    set
    {
      this.SetValue<ObservableCollection<CalcedRouteItemModel>>(value, () => this.RaisePropertiesChanged("HasRouteWaypoints"), nameof (CalcedRoute));
    }
  }

  public RouteLegItemModel SelectedLegItem
  {
    get
    {
      return this.GetProperty<RouteLegItemModel>(() => this.SelectedLegItem);
    }
    set
    {
      this.SetValue<RouteLegItemModel>(value, new System.Action(this.SelectedLegItemChanged), nameof (SelectedLegItem));
    }
  }

  public RouteItineraryItemModel SelectedItineraryItem
  {
    get
    {
      return this.GetProperty<RouteItineraryItemModel>(() => this.SelectedItineraryItem);
    }
    set
    {
      this.SetValue<RouteItineraryItemModel>(value, new System.Action(this.SelectedItineraryItemChanged), nameof (SelectedItineraryItem));
    }
  }

  public ObservableCollection<MapPolyline> RouteLocations
  {
    get
    {
      return this.GetProperty<ObservableCollection<MapPolyline>>(() => this.RouteLocations);
    }
    set
    {
      this.SetProperty<ObservableCollection<MapPolyline>>(() => this.RouteLocations, value);
    }
  }

  /// <summary>
  /// Recenters on the chosen itinerary entry without zooming, since no region is passed.
  /// </summary>
  private void SelectedItineraryItemChanged()
  {
    if (this.SelectedItineraryItem == null)
      return;
    this.UpdateMapLocation(this.SelectedItineraryItem.Location, (SearchBoundingBox) null);
  }

  private void SelectedLegItemChanged()
  {
    if (this.SelectedLegItem == null)
      return;
    // The box takes its north and east edges from StartPoint and its south and west edges from
    // EndPoint, then the map is centered on StartPoint.
    SearchBoundingBox zoomRegion = new SearchBoundingBox()
    {
      NorthLatitude = this.SelectedLegItem.StartPoint.Latitude,
      WestLongitude = this.SelectedLegItem.EndPoint.Longitude,
      EastLongitude = this.SelectedLegItem.StartPoint.Longitude,
      SouthLatitude = this.SelectedLegItem.EndPoint.Latitude
    };
    this.UpdateMapLocation(this.SelectedLegItem.StartPoint, zoomRegion);
  }

  private void SelectedItemChanged()
  {
    if (this.SelectedItem == null)
      return;
    this.UpdateMapLocation(this.SelectedItem.Location, this.SelectedItem.BoundingBox);
  }

  private void SelectedRouteItemChanged()
  {
  }

  public bool HasLocations => this.Locations != null && this.Locations.Any<MapItemModel>();

  public bool HasRoute => this.Route != null && this.Route.Any<RouteItemModel>();

  public bool HasRouteWaypoints
  {
    get => this.CalcedRoute != null && this.CalcedRoute.Any<CalcedRouteItemModel>();
  }

  public Visibility LocationsVisibility
  {
    // The list shows only when there are results and the route is not in calculated mode.
    get => (this.HasLocations && !this.IsRouteCalced).ToVisibility();
  }

  public Visibility SearchVisibility => (!this.IsRouteCalced).ToVisibility();

  public Visibility RouteVisibility => this.HasRoute.ToVisibility();

  public BingGeocodeDataProvider GeoProvider { get; set; }

  public BingSearchDataProvider SearchProvider { get; set; }

  public BingRouteDataProvider RouteProvider { get; set; }

  public BingTravelMode RoutingMode
  {
    get => this.GetProperty<BingTravelMode>(() => this.RoutingMode);
    set
    {
      this.SetValue<BingTravelMode>(value, new System.Action(this.RoutingModeChanged), nameof (RoutingMode));
    }
  }

  public BingRouteOptimization RoutingOptimization
  {
    get => this.GetProperty<BingRouteOptimization>(() => this.RoutingOptimization);
    set => this.SetValue<BingRouteOptimization>(value, new System.Action(this.RoutingOptimizationChanged), nameof (RoutingOptimization));
  }

  public bool IsWalkingMode
  {
    get => this.RoutingMode == BingTravelMode.Walking;
    set => this.RoutingMode = BingTravelMode.Walking;
  }

  public bool IsDrivingMode
  {
    get => this.RoutingMode == BingTravelMode.Driving;
    set => this.RoutingMode = BingTravelMode.Driving;
  }

  public bool IsMinimizeDistanceMode
  {
    get => this.RoutingOptimization == BingRouteOptimization.MinimizeDistance;
    set => this.RoutingOptimization = BingRouteOptimization.MinimizeDistance;
  }

  public bool IsMinimizeTimeMode
  {
    get => this.RoutingOptimization == BingRouteOptimization.MinimizeTime;
    set => this.RoutingOptimization = BingRouteOptimization.MinimizeTime;
  }

  /// <summary>
  /// Recalculates only when a provider exists and the route has at least two waypoints. The
  /// external callback still runs with a shorter route, as long as the provider is set.
  /// </summary>
  public void RoutingOptimizationChanged()
  {
    this.RaisePropertiesChanged("IsMinimizeDistanceMode", "IsMinimizeTimeMode");
    if (this.RouteProvider == null)
      return;
    if (this.HasRoute && this.Route.Count >= 2)
      this.CalculateRoute();
    System.Action routingOptimizationChangedCallback = this.RoutingOptimizationChangedCallback;
    if (routingOptimizationChangedCallback == null)
      return;
    routingOptimizationChangedCallback();
  }

  public void RoutingModeChanged()
  {
    this.RaisePropertiesChanged("IsWalkingMode", "IsDrivingMode");
    if (this.RouteProvider == null)
      return;
    if (this.HasRoute && this.Route.Count >= 2)
      this.CalculateRoute();
    System.Action routingModeChangedCallback = this.RoutingModeChangedCallback;
    if (routingModeChangedCallback == null)
      return;
    routingModeChangedCallback();
  }

  private void SearchPhraseChanged() => this.UpdateLocation();

  /// <summary>
  /// Unlike the overload below, this neither clears Locations nor replaces the stored callback, so
  /// new results are appended to earlier ones.
  /// </summary>
  public void SearchAsync(string Keyword) => this.SearchProvider.Search(Keyword);

  public void SearchAsync(string Keyword, System.Action<System.Exception> SearchCompleteCallback)
  {
    this.Locations.Clear();
    this.SearchProviderSearchCompletedCallback = SearchCompleteCallback;
    this.SearchProvider.Search(Keyword);
  }

  /// <summary>
  /// Called for every search-field change. Searching only starts when FreeAddress holds non-blank
  /// text.
  /// </summary>
  private void UpdateLocation()
  {
    if (this.IsSearchEmpty())
      return;
    this.SearchAsync(this.FreeAddress);
  }

  private bool IsSearchEmpty() => string.IsNullOrWhiteSpace(this.ResolvedSearchPrase);

  /// <summary>
  /// A null center keeps the current MapCenter, and a null region skips zooming. The region is
  /// converted into north-west and south-east GeoPoints for ZoomToRegion.
  /// </summary>
  private void UpdateMapLocation(GeoPoint CenterLocation, SearchBoundingBox ZoomRegion)
  {
    if (CenterLocation != null)
      this.MapCenter = CenterLocation;
    if (ZoomRegion == null)
      return;
    this.ZoomToRegion(new GeoPoint(ZoomRegion.NorthLatitude, ZoomRegion.WestLongitude), new GeoPoint(ZoomRegion.SouthLatitude, ZoomRegion.EastLongitude), 0.15000000596046448);
  }
}
