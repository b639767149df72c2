/*
 * Lists a client's non-deleted members in a grid with address and reference numbers, scoped by
 * state fields that the constructors and NavigatedTo set: group categories with a group mode,
 * orders, or all or filtered members, minus excluded members and registrations. LoadDataAsyncBegin
 * marks the view model busy and empties its list. LoadDataAsync then resolves the matching rows
 * under dbLock and loads them in growing batches, handing each batch to ReportProgress, and
 * LoadDataAsyncPartial appends the rows it receives to ViewModel.Mitglieder. LoadDataAsyncComplete
 * clears the busy state or asks for a retry. Commands add a member, open the selected person or
 * return the selection, and Print builds its table from the grid rows.
 */
using Priletra.life.Content.Logistik;
using Priletra.life.Content.Rechnung;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data;
using Priletra.life.Identity;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Mappings;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.ViewModels;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Ql.ConsolidatedTypes.Types;
using Raldero.Reporting.DataProviders;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using static Priletra.life.TeilnehmerFilter;

namespace Priletra.life
{
    public partial class MitgliederPage : BasePage
    {
        /// <summary>
        /// Static, so every page instance shares it; ActivateActionMenu puts it in the action menu
        /// only when the page is not modal.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("Mitglieder_ADD", typeof(MitgliederPage));
        public static RoutedCommand EditCommand = new RoutedCommand();

        /// <summary>
        /// Taken from the page resource "ViewModel" in every constructor after InitializeComponent,
        /// and holds the rows the loader fills.
        /// </summary>
        private readonly MitgliederPageViewModel ViewModel;

        /// <summary>
        /// One grid row: person fields, the registration and order the row came from (null outside
        /// order mode), the reference numbers and one address.
        /// </summary>
        public class MitgliederAnschrift
        {

            /// <summary>
            /// All of the person's reference numbers, deleted ones included. LoadDataAsync sets an
            /// array that is empty when the person has none.
            /// </summary>
            public IEnumerable<Referenznummern> Referenznummern;
            /// <summary>
            /// Returns the value of the first non-deleted number of kind ArtID, or null. Example:
            /// kind 3 deleted "A" followed by kind 3 "B" gives this[3] == "B". The grid columns
            /// bind "[ID]" to this indexer.
            /// </summary>
            public string this[int ArtID]
            {
                get { return Referenznummern.Where(r => r.ArtID == ArtID && !r.TechDaten.Geloescht).Select(r => r.Wert).FirstOrDefault(); }
            }
            /// <summary>
            /// Reads the number of the kind currently selected in
            /// TeilnehmerFilter.TnFilterListe.RefNrArt.
            /// </summary>
            public string GetActualReferenceNo()
            {
                return this[TeilnehmerFilter.TnFilterListe.RefNrArt.ID];
            }
            public string GetActualReferenceNoType()
            {
                return TeilnehmerFilter.TnFilterListe.RefNrArt.Bezeichnung;
            }
            public int ID { get; set; }
            public string Nachname { get; set; }
            public string Vorname { get; set; }
            public string Anrede { get; set; }
            public DateTime? Geburtsdatum { get; set; }
            public int? Geschlecht { get; set; }
            public int? TvID { get; set; }
            public int? MandantID { get; set; }
            public int? StandortID { get; set; }
            public int? AuftragID { get; set; }
            public string Auftrag { get; set; }
            /// <summary>
            /// Null when the person has no non-deleted address.
            /// </summary>
            public MitgliederAnschriftAnschrift Korrespondenzanschrift;
            /// <summary>
            /// Creates an empty address on first read and stores it in Korrespondenzanschrift, so
            /// callers such as Print can read Ort or Plz without a null check. After that read, the
            /// field is no longer null.
            /// </summary>
            public MitgliederAnschriftAnschrift Anschrift { get { if (Korrespondenzanschrift == null) { Korrespondenzanschrift = new MitgliederAnschriftAnschrift(); } return Korrespondenzanschrift; } }
        }
        public class MitgliederAnschriftAnschrift
        {
            public string Straße;
            /// <summary>
            /// Joins street and house number and trims them. "Hauptweg" and "5" give "Hauptweg 5",
            /// a missing street with "5" gives "5", and two nulls give "".
            /// </summary>
            public string Strasse
            {
                get { return (Straße + " " + Hausnummer).Trim(); }
            }
            public string Hausnummer;
            public string Plz { get; set; }
            public string Ort { get; set; }
        }

        /// <summary>
        /// The parameterless page lists all members through the participant filter.
        /// </summary>
        public MitgliederPage() : this(useFilter: true) {}
        /// <summary>
        /// Applies only in the all-members case, where it limits the rows to GetFilteredTnIDs.
        /// </summary>
        bool useFilter = true;
        /// <summary>
        /// Member IDs left out of every query.
        /// </summary>
        IEnumerable<int> exceptTnIDs = Array.Empty<int>();
        /// <summary>
        /// Registration (Teilnahmeverlauf) IDs left out in order mode.
        /// </summary>
        IEnumerable<int> exceptTvIDs = Array.Empty<int>();
        GruppenArt Art;
        /// <summary>
        /// When set, IDs are group category IDs. When null, IDs are order IDs, or with IDs null the
        /// page lists members.
        /// </summary>
        GruppenZuordnung? Modus;
        /// <summary>
        /// Order IDs, or group category IDs when Modus is set. The single ID 0 means the filtered
        /// registrations, and null means no order scope.
        /// </summary>
        IEnumerable<int> IDs;
        /// <summary>
        /// When true, LoadDataAsyncBegin replaces IDs with the active order before each load.
        /// </summary>
        readonly bool ActAuftrag;

        /// <summary>
        /// Every constructor calls AddReferenzNrFieldsToFieldlayout after InitializeComponent,
        /// because the Grid it adds columns to only exists from then on.
        /// </summary>
        public MitgliederPage(bool useFilter)
        {
            InitializeComponent();
            Modus = null;
            this.useFilter = useFilter;
            ViewModel = (MitgliederPageViewModel)FindResource("ViewModel");
            AddReferenzNrFieldsToFieldlayout();
        }
        /// <summary>
        /// Lists all members except the given ones, without the participant filter.
        /// </summary>
        public MitgliederPage(IEnumerable<int> ExceptTnIDs)
        {
            InitializeComponent();
            ViewModel = (MitgliederPageViewModel)FindResource("ViewModel");
            Modus = null;
            useFilter = false;
            exceptTnIDs = ExceptTnIDs;
            AddReferenzNrFieldsToFieldlayout();
        }
        /// <summary>
        /// Lists the registrations of one order. useFilter keeps its initializer value true because
        /// this constructor does not chain.
        /// </summary>
        public MitgliederPage(int AuftragsID)
        {
            InitializeComponent();
            ViewModel = (MitgliederPageViewModel)FindResource("ViewModel");
            Modus = null;
            IDs = [AuftragsID];
            AddReferenzNrFieldsToFieldlayout();
        }
        /// <summary>
        /// IDs stays null here. With ActAuftrag true, LoadDataAsyncBegin fills it from the active
        /// order at each load; with false, the load takes the member branch.
        /// </summary>
        public MitgliederPage(int AuftragsID, bool ActAuftrag)
        {
            InitializeComponent();
            ViewModel = (MitgliederPageViewModel)FindResource("ViewModel");
            this.ActAuftrag = ActAuftrag;
            NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
            Modus = null;
            IDs = null;
            AddReferenzNrFieldsToFieldlayout();
        }
        /// <summary>
        /// One order, with the given registrations left out.
        /// </summary>
        public MitgliederPage(int AuftragsID, IEnumerable<int> ExceptTvIDs)
        {
            InitializeComponent();
            ViewModel = (MitgliederPageViewModel)FindResource("ViewModel");
            Modus = null;
            IDs = [AuftragsID];
            exceptTvIDs = ExceptTvIDs;
            AddReferenzNrFieldsToFieldlayout();
        }
        /// <summary>
        /// Group mode: members registered in the categories in IDs, with the given members and
        /// registrations excluded.
        /// </summary>
        public MitgliederPage(IEnumerable<int> IDs, GruppenZuordnung Modus, GruppenArt Art, IEnumerable<int> tnids, IEnumerable<int> tvids)
        {
            InitializeComponent();
            ViewModel = (MitgliederPageViewModel)FindResource("ViewModel");
            this.Modus = Modus;
            this.Art = Art;
            this.IDs = IDs;
            exceptTnIDs = tnids;
            exceptTvIDs = tvids;
            AddReferenzNrFieldsToFieldlayout();
        }


        /// <summary>
        /// Returns PageRightZuständigkeitart.Null for any arguments.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Null;
        }
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return get_Zuständigkeitart(nameof(MitgliederPage), ChangeRights);
        }

        /// <summary>
        /// Adds one hidden text column for each reference number kind flagged IstPerson. Calling it
        /// more than once would add the columns again.
        /// </summary>
        void AddReferenzNrFieldsToFieldlayout()
        {
            foreach (Referenznummerarten ra in Enumerations.Listings.ReferenzNrArten.Where(r => r.IstPerson))
            {
                GridColumn column = new GridColumn
                {
                    UnboundType = DevExpress.Data.UnboundColumnType.String,
                    Header = ra.Kurzname,
                    HeaderToolTip = ra.Bezeichnung,
                    Width = 90,
                    Visible = false,
                    EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings
                    {
                        HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Left,
                    },
                };
                // Binds through the row indexer: a kind with ID 7 gives the path "[7]", which
                // reads row[7]. OneWay, because the indexer has no setter.
                column.Binding = new Binding("[" + ra.ID + "]")
                {
                    Mode = BindingMode.OneWay,
                };
                Grid.Columns.Add(column);
            }
        }

        /// <summary>
        /// Parameter shapes: one bool lists all members with or without the filter. One int lists
        /// one order. Any other single value is taken as excluded member IDs. Two values are an
        /// order and excluded registrations. More than four are group IDs, mode, kind, excluded
        /// members and excluded registrations. Lengths 0, 3 and 4 change nothing. Each branch
        /// returns early, without touching state or Init, when the state already matches.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (Params.Length == 1)
            {
                if (Params[0] is bool)
                {
                    // Matches the state this branch would set: no group mode, no IDs, kind Club,
                    // no exclusions and the same filter flag.
                    if (Modus == null && IDs == null && Art == GruppenArt.Club && !exceptTvIDs.Any() && !exceptTnIDs.Any() && useFilter == (bool)Params[0])
                    {
                        return;
                    }
                    Modus = null;
                    IDs = null;
                    Art = GruppenArt.Club;
                    exceptTnIDs = Array.Empty<int>();
                    exceptTvIDs = Array.Empty<int>();
                    useFilter = (bool)Params[0];
                    // Member rows carry no order, so the order column is removed.
                    GridColumn columnparticipationidentifier = Grid.Columns.Where(f => f.Header is string && (string)f.Header == "Auftrag / Maßnahme").FirstOrDefault();
                    if (columnparticipationidentifier != null)
                    {
                        Grid.Columns.Remove(columnparticipationidentifier);
                    }
                    Init = true;
                }
                else if (Params[0] is int)
                {
                    // An empty IDs also passes, because ElementAtOrDefault then yields 0, which
                    // matches only a requested order 0.
                    if (Modus == null && IDs != null && IDs.Count() <= 1 && IDs.ElementAtOrDefault(0) == (int)Params[0] && Art == GruppenArt.Club && !exceptTvIDs.Any() && !exceptTnIDs.Any() && useFilter)
                    {
                        return;
                    }
                    Modus = null;
                    IDs = [(int)Params[0]];
                    Art = GruppenArt.Club;
                    exceptTnIDs = Array.Empty<int>();
                    exceptTvIDs = Array.Empty<int>();
                    useFilter = true;
                    Init = true;
                }
                else
                {
                    // Params[0] must be an IEnumerable<int>, otherwise the cast throws. The list
                    // matches only when its elements are equal and in the same order.
                    if (Modus == null && IDs == null && Art == GruppenArt.Club && !exceptTvIDs.Any() && !useFilter && exceptTnIDs.Any() && collectionEqual(exceptTnIDs, (IEnumerable<int>)Params[0]))
                    {
                        return;
                    }
                    Modus = null;
                    IDs = null;
                    Art = GruppenArt.Club;
                    exceptTnIDs = (IEnumerable<int>)Params[0];
                    exceptTvIDs = Array.Empty<int>();
                    useFilter = false;
                    GridColumn columnparticipationidentifier = Grid.Columns.Where(f => f.Header is string && (string)f.Header == "Auftrag / Maßnahme").FirstOrDefault();
                    if (columnparticipationidentifier != null)
                    {
                        Grid.Columns.Remove(columnparticipationidentifier);
                    }
                    Init = true;
                }
            }
            else if (Params.Length == 2)
            {
                // The order ID is taken as an int, or parsed from the value's text, or falls back
                // to 0. "12" gives 12 and "abc" gives 0.
                if (Modus == null && IDs != null && IDs.Count() <= 1 && IDs.ElementAtOrDefault(0) == ((Params[0] is int) ? (int)Params[0] : (int.TryParse(Params[0].ToString(), out int tmp) ? tmp : 0)) && Art == GruppenArt.Club && !(exceptTnIDs.Any()) && collectionEqual(exceptTvIDs, (IEnumerable<int>)Params[1]) && useFilter)
                {
                    return;
                }
                Modus = null;
                IDs = [(Params[0] is int) ? (int)Params[0] : (int.TryParse(Params[0].ToString(), out int id) ? id : 0)];
                Art = GruppenArt.Club;
                exceptTnIDs = Array.Empty<int>();
                exceptTvIDs = (IEnumerable<int>)Params[1];
                useFilter = true;
                // Order 0 selects the filtered registrations across orders, so the order column is
                // added to show each row's order. A nonzero order leaves the column as it is.
                if (IDs.ElementAtOrDefault(0) == 0)
                {
                    GridColumn columnparticipationidentifier = Grid.Columns.Where(f => f.Header is string && (string)f.Header == "Auftrag / Maßnahme").FirstOrDefault();
                    if (columnparticipationidentifier == null)
                    {
                        Grid.Columns.Add(new GridColumn
                        {
                            FieldName = "Auftrag",
                            Header = "Auftrag / Maßnahme",
                            HeaderToolTip = "Auftrag / Maßnahme",
                            Width = 180,
                        });
                    }
                }
                Init = true;
            }
            else if (Params.Length > 4)
            {
                // Reloads only if some part differs. A stored state without a group mode or with
                // the filter off always counts as different.
                if (!(
                        Modus.HasValue && useFilter &&
                        Modus == (GruppenZuordnung)Params[1] &&
                        Art == (GruppenArt)Params[2] &&
                        IDs != null && collectionEqual(IDs, (IEnumerable<int>)Params[0]) &&
                        collectionEqual(exceptTnIDs, (IEnumerable<int>)Params[3]) &&
                        collectionEqual(exceptTvIDs, (IEnumerable<int>)Params[4])
                    )
                   )
                {
                    Modus = (GruppenZuordnung)Params[1];
                    IDs = (IEnumerable<int>)Params[0];
                    Art = (GruppenArt)Params[2];
                    exceptTnIDs = (IEnumerable<int>)Params[3];
                    exceptTvIDs = (IEnumerable<int>)Params[4];
                    useFilter = true;
                    // For kind Club the order column is added if it is not already there. For
                    // other kinds the columns stay as they are.
                    if (Art == GruppenArt.Club)
                    {
                        GridColumn columnparticipationidentifier = Grid.Columns.Where(f => f.Header is string && (string)f.Header == "Auftrag / Maßnahme").FirstOrDefault();
                        if (columnparticipationidentifier == null)
                        {
                            Grid.Columns.Add(new GridColumn
                            {
                                FieldName = "Auftrag",
                                Header = "Auftrag / Maßnahme",
                                HeaderToolTip = "Auftrag / Maßnahme",
                                Width = 180,
                            });
                        }
                    }

                    Init = true;
                }
            }
        }

        /// <summary>
        /// Order-sensitive equality: [1,2] against [2,1] is false. Both sequences are enumerated
        /// twice, once to count and once to compare, and a null argument throws.
        /// </summary>
        bool collectionEqual(IEnumerable<int> list1, IEnumerable<int> list2)
        {
            if (list1.Count() != list2.Count())
            {
                return false;
            }
            using (IEnumerator<int> list1enum = list1.GetEnumerator())
            {
                using (IEnumerator<int> list2enum = list2.GetEnumerator())
                {
                    while (list1enum.MoveNext())
                    {
                        // The result is not checked because the counts are already equal, so list2
                        // never runs out first.
                        list2enum.MoveNext();
                        if (list1enum.Current != list2enum.Current)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        #region Kommandos

        /// <summary>
        /// Close is always offered. Add and edit appear only outside modal use.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.ActionCloseClose, Priletra.Navigator.BasePageCore.Icons.cross, false);
            if (!IsModal)
            {
                AddMenuItem(AddCommand, Strings.ButtonAddMember, Priletra.Navigator.BasePageCore.Icons.group_add, true);
                AddMenuItem(EditCommand, Strings.ActionEditMember, Priletra.Navigator.BasePageCore.Icons.user_edit, false);
            }
        }
        /// <summary>
        /// Opens the new-participant wizard for the Mitglieder type and refreshes only when the
        /// dialog returns true.
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            NeuerTeilnehmerWizardWindow wnd = new NeuerTeilnehmerWizardWindow(typeof(Mitglieder), null);
            if (wnd.ShowDialog(false) == true)
            {
                RefreshData();
            }
        }
        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// In modal use, editing means choosing: the selection becomes the return value and no
        /// navigation happens.
        /// </summary>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsModal)
            {
                ModalReturnValue = GetReturnValue();
                return;
            }
            // EditCommandCanExecute allows this only while a row is selected.
            MitgliederAnschrift selected = ViewModel.SelectedItem;
            var Parameters = new object[] { selected.ID };
            // The title is built from "Vorname Nachname" of the selected row.
            var Title = SdPersonPage.GetTitel([$"{selected.Vorname} {selected.Nachname}"]);
            MainModule.NavigateTo(typeof(SdPersonPage), Parameters, Title, false, null);
        }
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The null-conditional keeps the command disabled while ViewModel is still unassigned.
            e.CanExecute = ViewModel?.SelectedItem != null;
        }
        #endregion

        #region Datenzugriff

        /// <summary>
        /// Column header text and width for the printed table.
        /// </summary>
        private class PrintTableField
        {
            public string Überschrift { get; set; }
            public double Breite { get; set; }
        }
        /// <summary>
        /// One header cell per printed column, using the same property names as PrintTableElement.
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
        /// One printed row. Address and reference numbers are copied in as plain strings.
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
        }
        /// <summary>
        /// The root object given to the report: the rows plus the header.
        /// </summary>
        private class PrintTable
        {
            public List<PrintTableElement> Mitglieder { get; set; }
            public PrintTableHeaderElement Kopfzeile { get; set; }
            /// <summary>
            /// Creates Kopfzeile up front because Print fills it with a nested initializer that
            /// sets properties on the existing instance; if the property were null, that would
            /// throw.
            /// </summary>
            public PrintTable()
            {
                Mitglieder = new List<PrintTableElement>();
                Kopfzeile = new PrintTableHeaderElement();
            }
        }
        /// <summary>
        /// The client's members that are not deleted, in batches: of the given groups (a group
        /// mode set), of the registrations in the given orders (order 0: the filtered
        /// registrations), else all or, with the filter, the filtered ones; the excluded members
        /// and registrations left out. Each row carries the correspondence address (else the main
        /// address) and the reference numbers.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Runs on the background worker, and every database access below goes through dbLock.
            RenewContext(worker);
            int ClientId = IdentityManager.ClientId;
            // Each sequence is taken once as an array, so the queries get plain arrays for
            // Contains. Ids stays null outside order and group mode.
            int[] Ids = IDs?.ToArray();
            int[] ExceptTn = exceptTnIDs.ToArray();
            int[] ExceptTv = exceptTvIDs.ToArray();
            (int PersonID, int? TvID, int? AuftragID, string Auftrag)[] Rows;
            // First pass: only the row keys (person, registration, order) are resolved here, and
            // the details are loaded per batch below.
            using (dbLock.EnterScope())
            {
                // The base set: the client's non-deleted, non-excluded members. The branches use
                // it as a subquery.
                var Mitglieder = db.Mitglieder.AsNoTracking().Where(m => m.MandantID == ClientId && m.TechDaten.Geloescht == false && !ExceptTn.Contains(m.ID));
                if (Modus != null)
                {
                    // Group mode: persons registered in any non-deleted category in Ids, each
                    // person once. Only whether Modus is set matters here.
                    Rows = db.TeilnehmerfilterReg.AsNoTracking()
                             .Where(r => Ids.Contains(r.KategorieID) && r.Kategorie.TechDaten.Geloescht == false && Mitglieder.Any(m => m.ID == r.PersonID))
                             .Select(r => r.PersonID).Distinct().ToArray()
                             .Select(id => (id, (int?)null, (int?)null, (string)null)).ToArray();
                }
                else if (Ids != null)
                {
                    // Non-deleted, non-excluded registrations whose participant is in the base
                    // member set.
                    var Verläufe = db.Teilnahmeverlauf.AsNoTracking().Where(t => t.TechDaten.Geloescht == false && !ExceptTv.Contains(t.ID) && Mitglieder.Any(m => m.ID == t.TeilnehmerID));
                    // Only the exact list [0] means the filtered registrations. A list such as [0,
                    // 5] takes the else branch and matches orders 0 and 5 by ID.
                    if (Ids.SequenceEqual([0]))
                    {
                        int[] TvIDs = GetFilteredTvIDs();
                        Verläufe = Verläufe.Where(t => TvIDs.Contains(t.ID));
                    }
                    else
                    {
                        Verläufe = Verläufe.Where(t => t.AuftragID != null && Ids.Contains(t.AuftragID.Value));
                    }
                    // One row per registration, so a member with two matching registrations
                    // appears twice. TeilnehmerID.Value cannot be null here, because the Any
                    // filter above drops null participants.
                    Rows = Verläufe.Select(t => new { t.TeilnehmerID, t.ID, t.AuftragID, t.Auftrag.Anzeigename }).ToArray()
                                   .Select(t => (t.TeilnehmerID.Value, (int?)t.ID, t.AuftragID, t.Anzeigename)).ToArray();
                }
                else
                {
                    // The participant filter applies only in this member branch.
                    if (useFilter)
                    {
                        int[] TnIDs = GetFilteredTnIDs().ToArray();
                        Mitglieder = Mitglieder.Where(m => TnIDs.Contains(m.ID));
                    }
                    Rows = Mitglieder.Select(m => m.ID).ToArray().Select(id => (id, (int?)null, (int?)null, (string)null)).ToArray();
                }
            }

            // pagesize doubles before every batch while it is below 1000, so batches hold 100,
            // 200, 400, 800 and then 1600 rows each.
            int pagesize = 50;
            int skip = 0;
            while (skip < Rows.Length)
            {
                // Cancellation is checked between batches only. Rows already reported stay in the
                // list.
                if (worker.CancellationPending) return null;
                if (pagesize < 1000) pagesize *= 2;
                var Batch = Rows.Skip(skip).Take(pagesize).ToArray();
                skip += Batch.Length;
                // Distinct, because registration rows can repeat a person.
                int[] PersonIDs = Batch.Select(r => r.PersonID).Distinct().ToArray();

                List<MitgliederAnschrift> Result;
                using (dbLock.EnterScope())
                {
                    // Loads only the columns the row needs, keyed by person ID.
                    var Personen = db.Mitglieder.AsNoTracking().Where(m => PersonIDs.Contains(m.ID))
                                     .Select(m => new { m.ID, m.Name, m.Geburtsdatum, m.Geschlecht, m.MandantID }).ToDictionary(m => m.ID);
                    // Sorting puts the correspondence address first and the main address next, and
                    // the first one per person wins. Example: a main address A and a
                    // correspondence address B give B. Grouping runs in memory after ToArray.
                    var Adressen = db.PersonenAdressen.AsNoTracking().Where(a => PersonIDs.Contains(a.PersonID) && a.TechDaten.Geloescht == false)
                                     .OrderByDescending(a => a.IstKorrespondenzanschrift).ThenByDescending(a => a.IstHauptanschrift).ToArray()
                                     .GroupBy(a => a.PersonID).ToDictionary(g => g.Key, g => g.First().Anschrift);
                    // Deleted numbers are loaded too, and the row indexer skips them. A person
                    // with none gets an empty group from the lookup.
                    var Nummern = db.Referenznummern.AsNoTracking().Where(r => r.PersonID != null && PersonIDs.Contains(r.PersonID.Value)).ToArray()
                                    .ToLookup(r => r.PersonID.Value);

                    // Rows whose person was not loaded in this pass are dropped.
                    Result = Batch.Where(r => Personen.ContainsKey(r.PersonID)).Select(r =>
                    {
                        var Person = Personen[r.PersonID];
                        var Anschrift = Adressen.GetValueOrDefault(r.PersonID);
                        return new MitgliederAnschrift
                        {
                            ID = Person.ID,
                            Nachname = Person.Name?.Nachname,
                            Vorname = Person.Name?.Vorname,
                            Anrede = Person.Name?.Anrede,
                            Geburtsdatum = Person.Geburtsdatum,
                            Geschlecht = Person.Geschlecht,
                            MandantID = Person.MandantID,
                            TvID = r.TvID,
                            AuftragID = r.AuftragID,
                            Auftrag = r.Auftrag,
                            Referenznummern = Nummern[r.PersonID].ToArray(),
                            Korrespondenzanschrift = Anschrift == null ? null : new MitgliederAnschriftAnschrift
                            {
                                Straße = Anschrift.Straße,
                                Hausnummer = Anschrift.HausNr,
                                Plz = Anschrift.Plz,
                                Ort = Anschrift.Ort
                            }
                        };
                    }).ToList();
                }
                // The batch list travels as the progress state with 0 percent.
                // LoadDataAsyncPartial accepts such lists as well as single rows.
                worker.ReportProgress(0, Result);
            }
            // Everything has already been delivered through the batches, so there is no final
            // result.
            return null;
        }

        /// <summary>
        /// Accepts either a single row or a sequence of rows and appends them in order.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            if (PartialLoadedData is MitgliederAnschrift)
            {
                ViewModel.Mitglieder.Add((MitgliederAnschrift)PartialLoadedData);
            } else
            {
                foreach (MitgliederAnschrift t in (IEnumerable<MitgliederAnschrift>)PartialLoadedData)
                {
                    ViewModel.Mitglieder.Add(t);
                }
            }
        }
        /// <summary>
        /// Returning false on Retry is the only path that returns false. Cancel and Ignore clear the
        /// busy state, and a cancelled load without error leaves it as is.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // An error is handled before the Canceled flag is looked at.
            if (Exception != null)
            {
                // Closing the message without a choice counts as Cancel.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryIgnoreCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Ignore:
                    case MsgResult.Cancel:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Retry:
                        return false;
                }
            }
            else
            {
                if (!Canceled)
                {
                    ViewModel.ClearBusy();
                }
            }
            return true;
        }
        /// <summary>
        /// Runs before each load: it marks the view model busy and empties the list so the arriving
        /// batches start from nothing.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Mitglieder werden abgerufen...");
            // Reads the active order at every load, so an ActAuftrag page follows a change of the
            // active order.
            if (ActAuftrag)
            {
                IDs = [AuftragContainer.AktivAuftragID];
            }
            ViewModel.Mitglieder.Clear();
            return true;
        }
        public override void Print(bool Preview, bool Design)
        {
            // Describes the data structure to the report: root "Mitgliederliste" with the child
            // "Mitglieder" and the header child "Kopfzeile" and its field names.
            EntityDataProvider.NavigationProperties m = new EntityDataProvider.NavigationProperties("Mitgliederliste", "", null);
            m.Add("Mitglieder");
            EntityDataProvider.NavigationProperties k = m.Add("Kopfzeile");
            k.Add("Anrede");
            k.Add("Titel");
            k.Add("Vorname");
            k.Add("Nachname");
            k.Add("Straße");
            k.Add("PLZ");
            k.Add("Ort");
            k.Add("Aktenzeichen");
            k.Add("BA_Kundennummer");
            k.Add("BAMF_Aktenzeichen");
            k.Add("Debitorennummer");
            k.Add("Kreditorennummer");
            k.Add("Kundennummer");
            k.Add("Personalnummer");
            // Each kind is found by its description. When no kind matches, FirstOrDefault gives 0
            // and the indexer looks for ArtID 0.
            int jobid_personalnummer = Enumerations.Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Personalnummer").Select(ra => ra.ID).FirstOrDefault();
            int jobid_kreditorennummer = Enumerations.Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Kreditorennummer").Select(ra => ra.ID).FirstOrDefault();
            int jobid_kundennummer = Enumerations.Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Kundennummer").Select(ra => ra.ID).FirstOrDefault();
            int jobid_debitorennummer = Enumerations.Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Debitorennummer").Select(ra => ra.ID).FirstOrDefault();
            int jobid_bamfaktenzeichen = Enumerations.Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "BAMF-Aktenzeichen").Select(ra => ra.ID).FirstOrDefault();
            int jobid_bakundennummer = Enumerations.Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "BA-Kundennummer").Select(ra => ra.ID).FirstOrDefault();
            int jobid_aktenzeichen = Enumerations.Listings.ReferenzNrArten.Where(ra => ra.Bezeichnung == "Aktenzeichen").Select(ra => ra.ID).FirstOrDefault();

            // The nested Kopfzeile initializer fills the header instance that the PrintTable
            // constructor created.
            PrintTable data = new PrintTable
            {
                Kopfzeile =
                {
                    Anrede = new PrintTableField{ Überschrift = "Anrede", Breite = 100 },
                    Nachname = new PrintTableField{ Überschrift = "Nachname", Breite = 100 },
                    Vorname = new PrintTableField{ Überschrift = "Vorname", Breite = 100 },
                    Straße = new PrintTableField{ Überschrift = "Straße", Breite = 100 },
                    PLZ = new PrintTableField{ Überschrift = "PLZ", Breite = 100 },
                    Ort = new PrintTableField{ Überschrift = "Ort", Breite = 100 },
                    Aktenzeichen = new PrintTableField { Überschrift = "Aktenzeichen", Breite = 100 },
                    BA_Kundennummer = new PrintTableField { Überschrift = "BA-Kundennummer", Breite = 100 },
                    BAMF_Aktenzeichen = new PrintTableField { Überschrift = "BAMF-Aktenzeichen", Breite = 100 },
                    Debitorennummer = new PrintTableField { Überschrift = "Debitorennummer", Breite = 100 },
                    Kreditorennummer = new PrintTableField { Überschrift = "Kreditorennummer", Breite = 100 },
                    Kundennummer = new PrintTableField{ Überschrift = "Kundennummer", Breite = 100 },
                    Personalnummer=new PrintTableField{ Überschrift = "Personalnummer", Breite = 100 },
                },
            };
            // The rows come from Grid.GetFilteredRows. For a row without an address, Anschrift
            // supplies an empty one, so Ort and PLZ print empty and Straße prints "".
            foreach (MitgliederAnschrift mitglied in Grid.GetFilteredRows<MitgliederAnschrift>().ToList())
            {
                data.Mitglieder.Add(new PrintTableElement
                {
                    Anrede = mitglied.Anrede,
                    Vorname = mitglied.Vorname,
                    Nachname = mitglied.Nachname,
                    Ort = mitglied.Anschrift.Ort,
                    Straße = mitglied.Anschrift.Strasse,
                    PLZ = mitglied.Anschrift.Plz,
                    Personalnummer = mitglied[jobid_personalnummer],
                    Kreditorennummer = mitglied[jobid_kreditorennummer],
                    Kundennummer = mitglied[jobid_kundennummer],
                    Debitorennummer = mitglied[jobid_debitorennummer],
                    BAMF_Aktenzeichen = mitglied[jobid_bamfaktenzeichen],
                    BA_Kundennummer = mitglied[jobid_bakundennummer],
                    Aktenzeichen = mitglied[jobid_aktenzeichen],
                });
            }

            // No extra report parameters are passed.
            Dictionary<string, object> p = new Dictionary<string, object>();
            Print(PrintDocument.Member, data, m, p, Preview, Design, false, false, false);
        }

        /// <summary>
        /// Saves under dbLock and retries for as long as the user chooses Retry. With Cancel set,
        /// nothing is written and it still returns true. Ignore returns true and Cancel returns
        /// false.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            lock (dbLock)
            {
                while (true)
                {
                    // Set again on every attempt, because the catch clears it before showing the
                    // message.
                    ViewModel.SetBusy(Strings.BusySaveData);
                    try
                    {
                        if (!Cancel)
                        {
                            db.SaveChanges();
                        }
                        ViewModel.ClearBusy();
                        return true;
                    }
                    catch (Exception Exception)
                    {
                        ViewModel.ClearBusy();
                        switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, Exception))
                        {
                            case MsgResult.Ignore:
                                return true;
                            case MsgResult.Cancel:
                                return false;
                            case MsgResult.Retry:
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns all selected grid rows. With no grid selection, it returns a one-element list
        /// holding ViewModel.SelectedItem, which may be null.
        /// </summary>
        public override object GetReturnValue()
        {
            if (Grid.SelectedItems.Count > 0)
            {
                List<MitgliederAnschrift> mitglieder = new List<MitgliederAnschrift>();
                foreach (MitgliederAnschrift item in Grid.SelectedItems.OfType<MitgliederAnschrift>().ToList())
                {

                    mitglieder.Add(item);
                }
                return mitglieder;
            } else
            {
                return new List<MitgliederAnschrift>([ViewModel.SelectedItem]);
            }

        }

        #endregion
    }
}
