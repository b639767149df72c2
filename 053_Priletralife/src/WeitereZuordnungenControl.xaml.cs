/*
 * Shows the extra attribute fields of one entity kind as grouped, editable view models. The fields
 * come from the global Filterfelder listing and are matched against the entity's assignment lists.
 * Assigning Zuordnungen or TvZuordnungen derives the element type into ZuordnungsArt, and every
 * assignment of ZuordnungsArt runs SetZuordnungsArt. That method either refreshes the existing
 * AttributeValueViewModel items in place or rebuilds _Attributes through the AttributeTypeMapping
 * filter, then regroups them into PropertyGroups and decides whether they start expanded. The
 * static RefreshFilter flag is shared by every instance: a rebuild clears it, and while it is set,
 * the next SetZuordnungsArt call in any instance rebuilds. When the control loses focus, each
 * combo box editor inside it pushes its value to its binding source and reads it back.
 */
using NLog.Layouts;
using Priletra.life.Classes;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using QuallilifeResources = Priletra.life.Resources;
using Raldero.Components.Editors;
using Raldero.Components.Layout;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für WeitereZuordnungenControl.xaml
    /// </summary>
    public partial class WeitereZuordnungenControl : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        /// <summary>
        /// Plain property, read only when the groups are rebuilt, where it becomes the title of the
        /// group holding attributes without a Gruppierung; changing it later does not rename a
        /// group that already exists.
        /// </summary>
        public string HeaderText { get; set; } = "Weitere Merkmale";
        /// <summary>
        /// Hides the inherited Padding dependency property with a plain property; its value is
        /// copied into each AttributesGroupView at rebuild time, so later changes do not reach
        /// groups already built.
        /// </summary>
        public Thickness Padding { get; set; } = new Thickness(0.0);

        /// <summary>
        /// Cleared and refilled from _Attributes on each rebuild: one entry per distinct
        /// Gruppierung plus one for all blank ones; HasItems is computed from it.
        /// </summary>
        public ObservableCollection<AttributesGroupView> PropertyGroups { get; } = [];

        public Visibility HelpIconVisibility
        {
            get { return (Visibility)GetValue(HelpIconVisibilityProperty); }
            set { SetValue(HelpIconVisibilityProperty, value); }
        }

        public static readonly DependencyProperty HelpIconVisibilityProperty = DependencyProperty.Register(
            "HelpIconVisibility", typeof(Visibility), typeof(WeitereZuordnungenControl),
            new PropertyMetadata(Visibility.Visible));

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Defaults to false; the change callback pushes the new value onto every view model
        /// already in _Attributes, and newly created view models receive the current value when
        /// they are built.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly", typeof(bool), typeof(WeitereZuordnungenControl), new PropertyMetadata(false, ReadonlyChanged));

        /// <summary>
        /// d is always this control type because the property is registered on it; only
        /// IsFullReadOnly of the current items changes, so the read-only state switches without a
        /// rebuild.
        /// </summary>
        private static void ReadonlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (WeitereZuordnungenControl)d;
            foreach (var item in ctrl._Attributes)
            {
                item.IsFullReadOnly = (bool)e.NewValue;
            }
        }


        public int AutoExpandGroupsLimit
        {
            get { return (int)GetValue(AutoExpandGroupsLimitProperty); }
            set { SetValue(AutoExpandGroupsLimitProperty, value); }
        }

        /// <summary>
        /// Default 10: the most groups for which EvaluateGroupsExpanded still expands them; it is
        /// read only during a rebuild and has no change callback, so changing it does not
        /// re-evaluate groups already shown.
        /// </summary>
        public static readonly DependencyProperty AutoExpandGroupsLimitProperty = DependencyProperty.Register(
            "AutoExpandGroupsLimit", typeof(int), typeof(WeitereZuordnungenControl), new PropertyMetadata(10));

        public int AutoExpandAttributesPerGroupLimit
        {
            get { return (int)GetValue(AutoExpandAttributesPerGroupLimitProperty); }
            set { SetValue(AutoExpandAttributesPerGroupLimitProperty, value); }
        }

        /// <summary>
        /// Default 10: the most attributes any single group may hold for the groups to start
        /// expanded.
        /// </summary>
        public static readonly DependencyProperty AutoExpandAttributesPerGroupLimitProperty = DependencyProperty.Register(
            "AutoExpandAttributesPerGroupLimit", typeof(int), typeof(WeitereZuordnungenControl), new PropertyMetadata(10));

        public int AutoExpandAttributesLimit
        {
            get { return (int)GetValue(AutoExpandAttributesLimitProperty); }
            set { SetValue(AutoExpandAttributesLimitProperty, value); }
        }

        /// <summary>
        /// Default 30: the most attributes across all groups; all three limits must hold together,
        /// otherwise every group starts collapsed.
        /// </summary>
        public static readonly DependencyProperty AutoExpandAttributesLimitProperty = DependencyProperty.Register(
            "AutoExpandAttributesLimit", typeof(int), typeof(WeitereZuordnungenControl),
            new PropertyMetadata(30));

        public bool IsTvReadOnly
        {
            get { return (bool)GetValue(IsTvReadOnlyProperty); }
            set { SetValue(IsTvReadOnlyProperty, value); }
        }

        /// <summary>
        /// Default false; copied into participation-dependent view models when they are created and
        /// again in the in-place refresh, with no change callback of its own.
        /// </summary>
        public static readonly DependencyProperty IsTvReadOnlyProperty = DependencyProperty.Register(
            "IsTvReadOnly", typeof(bool), typeof(WeitereZuordnungenControl), new PropertyMetadata(false));

        public double BeschreibungWidth
        {
            get { return (double)GetValue(BeschreibungWidthProperty); }
            set { SetValue(BeschreibungWidthProperty, value); }
        }

        public static readonly DependencyProperty BeschreibungWidthProperty = DependencyProperty.Register(
            "BeschreibungWidth", typeof(double), typeof(WeitereZuordnungenControl),
            new PropertyMetadata(150.0));

        public bool AllowAcceptEnter
        {
            get { return (bool)GetValue(AllowAcceptEnterProperty); }
            set { SetValue(AllowAcceptEnterProperty, value); }
        }

        public static readonly DependencyProperty AllowAcceptEnterProperty = DependencyProperty.Register(
            "AllowAcceptEnter", typeof(bool), typeof(WeitereZuordnungenControl),
            new PropertyMetadata(false));

        public IList Zuordnungen
        {
            get { return (IList)GetValue(ZuordnungenProperty); }
            set { SetValue(ZuordnungenProperty, value); }
        }

        /// <summary>
        /// Both list properties share ZuordnungenChanged, so whichever of them is assigned last
        /// sets ZuordnungsArt from its element type.
        /// </summary>
        public static readonly DependencyProperty ZuordnungenProperty = DependencyProperty.Register(
            "Zuordnungen", typeof(IList), typeof(WeitereZuordnungenControl), new PropertyMetadata(null, ZuordnungenChanged));

        public IList TvZuordnungen
        {
            get { return (IList)GetValue(TvZuordnungenProperty); }
            set { SetValue(TvZuordnungenProperty, value); }
        }

        public static readonly DependencyProperty TvZuordnungenProperty = DependencyProperty.Register(
            "TvZuordnungen", typeof(IList), typeof(WeitereZuordnungenControl), new PropertyMetadata(null, ZuordnungenChanged));

        /// <summary>
        /// Derives ZuordnungsArt from the runtime type of the assigned list: an array yields its
        /// element type, anything else its first generic argument, e.g.
        /// List&lt;FilterfelderKontakte&gt; gives FilterfelderKontakte. A list type that is neither
        /// an array nor generic has no argument at index 0, so the indexer throws. Assigning null
        /// leaves ZuordnungsArt unchanged. Because the setter runs even when the type stays the
        /// same, a new list of the same type still reaches SetZuordnungsArt and can refresh every
        /// item's DbEntry in place.
        /// </summary>
        private static void ZuordnungenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (WeitereZuordnungenControl)d;

            if (e.NewValue != null)
            {
                Type typ = e.NewValue.GetType();

                // Typ aus dem ZuordnungsDatentyp ableiten
                ctrl.ZuordnungsArt = typ.IsArray
                    ? typ.GetElementType()
                    : typ.GetGenericArguments()[0];
            }
        }

        public AttributeDataTypes AttributeDataType
        {
            get { return (AttributeDataTypes)GetValue(AttributeDataTypeProperty); }
            set { SetValue(AttributeDataTypeProperty, value); }
        }

        /// <summary>
        /// Default Maßnahme; only FilterfelderTn and FilterfelderAdressen use it as part of the
        /// mapping key, and the other assignment types ignore it.
        /// </summary>
        public static readonly DependencyProperty AttributeDataTypeProperty = DependencyProperty.Register(
            "AttributeDataType", typeof(AttributeDataTypes), typeof(WeitereZuordnungenControl), new PropertyMetadata(AttributeDataTypes.Maßnahme, AttributeDataTypeChanged));

        /// <summary>
        /// Reassigns ZuordnungsArt to itself so SetZuordnungsArt runs again against the new
        /// AttributeDataType; the new value differs from _LastAttributeDataType, which forces a
        /// rebuild.
        /// </summary>
        private static void AttributeDataTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (WeitereZuordnungenControl)d;
            ctrl.ZuordnungsArt = ctrl.ZuordnungsArt;
        }

        /// <summary>
        /// Shared by every instance; the private setter leaves the initializer as the only
        /// assignment in this code.
        /// </summary>
        public static IValueConverter AttributeDataTypeConverter { get; private set; } = new ToAttributeDataTypeConverter();
        public static IMultiValueConverter BoolMerkmalConverter { get; private set; } = new BoolMerkmalTextConverter();

        /// <summary>
        /// Static and public, so it is one flag for all instances: setting it true makes the next
        /// SetZuordnungsArt call in any instance rebuild, and each rebuild sets it back to false
        /// for all of them.
        /// </summary>
        public static bool RefreshFilter = true;
        /// <summary>
        /// Recomputed on each read; the rebuild path raises PropertyChanged for it after
        /// PropertyGroups has been refilled.
        /// </summary>
        public bool HasItems => PropertyGroups.Any();

        /// <summary>
        /// Every assignment goes through SetZuordnungsArt, including one with the current value;
        /// the backing field changes only on the rebuild path.
        /// </summary>
        public Type ZuordnungsArt
        {
            get => _ZuordnungsArt;
            set => SetZuordnungsArt(value);
        }

        private Type _ZuordnungsArt;

        /// <summary>
        /// The AttributeDataType used for the last rebuild, kept only for FilterfelderTn and
        /// FilterfelderAdressen and null otherwise, so it also serves as the second half of the
        /// mapping key.
        /// </summary>
        private AttributeDataTypes? _LastAttributeDataType;
        /// <summary>
        /// Compared with the current list-presence flags before the in-place path is taken.
        /// </summary>
        private int _LastZuordnungenFlags = 0;

        /// <summary>
        /// Keyed by assignment type plus an optional data type. Tuple compares by value, so a
        /// freshly built tuple finds its entry. Each value is the predicate that picks the matching
        /// fields from the global Filterfelder listing.
        /// </summary>
        private Dictionary<Tuple<Type, AttributeDataTypes?>, Func<Filterfelder, bool>> AttributeTypeMapping;

        /// <summary>
        /// Reached from the ZuordnungsArt setter, the data type callback and Loaded. It takes the
        /// in-place path only when RefreshFilter is false, a type was set before, and the type,
        /// data type and list flags all equal the stored ones; otherwise it rebuilds _Attributes
        /// and PropertyGroups.
        /// </summary>
        private void SetZuordnungsArt(Type value)
        {
            // Encodes which lists are set: Zuordnungen adds 1 and TvZuordnungen adds 2, so only
            // TvZuordnungen gives 2 and both give 3.
            var selectedZuordnungenFlags = (Zuordnungen is not null ? 1 : 0) +
                                             (TvZuordnungen is not null ? 2 : 0);

            if (!RefreshFilter &&
                _ZuordnungsArt != null &&
                value == _ZuordnungsArt &&
                _LastAttributeDataType == AttributeDataType &&
                _LastZuordnungenFlags == selectedZuordnungenFlags)
            {
                // Hier die Readonly-Felder für die Teilnahme-Attribute anpassen

                lock (_Attributes)
                {
                    // In-place path: the items keep their identity and bindings; only their lists,
                    // read-only state and DbEntry are reassigned from the current lists.
                    foreach (AttributeValueViewModel ZustItem in _Attributes)
                    {
                        // For FilterfelderTn this value is overwritten below with the list chosen
                        // for each item.
                        ZustItem.Zuordnungen = Zuordnungen;
                        ZustItem.IsFullReadOnly = IsReadOnly;

                        if (value == typeof(FilterfelderTn))
                        {
                            // Participation-dependent items read TvZuordnungen and all others read
                            // Zuordnungen; the chosen list must be set, or ArgumentNullException
                            // stops the refresh.
                            var _Zuordnungen = ZustItem.TvZuordnung ? TvZuordnungen : Zuordnungen;

                            if (_Zuordnungen == null)
                            {
                                throw new ArgumentNullException("Zuordnung");
                            }

                            ZustItem.Zuordnungen = _Zuordnungen;
                            // Items marked TvIsNothing match only entries with no
                            // TeilnahmeverlaufID, i.e. the person-level value; the others take the
                            // first entry with the same FilterfeldID. DbEntry becomes null when no
                            // entry exists yet.
                            ZustItem.DbEntry = ZustItem.TvIsNothing ? _Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID && x.TeilnahmeverlaufID == null)
                                                                    : _Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);

                            // Only participation-dependent items carry the separate participation
                            // read-only flag.
                            if (ZustItem.TvZuordnung)
                            {
                                ZustItem.IsTvReadOnly = IsTvReadOnly;
                            }
                        }
                        else if (value == typeof(FilterfelderKontakte))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderKontakte>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderGruppen))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderGruppen>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderMitgliedschaften))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderMitgliedschaften>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderVorgänge))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderVorgänge>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderVorgängeArbeitsschritte))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderVorgängeArbeitsschritte>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderUnterrichte))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderUnterrichte>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderRessourcenEinträge))
                        {
                            // Resource entries are matched through
                            // RessourcenartEintragFilterfeldID rather than FilterfeldID, the same
                            // as in the rebuild.
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderRessourcenEinträge>().FirstOrDefault(x => x.RessourcenartEintragFilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderVerträge))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderVerträge>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderAufträge))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderAufträge>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else if (value == typeof(FilterfelderAdressen))
                        {
                            ZustItem.DbEntry = Zuordnungen.OfType<FilterfelderAdressen>().FirstOrDefault(x => x.FilterfeldID == ZustItem.ID);
                        }
                        else
                        {
                            // Any type outside this chain throws, so a new assignment type needs a
                            // branch here, a branch in the rebuild, and a key in
                            // AttributeTypeMapping.
                            throw new NotSupportedException("Der DatenTyp: " + value.Name + " wird vom WeitereZuordnungViewModel nicht unterstützt.");
                        }
                    }
                }

                // Skips the HasItems notification and the RefreshFilter reset at the end of the
                // method; RefreshFilter is already false on this path.
                return;
            }

            _ZuordnungsArt = value;
            // Only these two types are mapped per data type; for every other type null is stored,
            // so the key matches their null-keyed entries.
            _LastAttributeDataType = value == typeof(FilterfelderTn) || value == typeof(FilterfelderAdressen)
                                    ? AttributeDataType
                                    : null;


            // Hier die Attribute nachladen bzw. neu erstellen
            // Diese werden dann durch den Konstruktor mit der FilterfelderZuordnung erstellt

            if (_ZuordnungsArt == null)
            {
                // A null type, e.g. when AttributeDataTypeChanged fires before any list was
                // assigned, empties the view model list.
                lock (_Attributes)
                {
                    _Attributes.Clear();
                }
            }
            else
            {
                var tuple = new Tuple<Type, AttributeDataTypes?>(value, _LastAttributeDataType);
                // A combination without an entry, e.g. FilterfelderTn with PersonenAdresse, leaves
                // _Attributes and PropertyGroups as they were.
                if (AttributeTypeMapping.ContainsKey(tuple))
                {
                    // Where is deferred: the predicate runs per field during the foreach below,
                    // inside the lock, and for resources it reads Zuordnungen at that moment.
                    var filteredAttributes = Enumerations.Listings.Filterfelder.Where(AttributeTypeMapping[tuple]);

                    lock (_Attributes)
                    {
                        // Every view model is created anew from the filtered fields, so any state
                        // held by the old items is dropped.
                        _Attributes.Clear();
                        foreach (var x in filteredAttributes)
                        {
                            // For FilterfelderTn one field can yield zero, one or two view models,
                            // depending on its flags, the data type and which lists are set.
                            if (value == typeof(FilterfelderTn))
                            {
                                switch (_LastAttributeDataType)
                                {
                                    // The mapping passes fields flagged as Teilnehmer or Personen.
                                    // A field with both flags, when both lists are set, gets two
                                    // view models with the same ID: a person-level one over
                                    // Zuordnungen and a participation-level one over
                                    // TvZuordnungen. With only Zuordnungen set, it gets just the
                                    // person-level one.
                                    case AttributeDataTypes.Teilnehmer:
                                        if (x.IstTeilnehmerfilter && x.IstPersonenfilter)
                                        {
                                            // Person-level entry: TvIsNothing makes both this
                                            // lookup and the in-place one ignore entries tied to a
                                            // Teilnahmeverlauf.
                                            if (Zuordnungen is not null)
                                            {
                                                _Attributes.Add(new AttributeValueViewModel(x)
                                                {
                                                    TvIsNothing = true,
                                                    IsFullReadOnly = IsReadOnly,
                                                    Merkmalart = "Personenabhängiges Merkmal",
                                                    Target = "den Tn in dessen Stammdaten",
                                                    Merkmalart_Adjektiv = "personenabhängig",

                                                    Zuordnungen = Zuordnungen,
                                                    ZuordnungsArt = value,
                                                    DbEntry = Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID && y.TeilnahmeverlaufID == null)
                                                });
                                            }

                                            // Participation-level entry: TvZuordnung makes the
                                            // in-place refresh read TvZuordnungen and apply
                                            // IsTvReadOnly.
                                            if (TvZuordnungen is not null)
                                            {
                                                _Attributes.Add(new AttributeValueViewModel(x)
                                                {
                                                    TvZuordnung = true,
                                                    IsTvReadOnly = IsTvReadOnly,
                                                    IsFullReadOnly = IsReadOnly,
                                                    Merkmalart = "Teilnahmeabhängiges Merkmal",
                                                    Target = "die Teilnahme im den Teilnahmeverlauf zur Person",
                                                    Merkmalart_Adjektiv = "teilnahmeabhängig",

                                                    Zuordnungen = TvZuordnungen,
                                                    ZuordnungsArt = value,
                                                    DbEntry = TvZuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                                });
                                            }
                                        }
                                        else if (x.IstTeilnehmerfilter)
                                        {
                                            // Fields flagged only as Teilnehmer exist only at
                                            // person level.
                                            if (Zuordnungen is not null)
                                            {
                                                _Attributes.Add(new AttributeValueViewModel(x)
                                                {
                                                    TvIsNothing = true,
                                                    IsFullReadOnly = IsReadOnly,
                                                    Merkmalart = "Personenabhängiges Merkmal",
                                                    Target = "den Tn in dessen Stammdaten",
                                                    Merkmalart_Adjektiv = "personenabhängig",

                                                    Zuordnungen = Zuordnungen,
                                                    ZuordnungsArt = value,
                                                    DbEntry = Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID && y.TeilnahmeverlaufID == null)
                                                });
                                            }
                                        }
                                        else if (x.IstPersonenfilter)
                                        {
                                            // Fields flagged only as Personen exist only at
                                            // participation level in this data type.
                                            if (TvZuordnungen is not null)
                                            {
                                                _Attributes.Add(new AttributeValueViewModel(x)
                                                {
                                                    TvZuordnung = true,
                                                    IsFullReadOnly = IsReadOnly,
                                                    IsTvReadOnly = IsTvReadOnly,
                                                    Merkmalart = "Teilnahmeabhängiges Merkmal",
                                                    Target = "die Teilnahme im den Teilnahmeverlauf zur Person",
                                                    Merkmalart_Adjektiv = "teilnahmeabhängig",

                                                    Zuordnungen = TvZuordnungen,
                                                    ZuordnungsArt = value,
                                                    DbEntry = TvZuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                                });
                                            }
                                        }
                                        break;
                                    // Mitarbeiter fields are always attached through TvZuordnungen
                                    // and marked TvZuordnung; they get no view model when that
                                    // list is null.
                                    case AttributeDataTypes.Mitarbeiter:
                                        if (TvZuordnungen is not null)
                                        {
                                            _Attributes.Add(new AttributeValueViewModel(x)
                                            {
                                                TvZuordnung = true,
                                                IsFullReadOnly = IsReadOnly,
                                                Merkmalart = "Mitarbeiterabhängiges Merkmal",
                                                Target = "den Mitarbeiter in dessen Stammdaten",
                                                Merkmalart_Adjektiv = "mitarbeiterabhängig",

                                                Zuordnungen = TvZuordnungen,
                                                ZuordnungsArt = value,
                                                DbEntry = TvZuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                            });
                                        }
                                        break;
                                    // Same split as Teilnehmer, using the Fall flag, with texts
                                    // that name the Fall instead of the person.
                                    case AttributeDataTypes.Fall:
                                        if (x.IstFallfilter && x.IstPersonenfilter)
                                        {
                                            if (Zuordnungen is not null)
                                            {
                                                _Attributes.Add(new AttributeValueViewModel(x)
                                                {
                                                    TvIsNothing = true,
                                                    IsFullReadOnly = IsReadOnly,
                                                    Merkmalart = "Fallabhängiges Merkmal",
                                                    Target = "den Fall in dessen Stammdaten",
                                                    Merkmalart_Adjektiv = "fallabhängig",

                                                    Zuordnungen = Zuordnungen,
                                                    ZuordnungsArt = value,
                                                    DbEntry = Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID && y.TeilnahmeverlaufID == null)
                                                });
                                            }

                                            if (TvZuordnungen is not null)
                                            {
                                                _Attributes.Add(new AttributeValueViewModel(x)
                                                {
                                                    TvZuordnung = true,
                                                    IsFullReadOnly = IsReadOnly,
                                                    IsTvReadOnly = IsTvReadOnly,
                                                    Merkmalart = "Teilnahmeabhängiges Merkmal",
                                                    Target = "die Teilnahme im den Teilnahmeverlauf zum Fall",
                                                    Merkmalart_Adjektiv = "teilnahmeabhängig",

                                                    Zuordnungen = TvZuordnungen,
                                                    ZuordnungsArt = value,
                                                    DbEntry = TvZuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                                });
                                            }
                                        }
                                        else if (x.IstFallfilter)
                                        {
                                            if (Zuordnungen is not null)
                                            {
                                                _Attributes.Add(new AttributeValueViewModel(x)
                                                {
                                                    TvIsNothing = true,
                                                    IsFullReadOnly = IsReadOnly,
                                                    Merkmalart = "Fallabhängiges Merkmal",
                                                    Target = "den Fall in dessen Stammdaten",
                                                    Merkmalart_Adjektiv = "fallabhängig",

                                                    Zuordnungen = Zuordnungen,
                                                    ZuordnungsArt = value,
                                                    DbEntry = Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID && y.TeilnahmeverlaufID == null)
                                                });
                                            }
                                        }
                                        else if (x.IstPersonenfilter)
                                        {
                                            if (TvZuordnungen is not null)
                                            {
                                                _Attributes.Add(new AttributeValueViewModel(x)
                                                {
                                                    TvZuordnung = true,
                                                    IsFullReadOnly = IsReadOnly,
                                                    IsTvReadOnly = IsTvReadOnly,
                                                    Merkmalart = "Teilnahmeabhängiges Merkmal",
                                                    Target = "die Teilnahme im den Teilnahmeverlauf zum Fall",
                                                    Merkmalart_Adjektiv = "teilnahmeabhängig",

                                                    Zuordnungen = TvZuordnungen,
                                                    ZuordnungsArt = value,
                                                    DbEntry = TvZuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                                });
                                            }
                                        }
                                        break;
                                    // Member fields exist at person level only, read from
                                    // Zuordnungen.
                                    case AttributeDataTypes.Mitglied:
                                        if (Zuordnungen is not null)
                                        {
                                            _Attributes.Add(new AttributeValueViewModel(x)
                                            {
                                                TvIsNothing = true,
                                                IsFullReadOnly = IsReadOnly,
                                                Merkmalart = "Personenabhängiges Merkmal",
                                                Target = "das Mitglied in dessen Stammdaten",
                                                Merkmalart_Adjektiv = "personenabhängig",

                                                Zuordnungen = Zuordnungen,
                                                ZuordnungsArt = value,
                                                DbEntry = Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID && y.TeilnahmeverlaufID == null)
                                            });
                                        }
                                        break;
                                    // Without TvIsNothing, the lookup takes the first entry with
                                    // the field ID regardless of its TeilnahmeverlaufID.
                                    case AttributeDataTypes.Ansprechpartner:
                                        if (Zuordnungen is not null)
                                        {
                                            _Attributes.Add(new AttributeValueViewModel(x)
                                            {
                                                IsFullReadOnly = IsReadOnly,
                                                Merkmalart = "Personenabhängiges Merkmal",
                                                Target = "den Ansprechpartner in dessen Stammdaten",
                                                Merkmalart_Adjektiv = "personenabhängig",

                                                Zuordnungen = Zuordnungen,
                                                ZuordnungsArt = value,
                                                DbEntry = Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                            });
                                        }
                                        break;
                                    // The mapping holds FilterfelderTn keys for six data types and
                                    // five of them have cases above, so only Maßnahme reaches this
                                    // branch; its items get no Merkmalart or Target texts.
                                    default:
                                        if (Zuordnungen is not null)
                                        {
                                            _Attributes.Add(new AttributeValueViewModel(x)
                                            {
                                                IsFullReadOnly = IsReadOnly,
                                                IsTvReadOnly = IsTvReadOnly,

                                                Zuordnungen = Zuordnungen,
                                                ZuordnungsArt = value,
                                                DbEntry = Zuordnungen.OfType<FilterfelderTn>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                            });
                                        }
                                        break;
                                }
                            }
                            else if (value == typeof(FilterfelderKontakte))
                            {
                                // The non-Tn branches each create exactly one view model per
                                // filtered field, all over Zuordnungen.
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,
                                    Merkmalart = "Kontaktabhängiges Merkmal",
                                    Target = "den Kontakt in dessen Stammdaten",
                                    Merkmalart_Adjektiv = "kontaktabhängig",

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderKontakte>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderGruppen))
                            {
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,
                                    Merkmalart = "Gruppenabhängiges Merkmal",
                                    Target = "die Gruppe in ihren Einstellungen",
                                    Merkmalart_Adjektiv = "gruppenabhängig",

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderGruppen>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderMitgliedschaften))
                            {
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,
                                    Merkmalart = "Mitgliedschaftsabhängiges Merkmal",
                                    Target = "die Mitgliedschaft des Mitglieds/Kontaktes in den Mitgliedschaften",
                                    Merkmalart_Adjektiv = "mitgliedschaftsabhängig",

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderMitgliedschaften>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderVorgänge))
                            {
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderVorgänge>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderVorgängeArbeitsschritte))
                            {
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderVorgängeArbeitsschritte>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderUnterrichte))
                            {
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,
                                    Merkmalart = "Unterrichtsabhängiges Merkmal",
                                    Target = "den Unterricht in seinen Einstellungen",
                                    Merkmalart_Adjektiv = "unterrichtsabhängig",

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderUnterrichte>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderRessourcenEinträge))
                            {
                                // The mapping already narrowed resource fields to IDs present in
                                // Zuordnungen, so this lookup finds the entry that the filter saw.
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,
                                    Merkmalart = "Ressourcenabhängiges Merkmal",
                                    Target = "die Ressource in ihren Einstellungen",
                                    Merkmalart_Adjektiv = "ressourcenabhängig",

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderRessourcenEinträge>().FirstOrDefault(y => y.RessourcenartEintragFilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderVerträge))
                            {
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderVerträge>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderAufträge))
                            {
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,
                                    Merkmalart = "Auftragsabhängiges Merkmal",
                                    Target = "den Auftrag in seinen Stammdaten",
                                    Merkmalart_Adjektiv = "auftragsabhängig",

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen.OfType<FilterfelderAufträge>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else if (value == typeof(FilterfelderAdressen))
                            {
                                // The null-conditional leaves DbEntry null when Zuordnungen is not
                                // set.
                                _Attributes.Add(new AttributeValueViewModel(x)
                                {
                                    IsFullReadOnly = IsReadOnly,
                                    Merkmalart = "Adressenabhängiges Merkmal",
                                    Target = "die Adresse in ihren Stammdaten",
                                    Merkmalart_Adjektiv = "personenabhängig",

                                    Zuordnungen = Zuordnungen,
                                    ZuordnungsArt = value,
                                    DbEntry = Zuordnungen?.OfType<FilterfelderAdressen>().FirstOrDefault(y => y.FilterfeldID == x.ID)
                                });
                            }
                            else
                            {
                                throw new NotSupportedException("Der DatenTyp: " + value.Name + " wird vom WeitereZuordnungViewModel nicht unterstützt.");
                            }
                        }

                        // Regrouping runs inside the lock, so it sees the finished list; the
                        // ObservableCollection notifies the view on the clear and on each add.
                        PropertyGroups.Clear();
                        // Blank or whitespace Gruppierung values form one null-keyed group. Groups
                        // are ordered by the Gruppensortierung of their first member, then named
                        // groups before the null group, then by name. With "A" at 2, "B" at 1 and
                        // blank at 1, the order is B, blank, A. ToArray materializes the order
                        // before PropertyGroups is filled.
                        foreach (var grouping in _Attributes
                                               .GroupBy(x => !string.IsNullOrWhiteSpace(x.Gruppierung) ? x.Gruppierung : null)
                                               .OrderBy(x => x.First().Gruppensortierung)
                                               .ThenBy(x => x.Key is null)
                                               .ThenBy(x => x.Key)
                                               .ToArray()
                                 )
                        {
                            // The null-keyed group takes HeaderText as its title; the fields
                            // inside each group are ordered by Feldsortierung.
                            PropertyGroups.Add(new AttributesGroupView
                            {
                                Bezeichnung = grouping.Key ?? HeaderText,
                                Attributes = grouping.OrderBy(x => x.Feldsortierung).ToArray(),
                                Padding = Padding
                            });
                        }

                        // Expansion is decided only here, right after the groups are rebuilt.
                        EvaluateGroupsExpanded();
                    }
                }
            }

            // Raised after every rebuild, including one that found no mapping entry; the shared
            // RefreshFilter is then cleared, so later calls in any instance may take the in-place
            // path.
            PropertyChanged?.Invoke(this, new(nameof(HasItems)));
            RefreshFilter = false;
        }

        /// <summary>
        /// Flat list of all view models, locked by both paths of SetZuordnungsArt; PropertyGroups
        /// holds arrays of these same objects.
        /// </summary>
        private readonly List<AttributeValueViewModel> _Attributes = [];

        /// <summary>
        /// All or nothing: every group expands only when all three limits hold. With the defaults
        /// 10, 10 and 30, three groups of 8 give 24 fields and expand; four groups of 8 give 32,
        /// which exceeds 30, so all collapse. DefaultIfEmpty yields 0 when there are no groups, so
        /// Max does not throw.
        /// </summary>
        private void EvaluateGroupsExpanded()
        {
            bool expandedFlag = PropertyGroups.Count <= AutoExpandGroupsLimit
                && PropertyGroups.Select(x => x.Attributes.Length).DefaultIfEmpty().Max() <= AutoExpandAttributesPerGroupLimit
                && PropertyGroups.SelectMany(x => x.Attributes).Count() <= AutoExpandAttributesLimit;

            foreach (var grouping in PropertyGroups)
            {
                grouping.IsExpanded = expandedFlag;
            }
        }

        /// <summary>
        /// The mapping is filled before InitializeComponent so that any property values applied
        /// during initialization that lead to a rebuild find it in place; the focus handlers write
        /// pending editor values back.
        /// </summary>
        public WeitereZuordnungenControl()
        {
            ApplyAttributeTypeMapping();
            InitializeComponent();

            Loaded += WeitereZuordnungenControl_Loaded;
            LostFocus += WeitereZuordnungenControl_LostFocus;
            LostKeyboardFocus += WeitereZuordnungenControl_LostKeyboardFocus;
        }

        /// <summary>
        /// Loaded can occur more than once as the control re-enters the visual tree; it rebuilds
        /// only when RefreshFilter has been set again since the last rebuild and a type is known.
        /// </summary>
        private void WeitereZuordnungenControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (RefreshFilter && ZuordnungsArt is not null)
            {
                SetZuordnungsArt(ZuordnungsArt);
            }
        }

        private void ApplyAttributeTypeMapping()
        {
            // Built per instance, because the resource predicate reads this control's Zuordnungen.
            // For FilterfelderTn the data type selects the fields: Teilnehmer and Fall also pass
            // Personen fields, which the rebuild then attaches at participation level. Resources
            // are not chosen by a flag: a field passes only if its ID appears as
            // RessourcenartEintragFilterfeldID in the current Zuordnungen, so that list must be
            // set when the rebuild enumerates. Adressen are split into PersonenAdresse and
            // FirmenAdresse; all other types are keyed on null.
            AttributeTypeMapping = new Dictionary<Tuple<Type, AttributeDataTypes?>, Func<Filterfelder, bool>>()
            {
                // Teilnehmer
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderTn),
                    AttributeDataTypes.Teilnehmer),
                    x => x.IstTeilnehmerfilter || x.IstPersonenfilter
                },
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderTn),
                    AttributeDataTypes.Mitarbeiter),
                    x => x.IstMitarbeiterfilter
                },
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderTn),
                    AttributeDataTypes.Fall),
                    x => x.IstFallfilter || x.IstPersonenfilter
                },
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderTn),
                    AttributeDataTypes.Mitglied),
                    x => x.IstMitgliederfilter
                },
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderTn),
                    AttributeDataTypes.Ansprechpartner),
                    x => x.IstAnsprechpartnerfilter
                },
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderTn),
                    AttributeDataTypes.Maßnahme),
                    x => x.IstPersonenfilter
                },

                // Kontakte
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderKontakte),
                    null),
                    x => x.IstKontaktefilter
                },

                // Gruppen
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderGruppen),
                    null),
                    x => x.IstGruppenfilter
                },

                // Mitgliedschaften
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderMitgliedschaften),
                    null),
                    x => x.IstMitgliedschaftsfilter
                },

                // Vorgänge
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderVorgänge),
                    null),
                    x => x.IstVorgängefilter
                },

                // Vorgangsarbeiten
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderVorgängeArbeitsschritte),
                    null),
                    x => x.IstVorgängeArbeitsschrittefilter
                },

                // Unterrichte
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderUnterrichte),
                    null),
                    x => x.IstUnterrichtsfilter
                },

                // Verträge
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderVerträge),
                    null),
                    x => x.IstVerträgefilter
                },

                // Aufträge
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderAufträge),
                    null),
                    x => x.IstAuftragsfilter
                },

                // Ressourcen
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderRessourcenEinträge),
                    null),
                    x => Zuordnungen.OfType<FilterfelderRessourcenEinträge>().Select(z => z.RessourcenartEintragFilterfeldID).ToArray().Contains(x.ID)
                },

                // Adressen
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderAdressen),
                    AttributeDataTypes.PersonenAdresse),
                    x => x.IstPersonenAdressfilter
                },
                {
                    new Tuple<Type, AttributeDataTypes?>(typeof(FilterfelderAdressen),
                    AttributeDataTypes.FirmenAdresse),
                    x => x.IstFirmenAdressfilter
                }
            };
        }

        /// <summary>
        /// LostFocus bubbles up from child elements, so it runs whenever a child loses focus;
        /// LostKeyboardFocus calls the same method, so one focus change can run it twice.
        /// </summary>
        private void WeitereZuordnungenControl_LostFocus(object sender, RoutedEventArgs e)
        {
            UpdateValuesBack();
        }

        private void WeitereZuordnungenControl_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateValuesBack();
        }

        /// <summary>
        /// UpdateSource writes each combo box's current EditValue to its binding source, then
        /// UpdateTarget reads the source back, so the editor shows the value as stored or
        /// converted. Editors whose EditValue has no binding are skipped.
        /// </summary>
        private void UpdateValuesBack()
        {
            // Visits each ComboBoxEdit that the helper returns beneath this control.
            foreach (var combobox in VisualHelper.FindVisualChildren<ComboBoxEdit>(this))
            {
                var binding = combobox.GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty);
                if (binding is not null)
                {
                    binding.UpdateSource();
                    binding.UpdateTarget();
                }
            }
        }

        /// <summary>
        /// Raised in this code only for HasItems.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
