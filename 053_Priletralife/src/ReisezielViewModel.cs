/*
 * Wraps one stored travel destination row as a route item for a map view. Most properties read and
 * write the row directly and raise change notifications. The chosen map location is stored as XML
 * in the row's Route column: the constructor reads it back, and every selection of a location
 * rewrites it. Candidate locations gather in Locations, the first one becoming the selection. The
 * owning trip view model supplies the target list used to label start, end and middle stops.
 */
#nullable enable
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Enums;
using Raldero.Infrastructure.BasicTypes;
using Raldero.Infrastructure.Xml;
using Raldero.Module.Maps.Models;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace Priletra.life
{
    public class ReisezielViewModel : RouteItemModel
    {
        #region ctors
        /// <summary>
        /// The row behind nearly every property below; other types in the assembly can reach it.
        /// </summary>
        internal Reiseziele DbEntry;
        readonly ReiseViewModel Parent;

        /// <summary>
        /// Starts from a new, empty row.
        /// </summary>
        public ReisezielViewModel(ReiseViewModel Parent)
             : this(new Reiseziele(), Parent)
        {
        }

        public ReisezielViewModel(Reiseziele DbEntry, ReiseViewModel Parent)
            : base(new MapItemModel(), 0, RouteWaypointTypes.None)
        {
            ActionCommand = new RelayCommand<Object>(ActionCommandExecuted);

            this.Parent = Parent;
            this.DbEntry = DbEntry;

            // Runs after DbEntry is set, because restoring a location goes through
            // SelectedLocation, which serializes back into DbEntry.
            DeserializeLocationData();
        }
        #endregion

        #region Eigenschaften

        public String Bezeichnung
        {
            get { return DbEntry.Bezeichnung; }
            set
            {
                // The notification is raised even when the value is unchanged; the properties
                // below follow the same pattern.
                if (!Object.Equals(DbEntry.Bezeichnung, value))
                    DbEntry.Bezeichnung = value;
                RaisePropertyChanged(() => Bezeichnung);
            }
        }

        /// <summary>
        /// Modus für die Routenberrechnung
        /// </summary>
        public BingTravelMode RouteModus
        {
            get { return DbEntry.RouteModus; }
            set
            {
                if (!Object.Equals(DbEntry.RouteModus, value))
                    DbEntry.RouteModus = value;
                RaisePropertyChanged(() => RouteModus);
            }
        }

        /// <summary>
        /// Optimierung nach
        /// </summary>
        public BingRouteOptimization RouteOptimierung
        {
            get { return DbEntry.RouteOptimierung; }
            set
            {
                if (!Object.Equals(DbEntry.RouteOptimierung, value))
                    DbEntry.RouteOptimierung = value;
                RaisePropertyChanged(() => RouteOptimierung);
            }
        }

        public Fahrtkostenarten Beförderungsmittel
        {
            get { return DbEntry.Beförderungsmittel; }
            set
            {
                if (!Object.Equals(DbEntry.Beförderungsmittel, value))
                    DbEntry.Beförderungsmittel = value;
                RaisePropertyChanged(() => Beförderungsmittel);
            }
        }

        /// <summary>
        /// Entfernung in Km
        /// </summary>
        public Decimal? Entfernung
        {
            get { return DbEntry.Entfernung; }
            set
            {
                if (!Object.Equals(DbEntry.Entfernung, value))
                    DbEntry.Entfernung = value;
                RaisePropertyChanged(() => Entfernung);
                // EntfernungFormated is derived from Entfernung, so it is notified as well.
                RaisePropertyChanged(() => EntfernungFormated);
            }
        }

        public String EntfernungFormated
        {
            get
            {
                // Example: 12.345 becomes "12.3 km", using the current culture's decimal
                // separator; null gives an empty string.
                return Entfernung.HasValue ? String.Format("{0:F1}", Entfernung) + " km" : String.Empty;
            }
        }

        public Decimal? Zeit
        {
            get { return DbEntry.Zeit; }
            set
            {
                if (!Object.Equals(DbEntry.Zeit, value))
                    DbEntry.Zeit = value;
                RaisePropertyChanged(() => Zeit);
                RaisePropertyChanged(() => ZeitFormated);
            }
        }

        public String ZeitFormated
        {
            get
            {
                if (Zeit.HasValue)
                {
                    // Zeit is treated as seconds and rounded to whole seconds. Example: 5430 is 1
                    // h 30 min 30 s and shows as " 1 Std. 30 Min."; seconds are dropped, zero
                    // parts are left out, and anything under a minute gives an empty string.
                    var t = new TimeSpan(0, 0, (Int32)Math.Round(Zeit.Value));
                    return (t.Days > 0 ? $"{t.Days} Tage" : "") + (t.Hours > 0 ? $" {t.Hours} Std." : "") + (t.Minutes > 0 ? $" {t.Minutes} Min." : "");
                }
                else
                    return String.Empty;
            }
        }

        public Int32 Positionsnummer
        {
            get { return DbEntry.Positionsnummer; }
            set
            {
                if (DbEntry.Positionsnummer != value)
                {
                    DbEntry.Positionsnummer = value;
                }
                // Also mirrors the number into the base route item's PositionNumber, even when the
                // row already held it.
                base.PositionNumber = value;
                RaisePropertyChanged(() => Positionsnummer);
                RaisePropertyChanged(() => PositionsnummerAnzeige);
            }
        }

        public String PositionsnummerAnzeige
        {
            get
            {
                // Position 1 shows S, the highest position among the parent's Targets shows E, and
                // any other shows one less than its number. Example: with targets at 1, 2, 3 and
                // 4, position 3 shows "2" and position 4 shows "E".
                if (DbEntry.Positionsnummer != 1)
                {
                    var ziel = Parent.Targets.OrderBy(x => x.Positionsnummer).Last<ReisezielViewModel>();
                    if (ziel.Positionsnummer != DbEntry.Positionsnummer)
                        return (DbEntry.Positionsnummer - 1).ToString();
                    else
                        return "E";
                }
                else
                    return "S";
            }
        }

        public AdressenBase StartAdresse
        {
            get { return DbEntry.StartAdresse; }
            set
            {
                DbEntry.StartAdresse = value;
                RaisePropertyChanged(() => StartAdresse);
            }
        }

        public AdressenBase ZielAdresse
        {
            get { return DbEntry.ZielAdresse; }
            set
            {
                DbEntry.ZielAdresse = value;
                // AnschriftAnzeige falls back to the destination address, so it is notified with
                // it.
                RaisePropertiesChanged(() => ZielAdresse, () => AnschriftAnzeige);
            }
        }

        public String AnschriftAnzeige
        {
            get
            {
                // Prefers the selected map location's name and otherwise uses the destination
                // address text.
                if (SelectedLocation != null)
                    return SelectedLocation.Name;
                else
                    return ZielAdresse.Anschrift.ToString();
            }
        }

        #endregion

        #region Location

        readonly ObservableCollection<MapItemModel> _Locations = new ObservableCollection<MapItemModel>();

        /// <summary>
        /// Only the first location added becomes the selection, which also serializes it into the
        /// row; later ones are just alternatives.
        /// </summary>
        internal void AddLocation(MapItemModel MapItem)
        {
            Locations.Add(MapItem);
            SelectedLocation ??= MapItem;
            // The count changed, so both values derived from it are notified.
            RaisePropertiesChanged(() => HasAlternatives);
            RaisePropertiesChanged(() => HasAlternativesVisibility);
        }

        public RouteLegItemModel Leg { get; set; }

        public Boolean HasAlternatives
        {
            get
            {
                return Locations.Count > 1;
            }
        }

        public Visibility HasAlternativesVisibility
        {
            // Combines whether there are alternatives with whether the list is still collapsed.
            get { return (HasAlternatives && !AlternativesExpanded).ToVisibility(); }
        }

        Boolean _AlternativesExpanded = false;
        public Boolean AlternativesExpanded
        {
            get { return _AlternativesExpanded; }
            set
            {
                // Both visibilities depend on this flag, so they are notified together with it.
                _AlternativesExpanded = value;
                RaisePropertyChanged(() => AlternativesExpanded);
                RaisePropertyChanged(() => AlternativesVisibility);
                RaisePropertyChanged(() => HasAlternativesVisibility);
            }
        }

        public Visibility AlternativesVisibility
        {
            get { return AlternativesExpanded.ToVisibility(); }
        }

        MapItemModel _SelectedLocation;
        public MapItemModel SelectedLocation
        {
            get { return _SelectedLocation; }
            set
            {
                _SelectedLocation = value;

                // A null selection is stored but leaves the map item and the Route column as they
                // were.
                if (value != null)
                {
                    this.MapItem.Location = value.Location;
                    this.MapItem.Name = value.Name;
                    SerializeLocationData(value);
                    // Choosing a location collapses the alternatives list.
                    this.AlternativesExpanded = false;
                }
                RaisePropertiesChanged(() => SelectedLocation, () => AnschriftAnzeige);
            }
        }

        public void SerializeLocationData(MapItemModel Value)
        {
            // Writes the location as XML text into the row's Route column, the same format
            // DeserializeLocationData reads back.
            var Serializer = ManagedXmlSerializer.Create(typeof(MapItemModel));
            var stringwriter = new StringWriter();
            Serializer.Serialize(stringwriter, Value);
            this.DbEntry.Route = stringwriter.ToString();
        }
        void DeserializeLocationData()
        {
            // An empty or missing Route leaves no selection; a Route that fails to deserialize is
            // cleared to null. A successful read goes through SelectedLocation and so is
            // serialized into Route again.
            if (!String.IsNullOrEmpty(DbEntry.Route))
            {
                try
                {
                    var Serializer = ManagedXmlSerializer.Create(typeof(MapItemModel));
                    using (StringReader stringreader = new StringReader(DbEntry.Route))
                        SelectedLocation = (MapItemModel)Serializer.Deserialize(stringreader);
                }
                catch (Exception) { DbEntry.Route = null; }
            }
        }

        public ObservableCollection<MapItemModel> Locations
        {
            get { return _Locations; }
        }

        public RelayCommand<Object> ActionCommand { get; private set; }
        void ActionCommandExecuted(Object Parameter)
        {
            // A MapItemModel argument selects that alternative; any other argument makes the
            // parent update its top row index and then expands the alternatives list.
            if (Parameter is MapItemModel)
                SelectedLocation = (MapItemModel)Parameter;
            else
            {
                Parent.UpdateTopRowIndex();
                AlternativesExpanded = true;
            }

        }

        #endregion

        #region Tech Daten

        public TechDatenType TechDaten
        {
            get { return DbEntry.TechDaten; }
        }
        #endregion

        #region PositionsnummerAnzeige neu berechnen
        internal void UpdatePositionNumberDisplay()
        {
            // Lets other code refresh this label, because whether it shows S, E or a number
            // depends on the other targets' positions.
            RaisePropertyChanged(() => PositionsnummerAnzeige);
        }
        #endregion

    }
}
