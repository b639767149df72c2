/*
 * Provides two pieces of the contract UI: a view model that holds the state of the contract edit
 * page, and a page that lists, adds, edits and soft-deletes contract types. The view model keeps
 * page mode, version and frame-contract flags, plus collections for conditions, sites, databases,
 * payment terms and responsibilities. Most of its derived properties read the current Vertrag, and
 * its setters raise change notifications for every property that depends on it. The page loads
 * contract types for the current client in growing batches on a background worker and appends each
 * item to an observable collection bound to the grid. Add and edit go through a shared edit dialog
 * whose OK handler saves through the data context.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Components.UI;
using Priletra.Components.DataAccess;
using Priletra.connect.Mailbox;
using Priletra.emaw.Core;
using Priletra.Entities.DataAccess;
using Priletra.Entities.DataAccess.Repositories;
using Priletra.life.BusinessLogic;
using Priletra.life.Components.Components.GridControls;
using Priletra.life.Components.Controls;
using Priletra.life.Components.Controls.Dialogs;
using Priletra.life.Components.DataSources;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Types.DataObjects;
using Priletra.life.WorkflowEngine;
using Priletra.life.WorkflowEngine.Processors;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Most derived properties read Vertrag and fall back to defaults when it is null, but several
    /// setters and PredefinedReferenceDate dereference Vertrag, so a contract must be assigned
    /// before they are used.
    /// </summary>
    public class VertragBearbeitenPageViewModel : Raldero.Components.UI.ViewModelBase, ISupportsProductSelection
    {
        public VertragBearbeitenPageViewModel() { }

        private VertragPageModes _Mode = VertragPageModes.LockedMode;

        /// <summary>
        /// Setting the mode also notifies IsLocked, because IsLocked is computed from Mode and
        /// raises no notification of its own.
        /// </summary>
        public VertragPageModes Mode
        {
            get => _Mode; set
            {
                _Mode = value;
                Changed(nameof(Mode));
                Changed(nameof(IsLocked));
            }
        }

        public bool IsLocked => Mode == VertragPageModes.LockedMode;


        private int? _VertragsNr;
        public int? VertragsNr { get => _VertragsNr; set { _VertragsNr = value; Changed(nameof(VertragsNr)); } }

        private int _Version = 1;
        /// <summary>
        /// VersionAnzeige is derived from this value, so the setter notifies it as well.
        /// </summary>
        public int Version
        {
            get => _Version; set
            {
                _Version = value;
                Changed(nameof(Version));
                Changed(nameof(VersionAnzeige));
            }
        }

        /// <summary>
        /// Uses the raw version, not the displayed one; Version 3 gives "Version 3" while
        /// VersionAnzeige shows 2.
        /// </summary>
        public string DirectoryName => $"Version {Version}";

        private Visibility _HistoryVisibility = Visibility.Collapsed;

        public Visibility HistoryVisibility
        {
            get { return _HistoryVisibility; }
            set { _HistoryVisibility = value; Changed(nameof(HistoryVisibility)); }
        }


        /// <summary>
        /// The displayed number is one lower than the stored version, so the initial Version 1 is
        /// shown as 0.
        /// </summary>
        public int VersionAnzeige => Version - 1;

        /// <summary>
        /// Reads false when no contract is loaded, but the setter writes straight to Vertrag. It
        /// notifies HatRahmenvertrag, which depends on this flag.
        /// </summary>
        public bool IstRahmenvertrag
        {
            get => Vertrag?.IstRahmenvertrag ?? false; set
            {
                Vertrag.IstRahmenvertrag = value;
                Changed(nameof(IstRahmenvertrag));
                Changed(nameof(HatRahmenvertrag));
            }
        }

        /// <summary>
        /// True only for a contract that is not itself a frame contract but refers to one. For
        /// example, IstRahmenvertrag false with RahmenvertragsNr 12 gives true, and
        /// RahmenvertragsNr null gives false.
        /// </summary>
        public bool HatRahmenvertrag => !IstRahmenvertrag && RahmenvertragsNr.HasValue;

        public int? RahmenvertragsNr { get => Vertrag?.RahmenvertragsNr; set => Vertrag.RahmenvertragsNr = value; }

        private int _RahmenvertragVersion = 1;

        public int RahmenvertragVersion
        {
            get => _RahmenvertragVersion; set
            {
                _RahmenvertragVersion = value;
                Changed(nameof(RahmenvertragVersion));
                Changed(nameof(HatRahmenvertrag));
            }
        }

        private IEnumerable<VertragViewModel> _Unterverträge;
        public IEnumerable<VertragViewModel> Unterverträge { get => _Unterverträge; set { _Unterverträge = value; Changed(nameof(Unterverträge)); } }

        private VertragViewModel _SelectedUntervertrag;
        public VertragViewModel SelectedUntervertrag { get => _SelectedUntervertrag; set { _SelectedUntervertrag = value; Changed(nameof(SelectedUntervertrag)); } }

        private Verträge _Vertrag;
        /// <summary>
        /// Every property computed from the contract is notified here, so bindings refresh when a
        /// different contract object is assigned.
        /// </summary>
        public Verträge Vertrag
        {
            get => _Vertrag; set
            {
                _Vertrag = value;
                Changed(nameof(Vertrag));
                Changed(nameof(Zahlungsbedingungen));
                Changed(nameof(Rechnungsform));
                Changed(nameof(IstRahmenvertrag));
                Changed(nameof(RahmenvertragsNr));
                Changed(nameof(RahmenvertragVersion));
                Changed(nameof(HatRahmenvertrag));
            }
        }

        private readonly ObservableCollection<VerträgeBedingungen> _Bedingungen = [];

        public ObservableCollection<VerträgeBedingungen> Bedingungen => _Bedingungen;

        private readonly ObservableCollection<PriletraVerträgeBedingungen> _PriletraBedingungen = [];

        public ObservableCollection<PriletraVerträgeBedingungen> PriletraBedingungen => _PriletraBedingungen;

        private readonly ObservableCollection<VerträgeStandorte> _Standorte = [];

        public ObservableCollection<VerträgeStandorte> Standorte => _Standorte;

        private readonly ObservableCollection<PriletraVerträgeDatenbanken> _Datenbanken = [];

        public ObservableCollection<PriletraVerträgeDatenbanken> Datenbanken => _Datenbanken;

        /// <summary>
        /// Three cases: no contract gives Papierform, a contract without a stored value gives
        /// Unbekannt, and otherwise the stored int is cast to the enum. The setter stores the enum
        /// as int and needs Vertrag to be set.
        /// </summary>
        public Raldero.Types.Enums.RechnungVersandarten Rechnungsform
        {
            get => Vertrag == null ? Raldero.Types.Enums.RechnungVersandarten.Papierform :
                (Vertrag.Rechnungsform.HasValue ? (Raldero.Types.Enums.RechnungVersandarten)Vertrag.Rechnungsform : Raldero.Types.Enums.RechnungVersandarten.Unbekannt);
            set
            {
                Vertrag.Rechnungsform = (int)value;
                Changed(nameof(Rechnungsform));
            }
        }

        private Vertragsarten _Vertragsart;
        public Vertragsarten Vertragsart { get => _Vertragsart; set { _Vertragsart = value; Changed(nameof(Vertragsart)); } }

        private List<string> _Tarifbezeichnungen = [];
        public List<string> Tarifbezeichnungen { get => _Tarifbezeichnungen; set { _Tarifbezeichnungen = value; Changed(nameof(Tarifbezeichnungen)); } }

        /// <summary>
        /// Does nothing outside EditMode. Each entry is a timestamp, the acronym of the current
        /// user and the given text. It is prepended, so the version history lists the newest entry
        /// first, and the very first entry is stored without a leading line break.
        /// </summary>
        public void AddLogEntry(string Content)
        {
            if (Mode == VertragPageModes.EditMode)
            {
                var date = DateTime.Now.ToString("dd.MM.yyy HH:mm:ss");
                var content = date + " (User: " + MainModule.ActUser.Acronym + ") - " + Content;
                Vertrag.Versionshistory = string.IsNullOrEmpty(Vertrag.Versionshistory) ? content : content + Environment.NewLine + Vertrag.Versionshistory;
            }
        }

        private ObservableCollection<RechnungenZahlungsbedingungen> _Zahlungsbedingungen = [];
        public ObservableCollection<RechnungenZahlungsbedingungen> Zahlungsbedingungen
        {
            get => _Zahlungsbedingungen; set
            {
                _Zahlungsbedingungen = value;
                Changed(nameof(Zahlungsbedingungen));
            }
        }

        private ObservableCollection<VerträgeZuständigkeiten> _Zuständigkeiten = [];
        public ObservableCollection<VerträgeZuständigkeiten> Zuständigkeiten
        {
            get => _Zuständigkeiten; set
            {
                _Zuständigkeiten = value;
                Changed(nameof(Zuständigkeiten));
            }
        }

        private IEnumerable<Zustaendigkeiten> _ListeZuständigkeiten = null;
        public IEnumerable<Zustaendigkeiten> ListeZuständigkeiten { get => _ListeZuständigkeiten; set { _ListeZuständigkeiten = value; Changed(nameof(ListeZuständigkeiten)); } }

        private VerträgeZuständigkeiten _SelectedZuständigkeit;
        public VerträgeZuständigkeiten SelectedZuständigkeit { get => _SelectedZuständigkeit; set { _SelectedZuständigkeit = value; Changed(nameof(SelectedZuständigkeit)); } }


        private IEnumerable<PriletraVerträgeBedingungen> _RvQlBedingungen;
        public IEnumerable<PriletraVerträgeBedingungen> RvQlBedingungen { get => _RvQlBedingungen; set { _RvQlBedingungen = value; Changed(nameof(RvQlBedingungen)); } }
        private IEnumerable<VerträgeBedingungen> _RvBedingungen;
        public IEnumerable<VerträgeBedingungen> RvBedingungen { get => _RvBedingungen; set { _RvBedingungen = value; Changed(nameof(RvBedingungen)); } }
        /// <summary>
        /// Prefers the start of the planned period, then its end, then the order date. It returns
        /// null only when all three are missing, and it requires Vertrag to be non-null.
        /// </summary>
        public DateTime? PredefinedReferenceDate => Vertrag.GeplanterZeitraum?.Von ?? Vertrag.GeplanterZeitraum?.Bis ?? Vertrag.Auftragsdatum;

        /// <summary>
        /// Overrides the base class hook so that it returns false for this view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;
    }

    public partial class VertragsartenPage : BasePage
    {
        public static RoutedCommand AddCommand = new RoutedCommand();
        public static RoutedCommand EditCommand = new RoutedCommand();
        public static RoutedCommand DelCommand = new RoutedCommand();

        public VertragsartenPage()
        {
            InitializeComponent();

            // The dialog's OK and close events drive saving and rollback. The collection below is
            // then set as the source of the grid's collection view, so any change to it shows up
            // in the grid.
            EditWindow.OkButtonClicked += EditWindowOkClicked;
            EditWindow.CloseButtonClicked += EditWindowCloseClicked;

            ((CollectionViewSource)FindResource("VertragsartenVS")).Source = Vertragsarten;
        }

        /// <summary>
        /// The grid's data. It is filled item by item during loading, grows when an added entity
        /// has been saved and shrinks on delete.
        /// </summary>
        private readonly ObservableCollection<Vertragsarten> Vertragsarten = [];

        /// <summary>
        /// Returns the Null rights category regardless of its arguments.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) { return Raldero.Types.Enums.PageRightZuständigkeitart.Null; }

        /// <summary>
        /// Returns the Null rights category whatever ChangeRights is.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) { return Raldero.Types.Enums.PageRightZuständigkeitart.Null; }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = true; }
        /// <summary>
        /// Creates a new entity with a placeholder name and the current client id. It is only added
        /// to the data context and the list once the dialog's OK succeeds, so closing the dialog
        /// leaves nothing behind.
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            EditWindow.DataContext = new Vertragsarten
            {
                Bezeichnung = "neue Vertragsart",
                MandantID = IdentityManager.ClientId
            };
            EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Add);
        }

        /// <summary>
        /// Enabled only while a grid row is selected; the same check guards deletion.
        /// </summary>
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = !(Grid?.SelectedItem == null); }
        /// <summary>
        /// When the page runs modally and the command carries a parameter, the selected row becomes
        /// the page's return value and no dialog opens. Otherwise the selected entity itself is
        /// edited in the dialog.
        /// </summary>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            //
            // Modaler Modus?
            //
            if (IsModal && e.Parameter != null)
            {
                ModalReturnValue = GetReturnValue();
            }
            else
            {
                EditWindow.DataContext = Grid.SelectedItem;
                EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Edit);
            }
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = !(Grid?.SelectedItem == null); }
        /// <summary>
        /// Soft delete. After confirmation the entity's TechDaten are marked as deleted with a
        /// timestamp and the user acronym, and the row leaves the list. No save happens here, so
        /// the flags reach the database only when the context is next saved.
        /// </summary>
        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Vertragsart = (Vertragsarten)Grid.SelectedItem;
            var res = Msg.Show("Berufsfeld löschen", "Wirklich löschen?", "Wollen Sie dieses Berufsfeld wirklich löschen?",
                new MsgCustomButtons { MsgButtons = MsgButtons.ContinueCancel, Button1Content = "Löschen", Button2Content = "Abbrechen" });

            if (res == MsgResult.Continue)
            {
                var techDaten = Vertragsart.TechDaten;
                techDaten.Geloescht = true;
                techDaten.GeloeschtDatum = DateTime.Now;
                techDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                Vertragsarten.Remove(Vertragsart);
            }
        }

        /// <summary>
        /// In Add mode the entity joins the data context before saving and joins the visible list
        /// only after a successful save. If SaveData returns false, the dialog stays open with its
        /// data, so the user can correct it and retry.
        /// </summary>
        private void EditWindowOkClicked()
        {
            if (EditWindow.DataContext != null)
            {
                if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add) db.Vertragsarten.Add((Vertragsarten)EditWindow.DataContext);
                if (SaveData(false))
                {
                    if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Add) { Vertragsarten.Add((Vertragsarten)EditWindow.DataContext); }
                    EditWindow.Close();
                    EditWindow.DataContext = null;
                };
            }
        }

        /// <summary>
        /// In Edit mode the entity's pending changes are rejected in the context, so the grid shows
        /// the stored values again. In Add mode there is nothing to undo, because the entity was
        /// never added.
        /// </summary>
        private void EditWindowCloseClicked()
        {
            if (EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Edit)
            {
                db.RejectChanges((CommonEntityBase)EditWindow.DataContext);
            }
        }

        public override void NavigatedTo(object[] Params)
        {
        }

        /// <summary>
        /// Returns an empty title; the overload below ignores its parameters and does the same.
        /// </summary>
        public static string getTitle()
        {
            return "";
        }

        public static string getTitle(params object[] Params)
        {
            return "";
        }

        /// <summary>
        /// Registers the three routed commands in the action menu with their labels, icons and
        /// colours.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(AddCommand, "Vertragsart hinzufügen", Priletra.Navigator.BasePageCore.Icons.add, true, Priletra.Navigator.BasePageCore.IconColors.Green, Priletra.Navigator.BasePageCore.IconColors.White, false);
            AddMenuItem(EditCommand, "Vertragsart bearbeiten", Priletra.Navigator.BasePageCore.Icons.edit, false);
            AddMenuItem(DelCommand, "Vertragsart löschen", Priletra.Navigator.BasePageCore.Icons.delete, false, Priletra.Navigator.BasePageCore.IconColors.Red, Priletra.Navigator.BasePageCore.IconColors.White);
        }

        /// <summary>
        /// Clearing the list before the background load starts keeps a reload from duplicating
        /// rows.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "Lade Daten";

            BusyIndicator.IsBusy = true;
            Vertragsarten.Clear();

            return true;
        }

        /// <summary>
        /// Loads undeleted contract types of the current client, ordered by name, in pages whose
        /// size doubles each round while it is below 1000. Sizes run 100, 200, 400, 800, 1600, 1600
        /// and so on. The loop ends when a page comes back shorter than requested. With 250 rows
        /// the first page returns 100 and the second returns 150 of 200, which ends the loop. Only
        /// the query runs under dbLock; items are reported afterwards.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            var Skip = 0;
            var Count = 50;
            var AktCount = 0;

            RenewContext(worker);

            do
            {
                if (Count < 1000) Count *= 2;
                IEnumerable<Vertragsarten> List;
                using (dbLock.EnterScope())
                {
                    // Checked inside the lock so that no query starts after cancellation. The
                    // break in the foreach below only stops reporting, and this check then ends
                    // the outer loop.
                    if (worker.CancellationPending) break;
                    List = [.. db.Vertragsarten
                        .Where(l => l.TechDaten.Geloescht == false && l.MandantID == IdentityManager.ClientId)
                        .OrderBy(l => l.Bezeichnung)
                        .Skip(AktCount)
                        .Take(Count)];
                }
                foreach (var item in List)
                {
                    if (worker.CancellationPending) break;
                    worker.ReportProgress(0, item);
                }
                // The page length decides both the next offset and whether another round follows.
                Skip = List.Count();
                AktCount += Skip;
            } while (Skip == Count);
            return null;
        }

        /// <summary>
        /// Each item reported by the loading loop is appended here, so the grid fills while loading
        /// is still in progress.
        /// </summary>
        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) { Vertragsarten.Add((Vertragsarten)PartialLoadedData); }

        /// <summary>
        /// On an error the user chooses between Retry, which makes the method return false, and
        /// Cancel, which hides the busy indicator. Without an error the indicator is hidden only if
        /// loading was not canceled.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                var res = Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Exclamation, MsgResult.Cancel, Exception);
                switch (res)
                {
                    case MsgResult.Cancel:
                        BusyIndicator.IsBusy = false;
                        break;
                    case MsgResult.Retry: return false;
                }
            }
            else if (Canceled == false) BusyIndicator.IsBusy = false;
            return true;
        }

        /// <summary>
        /// Repeats the save until it succeeds or the user picks Ignore (returns true) or Cancel
        /// (returns false). Any other dialog result runs the save again. When Cancel is true
        /// nothing is written and the method returns true.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    if (Cancel == false) db.SaveChanges();
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;
                    var res = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelSkip, MsgIcons.Exclamation, MsgResult.Cancel, ex);
                    switch (res)
                    {
                        case MsgResult.Ignore: return true;
                        case MsgResult.Cancel: return false;
                    }
                }
            }

        }
        /// <summary>
        /// Returns the selected entity, or null when no row is selected; EditCommandExecuted uses
        /// this as the modal return value.
        /// </summary>
        public override object GetReturnValue()
        {
            return Grid.SelectedItem == null ? null : (Vertragsarten)Grid.SelectedItem;
        }

        /// <summary>
        /// Overloads with sender and dialog arguments that hide the base members and forward to the
        /// parameterless handlers above.
        /// </summary>
        private new void EditWindowOkClicked(object sender, seltania.controlsWPF.EditDialogWindow e) => EditWindowOkClicked();

        private new void EditWindowCloseClicked(object sender, seltania.controlsWPF.EditDialogWindow e) => EditWindowCloseClicked();
    }
}
