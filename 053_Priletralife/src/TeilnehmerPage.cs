/*
 * Shows a grid of people (TeilnehmerAnschrift rows) that can be limited to one or more orders, an
 * import group, excluded persons or participations and a set of participation statuses, while the
 * actual loading is done by TeilnehmerPageViewModel. The constructors and NavigatedTo fill one
 * shared set of private scope fields; NavigatedTo resets them all and sets Init only when the
 * passed parameters differ from the current state, and LoadDataAsyncBegin later hands the same
 * fields to ViewModel.LoadData. A change in the person filter list triggers Filterchanged, which
 * saves the page and refreshes it; Clear removes that subscription again. The command handlers
 * open wizards, pass the chosen person IDs (with or without participation IDs) to
 * TeilnahmeManager.StartTnWizard and queue a refresh afterwards. In modal use GetReturnValue hands
 * back the selected rows, and Print turns the rows into a PrintTable object graph for the report
 * engine.
 */
using DevExpress.Data;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using Priletra.life.Printing;
using Priletra.life.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Liste der Tn zum aktiven Auftrag... 
    /// </summary>
    public partial class TeilnehmerPage : BasePage
    {
        /// <summary>
        /// Each command name is three pipe-separated parts, and the owner type is this page; the
        /// matching Executed and CanExecute handlers further down decide what the commands do and
        /// when they are enabled.
        /// </summary>
        public static RoutedCommand AddCommand = new("Teilnehmer_ADD|Neuer Tn|Gestattet es, einen Tn neu anzulegen.", typeof(TeilnehmerPage));
        public static RoutedCommand TnWizCommand = new("Teilnehmer_WIZ|Tn einbuchen|Gestattet es, mehrere Tn gleichzeitig in diese Maßnahme einzubuchen.", typeof(TeilnehmerPage));
        public static RoutedCommand TvWizCommand = new("Teilnehmer_VWZ|Teilnahme-Assistent|Gestattet es, mehrere Tn gleichzeitig über den Maßnahme-Assistenten zu bearbeiten (Eintritt/Austritt/Umbuchen/etc.)", typeof(TeilnehmerPage));
        public static RoutedCommand EditCommand = new("EDITCOMMAND|Tn bearbeiten|Öffnet die Stammdaten des Tn zur Bearbeitung.", typeof(TeilnehmerPage));
        public static RoutedCommand ExportCommand = new("Export_FUNC|Exportieren|Der Export ermöglicht das Speichern der Liste in eine externe Datei (z.B. Excel).", typeof(TeilnehmerPage));
        /// <summary>
        /// Has no name text; DblClickCommandExecuted returns the selection when the page is modal
        /// and otherwise runs EditCommand.
        /// </summary>
        public static RoutedCommand DblClickCommand = new();


        /// <summary>
        /// Page-Zuordnung
        /// </summary>
        internal static string AuftragTitel = "Tn-Liste (Auftrag)";

        /// <summary>
        /// Group kind used in import mode; NavigatedTo counts any value other than GruppenArt.Offen
        /// as a non-default state that forces a reset, and LoadDataAsyncBegin uses it to switch the
        /// person filter type.
        /// </summary>
        private GruppenArt _Art;
        /// <summary>
        /// When true the list follows the global person filter and Filterchanged reloads on filter
        /// changes; when false the order column is shown with order names.
        /// </summary>
        private bool _UseFilter = true;
        /// <summary>
        /// Passed unchanged to ViewModel.LoadData; only the three-argument constructor and the
        /// three-element NavigatedTo call set it to true.
        /// </summary>
        private bool _NeedsEmawAktiv = false;
        /// <summary>
        /// Null means a normal list; a non-null value marks import mode, which changes the busy
        /// text and filter type in LoadDataAsyncBegin and disables the booking commands.
        /// </summary>
        private GruppenZuordnung? _Modus = null;
        /// <summary>
        /// Order IDs to load; null means no order restriction, and a single entry of 0 is treated
        /// as an all-orders list (order name column shown, reload on filter change). In ActAuftrag
        /// mode LoadDataAsyncBegin overwrites it with the active order ID before every load.
        /// </summary>
        private int[]? _IDs = null;
        /// <summary>
        /// Kept as an empty array rather than null so the many .Any() checks in NavigatedTo never
        /// meet null.
        /// </summary>
        private int[] _ExceptTnIDs = [];
        private int[] _ExceptTvIDs = [];

        /// <summary>
        /// Written only by the OnlyTnStatusOrEquivalent setter and passed to ViewModel.LoadData;
        /// assigning null to that property leaves this flag at its last value.
        /// </summary>
        private bool _NeedToCheckNachbearbeitung = false;

        /// <summary>
        /// True when the page follows the active order instead of a fixed ID; it decides the rights
        /// category, the BAMF menu entry and where the order ID for wizards comes from.
        /// </summary>
        private bool ActAuftrag;

        private Teilnahmestatus[]? _OnlyTnStatusOrEquivalent = null;
        /// <summary>
        /// Stores the requested statuses widened by the database settings, so the stored array can
        /// be larger than the one assigned.
        /// </summary>
        private Teilnahmestatus[]? OnlyTnStatusOrEquivalent
        {
            get { return _OnlyTnStatusOrEquivalent; }
            // Example: with WartetLikeAktiv and TimeLessNachbetreuung both on, assigning
            // [OhneStatus] stores [OhneStatus, Wartet, LehrgangsfremdAktiv,
            // LehrgangsfremdErfolgreich, LehrgangsfremdNichtErfolgreich] and clears the check
            // flag; with TimeLessNachbetreuung off it stores [OhneStatus, Wartet] and sets the
            // flag, because the three Lehrgangsfremd statuses are missing.
            set
            {
                if (value != null)
                {
                    // Waiting entries are only added when a status-less request is made and Wartet
                    // was not asked for explicitly, so the outer branch never adds a second
                    // Wartet.
                    if (App.DbSettings.WartetLikeAktiv && value.Contains(Teilnahmestatus.OhneStatus) && !value.Contains(Teilnahmestatus.Wartet))
                    {
                        if (App.DbSettings.TimeLessNachbetreuung)
                        {
                            _NeedToCheckNachbearbeitung = false;
                            // Distinct is needed because the caller may already have listed some
                            // of the Lehrgangsfremd statuses.
                            _OnlyTnStatusOrEquivalent = value.Concat([Teilnahmestatus.Wartet, 
                                                                           Teilnahmestatus.LehrgangsfremdAktiv, 
                                                                           Teilnahmestatus.LehrgangsfremdErfolgreich, 
                                                                           Teilnahmestatus.LehrgangsfremdNichtErfolgreich])
                                                             .Distinct()
                                                             .ToArray();
                        }
                        else
                        {
                            // The flag is set as soon as any one of the three Lehrgangsfremd
                            // statuses is missing from the request; only a request holding all
                            // three clears it.
                            _NeedToCheckNachbearbeitung = !value.Contains(Teilnahmestatus.LehrgangsfremdAktiv) ||
                                                          !value.Contains(Teilnahmestatus.LehrgangsfremdErfolgreich) ||
                                                          !value.Contains(Teilnahmestatus.LehrgangsfremdNichtErfolgreich);
                            // No Distinct here: the outer condition guarantees Wartet is not yet
                            // in value, so the only added entry cannot be a duplicate.
                            _OnlyTnStatusOrEquivalent = value.Concat([Teilnahmestatus.Wartet])
                                                             .ToArray();
                        }
                    }
                    else
                    {
                        //Tn-Liste ohne Warteliste-ok
                        if (App.DbSettings.TimeLessNachbetreuung && value.Contains(Teilnahmestatus.OhneStatus))
                        {
                            _NeedToCheckNachbearbeitung = false;
                            _OnlyTnStatusOrEquivalent = value.Concat([Teilnahmestatus.LehrgangsfremdAktiv,
                                                                           Teilnahmestatus.LehrgangsfremdErfolgreich,
                                                                           Teilnahmestatus.LehrgangsfremdNichtErfolgreich])
                                                             .Distinct()
                                                             .ToArray();
                        }
                        else
                        {
                            // Example: TimeLessNachbetreuung off and [OhneStatus] gives true;
                            // [Wartet] alone gives false because OhneStatus is not requested.
                            _NeedToCheckNachbearbeitung = value.Contains(Teilnahmestatus.OhneStatus) &&
                                                          (!value.Contains(Teilnahmestatus.LehrgangsfremdAktiv) ||
                                                           !value.Contains(Teilnahmestatus.LehrgangsfremdErfolgreich) ||
                                                           !value.Contains(Teilnahmestatus.LehrgangsfremdNichtErfolgreich));
                            // ToArray stores a new array, so later changes to the caller's array
                            // do not alter the stored set.
                            _OnlyTnStatusOrEquivalent = value.ToArray();
                        }
                    }
                }
                else
                {
                    // Null means no status restriction and skips every expansion; the check flag
                    // keeps its previous value.
                    _OnlyTnStatusOrEquivalent = value;
                }
            }
        }

        /// <summary>
        /// Direktzugriff auf VM
        /// </summary>
        private readonly TeilnehmerPageViewModel ViewModel;


        /// <summary>
        /// Page-Initialisierung
        /// </summary>
        public TeilnehmerPage()
        {
            // The view model exists before InitializeComponent so the markup binds to it;
            // InitializeComponent in turn must run before the column helpers below, because they
            // add columns to TeilnehmerGrid created there.
            DataContext = ViewModel = new TeilnehmerPageViewModel();
            InitializeComponent();
            Loaded += TnPageLoaded;
            _Modus = null;
            AddReferenzNrFieldsToFieldlayout();
            // Subscribes to the shared filter list; Clear detaches the handler again so the page
            // is not kept alive by that list.
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete += Filterchanged;
        }

        /// <summary>
        /// Page-Initialisierung
        /// </summary>
        public TeilnehmerPage(bool useFilter) : this()
        {
            // Only this constructor (and the one chaining to it) adds the hidden contact, cost
            // bearer and supervisor columns, and only for an unfiltered list.
            _UseFilter = useFilter;
            if (!useFilter)
            {
                AddAuftragFieldToFieldlayout(true);
                AddFurtherTnDataFieldsToFieldLayout();
                AddKostenträgerFieldsToFieldLayout();
                AddBetreuerFieldsToFieldLayout();
            }
        }

        /// <summary>
        /// Page-Initialisierung
        /// </summary>
        public TeilnehmerPage(int[] ExceptTnIDs) : this()
        {
            // Forces an unfiltered list that excludes the given persons; unlike
            // TeilnehmerPage(bool) it adds none of the extra hidden columns.
            _UseFilter = false;
            _ExceptTnIDs = ExceptTnIDs;
            AddAuftragFieldToFieldlayout(true);
        }

        /// <summary>
        /// Page-Initialisierung
        /// </summary>
        public TeilnehmerPage(int[] ExceptTnIDs, bool UseFilter) : this(UseFilter)
        {
            _ExceptTnIDs = ExceptTnIDs;
        }

        /// <summary>
        /// Page-Initialisierung
        /// </summary>
        public TeilnehmerPage(int AuftragsID) : this()
        {
            // A fixed single order; passing 0 shows the order name column, since rows may then
            // come from several orders.
            base.HelpUrl = "Auftrag";
            _IDs = [AuftragsID];
            AddAuftragFieldToFieldlayout(AuftragsID == 0);
        }

        /// <summary>
        /// When ActAuftrag is true the given AuftragsID is ignored: _IDs stays null until
        /// LoadDataAsyncBegin fills in the active order, and the person filter is switched off.
        /// </summary>
        public TeilnehmerPage(int AuftragsID, bool ActAuftrag) : this()
        {
            base.HelpUrl = "Auftrag";
            this.ActAuftrag = ActAuftrag;
            if (!ActAuftrag)
                _IDs = [AuftragsID];
            else
            {
                _UseFilter = false;
                NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
            }
            // The order name column is shown only for a fixed order with ID 0; a page following
            // the active order hides the names.
            AddAuftragFieldToFieldlayout(!ActAuftrag && AuftragsID == 0);
        }

        /// <summary>
        /// Same as the two-argument form plus the flag that is passed to ViewModel.LoadData.
        /// </summary>
        public TeilnehmerPage(int AuftragsID, bool ActAuftrag, bool NeedsEmawAktiv) : this()
        {
            base.HelpUrl = "Auftrag";
            _NeedsEmawAktiv = NeedsEmawAktiv;
            this.ActAuftrag = ActAuftrag;
            if (!ActAuftrag)
                _IDs = [AuftragsID];
            else
            {
                _UseFilter = false;
                NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
            }
            AddAuftragFieldToFieldlayout(!ActAuftrag && AuftragsID == 0);
        }

        /// <summary>
        /// Page-Initialisierung
        /// </summary>
        public TeilnehmerPage(int AuftragsID, int[] ExceptTvIDs) : this()
        {
            // Restricts to one order and drops the listed participations from the result.
            base.HelpUrl = "Auftrag";
            _IDs = [AuftragsID];
            _ExceptTvIDs = ExceptTvIDs;
            AddAuftragFieldToFieldlayout(AuftragsID == 0);
        }

        /// <summary>
        /// Page-Initialisierung
        /// </summary>
        public TeilnehmerPage(int AuftragsID, int[] ExceptTvIDs, Teilnahmestatus[] OnlyTnStatusOrEquivalent) : this()
        {
            // The assignment goes through the property setter, so the stored status set and the
            // check flag are already widened here.
            base.HelpUrl = "Auftrag";
            _IDs = [AuftragsID];
            _ExceptTvIDs = ExceptTvIDs;
            this.OnlyTnStatusOrEquivalent = OnlyTnStatusOrEquivalent;
            AddAuftragFieldToFieldlayout(AuftragsID == 0);
        }

        /// <summary>
        /// Page-Initialisierung für Importe mit IDs-Array!
        /// </summary>
        public TeilnehmerPage(int[] IDs, GruppenZuordnung Modus, GruppenArt Art, int[] tnids, int[] tvids) : this()
        {
            // Import mode: several order IDs plus exclusion lists; _UseFilter keeps its default of
            // true.
            _Modus = Modus;
            _Art = Art;
            _IDs = IDs;
            _ExceptTnIDs = tnids;
            _ExceptTvIDs = tvids;
            // The order column is shown only for person kinds that are booked into orders.
            if (Art == GruppenArt.Teilnehmer || Art == GruppenArt.Bewerber)
                AddAuftragFieldToFieldlayout(true);
        }

        /// <summary>
        /// Berechtigungssystem
        /// </summary>
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard, string PageTitle)
        {
            // Static variant used before an instance exists: only a page titled with AuftragTitel
            // is treated as order-bound.
            if (PageTitle == AuftragTitel)
                return PageRightZuständigkeitart.Auftrag;
            else
                return PageRightZuständigkeitart.KEIN_AUFTRAG;
        }

        /// <summary>
        /// Berechtigungssystem
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Instance variant: only a page following the active order is order-bound, regardless
            // of _IDs.
            if (ActAuftrag)
                return PageRightZuständigkeitart.Auftrag;
            else
                return PageRightZuständigkeitart.KEIN_AUFTRAG;
        }

        /// <summary>
        /// Wurde der Filter geändert?
        /// </summary>
        private void Filterchanged(object sender, TnFilterListe.ListLoadedEventArgs e)
        {
            // Reloads only when the person list itself changed and this page depends on it: filter
            // on, import mode, or the all-orders list with a single ID of 0.
            if (e.TeilnehmerChanged)
            {
                if (_UseFilter || _Modus != null || (_IDs != null && _IDs.Length == 1 && _IDs.ElementAtOrDefault(0) == 0))
                {
                    // Pending changes are saved first; if saving fails or is refused the list is
                    // left as it is.
                    if (base.SavePage(false, false))
                    {
                        // A hidden page only sets Init, as NavigatedTo does after changing its
                        // state, instead of loading at once.
                        if (this.IsVisible)
                            RefreshData(null, true);
                        else
                            Init = true;
                    }
                }
            }
        }

        /// <summary>
        /// Aufräumen...
        /// </summary>
        protected override void Clear()
        {
            // The filter list may already be gone during teardown, so the unsubscribe is guarded
            // before base cleanup runs.
            if (TeilnehmerFilter.TnFilterListe != null)
                TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= Filterchanged;
            base.Clear();
        }

        /// <summary>
        /// Zum FieldLayout muss ein Feld für den Auftrag zugefügt werden?!
        /// </summary>
        void AddAuftragFieldToFieldlayout(bool ShowAuftragName)
        {
            // Only sets view model flags; the column itself is bound in the markup, so these two
            // values decide whether it and the order name are visible.
            ViewModel.HideAuftrag = false;
            ViewModel.ShowAuftragName = ShowAuftragName;
        }

        /// <summary>
        /// Das Feld für den Auftrag wird im FieldLayout ausgeblendet
        /// </summary>
        void RemoveAuftragFieldFromFieldlayout()
        {
            // Hides the order column and its name together, leaving both flags in the state a
            // filtered all-persons list uses.
            ViewModel.HideAuftrag = true;
            ViewModel.ShowAuftragName = false;
        }

        /// <summary>
        /// Adds one visible string column per person reference number type; the binding path "[ID]"
        /// goes through TeilnehmerAnschrift's int indexer, so for a type with ID 7 the column shows
        /// row[7], the first non-deleted value of that type.
        /// </summary>
        private void AddReferenzNrFieldsToFieldlayout()
        {
            foreach (Referenznummerarten referenznummerarten in Listings.ReferenzNrArten.Where(r => r.IstPerson))
            {
                GridColumn c = new()
                {
                    UnboundType = UnboundColumnType.String,
                    Header = referenznummerarten.Kurzname,
                    HeaderToolTip = referenznummerarten.Bezeichnung,
                    Width = 90,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings() { HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center },
                    Binding = new Binding("[" + referenznummerarten.ID + "]") { Mode = BindingMode.OneWay },
                };
                TeilnehmerGrid.Columns.Add(c);
            }
        }

        /// <summary>
        /// Extra columns start hidden and are left out of the column chooser; each is also recorded
        /// in ViewModel.CustomAddedColumns, and FieldName binds it to the TeilnehmerAnschrift
        /// property of the same name.
        /// </summary>
        private void AddGridColumn(string header, string headertooltip, string fieldname, int width = 150, UnboundColumnType type = UnboundColumnType.String, string? styleName = null)
        {
            GridColumn c = new()
            {
                UnboundType = type,
                Header = header,
                HeaderToolTip = headertooltip,
                FieldName = fieldname,
                Width = width,
                Visible = false,
                ShowInColumnChooser = false,
            };

            // Integer columns get NumericColumnStyle; any non-empty styleName applies the
            // TextCenterColumnStyle resource, and FindResource throws if the key cannot be found.
            if (type == UnboundColumnType.Integer)
                c.Style = base.FindResource("NumericColumnStyle") as Style;
            else if(!string.IsNullOrEmpty(styleName))
                c.Style = base.FindResource("TextCenterColumnStyle") as Style;

            TeilnehmerGrid.Columns.Add(c);
            ViewModel.CustomAddedColumns.Add(c);
        }

        private void AddKostenträgerFieldsToFieldLayout()
        {
            // Field names match the cost bearer contact properties of TeilnehmerAnschrift.
            AddGridColumn("Ap Kostenträger", "Ap Kostenträger", "NameApKostenträger");
            AddGridColumn("E-Mail Ap Kostenträger", "E-Mail Ap Kostenträger", "EmailApKostenträger");
            AddGridColumn("Telefon Ap Kostenträger", "Telefon Ap Kostenträger", "TelefonApKostenträger");
            AddGridColumn("Mobiltelefon Ap Kostenträger", "Mobiltelefon Ap Kostenträger", "MobilApKostenträger");
        }

        private void AddBetreuerFieldsToFieldLayout()
        {
            // Primary supervisor and course supervision columns, bound to the matching
            // TeilnehmerAnschrift properties.
            AddGridColumn("Primärer Betreuer", "Primärer Betreuer", "NamePrimärerBetreuer");
            AddGridColumn("E-Mail Primärer Betreuer", "E-Mail Primärer Betreuer", "EmailPrimärerBetreuer");
            AddGridColumn("Telefon Primärer Betreuer", "Telefon Primärer Betreuer", "TelefonPrimärerBetreuer");
            AddGridColumn("Mobiltelefon Primärer Betreuer", "Mobiltelefon Primärer Betreuer", "MobilPrimärerBetreuer");
            AddGridColumn("Maßnahmebetreuung", "Maßnahmebetreuung", "NameMaßnahmebetreuer");
            AddGridColumn("Ap Maßnahmebetreuung", "Ap Maßnahmebetreuung", "NameApMaßnahmebetreuer");
            AddGridColumn("E-Mail Ap Maßnahmebetreuung", "E-Mail Ap Maßnahmebetreuung", "EmailApMaßnahmebetreuer");
            AddGridColumn("Telefon Ap Maßnahmebetreuung", "Telefon Ap Maßnahmebetreuung", "TelefonApMaßnahmebetreuer");
            AddGridColumn("Mobiltelefon Ap Maßnahmebetreuung", "Mobiltelefon Ap Maßnahmebetreuung", "MobilApMaßnahmebetreuer");
        }

        private void AddFurtherTnDataFieldsToFieldLayout()
        {
            // Alter is an integer column and so gets the numeric style; Auftragstyp is narrower
            // and centred through styleName.
            AddGridColumn("Alter", "Alter des Tn", "Alter", 50, UnboundColumnType.Integer);
            AddGridColumn("E-Mail Tn", "E-Mail Tn", "EmailTn");
            AddGridColumn("Telefon Tn", "Telefon Tn", "TelefonTn");
            AddGridColumn("Mobiltelefon Tn", "Mobiltelefon Tn", "MobilTn");
            AddGridColumn("Auftragstyp", "Auftragstyp", "Auftragstyp", 100, styleName: "TextCenterColumnStyle");
        }

        /// <summary>
        /// Wird vom Framework bei der Navigation aufgerufen
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            // Without parameters the page becomes the default filtered list of all persons; the
            // state is reset only if any field differs from that default, so returning to an
            // unchanged page does not reload it.
            if (Params.Length == 0)
            {
                if ( _Modus != null || _NeedsEmawAktiv || _IDs != null ||
                    OnlyTnStatusOrEquivalent != null ||
                    _Art != GruppenArt.Offen ||
                    _ExceptTvIDs.Any() ||
                    _ExceptTnIDs.Any() ||
                    _UseFilter == false
                )
                {
                    _Modus = null;
                    _IDs = null;
                    _Art = GruppenArt.Offen;
                    _ExceptTnIDs = [];
                    _ExceptTvIDs = [];
                    _UseFilter = true;
                    _NeedsEmawAktiv = false;
                    OnlyTnStatusOrEquivalent = null;
                    // Unlike the other branches, this one always hides the order column because
                    // the filter is switched on.
                    RemoveAuftragFieldFromFieldlayout();
                    NeededTnStatus = NeededTnTeilnahmestatus.None;
                    Init = true;
                }
            }
            else if (Params.Length == 1)
            {
                // Mirrors TeilnehmerPage(bool) but does not add the extra hidden columns; it
                // resets if the requested filter setting differs or any other scope field is set.
                if (Params[0] is bool)
                {
                    if (_Modus != null || _NeedsEmawAktiv || _IDs != null ||
                        OnlyTnStatusOrEquivalent != null ||
                        _Art != Raldero.Types.Enums.GruppenArt.Offen ||
                        _ExceptTvIDs.Any() ||
                        _ExceptTnIDs.Any() ||
                        (bool)Params[0] != _UseFilter
                    )
                    {
                        _Modus = null;
                        _IDs = null;
                        _Art = Raldero.Types.Enums.GruppenArt.Offen;
                        _ExceptTnIDs = [];
                        _ExceptTvIDs = [];
                        _UseFilter = (bool)Params[0];
                        _NeedsEmawAktiv = false;
                        OnlyTnStatusOrEquivalent = null;
                        if (_UseFilter)
                            RemoveAuftragFieldFromFieldlayout();
                        else
                            AddAuftragFieldToFieldlayout(true);
                        NeededTnStatus = NeededTnTeilnahmestatus.None;
                        Init = true;
                    }
                }
                else if (Params[0] is int)
                {
                    // Single fixed order: no reset only when the page already has exactly this one
                    // ID with the filter on and no other restriction; ElementAtOrDefault yields 0
                    // for an empty array.
                    if (_Modus != null || _NeedsEmawAktiv || !_UseFilter ||
                        OnlyTnStatusOrEquivalent != null ||
                        _IDs == null ||
                        _IDs.Length > 1 ||
                        _IDs.ElementAtOrDefault(0) != (int)Params[0] ||
                        _Art != GruppenArt.Offen ||
                        _ExceptTvIDs.Any() ||
                        _ExceptTnIDs.Any()
                    )
                    {
                        // The cast above and here requires a boxed int; other numeric types would
                        // throw InvalidCastException.
                        int id = (int)Params[0];
                        _Modus = null;
                        _IDs = [id];
                        _Art = GruppenArt.Offen;
                        _ExceptTnIDs = [];
                        _ExceptTvIDs = [];
                        _UseFilter = true;
                        _NeedsEmawAktiv = false;
                        OnlyTnStatusOrEquivalent = null;
                        AddAuftragFieldToFieldlayout(id == 0);
                        NeededTnStatus = NeededTnTeilnahmestatus.None;
                        Init = true;
                    }
                }
                else
                {
                    // Any other single argument is taken as an int[] of excluded persons; the page
                    // stays unchanged only if it is already unfiltered with the same non-empty
                    // exclusion list in the same order.
                    if (_Modus != null || _NeedsEmawAktiv || _IDs != null ||
                        OnlyTnStatusOrEquivalent != null ||
                        _Art != Raldero.Types.Enums.GruppenArt.Offen ||
                        _ExceptTvIDs.Any() ||
                        _UseFilter ||
                        !_ExceptTnIDs.Any() ||
                        !this.collectionEqual(_ExceptTnIDs, (int[])Params[0])
                    )
                    {
                        _Modus = null;
                        _IDs = null;
                        _Art = GruppenArt.Offen;
                        _ExceptTnIDs = (int[])Params[0];
                        _ExceptTvIDs = [];
                        _UseFilter = false;
                        _NeedsEmawAktiv = false;
                        OnlyTnStatusOrEquivalent = null;
                        AddAuftragFieldToFieldlayout(true);
                        NeededTnStatus = NeededTnTeilnahmestatus.None;
                        Init = true;
                    }
                }
            }
            else if (Params.Length == 2)
            {
                if (Params[0] is int)
                {
                    if (Params[1] is bool)
                    {
                        // Order-following request (ID, ActAuftrag): a consistent state has the
                        // filter set opposite to the flag, e.g. (5, true) needs ActAuftrag true
                        // and the filter off, while (5, false) needs ActAuftrag false, the filter
                        // on and _IDs [5]. After any load LoadDataAsyncBegin has filled _IDs for a
                        // following page, so the (ActAuftrag && _IDs != null) test is then true
                        // and this branch resets.
                        if (_Modus != null || _NeedsEmawAktiv || OnlyTnStatusOrEquivalent != null ||
                            _UseFilter == (bool)Params[1] || 
                            ActAuftrag != (bool)Params[1] ||
                            (ActAuftrag && _IDs != null) ||
                            (!ActAuftrag && (_IDs == null || _IDs.Length > 1 || _IDs.ElementAtOrDefault(0) != (int)Params[0])) ||
                            _Art != GruppenArt.Offen || _ExceptTnIDs.Any() || _ExceptTvIDs.Any())
                        {
                            _Modus = null;
                            // In following mode the passed ID is dropped and the active order is
                            // used at load time.
                            ActAuftrag = (bool)Params[1];
                            if (ActAuftrag)
                            {
                                _IDs = null;
                                _UseFilter = false;
                                NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
                            }
                            else
                            {
                                _IDs = [(int)Params[0]];
                                _UseFilter = true;
                                NeededTnStatus = NeededTnTeilnahmestatus.None;
                            }
                            _Art = GruppenArt.Offen;
                            _ExceptTnIDs = [];
                            _ExceptTvIDs = [];
                            _NeedsEmawAktiv = false;
                            OnlyTnStatusOrEquivalent = null;
                            // Shows order names only for a fixed order 0; a following page always
                            // has _IDs null here.
                            AddAuftragFieldToFieldlayout(_IDs != null && _IDs.Length == 1 && _IDs.ElementAtOrDefault(0) == 0);
                            Init = true;
                        }
                    }
                    else
                    {
                        // Fixed order plus excluded participations, compared element by element
                        // and in order.
                        if (_Modus != null || _NeedsEmawAktiv || _IDs == null ||
                            OnlyTnStatusOrEquivalent != null ||
                            _IDs.Length > 1 ||
                            _IDs.ElementAtOrDefault(0) != (int)Params[0] ||
                            _Art != Raldero.Types.Enums.GruppenArt.Offen ||
                            _ExceptTnIDs.Any() ||
                            !this.collectionEqual(_ExceptTvIDs, (int[])Params[1]) ||
                            !_UseFilter
                        )
                        {
                            int id = (int)Params[0];
                            _Modus = null;
                            _IDs = [id];
                            _Art = GruppenArt.Offen;
                            _ExceptTnIDs = [];
                            _ExceptTvIDs = (int[])Params[1];
                            _UseFilter = true;
                            _NeedsEmawAktiv = false;
                            OnlyTnStatusOrEquivalent = null;
                            AddAuftragFieldToFieldlayout(id == 0);
                            NeededTnStatus = NeededTnTeilnahmestatus.None;
                            Init = true;
                        }
                    }
                }
                else
                {
                    // Excluded persons plus an explicit filter setting, the navigation form of
                    // TeilnehmerPage(int[], bool) without the extra columns.
                    if (_Modus != null || _NeedsEmawAktiv || OnlyTnStatusOrEquivalent != null ||
                        _IDs != null ||
                        _Art != Raldero.Types.Enums.GruppenArt.Offen ||
                        _ExceptTvIDs.Any() ||
                        !this.collectionEqual(_ExceptTnIDs, (int[])Params[0]) ||
                        _UseFilter != (bool)Params[1]
                    )
                    {
                        _Modus = null;
                        _IDs = null;
                        _Art = GruppenArt.Offen;
                        _ExceptTnIDs = (int[])Params[0];
                        _ExceptTvIDs = [];
                        _UseFilter = (bool)Params[1];
                        _NeedsEmawAktiv = false;
                        OnlyTnStatusOrEquivalent = null;
                        if (_UseFilter)
                            RemoveAuftragFieldFromFieldlayout();
                        else
                            AddAuftragFieldToFieldlayout(true);
                        NeededTnStatus = NeededTnTeilnahmestatus.None;
                        Init = true;
                    }
                }
            }

            else if (Params.Length == 3)
            {
                // Three arguments are either (ID, ActAuftrag, NeedsEmawAktiv) or (ID, excluded
                // participations, statuses); the second element's type tells them apart, and
                // Convert.ToInt32 accepts any boxed numeric ID.
                if (Params[1] is bool)
                {
                    if (_Modus != null || _NeedsEmawAktiv != (bool)Params[2] || OnlyTnStatusOrEquivalent != null ||
                        _UseFilter == (bool)Params[1] || 
                        ActAuftrag != (bool)Params[1] ||
                        (ActAuftrag && _IDs != null) ||
                        (!ActAuftrag && (_IDs == null || _IDs.Length > 1 || _IDs.ElementAtOrDefault(0) != Convert.ToInt32(Params[0]))) ||
                        _Art != GruppenArt.Offen || _ExceptTnIDs.Any() || _ExceptTvIDs.Any())
                    {
                        _Modus = null;
                        ActAuftrag = (bool)Params[1];
                        if (ActAuftrag)
                        {
                            _IDs = null;
                            _UseFilter = false;
                            NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
                        }
                        else
                        {
                            _IDs = [Convert.ToInt32(Params[0])];
                            _UseFilter = true;
                            NeededTnStatus = NeededTnTeilnahmestatus.None;
                        }
                        _Art = GruppenArt.Offen;
                        _ExceptTnIDs = [];
                        _ExceptTvIDs = [];
                        _NeedsEmawAktiv = (bool)Params[2];
                        OnlyTnStatusOrEquivalent = null;
                        AddAuftragFieldToFieldlayout(_IDs != null && _IDs.Length == 1 && _IDs.ElementAtOrDefault(0) == 0);
                        Init = true;
                    }
                }
                else
                {
                    if (_Modus != null || _NeedsEmawAktiv || _IDs == null ||
                        _IDs.Length > 1 ||
                        _IDs.ElementAtOrDefault(0) != Convert.ToInt32(Params[0]) ||
                        _Art != Raldero.Types.Enums.GruppenArt.Offen ||
                        _ExceptTnIDs.Any() ||
                        !this.collectionEqual(_ExceptTvIDs, (int[])Params[1]) ||
                        OnlyTnStatusOrEquivalent == null ||
                        (!this.collectionEqual(OnlyTnStatusOrEquivalent.Select(x => (int)x).ToArray(), ((Teilnahmestatus[])Params[2]).Select(x => (int)x).ToArray())) ||
                        !_UseFilter
                    )
                    {
                        int id = Convert.ToInt32(Params[0]);
                        _Modus = null;
                        _IDs = [id];
                        _Art = GruppenArt.Offen;
                        _ExceptTnIDs = [];
                        _ExceptTvIDs = (int[])Params[1];
                        _UseFilter = true;
                        _NeedsEmawAktiv = false;
                        // ToArray copies the passed array; the property setter then widens it with
                        // the database settings.
                        OnlyTnStatusOrEquivalent = ((Teilnahmestatus[])Params[2]).ToArray();
                        AddAuftragFieldToFieldlayout(id == 0);
                        NeededTnStatus = NeededTnTeilnahmestatus.None;
                        Init = true;
                    }
                }
            }

            else if (Params.Length > 4)
            {
                // More than four arguments mean import mode (IDs, Modus, Art, excluded persons,
                // excluded participations); coming from a normal list, _Modus is null and a reset
                // always follows. A four-element array matches no branch and leaves the state
                // unchanged.
                if (_Modus == null || _NeedsEmawAktiv || !_UseFilter || OnlyTnStatusOrEquivalent != null ||
                    _Modus != (GruppenZuordnung)Params[1] || _Art != (GruppenArt)Params[2] || _IDs == null ||
                    !this.collectionEqual(_IDs, (int[])Params[0]) ||
                    !this.collectionEqual(_ExceptTnIDs, (int[])Params[3]) ||
                    !this.collectionEqual(_ExceptTvIDs, (int[])Params[4])
                )
                {
                    _Modus = (GruppenZuordnung)Params[1];
                    _IDs = (int[])Params[0];
                    _Art = (GruppenArt)Params[2];
                    _ExceptTnIDs = (int[])Params[3];
                    _ExceptTvIDs = (int[])Params[4];
                    _UseFilter = true;
                    _NeedsEmawAktiv = false;
                    OnlyTnStatusOrEquivalent = null;
                    // As in the import constructor, only participant and applicant groups show the
                    // order column.
                    if (_Art == GruppenArt.Teilnehmer || _Art == GruppenArt.Bewerber)
                        AddAuftragFieldToFieldlayout(true);
                    else
                        RemoveAuftragFieldFromFieldlayout();
                    NeededTnStatus = NeededTnTeilnahmestatus.None;
                    Init = true;
                }
            }
        }

        /// <summary>
        /// Page hat geladen, sucheingabefokus setzen
        /// </summary>
        private void TnPageLoaded(object sender, RoutedEventArgs e)
        {
            // The grid's search control may not exist yet, so focus is set only when it is
            // present.
            if (TableView.SearchControl != null)
            {
                TableView.SearchControl.Focus();
            }
        }

        /// <summary>
        /// Compares two arrays element by element and in order, e.g. [1,2] against [2,1] gives
        /// false; both arrays must be non-null, and equal lengths keep the second enumerator in
        /// step with the first.
        /// </summary>
        private bool collectionEqual(int[]? list1, int[]? list2)
        {
            if(list1.Length != list2.Length)
                return false;
            else
            {
                IEnumerator enl1 = list1.GetEnumerator();
                IEnumerator enl2 = list2.GetEnumerator();
                while(enl1.MoveNext())
                {
                    enl2.MoveNext();
                    // object.Equals compares the boxed ints by value, not by reference.
                    if (!object.Equals(enl1.Current, enl2.Current))
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Die Methode aktiviert das Aktionsmenue der Page
        /// </summary>
        protected override void ActivateActionMenu()
        {
            // Menu items are added in this order; the BAMF entry appears only for a page following
            // the active order.
            AddMenuItem(CloseAndSaveActionMenu, "Schließen");
            AddMenuItem(AddCommand, "Neuer Tn...", Icons.B16_person_add, true);
            if (ActAuftrag)
                AddMenuItem(AddCommand, "BAMF", "Neue(n) Tn holen...", "BAMF");
            // && binds tighter than ||: the booking entries appear for a following page or for
            // exactly one fixed order outside import mode, and only when the page is not modal.
            if (ActAuftrag || (_IDs?.Length ?? 0) == 1 && _Modus == null)
            {
                if (!this.IsModal)
                {
                    AddMenuItem(TnWizCommand, "Weitere Tn einbuchen...", Icons.B16_add_user);
                    AddMenuItem(TvWizCommand, "Teilnahme-Assistent starten", Icons.B16_users, false, IconColors.Accent);
                }
            }
            else if (!this.IsModal && !_UseFilter && _IDs == null)
            {
                AddMenuItem(TvWizCommand, "Teilnahme-Assistent starten", Icons.B16_users, false, IconColors.Accent);
            }
            AddMenuItem(ExportCommand, "EXCELTemplate", "Mit Excel-Vorlage öffnen...", "FileTyp_Excel");
        }

        private void ExcelTemplateExport()
        {
            // The order for the template is the page's fixed or followed order, else the active
            // order, else the one order all rows share.
            int? auftragID = AuftragContainer.HasAuftrag ? AuftragContainer.AktivAuftragID : null;

            // A following page takes the ID that LoadDataAsyncBegin put into _IDs; a fixed single
            // order other than 0 takes that ID, e.g. _IDs [12] gives 12.
            if (ActAuftrag || (_Modus == null && _IDs?.Length == 1 && _IDs[0] != 0)) { auftragID = _IDs.First(); }

            // Missing order IDs are grouped as 0, so rows that all lack an order also count as one
            // group and leave auftragID null; an empty list yields no group and skips this step.
            if (auftragID == null && ViewModel.Teilnehmer.GroupBy(x => x.AuftragID ?? 0).Count() == 1)
                auftragID = ViewModel.Teilnehmer.First().AuftragID;

            ViewModel.ExcelTemplateExport(AufträgeManager.LoadAuftragData(auftragID), null, ViewModel: ViewModel);
        }

        private void ExportCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only the EXCELTemplate parameter is handled; for any other or null parameter
            // CanExecute keeps its default of false, so the Executed handler never gets a null
            // parameter.
            if(e.Parameter?.ToString() == "EXCELTemplate")
                e.CanExecute = ViewModel != null;
        }

        private void ExportCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the EXCELTemplate case does anything; other parameters are ignored.
            switch (e.Parameter.ToString())
            {
                case "EXCELTemplate":
                    ExcelTemplateExport();
                    break;

                default:
                    break;
            }
        }

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The BAMF path opens the lookup wizard and hands every created or updated person ID
            // to the booking wizard, each paired with a null participation ID.
            if (e.Parameter?.ToString() == "BAMF")
            {
                this.LoadAssistent.SetBusy("Warte auf Abschluss der Tn-Auskunft...", true);
                TeilnehmerAuskunftWizard wizard = new(true);
                wizard.ShowDialog();
                if (wizard.IsNewTnCreatedOrUpdated)
                {
                    var newoptns = wizard.NewOrUpdatedTnID.Select(x => (x, (int?)null)).ToArray();
                    this.AddTnToActAuftrag(newoptns);
                }
                // Busy state is cleared after the dialog has closed and the booking wizard has
                // returned.
                this.LoadAssistent.IsBusy = false;
            }
            else
            {
                LoadAssistent.SetBusy("Tn-Assistent gestartet", true);
                // The normal path creates one new participant; only a dialog result of true books
                // it, and the finally block clears the busy state even if booking throws.
                NeuerTeilnehmerWizardWindow wizard = new(typeof(Teilnehmer));
                try
                {
                    if (wizard.ShowDialog() == true)
                    {
                        var newoptns = new PersonenBase[] { wizard.NewTn }.Select(x => (x.ID, (int?)null)).ToArray();
                        this.AddTnToActAuftrag(newoptns);
                    }
                }
                finally
                {
                    LoadAssistent.IsBusy = false;
                }
            }
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The plain command (null parameter) is always enabled; the BAMF variant needs a
            // following page whose active order type has InGeUnterstuetzung set.
            e.CanExecute = e.Parameter == null || (e.Parameter.ToString() == "BAMF" && ActAuftrag && AuftragContainer.AktivAuftrag?.Typ?.InGeUnterstuetzung == true);
        }

        private void TnWizCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens this page type as a selection dialog; a null result means nothing was chosen
            // and nothing is booked.
            var SelectedTnAnschriften = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Tn auswählen (Listeninhalt gem. Personenfilter)", true);
            if (SelectedTnAnschriften != null)
            {
                // Selected persons are paired with a null participation ID, so the wizard books
                // them rather than editing existing participations.
                var tnids = SelectedTnAnschriften.Select(x => (x.ID, (int?)null)).ToArray();
                AddTnToActAuftrag(tnids);
            }
        }

        private void AddTnToActAuftrag((int, int?)[] TnIDs)
        {
            // An empty ID list only clears the wait cursor and busy state.
            if (TnIDs.Any())
            {
                int? auftragID = AuftragContainer.HasAuftrag ? AuftragContainer.AktivAuftragID : null;
                // A following page uses the active order ID stored in _IDs by the last load
                // instead of the container value.
                if (ActAuftrag) auftragID = _IDs.First();

                LoadAssistent.SetBusy("Warte auf Abschluss des Teilnahme-Assistenten...", true);
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    TeilnahmeManager.StartTnWizard(TnIDs, auftragID, true);
                }
                catch (Exception)
                {
                    // The exception is passed on unchanged after the finally block has cleared the
                    // busy state and queued a refresh.
                    throw;
                }
                finally
                {
                    LoadAssistent.IsBusy = false;
                    // The refresh is queued on the dispatcher, so it runs after the current
                    // command handler has returned.
                    Dispatcher.BeginInvoke(new Action(() => { this.RefreshData(null); }));
                }
            }
            else
            {
                Mouse.OverrideCursor = null;
                LoadAssistent.IsBusy = false;
            }
        }

        private void TnWizCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same condition as the menu entry for this command in ActivateActionMenu.
            e.CanExecute = ActAuftrag || (_IDs?.Length ?? 0) == 1 && _Modus == null;
        }


        /// <summary>
        /// TeilnahmeWizard einblenden
        /// </summary>
        private void TvWizCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            int? AuftragID;
            // Order choice: a following page uses the active order, a fixed list its single ID
            // (Single throws if there are several), otherwise the selection's order when all
            // selected rows share one, e.g. rows of orders 3 and 3 give 3, rows of 3 and 4 give
            // null.
            if (!ActAuftrag)
                if (_IDs == null || !_IDs.Any())
                    if (((IEnumerable)TeilnehmerGrid.SelectedItems).OfType<TeilnehmerAnschrift>().Select(x => x.AuftragID).Distinct().Count() != 1)
                        AuftragID = null;
                    else
                        AuftragID = ((IEnumerable)TeilnehmerGrid.SelectedItems).OfType<TeilnehmerAnschrift>().Select(x => x.AuftragID).First();
                else
                    AuftragID = _IDs.Single();
            else
                AuftragID = AuftragContainer.AktivAuftragID;

            LoadAssistent.SetBusy("Teilnahme-Assistent gestartet...", true);

            // With a known order only selected rows of that order are passed, each with its
            // participation ID; without one all selected rows are passed.
            var optns = !AuftragID.HasValue ? ((IEnumerable)TeilnehmerGrid.SelectedItems).OfType<TeilnehmerAnschrift>().Select(tv => new { tv.TvID, tv.ID }).ToArray() : ((IEnumerable)TeilnehmerGrid.SelectedItems).OfType<TeilnehmerAnschrift>().Where(tv => tv.AuftragID == AuftragID).Select(tv => new { tv.TvID, tv.ID }).ToArray();
            // When no row qualifies, only the cursor and busy state are reset and no wizard
            // starts.
            if (optns.Any())
            {
                try
                {
                    TeilnahmeManager.StartTnWizard(optns.Select(x => (x.ID, x.TvID)).ToArray(), AuftragID, true);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    LoadAssistent.IsBusy = false;
                    Dispatcher.BeginInvoke(new Action(() => { this.RefreshData(null); }));
                }
            }
            else
            {
                Mouse.OverrideCursor = null;
                LoadAssistent.IsBusy = false;
            }
        }

        private void TvWizCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is enabled only in the same scopes that offer it in the menu, and only
            // while at least one TeilnehmerAnschrift row is selected.
            if (ActAuftrag || (((_IDs?.Length ?? 0) == 1 && _Modus == null) || (!this.IsModal && !_UseFilter && _IDs == null)))
                e.CanExecute = TeilnehmerGrid?.SelectedItems?.OfType<TeilnehmerAnschrift>().Any() == true;
            else
                e.CanExecute = false;
        }


        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the person master data page for the current row, titled with first and last
            // name.
            MainModule.NavigateTo(typeof(SdPersonPage), [ViewModel.SelectedItem.ID], SdPersonPage.GetTitel($"{ViewModel.SelectedItem.Vorname} {ViewModel.SelectedItem.Nachname}"));
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled while no row is current, which keeps the navigation above from reading a
            // null SelectedItem.
            e.CanExecute = ViewModel != null && ViewModel.SelectedItem != null;
        }

        private void DblClickCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // In a modal page a double click selects the rows as the dialog result; otherwise it
            // opens the person for editing.
            if (this.IsModal)
                ModalReturnValue = this.GetReturnValue();
            else
                EditCommand.Execute(e.Parameter, this);
        }

        #region Loading Data

        /// <summary>
        /// Keine asynchrone Ladung, die Daten lädt das ViewModel.
        /// </summary>
        /// <param name="worker">Backgroundworker für die Asynchrone Verarbeitung</param>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Returns no data: the base class's background step is unused because
            // LoadDataAsyncBegin already started ViewModel.LoadData.
            return null;
        }

        /// <summary>
        /// Läd Informationen die während des LoadDataAsync erfasst wurden
        /// </summary>
        /// <param name="worker">Backgroundworker für die Asynchrone Verarbeitung</param>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        /// <summary>
        /// Informationen die in der LoadDataAsync erfasst wurden.... 
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error the user chooses: Cancel clears busy and ends, Retry returns false,
            // any other result ends with busy left set.
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Exclamation, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        break;

                    case MsgResult.Retry:
                        return false;

                    default:
                        break;
                }
            }
            else 
            {
                // A cancelled load leaves the busy state as it is.
                if (!Canceled)
                    ViewModel.ClearBusy();
            }
            return true;
        }

        /// <summary>
        /// Wird vor dem Laden im UI Thread aufgerufen...
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Picks the busy text first; the loading itself is started at the end of this method.
            if (_IDs == null)
                ViewModel.SetBusy("Teilnehmer werden vom Server abgerufen...");
            else
            {
                if (_Modus == null)
                {
                    // Order ID 0 with a non-participant filter loads other person kinds, so the
                    // text follows the filter's person type; a filter matching none of the three
                    // shows no text.
                    if (_IDs.First() == 0 && !TeilnehmerFilter.IsTeilnehmer())
                    {
                        if (TeilnehmerFilter.IsFälle())
                            ViewModel.SetBusy("Fälle werden vom Server abgerufen...");
                        else if (TeilnehmerFilter.IsMitarbeiter())
                            ViewModel.SetBusy("Mitarbeiter werden vom Server abgerufen...");
                        else if (TeilnehmerFilter.IsMitglieder())
                            ViewModel.SetBusy("Mitglieder werden vom Server abgerufen...");
                    }
                    else
                        ViewModel.SetBusy("Teilnehmer werden vom Server abgerufen...");
                }
                else
                {
                    // In import mode the shared person filter is switched to the kind matching
                    // _Art before loading, and only when it differs; a GruppenArt without a case
                    // sets neither filter nor text.
                    switch (_Art)
                    {
                        case GruppenArt.Teilnehmer:
                            if (TeilnehmerFilter.TnFilterListe.CurrentPersonType != PersonenFilterMode.Teilnehmer)
                                TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Teilnehmer;
                            ViewModel.SetBusy("Teilnehmer werden vom Server abgerufen...");
                            break;
                        case GruppenArt.Mitarbeiter:
                            if (TeilnehmerFilter.TnFilterListe.CurrentPersonType != PersonenFilterMode.Mitarbeiter)
                                TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Mitarbeiter;
                            ViewModel.SetBusy("Mitarbeiter werden vom Server abgerufen...");
                            break;
                        case GruppenArt.Mitglieder:
                            if (TeilnehmerFilter.TnFilterListe.CurrentPersonType != PersonenFilterMode.Mitglied)
                                TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Mitglied;
                            ViewModel.SetBusy("Mitglieder werden vom Server abgerufen...");
                            break;
                        case GruppenArt.Bewerber:
                            if (TeilnehmerFilter.TnFilterListe.CurrentPersonType != PersonenFilterMode.Fall)
                                TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Fall;
                            ViewModel.SetBusy("Fälle werden vom Server abgerufen...");
                            break;
                        default:
                            break;
                    }
                }
            }

            // A following page reads the active order at each load, so a changed active order is
            // picked up by the next refresh.
            if (ActAuftrag)
                _IDs = [AuftragContainer.AktivAuftragID];

            // All scope fields go to the view model in one call; this is the only place this page
            // starts a data load.
            ViewModel.LoadData(_IDs, _UseFilter, _ExceptTnIDs, _NeedsEmawAktiv, _Modus, _ExceptTvIDs, _Art, OnlyTnStatusOrEquivalent, _NeedToCheckNachbearbeitung);

            return true;
        }
        #endregion

        #region Speicherung

        /// <summary>
        /// Datenspeicherung
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The lock scope stays held for the whole retry loop, including while the error dialog
            // is open.
            using (dbLock.EnterScope())
            {
                while (true)
                {
                    ViewModel.SetBusy(Strings.BusySaveData);
                    try
                    {
                        // A cancelled save writes nothing and still reports success.
                        if (!Cancel)
                        {
                            // KursmeldungenPage is marked for reload before the changes are
                            // written.
                            MustReload(typeof(KursmeldungenPage));
                            db.SaveChanges();
                        }

                        ViewModel.ClearBusy();
                        return true;
                    }
                    catch(Exception ex) 
                    {
                        ViewModel.ClearBusy();
                        // Ignore reports success without saving, Cancel reports failure, and Retry
                        // (the only other button) runs the loop again.
                        switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Exclamation, MsgResult.Cancel, ex))
                        {
                            case MsgResult.Ignore:
                                return true;
                            case MsgResult.Cancel:
                                return false;
                            default:
                                continue;
                        }
                    }
                }
            }
        }

        #endregion

        #region Speicherung (Modal)
        /// <summary>
        /// Modale Ergebnisübergabe
        /// </summary>
        public override object GetReturnValue()
        {
            // Returns every selected row in selection order; without a multi-selection it falls
            // back to the current row as a one-item list, or null when there is none.
            if (TeilnehmerGrid?.SelectedItems != null && TeilnehmerGrid?.SelectedItems.Count > 0)
            {
                LinkedList<TeilnehmerAnschrift> items = new LinkedList<TeilnehmerAnschrift>();
                foreach (var item in ((IEnumerable)TeilnehmerGrid.SelectedItems).OfType<TeilnehmerAnschrift>())
                    items.AddLast(item);

                return items;
            }
            else
            {
                if (ViewModel?.SelectedItem != null)
                    return new List<TeilnehmerAnschrift>() {ViewModel.SelectedItem};
                else
                    return null;
            }
        }
        #endregion

        #region Print

        /// <summary>
        /// Column heading and width for the report header; Print gives every field a width of 100.
        /// </summary>
        private struct PrintTableField
        {
            public string Überschrift { get; set; }
            public double Breite { get; set; }
        }

        /// <summary>
        /// Heading definitions for the report's Kopfzeile, one field per printed column.
        /// </summary>
        private class PrintTableHeaderElement
        {
            public PrintTableField Anrede { get; set; }
            public PrintTableField Vorname { get; set; }
            public PrintTableField Nachname { get; set; }
            public PrintTableField Straße { get; set; }
            public PrintTableField PLZ { get; set; }
            public PrintTableField Ort { get; set; }
            public PrintTableField Aktenzeichen { get; set; }
            public PrintTableField BA_Kundennummer { get; set; }
            public PrintTableField BAMF_Aktenzeichen { get; set; }
            public PrintTableField Debitorennummer { get; set; }
            public PrintTableField Kreditorennummer { get; set; }
            public PrintTableField Kundennummer { get; set; }
            public PrintTableField Personalnummer { get; set; }
        }

        /// <summary>
        /// One printed row: address and reference numbers as text, plus the order's schedule and
        /// lesson contents repeated on every row.
        /// </summary>
        private class PrintTableElement
        {
            public string Anrede { get; set; }
            public string Vorname { get; set; }
            public string Nachname { get; set; }
            public string Straße { get; set; }
            public string PLZ { get; set; }
            public string Ort { get; set; }
            public string Aktenzeichen { get; set; }
            public string BA_Kundennummer { get; set; }
            public string BAMF_Aktenzeichen { get; set; }
            public string Debitorennummer { get; set; }
            public string Kreditorennummer { get; set; }
            public string Kundennummer { get; set; }
            public string Personalnummer { get; set; }
            public Lehrpläne Ablaufplan { get; set; }
            public UnterrichteInhalte[] UnterrichteInhalte { get; set; }
        }

        /// <summary>
        /// Root object handed to the report; the navigation paths built in Print name its
        /// Teilnehmer and Kopfzeile members.
        /// </summary>
        private class PrintTable
        {
            public List<PrintTableElement> Teilnehmer { get; set; }
            public PrintTableHeaderElement Kopfzeile { get; set; }

            public Lehrpläne Ablaufplan { get; set; }
            public UnterrichteInhalte[] UnterrichteInhalte { get; set; }


            /// <summary>
            /// Both collections are created up front so Print can fill them without null checks.
            /// </summary>
            public PrintTable()
            {
                Teilnehmer = new List<PrintTableElement>();
                Kopfzeile = new PrintTableHeaderElement();
            }
        }

        /// <summary>
        /// Druckt die Übersicht der Teilnehmer
        /// </summary>
        /// <param name="Preview"></param>
        /// <param name="Design"></param>
        public override async void Print(bool Preview, bool Design)
        {
            EntityDataProvider.NavigationProperties Navigation;
            // The navigation tree tells the data provider which nested members of the print object
            // to expose: rows with their lesson contents and schedule, and the header fields.
            Navigation = new EntityDataProvider.NavigationProperties("Teilnehmerliste");

            var t = Navigation.Add("Teilnehmer");
            t.Add("UnterrichteInhalte");
            t.Add("Ablaufplan").Add("Inhalte");

            var h = Navigation.Add("Kopfzeile");
            h.Add("Anrede");
            h.Add("Titel");
            h.Add("Vorname");
            h.Add("Nachname");
            h.Add("Straße");
            h.Add("PLZ");
            h.Add("Ort");
            h.Add("Aktenzeichen");
            h.Add("BA_Kundennummer");
            h.Add("BAMF_Aktenzeichen");
            h.Add("Debitorennummer");
            h.Add("Kreditorennummer");
            h.Add("Kundennummer");
            h.Add("Personalnummer");

            // Reference number types are found by their Bezeichnung; a missing type yields ID 0,
            // and row[0] then returns the first non-deleted value with ArtID 0, or null.
            int PersonalnummerID = Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Personalnummer").Select(ra => ra.ID).FirstOrDefault();
            int KreditorennummerID = Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Kreditorennummer").Select(ra => ra.ID).FirstOrDefault();
            int KundennummerID = Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Kundennummer").Select(ra => ra.ID).FirstOrDefault();
            int DebitorennummerID = Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Debitorennummer").Select(ra => ra.ID).FirstOrDefault();
            int BAMF_Aktenzeichen = Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "BAMF-Aktenzeichen").Select(ra => ra.ID).FirstOrDefault();
            int BA_KundennummerID = Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "BA-Kundennummer").Select(ra => ra.ID).FirstOrDefault();
            int AktenzeichenID = Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Aktenzeichen").Select(ra => ra.ID).FirstOrDefault();

            var printobject = new PrintTable();

            //Header 
            printobject.Kopfzeile.Anrede = new PrintTableField() { Überschrift = "Anrede", Breite = 100 };
            printobject.Kopfzeile.Nachname = new PrintTableField() { Überschrift = "Nachname", Breite = 100 };
            printobject.Kopfzeile.Vorname = new PrintTableField() { Überschrift = "Vorname", Breite = 100 };
            printobject.Kopfzeile.Straße = new PrintTableField() { Überschrift = "Straße", Breite = 100 };
            printobject.Kopfzeile.PLZ = new PrintTableField() { Überschrift = "PLZ", Breite = 100 };
            printobject.Kopfzeile.Ort = new PrintTableField() { Überschrift = "Ort", Breite = 100 };
            printobject.Kopfzeile.Aktenzeichen = new PrintTableField() { Überschrift = "Aktenzeichen", Breite = 100 };
            printobject.Kopfzeile.BA_Kundennummer = new PrintTableField() { Überschrift = "BA-Kundennummer", Breite = 100 };
            printobject.Kopfzeile.BAMF_Aktenzeichen = new PrintTableField() { Überschrift = "BAMF-Aktenzeichen", Breite = 100 };
            printobject.Kopfzeile.Debitorennummer = new PrintTableField() { Überschrift = "Debitorennummer", Breite = 100 };
            printobject.Kopfzeile.Kreditorennummer = new PrintTableField() { Überschrift = "Kreditorennummer", Breite = 100 };
            printobject.Kopfzeile.Kundennummer = new PrintTableField() { Überschrift = "Kundennummer", Breite = 100 };
            printobject.Kopfzeile.Personalnummer = new PrintTableField() { Überschrift = "Personalnummer", Breite = 100 };

            // The schedule and lesson contents always come from the active order, not from _IDs.
            int AuftragID = AuftragContainer.AktivAuftragID;

            // Both awaits finish before any row is built, so every row refers to the same schedule
            // and content array.
            printobject.Ablaufplan = await AufträgeManager.GetLehrplanAsync(AuftragID);
            printobject.UnterrichteInhalte = await AufträgeManager.GetUnterrichteInhalteAsync(AuftragID);

            //Teilnehmer Table 
            foreach (var tnanschrift in (ViewModel.SelectedItems?.Any() == true ? ViewModel.SelectedItems : ViewModel.Teilnehmer).ToArray())
            {
                printobject.Teilnehmer.Add(new PrintTableElement()
                {
                    Anrede = tnanschrift.Anrede,
                     Vorname = tnanschrift.Vorname,
                     Nachname = tnanschrift.Nachname,
                     Ort = tnanschrift.Anschrift.Ort,
                     Straße = tnanschrift.Anschrift.Strasse,
                     PLZ = tnanschrift.Anschrift.Plz,
                     Personalnummer = tnanschrift[PersonalnummerID],
                     Kreditorennummer = tnanschrift[KreditorennummerID],
                     Kundennummer = tnanschrift[KundennummerID],
                     Debitorennummer = tnanschrift[DebitorennummerID],
                     BAMF_Aktenzeichen = tnanschrift[BAMF_Aktenzeichen],
                     BA_Kundennummer = tnanschrift[BA_KundennummerID],
                     Aktenzeichen = tnanschrift[AktenzeichenID],
                     Ablaufplan = printobject.Ablaufplan,
                     UnterrichteInhalte = printobject.UnterrichteInhalte
                });
            }

            Dictionary<string, object> fieldValues = new Dictionary<string, object>();
            // No extra field values are passed; Preview and Design are forwarded to the base
            // Print.
            Print(Raldero.Types.Enums.PrintDocument.Kontaktinformation, printobject, Navigation, fieldValues, Preview, Design);
        }

        #endregion

        /// <summary>
        /// Address and contact data of a person, used for the correspondence address of a row and
        /// in the Anschriften and Preise lists.
        /// </summary>
        public class TeilnehmerAnschriftAnschrift
        {
            /// <summary>
            /// Public fields rather than properties; they are read through the Strasse property
            /// below.
            /// </summary>
            public string? Straße, Hausnummer;

            public int PersonId { get; set; }
            /// <summary>
            /// Joins street and house number and trims, e.g. "Hauptstr" and "5" give "Hauptstr 5",
            /// a null house number gives "Hauptstr", and both null give an empty string.
            /// </summary>
            public string Strasse => (Straße + " " + Hausnummer).Trim();
            public string? Plz { get; set; }
            public string? Ort { get; set; }
            public int? TvId { get; set; }
            public int? AuftragID { get; set; }
            public int Nummer { get; set; }
            public string? Name { get; set; }
            public string? Organisation { get; set; }
            public string? PLZ { get; set; }
            public string? Telefon { get; set; }
            public string? Fax { get; set; }
            public string? Mobil { get; set; }
            public string? Mail { get; set; }
            public string? Ansprechpartner { get; set; }
        }

        /// <summary>
        /// Data of the primary supervisor of a row, stored in TeilnehmerAnschrift.Primarybetreuer.
        /// </summary>
        public class TeilnehmerAnschriftPrimärbetreuer
        {
            public int mitarbeiterId { get; set; }
            public string? Name { get; set; }
            public string? Vorname { get; set; }
            public string? EW { get; set; }
            public string? Telefon { get; set; }
            public string? Mail { get; set; }
            public string? Nummer { get; set; }
        }

        /// <summary>
        /// One grid row: a person, optionally with one participation (TvID) in one order, plus the
        /// optional contact columns.
        /// </summary>
        public class TeilnehmerAnschrift
        {
            public IEnumerable<Referenznummern> Referenznummern;
            public TeilnehmerAnschriftAnschrift Korrespondenzanschrift;

            /// <summary>
            /// Returns the value of the first non-deleted reference number of the given type, or
            /// null when there is none; Referenznummern must be set, as Where throws on a null
            /// source.
            /// </summary>
            public string this[int ArtID]
            {
                get
                {
                    return this.Referenznummern
                               .Where(r => r.ArtID == ArtID && !r.TechDaten.Geloescht)
                               .Select(r => r.Wert)
                               .FirstOrDefault();
                }
            }

            public string GetActualReferenceNo()
            {
                // Uses the reference number type currently chosen in the shared person filter
                // list.
                return this[TeilnehmerFilter.TnFilterListe.RefNrArt.ID];
            }

            public string GetActualReferenceNoType()
            {
                return TeilnehmerFilter.TnFilterListe.RefNrArt.Bezeichnung;
            }

            public int ID { get; set; }
            /// <summary>
            /// Formats as "Nachname, Vorname"; null parts become empty, so a row without names
            /// shows ", ".
            /// </summary>
            public string? Name => Nachname + ", " + Vorname;
            public NameType? NameObject { get; set; }
            public string? Nachname { get; set; }
            public string? Vorname { get; set; }
            public string? Anrede { get; set; }
            public int? Geschlecht { get; set; }
            public DateTime? Geburtsdatum { get; set; }
            /// <summary>
            /// Maps the stored int through the Geschlecht enum to one letter; null or an unmapped
            /// value falls to the discard case and gives '\0', never null.
            /// </summary>
            public char? GeschlechtChar => (Geschlecht?)Geschlecht switch
            {
                Raldero.Types.Enums.Geschlecht.Unbekannt => '-',
                Raldero.Types.Enums.Geschlecht.Männlich => 'M',
                Raldero.Types.Enums.Geschlecht.Weiblich => 'F',
                Raldero.Types.Enums.Geschlecht.Divers => 'X',
                _ => '\0'
            };
            public int? TvID { get; set; }
            public int? MandantID { get; set; }
            public int? StandortID { get; set; }
            public int? AuftragID { get; set; }
            public string? Auftrag { get; set; }
            public int? Status { get; set; }
            public bool? IsEmawAktiv { get; set; }
            public bool? IsNachbearbeitung { get; set; }
            public string? AktAbschnittBezeichnung { get; set; }
            public string? Kostenträger { get; set; }
            /// <summary>
            /// Only rows with a participation get a status: e.g. Status 4 with a TvID gives Wartet,
            /// Status 4 without a TvID gives null, and codes other than 0 to 4 also give null.
            /// </summary>
            public Teilnahmestatus? StatusEnum => Status != null && TvID != null
                ? Status switch
                {
                    0 => Teilnahmestatus.OhneStatus,
                    1 => Teilnahmestatus.LehrgangsfremdNichtErfolgreich,
                    2 => Teilnahmestatus.LehrgangsfremdErfolgreich,
                    3 => Teilnahmestatus.LehrgangsfremdAktiv,
                    4 => Teilnahmestatus.Wartet,
                    _ => (Teilnahmestatus?)null
                }
                : null;
            public ZeitraumType Zeitraum { get; set; }
            /// <summary>
            /// Creates and keeps an empty address on first access, so code such as Print can read
            /// Ort, Strasse and Plz without null checks.
            /// </summary>
            public TeilnehmerAnschriftAnschrift Anschrift => Korrespondenzanschrift ?? (Korrespondenzanschrift = new TeilnehmerAnschriftAnschrift());
            public string NameApKostenträger { get; set; }
            public string EmailApKostenträger { get; set; }
            public string TelefonApKostenträger { get; set; }
            public string MobilApKostenträger { get; set; }
            public string NamePrimärerBetreuer { get; set; }
            public string EmailPrimärerBetreuer { get; set; }
            public string TelefonPrimärerBetreuer { get; set; }
            public string MobilPrimärerBetreuer { get; set; }
            public string NameMaßnahmebetreuer { get; set; }
            public string NameApMaßnahmebetreuer { get; set; }
            public string EmailApMaßnahmebetreuer { get; set; }
            public string TelefonApMaßnahmebetreuer { get; set; }
            public string MobilApMaßnahmebetreuer { get; set; }
            public int? Alter { get; set; }
            public string Auftragstyp { get; set; }
            public string EmailTn { get; set; }
            public string TelefonTn { get; set; }
            public string MobilTn { get; set; }
            public int? AbschnittsDauer { get; set; }
            public Priletra.life.OData.Client.Data.Common.AktenzeichenStatus? AktenzeichenStatus { get; set; }
            public string? AuftragÜberschrift { get; set; }
            public string? Bezeichnung { get; set; }
            public DateTime? Ende { get; set; }
            public string? EntlassungsGrund { get; set; }
            public string? EntlassungsgründeID { get; set; }
            public int Firmenadresse { get; set; }
            public int? LeistungID { get; set; }
            public int Leistungstage { get; set; }
            public int? MaßnahmenID { get; set; }
            public string? Maßnahmenummer { get; set; }
            public string? Massnahmetitel { get; set; }
            public string? Massnahmebetreuer { get; set; }
            public bool NichtDatenschutzrelevant { get; set; }
            public string? Organisation { get; set; }
            public int AnsprechpartnerID { get; set; }
            public int? PNID { get; set; }
            public int? PAID { get; set; }
            public string? Postleitzahl { get; set; }
            public string? Ort { get; set; }
            public int? Typ { get; set; }
            public decimal? TnGesamtHonorar { get; set; }
            public int? TnGesamtZahlung { get; set; }
            public decimal? TnGesamtZahlungHonorarDavon { get; set; }
            public decimal? TnGesamtZahlungUVTDavon { get; set; }
            public int? TnId { get; set; }
            public decimal Zahlung { get; set; }
            public int TnVerlaufStufenId { get; set; }
            public int Lektionen { get; set; }
            public int? DebitorAnschriftenID { get; set; }
            public string? Kontaktperson { get; set; }
            public string? Source { get; set; }
            public bool KoordUnverbindlich { get; set; }
            public bool KoordUnverbindlichGesendet { get; set; }
            public DateTime? KoordSeit { get; set; }
            public bool KoordGesendet { get; set; }
            public int KoordBestätigt { get; set; }
            public string? PersönlicheKontaktAnrede { get; set; }
            public string? Firmenname { get; set; }
            public string? Person { get; set; }
            public string? Kontaktanrede { get; set; }
            public int? DatumTageAPZahlung { get; set; }
            public Priletra.life.OData.Client.Data.Common.EinstiegStatus? EinstiegStatus { get; set; }
            /// <summary>
            /// Both lists start empty, so readers never receive null.
            /// </summary>
            public List<TeilnehmerAnschriftAnschrift> Anschriften { get; set; } = new();
            public List<TeilnehmerAnschriftAnschrift> Preise { get; set; } = new();
            public TeilnehmerAnschriftPrimärbetreuer? Primarybetreuer { get; set; }
        }
    }
}
