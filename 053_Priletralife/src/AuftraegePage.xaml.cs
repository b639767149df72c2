/*
 * Lists a client's orders in a DevExpress grid and lets the user create, edit, archive, delete and
 * print them, or, when a participant is set, book that participant into and out of orders. The
 * constructors and NavigatedTo set the mode fields TnID, TypFilter, IstActTeilnehmer and OnlyEmaw
 * and set Init when the list must change. LoadDataAsyncBegin, LoadDataAsync, LoadDataAsyncPartial
 * and LoadDataAsyncComplete then run a load whose query reads those fields, with RefreshData
 * passing TypFilter in as the load argument. Command handlers act on the view model's selection
 * and write through the shared db context, which SaveData commits. ActivateActionMenu builds its
 * menu from the same mode fields, and ToggleArchivCommand switches both the menu captions and the
 * archive filter of the query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Raldero.Components.Dialogs;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers;
using Priletra.life.Navigation;
using Priletra.life.Resources;
using Priletra.Navigator;

namespace Priletra.life
{
    public partial class AuftraegePage : BasePage
    {
        #region Variables and Properties

        /// <summary>
        /// Each named command packs a key, a caption and a description into its name, separated by
        /// '|'. The second argument is the owner type that WPF's RoutedCommand constructor takes.
        /// </summary>
        public static RoutedCommand ArchiveCommand = new("Auftrag_ARC|Auftrag archivieren|Ermöglicht es den Auftrag zu archivieren bzw. die Archivierung aufzuheben.", typeof(AuftraegeBearbeitenPage));
        public static RoutedCommand AddCommand = new("Auftraege_ADD|Auftrag/Maßnahme anlegen|Erlaubt das Anlegen eines neuen Auftrags.", typeof(AuftraegePage));
        /// <summary>
        /// Created without a name or owner. ActionCommand carries a string parameter that
        /// ActionCommandExecuted maps to a target page.
        /// </summary>
        public static RoutedCommand EditCommand = new();
        public static RoutedCommand ToggleArchivCommand = new("Auftraege_ARC|Archivierte Aufträge anzeigen|Gestattet es zwischen archivierten und nicht archivierten Aufträgen hinund her zu schalten.", typeof(AuftraegePage));
        public static RoutedCommand ActionCommand = new();
        public static RoutedCommand DelCommand = new("Auftraege_DEL|Auftrag/Maßnahme löschen|Gestattet das Löschen eines Auftrags.", typeof(AuftraegePage));

        /// <summary>
        /// Created once in the parameterless constructor, which every other constructor chains to,
        /// and set as DataContext, so bindings and all handlers share this one instance.
        /// </summary>
        private readonly AuftraegePageViewModel ViewModel;
        /// <summary>
        /// Participant mode: the page belongs to the active participant. LoadDataAsyncBegin closes
        /// the page if no participant is active, and TNClosed closes it when the participant is
        /// closed.
        /// </summary>
        private bool IstActTeilnehmer;
        /// <summary>
        /// When true, LoadDataAsync keeps only orders whose EmawDaten exist and have EmawAktiv set.
        /// </summary>
        private bool OnlyEmaw;
        /// <summary>
        /// ID of the order that was selected when a load began. LoadDataAsyncPartial uses it to
        /// select the same order again in the new list, or selects nothing when that order is gone.
        /// </summary>
        private int? SelectedOrderIdBeforeReload;
        /// <summary>
        /// Participant whose orders are listed. When set, the query keeps only orders with a
        /// non-deleted Teilnahmeverlauf of this participant, the menu offers booking actions, and
        /// deleting books the participant out instead of deleting orders.
        /// </summary>
        private int? TnID;
        /// <summary>
        /// Order type filter. RefreshData passes it as the load argument, and LoadDataAsync filters
        /// on its ID.
        /// </summary>
        private AuftraegeTypen? TypFilter;
        /// <summary>
        /// Archive-view toggle item, kept so ToggleArchivCommandExecuted can switch its caption
        /// between the two views.
        /// </summary>
        private ActionMenuItem? ArchivMenuItem;
        /// <summary>
        /// Archive/unarchive item, created only in the non-modal order view without a participant.
        /// ToggleArchivCommandExecuted switches its caption and icon with the view.
        /// </summary>
        private ActionMenuItem? AuftragArchivMenuItem;

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) =>
            default;

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) =>
            default;
        #endregion Variables and Properties

        #region Constructor

        /// <summary>
        /// Base constructor. The view model must exist and be the DataContext before
        /// InitializeComponent, and AddCustomColumns reads ViewModel.Merkmale, so it can only run
        /// after the view model is created.
        /// </summary>
        public AuftraegePage()
        {
            ViewModel = new AuftraegePageViewModel();
            DataContext = ViewModel;
            InitializeComponent();
            AddCustomColumns();
        }

        /// <summary>
        /// Chains through the selection-mode constructor to the base one, then sets the context.
        /// With AufträgePageContext.Mandant, LoadDataAsync uses ContextID as the client ID instead
        /// of the identity's client.
        /// </summary>
        public AuftraegePage(int ID, AufträgePageContext Context, SelectionModes SelectionMode) : this(SelectionMode)
        {
            ViewModel.PageContext = Context;
            ViewModel.ContextID = ID;
        }

        public AuftraegePage(SelectionModes Mode) : this()
        {
            ViewModel.SelectionMode = Mode;
        }

        /// <summary>
        /// Opens the list for a given participant ID. IstActTeilnehmer stays false, so the page is
        /// not closed with the active participant.
        /// </summary>
        public AuftraegePage(int TeilnehmerID) : this()
        {
            TnID = TeilnehmerID;
        }

        /// <summary>
        /// True binds the page to the active participant and takes TnID from TnData when one is
        /// loaded. False lists only orders with eM@w switched on.
        /// </summary>
        public AuftraegePage(bool ActTn_Emaw) : this()
        {
            if (ActTn_Emaw == true)
            {
                IstActTeilnehmer = true;
                // TnData may be null. TnID then stays null, and LoadDataAsyncBegin closes the page
                // because IstActTeilnehmer is set.
                if (TnData != null)
                {
                    TnID = TnData.ID;
                }
            }
            else
            {
                OnlyEmaw = true;
            }
        }

        /// <summary>
        /// Builds the dynamic grid columns only while Merkmale is null, so a second call does
        /// nothing. Reference-number columns come first: one hidden, centred column of width 90 for
        /// each reference-number kind marked as an order kind. The list-visible order filter fields
        /// follow.
        /// </summary>
        private void AddCustomColumns()
        {
            if (ViewModel.Merkmale == null)
            {
                List<FilterFeldColumn> Columns = [];

                foreach (FilterFeldColumn column in Listings.ReferenzNrArten.Where(r => r.IstAuftrag == true)
                                                                .Select(x => new FilterFeldColumn
                                                                {
                                                                    ColumnType = DynamicGridColumnTypes.ReferenceNumber,
                                                                    ID = x.ID,
                                                                    StandardWert = "",
                                                                    Header = x.Kurzname,
                                                                    ColumnChooserHeaderCaption = x.Bezeichnung,
                                                                    HeaderToolTip = $"{x.Bezeichnung} ({x.Kurzname})",
                                                                    DatenType = 1,
                                                                    Visible = false,
                                                                    AlignmentOverride = HorizontalAlignment.Center,
                                                                    WidthOverride = 90
                                                                })
                                                                .ToArray())
                {
                    Columns.Add(column);
                }

                // Ordered by Feldname, then Bezeichnung. The header falls back to Bezeichnung when
                // Kurzname is blank, and a null DatentypIsLink counts as false.
                foreach (FilterFeldColumn column in Listings.Filterfelder.Where(m => m.InListenSichtbar == true && m.IstAuftragsfilter == true)
                                                            .OrderBy(m => m.Feldname)
                                                            .ThenBy(m => m.Bezeichnung)
                                                            .ToArray()
                                                            .Select(x => new FilterFeldColumn
                                                            {
                                                                ColumnType = DynamicGridColumnTypes.Property,
                                                                ID = x.ID,
                                                                StandardWert = x.Standardwert,
                                                                Header = string.IsNullOrWhiteSpace(x.Kurzname) == true
                                                                    ? x.Bezeichnung
                                                                    : x.Kurzname,
                                                                HeaderToolTip = x.Bezeichnung,
                                                                DatenType = x.Datentyp,
                                                                DatenTypeIsLink = x.DatentypIsLink.GetValueOrDefault()
                                                            })
                                                            .ToArray())
                {
                    Columns.Add(column);
                }

                // Copies the collected columns into Merkmale. LoadDataAsyncPartial may later
                // append further columns to this collection.
                ViewModel.Merkmale = [.. Columns];
            }
        }

        /// <summary>
        /// Opens the list filtered to one order type. RefreshData turns TypFilter into the load
        /// argument.
        /// </summary>
        public AuftraegePage(AuftraegeTypen InitialTypFilter) : this()
        {
            TypFilter = InitialTypFilter;
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Compares the navigation parameters with the current mode and sets Init only when the
        /// list would change, so returning with the same parameters keeps the loaded list. Accepted
        /// shapes are: no parameters; (ID, context, selection mode); an order type or null; a bool
        /// for participant or eM@w mode; or an int participant ID.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            // TypFilter is cleared up front only for navigations that carry no type filter, so the
            // comparisons with TypFilter below see the filter currently in use.
            if (Params.Any() && Params[0] != null && Params[0] is not AuftraegeTypen)
            {
                TypFilter = null;
            }

            // Navigating without parameters drops the participant and e-mail modes. It reloads
            // only when a participant or type filter had been set.
            if (!Params.Any())
            {
                OnlyEmaw       = false;
                IstActTeilnehmer = false;
                // Parameter wurden entfernt => Daten neu laden
                if (TnID != null || TypFilter != null)
                {
                    TnID   = null;
                    TypFilter = null;
                    Init = true;
                }
            }
            else if (Params.Length == 3 && Params[1] is AufträgePageContext && Params[2] is SelectionModes)
            {
                // Reloads only when the context or its ID differs from the current one. The first
                // parameter is read as the int context ID here.
                if (ViewModel.PageContext != (AufträgePageContext)Params[1] || ViewModel.ContextID != (int)Params[0])
                {
                    OnlyEmaw                    = false;
                    IstActTeilnehmer              = false;
                    ViewModel.ContextID = (int)Params[0];
                    ViewModel.PageContext = (AufträgePageContext)Params[1];
                    Init = true;
                }
            }
            else if (Params[0] == null || Params[0] is AuftraegeTypen)
            {
                OnlyEmaw       = false;
                IstActTeilnehmer = false;
                // Reloads when a participant was set, or when the filter appears (null to type),
                // disappears (type to null) or changes its ID. Both being null leaves the list as
                // is. Example: with filter ID 3, a new type with ID 5 reloads, while the same ID 3
                // with no participant does not.
                if ((TnID != null || TypFilter == null && Params[0] != null || TypFilter != null &&
                     (Params[0] == null || TypFilter.ID != ((AuftraegeTypen)Params[0]).ID))
                    && !(TypFilter == null && Params[0] == null))
                {
                    TnID   = null;
                    TypFilter = (AuftraegeTypen)Params[0];
                    Init      = true;
                }
            }
            else if (Params[0] is bool)
            {
                // True switches to the active participant. TnID follows TnData when TnID is null
                // or differs, and every path in this branch sets Init.
                if ((bool)Params[0])
                {
                    OnlyEmaw = false;
                    IstActTeilnehmer = true;
                    if (TnData != null && TnID == null)
                    {
                        TnID = TnData.ID;
                        Init       = true;
                    }
                    else if (TnData != null && TnID != TnData.ID)
                    {
                        TnID = TnData.ID;
                        Init       = true;
                    }
                    else
                    {
                        TnID = null;
                        Init       = true;
                    }
                }
                else
                {
                    // False switches to eM@w-only mode and drops the participant filter.
                    IstActTeilnehmer = false;
                    OnlyEmaw       = true;
                    TnID        = null;
                    Init           = true;
                }
            }
            else if (Params[0] is int)
            {
                OnlyEmaw       = false;
                IstActTeilnehmer = false;
                // A different participant ID replaces TnID and reloads. The same ID keeps the
                // loaded list.
                if (TnID != (int)Params[0] && TnID == null)
                {
                    TnID = (int)Params[0];
                    Init       = true;
                }
                else if (TnID != (int)Params[0])
                {
                    TnID = (int)Params[0];
                    Init       = true;
                }
            }
        }

        /// <summary>
        /// With a participant set, the menu offers Close, booking in, editing the booking, booking
        /// out and the archive toggle. Without one, a modal page gets only Close, and a non-modal
        /// page gets Close, new, edit, archive, delete and the toggle. The captured toggle and
        /// archive items are what ToggleArchivCommandExecuted relabels.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            if (TnID != null)
            {
                AddMenuItem(CloseAndSaveActionMenu,
                            "Schließen",
                            BasePageCore.Icons.Fertig,
                            false,
                            BasePageCore.IconColors.Dunkelblau,
                            BasePageCore.IconColors.Weiß,
                            false);
                AddMenuItem(AddCommand,
                            "In Auftrag einbuchen",
                            BasePageCore.Icons.Plus,
                            true,
                            BasePageCore.IconColors.Grün,
                            BasePageCore.IconColors.Weiß,
                            false);
                AddMenuItem(EditCommand,
                            "Buchung bearbeiten",
                            BasePageCore.Icons.Edit,
                            false,
                            BasePageCore.IconColors.Dunkelblau,
                            BasePageCore.IconColors.Weiß,
                            false);
                AddMenuItem(DelCommand,
                            "Aus Auftrag ausbuchen",
                            BasePageCore.Icons.Minus,
                            false,
                            BasePageCore.IconColors.Dunkelblau,
                            BasePageCore.IconColors.Weiß,
                            false);

                AddMenuItem(ToggleArchivCommand,
                            null,
                            "Archivierte Aufträge anzeigen",
                            "archive-box-small",
                            "QlYellowDark",
                            "Transparent",
                            true);
                // The return value of this call is not used, so the toggle item is read back as
                // the last entry of ActionMenu, which is the one just added.
                ArchivMenuItem =
                    ActionMenu.LastOrDefault() as ActionMenuItem;
            }
            else
            {
                // schließen
                AddMenuItem(CloseAndSaveActionMenu,
                            "Schließen",
                            BasePageCore.Icons.Fertig,
                            false,
                            BasePageCore.IconColors.Dunkelblau,
                            BasePageCore.IconColors.Weiß,
                            false);

                if (IsModal == false)
                {
                    AddMenuItem(AddCommand,
                                "Neuen Auftrag anlegen",
                                "contract-new-small",
                                true);
                    AddMenuItem(EditCommand,
                                "Gewählten Auftrag bearbeiten",
                                "contract-small",
                                false);
                    // Kept so the toggle can switch this item's caption and icon between archiving
                    // and unarchiving.
                    AuftragArchivMenuItem = AddMenuItem(ArchiveCommand,
                                                        "ARCHIVE",
                                                        "Auftrag archivieren",
                                                        "archive-box-secure-small",
                                                        "QlYellowDark",
                                                        "Transparent",
                                                        true);
                    AddMenuItem(DelCommand,
                                "DELETE",
                                "Gewählten Auftrag löschen",
                                BasePageCore.Icons.Minus,
                                false,
                                BasePageCore.IconColors.Rot,
                                BasePageCore.IconColors.Weiß,
                                false);

                    ArchivMenuItem = AddMenuItem(ToggleArchivCommand,
                                                 null,
                                                 "Archivierte Aufträge anzeigen",
                                                 "archive-box-small",
                                                 "QlYellowDark",
                                                 "Transparent",
                                                 true);
                }
            }
        }

        /// <summary>
        /// Archives the selected order in the normal view and unarchives it in the archive view.
        /// The list only holds orders whose archive flag matches ShowArchive, so after
        /// ArchiveAuftrag the row is removed from the grid in both cases.
        /// </summary>
        private void ArchiveCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (ViewModel.ShowArchive == false)
            {
                // Auftrag archivieren
                if (AufträgeManager.GetIsAuftragInGePlanung(ViewModel.SelectedItem.DbEntry.ID) == true)
                {
                    // Cancel, which is also the default answer, aborts. Any other answer, such as
                    // Retry, goes on to the confirmation below without checking the planning state
                    // again.
                    if (Msg.Show("Auftrag archivieren",
                                 "Archivierung nicht möglich",
                                 "Dieser Integrationskurs kann noch nicht archiviert werden.<br /><br />Es wurde bereits eine Kursplanung an das BAMF gesendet. Dieser <b>Kursplan muss storniert werden</b>, wenn der Kurs nicht durchgeführt wird.<br /><br />Stornieren Sie den Kursplan, bevor Sie die Archivierung durchführen.",
                                 MsgButtons.CancelRetry,
                                 MsgIcons.Problem,
                                 MsgResult.Cancel) ==
                        MsgResult.Cancel)
                    {
                        return;
                    }
                }

                if (Msg.Show("Auftrag archivieren",
                             "Auftrag archivieren",
                             "Soll der Auftrag archiviert werden?<br />ACHTUNG: Es besteht keine Möglichkeit auf die Dokumentation von Teilnehmern in archivierten Aufträgen/Maßnahmen zuzugreifen.",
                             MsgButtons.OKCancel,
                             MsgIcons.Problem) ==
                    MsgResult.OK)
                {
                    // The third argument is false here and true in the unarchive branch. db is the
                    // page's shared context.
                    AufträgeManager.ArchiveAuftrag(ViewModel.SelectedItem.DbEntry, db, false);
                    ViewModel.Auftraege.Remove(ViewModel.SelectedItem);

                    Msg.Show("Auftrag archivieren",
                             "Auftrag archiviert",
                             "Der Auftrag wurde erfolgreich archiviert und kann ab sofort nicht mehr bearbeitet werden.");
                }
            }
            else
            {
                if (Msg.Show("Auftrag archivieren",
                             "Archivierung aufheben",
                             "Sie haben dann die Möglichkeit auf die Dokumentation der Teilnehmer wieder zuzugreifen.",
                             MsgButtons.OKCancel,
                             MsgIcons.Problem) ==
                    MsgResult.OK)
                {
                    AufträgeManager.ArchiveAuftrag(ViewModel.SelectedItem.DbEntry, db, true);
                    ViewModel.Auftraege.Remove(ViewModel.SelectedItem);

                    Msg.Show("Auftrag archivieren",
                             "Archivierung aufgehoben",
                             "Der Auftrag steht für die Bearbeitung zur Verfügung.");
                }
            }
        }

        private void ArchiveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // True only for exactly one selected order. A null view model or selection gives
            // false, since a null int? never equals 1.
            e.CanExecute = ViewModel?.SelectedItems?.Count == 1;
        }

        /// <summary>
        /// With a participant set, opens an order picker whose callback SelectAuftrag books the
        /// participant in. Otherwise opens the new-order wizard. MustReload for this page type
        /// follows in both cases.
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (TnID != null)
            {
                // Auftrag-Selektor öffnen
                Dialog.ShowSelectDialog<Auftraege>(typeof(AuftraegePage),
                                                    "Auftrag wählen:",
                                                    [Array.Empty<object>(), (Action<Auftraege>)SelectAuftrag]);
            }
            else
            {
                // Dialog zum Auftrags anlegen öffnen, wenn Auftragsstamm ohne Teilnehmenden benutzt wird.
                NeuerAuftragWizardWindow neuerAuftragWizardWindow = new();
                neuerAuftragWizardWindow.ShowDialog(false);
            }

            MustReload(typeof(AuftraegePage));
        }

        /// <summary>
        /// Books the active participant into the chosen order. If the order uses Stufen and has
        /// several non-deleted ones, the user picks one and the work continues in SelectStufe. With
        /// exactly one Stufe it goes straight there, and with none it falls through to the plain
        /// booking. New entities are only attached to the tracked order and reach the database when
        /// db.SaveChanges runs, as in SaveData.
        /// </summary>
        private void SelectAuftrag(Auftraege RetAuftrag)
        {
            int AuftragID = RetAuftrag.ID;
            // Loads the order again from db with Stufen and Teilnahmeverlauf included, so the
            // collections read below are filled.
            Auftraege Auftrag = db.Auftraege.Include("Stufen")
                                        .Include("Teilnahmeverlauf")
                                        .Where(a => a.ID == AuftragID)
                                        .SingleOrDefault();

            // Wenn der AK über Stufen weiterqualifiziert
            // muss erst eine der Stufen ausgewählt werden
            // oder bei nur einer Stufe diese direkt angenommen werden.
            if (Auftrag.VerwendetStufen == true)
            {
                // Deleted Stufen do not count toward the choice.
                AuftraegeStufen[] Stufen =
                    Auftrag.Stufen.Where(AStufe => AStufe.TechDaten.Geloescht == false).ToArray();
                if (Stufen.Length > 1)
                {
                    List<KeyValuePair<int, string>> Liste = [];
                    foreach (AuftraegeStufen AStufe in Stufen)
                    {
                        Liste.Add(new KeyValuePair<int, string>(AStufe.ID, AStufe.Bezeichnung));
                    }

                    // The chooser gets ID/label pairs and passes the chosen Stufe to SelectStufe.
                    Dialog.ShowSelectDialog<AuftraegeStufen>(typeof(ChooseListPage),
                                                              "Abschnitt auswählen",
                                                              SelectStufe,
                                                              [new DialogSettings(), Liste]);
                    return;
                }
                else if (Stufen.Length == 1)
                {
                    SelectStufe(Stufen[0]);
                    return;
                }
            }

            // Den Teilnahmeverlauf des aktiven Teilnehmers im Auftrag suchen
            // oder neu einen Teilnahmeverlauf erstellen.
            Teilnahmeverlauf Tnverlauf = Auftrag.Teilnahmeverlauf
                                                 .Where(tv => tv.TeilnehmerID == TnData.Data.ID &&
                                                              tv.TechDaten.Geloescht == false)
                                                 .SingleOrDefault();
            // SingleOrDefault creates a new Teilnahmeverlauf when none matches. More than one
            // non-deleted entry for the participant throws instead.
            if (Tnverlauf == null)
            {
                Tnverlauf = TeilnahmeManager.CreateNewTeilnahmeverlauf();
                Tnverlauf.TeilnehmerID = TnData.Data.ID;
                Auftrag.Teilnahmeverlauf.Add(Tnverlauf);
            }

            // Adds a grid row for the order, even when the participant was already booked in.
            ViewModel.Auftraege.Add(new AufträgePageListEntryViewModel { DbEntry = Auftrag });
        }

        /// <summary>
        /// Uses the same lookup as SelectAuftrag, reached through Stufe.Auftrag. It then adds a
        /// TeilnahmeverlaufsStufen link for this Stufe unless one exists, so booking the same Stufe
        /// twice adds no second link.
        /// </summary>
        private void SelectStufe(AuftraegeStufen Stufe)
        {
            // Abschnitt entgegengenommen => Teilnahmeverlauf für diesen Abschnitt erstellen oder finden.
            Teilnahmeverlauf Tnverlauf = Stufe.Auftrag.Teilnahmeverlauf
                                              .Where(tv => tv.TeilnehmerID == TnData.Data.ID &&
                                                           tv.TechDaten.Geloescht == false)
                                              .SingleOrDefault();
            if (Tnverlauf == null)
            {
                Tnverlauf = TeilnahmeManager.CreateNewTeilnahmeverlauf();
                Tnverlauf.TeilnehmerID = TnData.Data.ID;
                Stufe.Auftrag.Teilnahmeverlauf.Add(Tnverlauf);
            }

            // Sollte noch kein TeilnahmeverlaufsStufe vorliegen => einen erstellen.
            if (Tnverlauf.Qualifizierungsstufen.Where(tvs => tvs.AuftraegeStufenID == Stufe.ID).SingleOrDefault() ==
                null)
            {
                TeilnahmeverlaufsStufen TVStufe = new() { AuftraegeStufenID = Stufe.ID };
                Tnverlauf.Qualifizierungsstufen.Add(TVStufe);
            }

            ViewModel.Auftraege.Add(new AufträgePageListEntryViewModel { DbEntry = Stufe.Auftrag });
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is disabled in the archive view. A null view model also gives false.
            e.CanExecute = ViewModel != null && ViewModel.ShowArchive == false;
        }

        /// <summary>
        /// In a modal page the selection becomes ModalReturnValue through GetReturnValue. Otherwise
        /// the selected order is first loaded as the active order, and the edit page opens only
        /// afterwards, since the navigation runs as the callback of LoadAuftragThenAction.
        /// </summary>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsModal == true)
            {
                ModalReturnValue = GetReturnValue();
            }
            else
            {
                // Ausgewählten Auftrag zum aktiven Auftrag setzen!
                AuftragContainer.LoadAuftragThenAction(ViewModel.SelectedItem.DbEntry.ID,
                                                        () =>
                                                        {
                                                            MainModule.NavigateTo(typeof(AuftraegeBearbeitenPage),
                                                                                  new object[] { false },
                                                                                  AuftraegeBearbeitenPage.GetTitle,
                                                                                  false);
                                                        });
            }
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Needs a selected item and the normal view. The ?. makes a null view model give
            // false.
            e.CanExecute = ViewModel?.SelectedItem != null && ViewModel.ShowArchive == false;
        }

        /// <summary>
        /// Flips the view, relabels the captured menu items to match, then forces a reload.
        /// RefreshData replaces the null argument with TypFilter when one is set, so the type
        /// filter survives the toggle.
        /// </summary>
        private void ToggleArchivCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.ShowArchive = !ViewModel.ShowArchive;
            if (ArchivMenuItem != null)
            {
                if (ViewModel.ShowArchive == true)
                {
                    ArchivMenuItem.Header = "Zurück zu den Aufträgen";
                    if (AuftragArchivMenuItem != null)
                    {
                        AuftragArchivMenuItem.Header = "Archivierung aufheben";
                        AuftragArchivMenuItem.Icon = "archive-box-remove-small";
                    }
                }
                else
                {
                    ArchivMenuItem.Header = "Archivierte Aufträge anzeigen";
                    if (AuftragArchivMenuItem != null)
                    {
                        AuftragArchivMenuItem.Header = "Auftrag archivieren";
                        AuftragArchivMenuItem.Icon = "archive-box-secure-small";
                    }
                }
            }

            RefreshData(null, true);
        }

        private void ToggleArchivCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The command parameter names the target, and each target page is opened for the selected
        /// order. An unknown name throws ArgumentException.
        /// </summary>
        private void ActionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            switch (e.Parameter.ToString())
            {
                case "Navigate.TnListe":
                    Navigate<TeilnehmerPage>(TeilnehmerPage.AuftragTitel, ViewModel.SelectedItem.DbEntry.ID, true);
                    break;
                case "Navigate.AwListe":
                    // The title is built from AuftragContainer.AktivAuftrag, while the ID passed
                    // is that of the selected order.
                    Navigate<Aw.AnwesenheitListPage>(Aw.AnwesenheitListPage.getTitle(AuftragContainer.AktivAuftrag),
                                                                 ViewModel.SelectedItem.DbEntry.ID);
                    break;
                case "Navigate.Log":
                    Navigate<ChangesOverviewPage>("Log: " + ViewModel.SelectedItem.DbEntry.Anzeigename,
                                                                   ViewModel.SelectedItem.DbEntry.ID);
                    break;
                case "Navigate.Kursbuch":
                    Navigate<KurseUnterrichtePage>("Kursbuch", ViewModel.SelectedItem.DbEntry.ID);
                    break;
                default:
                    throw new ArgumentException($"Action '{e.Parameter}' is unknown.");
            }
        }

        private void ActionCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Requires a parameter and the normal view. The selection itself is not checked here.
            e.CanExecute = e.Parameter != null && ViewModel != null && ViewModel.ShowArchive == false;
        }

        /// <summary>
        /// Builds a link that requires an order context, using NeededTnTeilnahmestatus.AuftragID
        /// with the selected order's ID, and opens it. Parameter and PageTitle go through to the
        /// target page.
        /// </summary>
        private void Navigate<T>(string PageTitle, params object[] Parameter) where T : BasePage
        {
            NavigationProvider navigationProvider = new();
            NavigationProvider.NavigateLink(navigationProvider.CreateLink<T>(null,
                                                                             true,
                                                                             NeededTnTeilnahmestatus.AuftragID,
                                                                             ViewModel.SelectedItem.DbEntry.ID,
                                                                             null,
                                                                             PageTitle,
                                                                             Parameter),
                                            true);
        }

        /// <summary>
        /// In participant mode, marks that participant's Teilnahmeverlauf in each selected order as
        /// deleted and keeps the orders. Otherwise it deletes orders one by one. An order in BAMF
        /// planning, or with participants, asks first, and each dialog can skip the order
        /// (continue) or stop the whole run (return). An order is marked deleted and saved with
        /// SavePage, and it is queued for removal from the grid only when that save succeeds.
        /// </summary>
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            List<AufträgePageListEntryViewModel> RemoveCandidates = [];
            // In Tn-Vorgangsansicht => Teilnahme am Auftrag löschen, den Auftrag aber nicht aus der DB entfernen.
            if (TnID != null)
            {
                // With a count of 1 the order is named by its Anzeigename. Any other count puts
                // the number into the text; for example, 3 gives 'die ausgewählten 3 Aufträge'.
                if (Msg.Show("Auftragsübersicht",
                             "Tn aus Auftrag entfernen",
                             "Möchten Sie " +
                             (ViewModel.SelectedItems.Count != 1
                                 ? "die ausgewählten " + ViewModel.SelectedItems.Count + " Aufträge"
                                 : "den ausgewählten Auftrag \"" +
                                   ((IEnumerable)ViewModel.SelectedItems)
                                  .OfType<AufträgePageListEntryViewModel>()
                                  .First()
                                  .DbEntry.Anzeigename +
                                   "\"") + " wirklich entfernen?<br/>Dieser Vorgang löscht auch die dazugehörige Dokumentation.",
                             MsgButtons.OKCancel,
                             MsgIcons.Warnung) ==
                    MsgResult.OK)
                {
                    // ToArray takes a snapshot of the selection before the loop starts.
                    foreach (AufträgePageListEntryViewModel Auftrag in ((IEnumerable)ViewModel.SelectedItems)
                                                               .OfType<AufträgePageListEntryViewModel>()
                                                               .ToArray())
                    {
                        // VM-Teilnahmeverlauf: Eigenschaft TechDaten setzen. (Teilnahmeverlauf'Id' muss übereinstimmen)
                        db.Teilnahmeverlauf.Where(tv => tv.AuftragID == Auftrag.DbEntry.ID == true &&
                                                        tv.TeilnehmerID == TnData.Data.ID &&
                                                        tv.TechDaten.Geloescht == false)
                          .SingleOrDefault()
                          .TechDaten.DeletedNow();

                        RemoveCandidates.Add(Auftrag);
                    }
                }
            }
            // In Auftrags-Vorgangsansicht => Auftrag aus der Datenbank entfernen.
            else
            {
                if (Msg.Show("Auftragsübersicht",
                             ViewModel.SelectedItems.Count == 1 ? "Auftrag löschen" : "Aufträge löschen",
                             "Möchten Sie " +
                             (ViewModel.SelectedItems.Count != 1
                                 ? "die ausgewählten " + ViewModel.SelectedItems.Count + " Aufträge"
                                 : "den ausgewählten Auftrag \"" +
                                   ((IEnumerable)ViewModel.SelectedItems)
                                  .OfType<AufträgePageListEntryViewModel>()
                                  .First()
                                  .DbEntry.Anzeigename +
                                   "\"") + " wirklich löschen?",
                             MsgButtons.OKCancel,
                             MsgIcons.Warnung) ==
                    MsgResult.OK)
                {
                    foreach (AufträgePageListEntryViewModel Auftrag in ((IEnumerable)ViewModel.SelectedItems)
                                                               .OfType<AufträgePageListEntryViewModel>()
                                                               .ToArray())
                    {
                        // Checked for each order, since a selection can mix orders in planning
                        // with others.
                        if (AufträgeManager.GetIsAuftragInGePlanung(Auftrag.DbEntry.ID) == true)
                        {
                            MsgCustomButtons CancelBtns = new()
                            {
                                MsgButtons = MsgButtons.CustomOptions,
                                Button1Content = "Trotzdem löschen",
                                Button2Content = "Auftrag überspringen",
                                Button3Content = "Abbrechen"
                            };
                            MsgResult lRet = Msg.Show("Auftragsübersicht",
                                                       "Löschung nicht möglich",
                                                       "Der Integrationskurs \"" + Auftrag.DbEntry.Anzeigename +
                                                       "\" kann noch nicht gelöscht werden.<br /><br />Es wurde bereits eine Kursplanung an das BAMF gesendet. Dieser <b>Kursplan muss storniert werden</b>, wenn der Kurs nicht durchgeführt wird.<br/><br/>Stornieren Sie den Kursplan, bevor Sie die Löschung durchführen.",
                                                       CancelBtns,
                                                       MsgIcons.Problem,
                                                       MsgResult.Button2);
                            // Button2 (skip) is the default answer. Button1 leaves the switch and
                            // deletes anyway, and Cancel ends the whole run.
                            switch (lRet)
                            {
                                case MsgResult.Button2: continue;
                                case MsgResult.Cancel: return;
                            }
                        }

                        // Counts non-deleted Teilnahmeverlauf rows of non-deleted participants. A
                        // count of 0 skips the dialog and goes straight to deleting the order.
                        int AuftragCount = db.Teilnahmeverlauf
                                             .Where(t => t.AuftragID == Auftrag.DbEntry.ID == true &&
                                                         t.TechDaten.Geloescht == false &&
                                                         t.Teilnehmer.TechDaten.Geloescht == false)
                                             .Count();
                        if (AuftragCount > 0)
                        {
                            MsgCustomButtons CancelBtns = new()
                            {
                                MsgButtons = MsgButtons.CustomOptions,
                                Button1Content = "Ausbuchen und löschen",
                                Button2Content = "Auftrag überspringen",
                                Button3Content = "Abbrechen"
                            };
                            MsgResult lRet = Msg.Show("Auftragsübersicht",
                                                       "Auftrag nicht löschbar",
                                                       $"Der Auftrag enthält noch {AuftragCount} Teilnehmende und kann daher nicht gelöscht werden.<br/>Entfernen Sie die Tn oder archivieren Sie den Auftrag, statt ihn zu löschen.",
                                                       CancelBtns,
                                                       MsgIcons.Problem,
                                                       MsgResult.Button2);
                            switch (lRet)
                            {
                                // Button2 / "Auftrag überspringen"
                                case MsgResult.Button2: continue;
                                // Button1 / "Ausbuchen und löschen"
                                case MsgResult.Button1:
                                    // The second confirmation reuses the same buttons: Button1
                                    // books all participants out, Button2 skips this order, and
                                    // Cancel ends the run.
                                    MsgResult KillYesNo =
                                        Msg.Show("Auftragsübersicht",
                                                  "Teilnehmende ausbuchen",
                                                  "Das Ausbuchen der Teilnehmenden löscht unwiederbringlich die gesamte Dokumentation der Teilnehmer in diesem Auftrag.<br />Sind sie sich sicher, dass Sie das möchten?",
                                                  CancelBtns,
                                                  MsgIcons.Warnung,
                                                  MsgResult.Button2);

                                    switch (KillYesNo)
                                    {
                                        case MsgResult.Button2: continue;
                                        case MsgResult.Button1:
                                            // Marks every counted Teilnahmeverlauf as deleted,
                                            // using the same filter as the count. ToArray loads
                                            // them before they are changed.
                                            foreach (Teilnahmeverlauf TV in db.Teilnahmeverlauf
                                                                    .Where(t => t.AuftragID == Auftrag.DbEntry.ID ==
                                                                                true &&
                                                                                t.TechDaten.Geloescht == false &&
                                                                                t.Teilnehmer.TechDaten.Geloescht ==
                                                                                false)
                                                                    .ToArray())
                                            {
                                                TV.TechDaten.DeletedNow();
                                            }

                                            break;
                                        case MsgResult.Cancel: return;
                                    }

                                    break;
                                case MsgResult.Cancel: return;
                            }
                        }

                        // Dann Auftrag endlich löschen
                        Auftrag.DbEntry.TechDaten.DeletedNow();

                        // Saves after each order, so orders already handled stay deleted and saved
                        // even if a later dialog ends the run.
                        if (SavePage(false, false))
                        // Von der View entfernen...
                        {
                            RemoveCandidates.Add(Auftrag);
                        }
                    }
                }
            }

            // Entfernen der betroffenen Aufträge aus der View (Grid).
            if (RemoveCandidates.Any())
            {
                foreach (AufträgePageListEntryViewModel s in RemoveCandidates)
                {
                    ViewModel.Auftraege.Remove(s);
                }

                // Raises the change notification for Items once, after the whole batch of
                // removals.
                ViewModel.Changed("Items");

                // Neuladen der Auftragsliste und Statistik der TnPage
                MustReload(typeof(TeilnehmerPage));
                TeilnehmerFilter.Refresh();
            }
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // True for at least one selected order. Null gives false, since a null int? is never
            // greater than 0.
            e.CanExecute = ViewModel?.SelectedItems?.Count > 0;
        }

        /// <summary>
        /// The client's orders (the context's client on a client page) that are not deleted, the
        /// archived ones in the archive view; of the type given as argument, of the participant's
        /// registrations or with eM@w switched on where the page was opened so. They arrive as one
        /// list with their debitors, eM@w numbers, reference numbers and attribute values.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
        {
            // The worker is handed to RenewContext before any query. The query below runs while
            // dbLock is held.
            RenewContext(worker);
            // With a client context, ContextID is the client; otherwise
            // Identity.IdentityManager.ClientId is used.
            int MandantID = ViewModel.PageContext == AufträgePageContext.Mandant ? ViewModel.ContextID : Identity.IdentityManager.ClientId;
            // Page fields are copied to locals first, so the query expression captures values
            // fixed at the start of the load instead of reading fields when it executes.
            bool Archiv = ViewModel.ShowArchive;
            // The argument comes from RefreshData. Anything other than an AuftraegeTypen gives no
            // type filter.
            int? Typ = (Argument as AuftraegeTypen)?.ID;
            int? Tn = TnID;
            bool Emaw = OnlyEmaw;
            Auftraege[] Aufträge;
            using (dbLock.EnterScope())
            {
                // Includes only non-deleted debitor links, each with its Debitor. The base filter
                // keeps the client's non-deleted orders whose archive flag matches the current
                // view.
                var Query = db.Auftraege.Include(x => x.Debitoren.Where(d => d.TechDaten.Geloescht == false)).ThenInclude(d => d.Debitor)
                              .Include(x => x.EmawNummern).Include(x => x.Referenznummern).Include(x => x.Filterfelder)
                              .Include(x => x.Typ).Include(x => x.Produkt).Include(x => x.Standort)
                              .Where(x => x.MandantenID == MandantID && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == Archiv);
                if (Typ != null)
                    Query = Query.Where(x => x.TypID == Typ);
                // Correlated subquery: an order qualifies if any non-deleted Teilnahmeverlauf
                // links it to the participant.
                if (Tn != null)
                    Query = Query.Where(x => db.Teilnahmeverlauf.Any(t => t.AuftragID == x.ID && t.TeilnehmerID == Tn && t.TechDaten.Geloescht == false));
                if (Emaw)
                    Query = Query.Where(x => x.EmawDaten != null && x.EmawDaten.EmawAktiv);
                // AsSplitQuery loads the many includes in separate SQL queries instead of one
                // joined result. Rows are sorted by Anzeigename.
                Aufträge = Query.OrderBy(x => x.Anzeigename).AsSplitQuery().ToArray();
            }
            // A cancel that arrives after the query returns before anything is reported.
            if (worker.CancellationPending) return null;

            // Sends the whole list as one progress report, which LoadDataAsyncPartial hands to the
            // view model. FilterFelderWerte keeps the first Eintrag per FilterfeldID, so two
            // values for one field do not make ToDictionary throw.
            worker.ReportProgress(0, Aufträge.Select(x => new AufträgePageListEntryViewModel
            {
                Parent = ViewModel,
                DbEntry = x,
                Referenznummern = x.Referenznummern,
                FilterFelderWerte = x.Filterfelder.GroupBy(f => f.FilterfeldID).ToDictionary(g => g.Key, g => g.First().Eintrag)
            }).ToList());
            // The result is null because the data already went out through ReportProgress.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker,
                                                      object PartialLoadedData,
                                                      int PercentageLoaded)
        {
            // A list is the order data. Any other payload is taken as one more dynamic column and
            // appended to Merkmale.
            if (PartialLoadedData is List<AufträgePageListEntryViewModel>)
            {
                ViewModel.InitializeData((List<AufträgePageListEntryViewModel>)PartialLoadedData);
                if (SelectedOrderIdBeforeReload != null)
                {
                    // Restores the selection remembered in LoadDataAsyncBegin by order ID. The
                    // result is null if the order is no longer listed.
                    ViewModel.SelectedItem
                        = ViewModel.Items.FirstOrDefault(x => x.DbEntry.ID == SelectedOrderIdBeforeReload.Value);
                }
            }
            else
            {
                ViewModel.Merkmale.Add((FilterFeldColumn)PartialLoadedData);
            }
        }

        /// <summary>
        /// Returning false only on Abort stops the loading. Retry falls to the default branch and
        /// returns true without clearing the busy state; Cancel and Ignore clear it.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker,
                                                       object? Argument,
                                                       object? LoadedData,
                                                       Exception? Exception,
                                                       bool Canceled)
        {
            // Falls ein Ladefehler vorlag wird dieser angezeigt und das Laden der Daten abgebrochen
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError,
                                  Strings.TopFehlerLaden,
                                  Strings.TextFehlerLaden,
                                  MsgButtons.AbortRetryIgnore,
                                  MsgIcons.Fehler,
                                  MsgResult.Cancel,
                                  Exception))
                {
                    case MsgResult.Ignore:
                    case MsgResult.Cancel: ViewModel.ClearBusy();
                        break;
                    return false;
                    default: break;
                }
            }
            else
            {
                ViewModel.ClearBusy(); // Laden konnte erfolgreich abgewickelt werden.
            }

            return true;
        }

        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            // Merken, welcher Auftrag momentan ausgewählt ist, falls diese Seite geladen wird.
            SelectedOrderIdBeforeReload = ViewModel.SelectedItem?.DbEntry.ID;

            // Setzt die Busy-Eigenschaft mit einem Hinweistext.
            ViewModel.SetBusy("Aufträge/Maßnahmen werden abgerufen...");

            // Falls aus dem letzten Aufruf der Seite bereits Daten im AuftragViewModel.Auftraege vorhanden sind,
            // werden diese als erstes gelöscht.
            if (ViewModel.Auftraege != null)
            {
                ViewModel.Auftraege.Clear();
            }

            // In participant mode with no active participant, the page closes and false is
            // returned instead of starting the load.
            if (IstActTeilnehmer && TnData == null)
            {
                ClosePage(false);
                return false;
            }

            return true;
        }
        #endregion Methods

        #region Druck

        /// <summary>
        /// Drucken
        /// </summary>
        /// <param name="Preview">Gibt an ob das Ergebnis nach dem Drucken direkt als PDF angezeigt werden soll</param>
        /// <param name="Design">Gibt an ob im Designmodus gedruckt werden soll</param>
        public override void Print(bool Preview, bool Design)
        {
            // Alle benötigten Aufträge laden
            EntityDataProvider.NavigationProperties navProperties = new("Aufträge", "");
            // Navigation tree for the report: Aufträge, then Auftrag with Standort, Typ, Produkt
            // and Debitoren.
            EntityDataProvider.NavigationProperties auftrag = navProperties.Add("Auftrag", "");
            auftrag.Add("Standort");
            auftrag.Add("Typ");
            auftrag.Add("Produkt");
            auftrag.Add("Debitoren");

            // Modele von den Aufträgen abrufen
            // Muss konvertiert werden, da das verlinken der Felder in ListLabel auf einem IEnumerable nicht funktioniert.
            List<AuftraegePrintModel> models = [];
            // Works on the rows currently in the grid list. ToList takes a snapshot first.
            foreach (var a in ViewModel.Auftraege.ToList())
            {
                var Auftrag = a.DbEntry;

                string debitoren = "";
                // Joins debitor names with ', ' and skips links without a Debitor. For example, A
                // and B give 'A, B, ', which is trimmed below to 'A, B'.
                foreach (AuftraegeDebitoren debitor in Auftrag.Debitoren)
                {
                    if (debitor.Debitor != null)
                    {
                        debitoren = $"{debitoren}{debitor.Debitor.Anzeigename}, ";
                    }
                }

                // The Length > 1 check guards the trim, so an empty string stays empty. Each
                // reference-number kind becomes its own flat string through
                // MainModule.GetReferenzNr.
                models.Add(new AuftraegePrintModel
                {
                    Auftrag = Auftrag,
                    Debitoren = debitoren.Length > 1 ? debitoren[..^2] : "",
                    Aktenzeichen = MainModule.GetReferenzNr(RefNrArten.Aktenzeichen, Auftrag),
                    Auftragsnummer = MainModule.GetReferenzNr(RefNrArten.Auftragsnummer, Auftrag),
                    BamfKurskennung = MainModule.GetReferenzNr(RefNrArten.BamfKurskennung, Auftrag),
                    BamfKursortkennung = MainModule.GetReferenzNr(RefNrArten.BamfKursortkennung, Auftrag),
                    Debitorennummer = MainModule.GetReferenzNr(RefNrArten.Debitoren, Auftrag),
                    Kreditorennummer = MainModule.GetReferenzNr(RefNrArten.Kreditoren, Auftrag),
                    LfdLosnummer = MainModule.GetReferenzNr(RefNrArten.LfdLosnummer, Auftrag),
                    Losnummer = MainModule.GetReferenzNr(RefNrArten.Losnummer, Auftrag),
                    Vergabenummer = MainModule.GetReferenzNr(RefNrArten.Vergabe, Auftrag)
                });
            }

            // No extra report parameters are passed.
            Dictionary<string, object?> parameterDictionary = [];

            // Drucken
            base.Print(PrintDocument.AuftraegeMitReferenznummern,
                        models,
                        navProperties,
                        parameterDictionary,
                        Preview,
                        Design,
                        false);
        }

        /// <summary>
        /// Flat row for the report: the order entity plus its joined debitor names and one string
        /// per reference-number kind.
        /// </summary>
        private class AuftraegePrintModel
        {
            public Auftraege Auftrag { get; set; }
            public string Debitoren { get; set; }
            public string Aktenzeichen { get; set; }
            public string Auftragsnummer { get; set; }
            public string BamfKurskennung { get; set; }
            public string BamfKursortkennung { get; set; }
            public string Debitorennummer { get; set; }
            public string Kreditorennummer { get; set; }
            public string LfdLosnummer { get; set; }
            public string Losnummer { get; set; }
            public string Vergabenummer { get; set; }
        }
        #endregion Druck

        #region Validation and Data Saving

        /// <summary>
        /// Speichert die Daten in der Datenbank.
        /// </summary>
        /// <returns>
        /// - <c>TRUE</c> wenn die Daten gespeichert wurden
        /// - <c>FALSE</c> wenn die Daten nicht gespeichert wurden oder wenn Fehler aufgetreten sind
        /// </returns>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Daten speichern
            try
            {
                // When Cancel is true, SaveChanges is skipped and success is still reported.
                if (Cancel == false)
                {
                    db.SaveChanges();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Retry calls SaveData again and shows the dialog anew on each failure, so every
                // retry adds one nested call. Cancel, the default answer, returns false.
                if (Msg.Show(Strings.TopError,
                             "Fehler beim Speichern",
                             "Die Daten konnten nicht gespeichert werden. Dies kann u.a. vorkommen, wenn Ihre Netzwerkverbindung instabil ist.",
                             MsgButtons.CancelRetry,
                             MsgIcons.Fehler,
                             MsgResult.Cancel,
                             ex) ==
                    MsgResult.Retry)
                {
                    return SaveData(Cancel, Closing);
                }

                return false;
            }
        }
        #endregion Validation and Data Saving

        #region ReturnValue

        /// <summary>
        /// Multi-selection returns an array of Auftraege entities, which may be empty. Otherwise it
        /// returns the selected entity or null.
        /// </summary>
        public override object GetReturnValue()
        {
            if (ViewModel.SelectionMode == SelectionModes.MultiSelection)
            {
                return ViewModel.SelectedItems
                                .Select(x => x.DbEntry)
                                .ToArray();
            }
            else
            {
                return ViewModel.SelectedItem?.DbEntry;
            }
        }
        #endregion ReturnValue

        #region Synchronisation methods

        /// <summary>
        /// Only a page bound to the active participant closes with that participant. A page opened
        /// for a plain participant ID stays open.
        /// </summary>
        internal override void TNClosed(object sender, PersonOperations.ClosedEventArgs e)
        {
            if (IstActTeilnehmer)
            {
                ClosePage(false);
            }
        }

        /// <summary>
        /// The Argument passed in is ignored: the load argument is TypFilter when set and null
        /// otherwise, and LoadDataAsync reads it as the type filter.
        /// </summary>
        public override bool RefreshData(object? Argument = null, bool ForceRefresh = false)
        {
            if (TypFilter != null)
            {
                return base.RefreshData(TypFilter, ForceRefresh);
            }

            return base.RefreshData(null, ForceRefresh);
        }

        /// <summary>
        /// Fills unbound grid columns by reflection. A field name such as 'Wert_12' is split at '_'
        /// and calls the row's public method get_Wert with the argument 12. The RowNumber column is
        /// skipped, and a missing row leaves the value unset.
        /// </summary>
        private void CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.Column.FieldName != "RowNumber")
            {
                var Row = ((GridControl)sender).GetRowByListIndex(e.ListSourceRowIndex);
                string[] ArgumentsProp = e.Column.FieldName.Split('_');
                if (Row != null)
                {
                    e.Value = Row.GetType()
                                 .GetMethod("get_" + ArgumentsProp[0])
                                 .Invoke(Row, new object[] { int.Parse(ArgumentsProp[1]) });
                }
            }
        }
        #endregion Synchronisation methods
    }
}
