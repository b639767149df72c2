/*
 * Code-behind for a WPF user control that shows attendance data as a grid. It takes its page, data
 * table, attendance keys, blocks and planning flags through dependency properties. Its block
 * function adds, restores or removes attendance entries for a set of dates across one participant
 * or every participant row. Each of those operations works in its own data context, saves once,
 * and raises NeedReload so the host reloads. The zoom factor lives in static App.Settings and is
 * spread through a static event that every constructed grid subscribes to. Conflict handling
 * writes solved AwCheck entries into the context passed to SaveData and ends a nested dispatcher
 * loop once no unsolved conflict remains.
 */
using System.Collections;
using System.Collections.ObjectModel;
using Raldero.Components.Commands;
using Raldero.Components.Controls;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.life.data;
using Raldero.Components.UI;
using seltania.controlsWPF;
using Point = System.Windows.Point;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.common.MainClass;
using seltania.base_classes;

namespace Priletra.life.Aw
{
    public partial class AnwesenheitsGrid : UserControl
    {
        /// <summary>
        /// ConflictsSolved and ConflictsCancel set Continue to false on this frame once the
        /// conflict list is empty, which ends the nested message loop run on it.
        /// </summary>
        protected DispatcherFrame DispatcherFrame;
        /// <summary>
        /// Backing list for Conflicts. ConflictsSolved and ConflictsCancel replace it with a new
        /// list that keeps only the unsolved entries.
        /// </summary>
        private List<AwCheck> _Conflicts;
        /// <summary>
        /// Context received by the latest SaveData call. Solved conflicts are applied to it, so it
        /// is null until SaveData has run at least once.
        /// </summary>
        private QlDataContext Savedb;
        private bool ConflictWindowIsOpen;

        #region Properties

        /// <summary>
        /// Changing Page forwards the new value to both block dialog windows through PageChanged.
        /// </summary>
        public static readonly DependencyProperty PageProperty = DependencyProperty.Register(nameof(Page), typeof(BasePage), typeof(AnwesenheitsGrid), new FrameworkPropertyMetadata(null, PageChanged));
        public BasePage Page { get => (BasePage)GetValue(PageProperty); set => SetValue(PageProperty, value); }

        private static void PageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (AnwesenheitsGrid)d;
            // A null new value is not forwarded, so the windows keep the previous page. The casts
            // below require the page to implement IEditMode, or they throw InvalidCastException.
            if (grid.BlockWindow != null && e.NewValue != null)
            {
                grid.BlockWindow.SetPage((seltania.controlsWPF.IEditMode)e.NewValue);
            }
            if (grid.AddBlockWindow != null && e.NewValue != null)
            {
                grid.AddBlockWindow.SetPage((seltania.controlsWPF.IEditMode)e.NewValue);
            }
        }

        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(nameof(Data), typeof(DataTable), typeof(AnwesenheitsGrid), new FrameworkPropertyMetadata(null, DataChanged));

        public DataTable Data { get => (DataTable)GetValue(DataProperty); set => SetValue(DataProperty, value); }

        /// <summary>
        /// Replacing the table clears the overlay's selection. The null check covers a change made
        /// while Overlay is not set.
        /// </summary>
        private static void DataChanged(DependencyObject DataItem, DependencyPropertyChangedEventArgs e)
        {
            if (((AnwesenheitsGrid)DataItem).Overlay != null)
            {
                ((AnwesenheitsGrid)DataItem).Overlay.UnSelect();
            }
        }

        /// <summary>
        /// AddBlock resolves NewBlock.KeyID against this list, either directly by ID or through the
        /// subtypes AnwesenheitsschluesselMandanten and AnwesenheitsschluesselMassnahmen.
        /// </summary>
        public static readonly DependencyProperty KeysProperty = DependencyProperty.Register("Keys", typeof(IEnumerable<Anwesenheitsschluessel>), typeof(AnwesenheitsGrid), new FrameworkPropertyMetadata());
        public IEnumerable<Anwesenheitsschluessel> Keys { get => (IEnumerable<Anwesenheitsschluessel>)GetValue(KeysProperty); set => SetValue(KeysProperty, value); }

        public static readonly DependencyProperty FeiertageProperty = DependencyProperty.Register("Feiertage", typeof(IEnumerable<Feiertage>), typeof(AnwesenheitsGrid), new FrameworkPropertyMetadata());
        public IEnumerable<Feiertage> Feiertage { get => (IEnumerable<Feiertage>)GetValue(FeiertageProperty); set => SetValue(FeiertageProperty, value); }

        public static readonly DependencyProperty PlanningModeProperty = DependencyProperty.Register("PlanningMode", typeof(bool), typeof(AnwesenheitsGrid), new FrameworkPropertyMetadata(false));
        public bool PlanningMode { get => (bool)GetValue(PlanningModeProperty); set => SetValue(PlanningModeProperty, value); }

        public static readonly DependencyProperty ShowPlanningModeProperty = DependencyProperty.Register("ShowPlanningMode", typeof(bool), typeof(AnwesenheitsGrid), new FrameworkPropertyMetadata(false));
        public bool ShowPlanningMode { get => (bool)GetValue(ShowPlanningModeProperty); set => SetValue(ShowPlanningModeProperty, value); }

        public static readonly DependencyProperty ShowFullDateProperty = DependencyProperty.Register("ShowFullDate", typeof(bool), typeof(AnwesenheitsGrid), new FrameworkPropertyMetadata(false));
        public bool ShowFullDate { get => (bool)GetValue(ShowFullDateProperty); set => SetValue(ShowFullDateProperty, value); }

        /// <summary>
        /// The factor is stored in the shared App.Settings, not per instance. The setter raises the
        /// static ZoomChanged, so every grid rescales, not only this one.
        /// </summary>
        public double AWZoomValue
        {
            get
            {
                return App.Settings.AwZoomFaktor;
            }
            set
            {
                App.Settings.AwZoomFaktor = value;
                ZoomChanged();
            }
        }

        /// <summary>
        /// Percent view of the same setting. Setting 150 stores 1.5, and a stored 0.8 reads as 80.
        /// </summary>
        public double AWZoomValuePercent
        {
            get
            {
                return App.Settings.AwZoomFaktor * 100;
            }
            set
            {
                App.Settings.AwZoomFaktor = value / 100;
                ZoomChanged();
            }
        }

        /// <summary>
        /// Executes ResetCommandExecuted, which puts the grid zoom factor back to 1.
        /// </summary>
        public RelayCommand ResetCommand { get; set; }

        /// <summary>
        /// Static, so a single raise reaches the ZChanged handler of every grid built by the
        /// constructor.
        /// </summary>
        private static event ZoomChangedEventEventHandler ZoomChangedEvent;

        private delegate void ZoomChangedEventEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Effective grid zoom is the environment zoom times the grid factor. For example,
        /// ZoomFaktor 1.25, PageZoomFaktor 1 and AwZoomFaktor 2 give 2.5 before InversableDouble is
        /// applied.
        /// </summary>
        public static double ZoomValue => ZoomBarEditItem.InversableDouble(EnvironmentZoomValue * App.Settings.AwZoomFaktor);

        /// <summary>
        /// Environment zoom is the application zoom times the page zoom, without the grid's own
        /// factor.
        /// </summary>
        public static double EnvironmentZoomValue => ZoomBarEditItem.InversableDouble(App.Settings.ZoomFaktor * App.Settings.PageZoomFaktor);

        public Transform TransformMatrix
        {
            get
            {
                // Scales by the inverse of the environment zoom. At 1.25 the transform is 0.8, so
                // content that is also scaled by 1.25 from outside ends at its natural size.
                var oz = 1d / EnvironmentZoomValue;
                return new ScaleTransform(oz, oz);
            }
        }

        /// <summary>
        /// Open AwCheck conflicts. ConflictsSolved and ConflictsCancel read this list and shrink
        /// it.
        /// </summary>
        public List<AwCheck> Conflicts
        {
            get => _Conflicts;
            set => _Conflicts = value;
        }
        #endregion

        #region Vergleich

        /// <summary>
        /// Returns true when other matches the values the context tracked as original for State. It
        /// compares first every property in AWProps and then the texts. Any null argument throws
        /// before anything is compared.
        /// </summary>
        private bool EqualsOriginal(QlDataContext db, EntityEntry State, AnwesenheitTn other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }
            if (db == null)
            {
                throw new ArgumentNullException(nameof(db));
            }
            if (State == null)
            {
                throw new ArgumentNullException(nameof(State));
            }
            foreach (var prop in AWProps)
            {
                var original = State.OriginalValues[prop.Name];
                // DBNull from the original values counts as null. Two nulls are equal, while a
                // null on one side only makes the method return false.
                if (DBNull.Value.Equals(original))
                {
                    original = null;
                }
                var current = prop.GetValue(other, null);
                if (original != null || current != null)
                {
                    if (original == null || current == null || !original.Equals(current))
                    {
                        return false;
                    }
                }
            }
            // Only the texts of the tracked entity are walked, so a text present only on other is
            // not compared. Texts in the Added state are skipped.
            foreach (var text in ((AnwesenheitTn)State.Entity).Texte)
            {
                var entry = db.ObjectStateManager.GetObjectStateEntry(text);
                if (entry.State != Microsoft.EntityFrameworkCore.EntityState.Added)
                {
                    var otherText = other.Texte.FirstOrDefault(x => x.ID == text.ID);
                    var originalText = entry.OriginalValues["Text"];
                    if (DBNull.Value.Equals(originalText))
                    {
                        originalText = null;
                    }
                    // A tracked text with a non-null original but no counterpart of the same ID on
                    // other returns false, because otherText?.Text is then null.
                    if (originalText != null || otherText?.Text != null)
                    {
                        if (originalText == null || otherText?.Text == null || originalText.ToString() != otherText.Text)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares only the ten current key and minute fields, primary and secondary. Date,
        /// LetzteAenderung, texts and any other property are ignored.
        /// </summary>
        internal static bool EqualsNowWithoutText(AnwesenheitTn own, AnwesenheitTn other)
        {
            return own.AnwesenheitsschluesselID == other.AnwesenheitsschluesselID
                && own.AnwesenheitsschluesselSekundärID == other.AnwesenheitsschluesselSekundärID
                && own.AwMinuten == other.AwMinuten
                && own.AwMinutenSekundär == other.AwMinutenSekundär
                && own.FehlMinuten == other.FehlMinuten
                && own.FehlMinutenSekundär == other.FehlMinutenSekundär
                && own.PlanungsschluesselID == other.PlanungsschluesselID
                && own.PlanungsschluesselSekundärID == other.PlanungsschluesselSekundärID
                && own.PlanAwMinuten == other.PlanAwMinuten
                && own.PlanAwMinutenSekundär == other.PlanAwMinutenSekundär;
        }

        /// <summary>
        /// Adds a text check to EqualsNowWithoutText, looking only at texts whose
        /// TechDaten.Geloescht is false on either side.
        /// </summary>
        internal static bool EqualsNow(AnwesenheitTn own, AnwesenheitTn other)
        {
            if (EqualsNowWithoutText(own, other))
            {
                // The non-deleted counts must match, and each non-deleted own text needs a
                // non-deleted text on other with the same Art and Text. The match is by existence,
                // not one to one. So own {A:"x", A:"x"} against other {A:"x", B:"y"} returns true.
                if (own.Texte.Count(x => !x.TechDaten.Geloescht) == other.Texte.Count(x => !x.TechDaten.Geloescht))
                {
                    return !own.Texte.Any(x => !x.TechDaten.Geloescht && !other.Texte.Any(y => x.Art == y.Art && !y.TechDaten.Geloescht && x.Text == y.Text));
                }
            }
            return false;
        }

        #endregion

        #region Constructors

        public AnwesenheitsGrid()
        {
            InitializeComponent();
            // Subscribes this instance to the static zoom event, so ZChanged runs whenever any
            // grid or caller changes the zoom.
            ZoomChangedEvent += ZChanged;
            ResetCommand = new RelayCommand(ResetCommandExecuted);
            // Switches from the block overview to the add dialog. It closes BlockWindow first,
            // then wires the add dialog's OK and Cancel buttons to the commands built below.
            AddBlockCommand = new ConditionCommand(x =>
            {
                BlockWindow.Close();
                AddBlockWindow.OkButtonCommand = OkAddBlockCommand;
                AddBlockWindow.CancelButtonCommand = CancelBlockCommand;
                AddBlockWindow.Show(EditDialogWindow.EditModes.Add);
            });

            OkAddBlockCommand = new RelayCommand(x =>
            {
                AddBlock();
            }, x =>
            {
                // OK is enabled only when NewBlock has at least one date and no block operation is
                // running.
                return NewBlock != null && NewBlock.Dates.Any() && AddBlockViewModel != null && !AddBlockViewModel.IsBusy;
            });

            // Closes the add dialog if it is open, otherwise the overview. The condition keeps
            // Cancel disabled while AddBlockViewModel is busy.
            CancelBlockCommand = new ConditionCommand(x =>
            {
                if (AddBlockWindow.IsWindowOpen)
                {
                    AddBlockWindow.Close();
                }
                else
                {
                    BlockWindow.Close();
                }
            }).AddCondition(new BooleanCondition<AnwesenheitsGrid>(this, (grid, parameter) => grid.AddBlockViewModel != null && !AddBlockViewModel.IsBusy));

            // Enabled only if at least one selected block has OverrideKeys false. RefreshBlock
            // restores only those blocks.
            ReloadBlockCommand = new ConditionCommand(x =>
            {
                RefreshBlock();
            }).AddCondition(new BooleanCondition<AnwesenheitsGrid>(this, (grid, parameter) => grid.SelectedBlocks.Count > 0 && grid.SelectedBlocks.OfType<IAwBlockValues>().Where(x => x.OverrideKeys == false).Count() > 0));

            // Enabled as soon as any block is selected. DelBlock removes every selected AwBlock.
            DelBlockCommand = new ConditionCommand(x =>
            {
                DelBlock();
            }).AddCondition(new BooleanCondition<AnwesenheitsGrid>(this, (grid, parameter) => grid.SelectedBlocks.Count > 0));

            // NewBlock refers to BlockControl.Values. AddBlock and the OkAddBlockCommand condition
            // read the block to add from there.
            NewBlock = BlockControl.Values;
        }
        private void ResetCommandExecuted(object Parameter)
        {
            // Goes through the AWZoomValue setter, so all grids rescale to factor 1.
            AWZoomValue = 1;
        }

        /// <summary>
        /// Schließt den ToolTip des Overlays
        /// </summary>
        private void CloseToolTip()
        {
            // The pattern match is false when Overlay is null or its ToolTip is not a ToolTip
            // object, so no cast can fail.
            if (Overlay?.ToolTip is ToolTip tp && tp.IsOpen)
            {
                tp.IsOpen = false;
            }
        }

        /// <summary>
        /// Writes the changed cells of the page's table into db, the context the page saves; solved
        /// conflicts are written to the same context. With log set (a save that failed before) each
        /// pending attendance change is logged.
        /// </summary>
        public void SaveData(QlDataContext db, bool log, AnwesenheitPageViewModel ViewModel)
        {
            // Remembered so that ConflictsSolved and ConflictsCancel later apply solutions to this
            // same context.
            Savedb = db;
            (ViewModel?.Data ?? Data)?.SaveData();
            // Only entries in a state other than Unchanged are logged, one line each with the
            // participant-course ID, date, key and minutes.
            if (log)
            {
                foreach (var entry in db.ChangeTracker.Entries<AnwesenheitTn>().Where(x => x.State != Microsoft.EntityFrameworkCore.EntityState.Unchanged))
                {
                    Log.Info($"AW: {entry.State} TVID,{entry.Entity.TeilnahmeverlaufID}, Datum:{entry.Entity.Datum.ToShortDateString()} Schlüssel:{entry.Entity.AnwesenheitsschluesselID} AwMinuten:{entry.Entity.AwMinuten} FehlMinuten:{entry.Entity.FehlMinuten} PlanAwMinuten:{entry.Entity.PlanAwMinuten}");
                }
            }
        }

        /// <summary>
        /// Löst Konflikte auf und blendet gelöste Konflikte aus
        /// </summary>
        private void ConflictsSolved()
        {
            // Applies every conflict marked Solved to Savedb and drops it from the list, keeping
            // the unsolved ones. When none are left, it ends the nested loop on DispatcherFrame.
            var conflictsNew = new List<AwCheck>();
            foreach (var c in Conflicts)
            {
                if (c.Solved)
                {
                    c.Solve(Savedb);
                }
                else
                {
                    conflictsNew.Add(c);
                }
            }
            Conflicts = conflictsNew;
            if (!Conflicts.Any())
            {
                DispatcherFrame.Continue = false;
            }
        }

        /// <summary>
        /// Bricht Konflikterkennungen ab
        /// </summary>
        private void ConflictsCancel()
        {
            // Sets each conflict's solution to the option whose Bezeichnung is "Vorhanden:". Any
            // conflict still not Solved after that, for example because no such option exists and
            // Solution becomes null, stays in the list and keeps the loop running.
            var conflictsNew = new List<AwCheck>();
            // Iterates a snapshot of the list, since Conflicts is reassigned once the loop has
            // finished.
            foreach (var i in Conflicts.ToArray())
            {
                i.Solution = i.Options.FirstOrDefault(x => x.Bezeichnung == "Vorhanden:");
                if (i.Solved)
                {
                    i.Solve(Savedb);
                }
                else
                {
                    conflictsNew.Add(i);
                }
            }
            Conflicts = conflictsNew;
            if (!Conflicts.Any())
            {
                DispatcherFrame.Continue = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Busy text and progress for the block operations. Its IsBusy disables the OK and Cancel
        /// commands while an operation runs.
        /// </summary>
        public AddBlockViewModelClass AddBlockViewModel { get; set; } = new();

        public ConditionCommand AddBlockCommand { get; set; }

        public RelayCommand OkAddBlockCommand { get; set; }

        public ConditionCommand CancelBlockCommand { get; set; }

        public ConditionCommand ReloadBlockCommand { get; set; }

        public ConditionCommand DelBlockCommand { get; set; }

        /// <summary>
        /// View model without change tracking. BusyProgress and BusyMaxProgress feed the percentage
        /// texts that the block operations pass to SetBusy.
        /// </summary>
        public class AddBlockViewModelClass : Raldero.Components.UI.ViewModelBase
        {
            protected override bool ChangeTrackingEnabled => false;

            public int BusyProgress { get; set; } = 0;
            public int BusyMaxProgress { get; set; }
        }
        #endregion

        #region Event

        /// <summary>
        /// Raised by ShowBlockFunction before Blocks is read, so a handler can fill Blocks first.
        /// </summary>
        public event LoadBlocksEventHandler LoadBlocks;
        public delegate void LoadBlocksEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised after a block add, restore or removal has been saved in its own context, so the
        /// host can reload what the grid shows.
        /// </summary>
        public event NeedReloadEventHandler NeedReload;
        public delegate void NeedReloadEventHandler(object sender, EventArgs e);
        #endregion

        #region Aktionen

        #region Block hinzufügen

        /// <summary>
        /// Writes NewBlock for every participant of the table in one new context and returns true
        /// on success. Returns false when there are no dates, the user declines, or a failed
        /// attempt is cancelled. Each retry rebuilds every value and uses a fresh context, so the
        /// unsaved changes of a failed attempt are dropped with its context.
        /// </summary>
        private bool AddBlock()
        {
            var minSetCount = 0;
            AddBlockViewModel.SetBusy("Anwesenheiten setzen...");
            // A single-participant table counts as one participant, otherwise each TeilnehmerRow
            // counts. For example, 5 dates and 3 rows announce "bis zu 15" entries. The count also
            // sets the progress maximum and is later reused for the number actually added.
            if (Data is TeilnehmerDataTable)
            {
                minSetCount = 1;
            }
            else
            {
                minSetCount = Data.Rows.OfType<TeilnehmerRow>().Count();
            }
            if (NewBlock.Dates.Any())
            {
                if (Msg.Show("Blockfunktion", "Anwesenheiten im Block", $"Es werden bis zu {NewBlock.Dates.Count() * minSetCount} Anwesenheiten vom {NewBlock.Dates.Min():d} bis zum {NewBlock.Dates.Max():d} eingetragen.<br />" +
                    $"Der Vorgang kann einige Zeit in Anspruch nehmen. Fortfahren?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes)
                {
                    while (true)
                    {
                        try
                        {
                            // umwelt spans from the earliest to the latest selected date. The
                            // whole span is passed to SetAnwesenheit together with ranges.
                            var umwelt = new ZeitraumType { Von = NewBlock.Dates.Min(), Bis = NewBlock.Dates.Max() };
                            var ranges = new List<ZeitraumType> { new ZeitraumType { Von = umwelt.Von, Bis = umwelt.Bis } };
                            // With the dates in ascending order, ranges is cut down to the
                            // unselected days inside umwelt. For example, dates on the 1st, 2nd
                            // and 5th give [3rd–4th] plus [6th–5th], a range that starts after its
                            // end. When the selected dates leave no gap, ranges becomes empty and
                            // the loop stops early.
                            foreach (var d in NewBlock.Dates)
                            {
                                if (ranges.Last().Von == d)
                                {
                                    ranges.Last().Von = d.AddDays(1);
                                    if (ranges.Last().Von == ranges.Last().Bis)
                                    {
                                        ranges.Remove(ranges.Last());
                                        if (!ranges.Any())
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (ranges.Last().Bis >= d)
                                {
                                    ranges.Last().Bis = d.AddDays(-1);
                                    ranges.Add(new ZeitraumType { Von = d.AddDays(1), Bis = umwelt.Bis });
                                }
                            }

                            IEnumerable<IDClass> tvids;
                            // One ID pair for a single-participant table, otherwise one pair per
                            // row. The AuftragID decides below which key subtype applies.
                            if (Data is TeilnehmerDataTable ttd)
                            {
                                tvids = new IDClass[] { new IDClass { tvid = ttd.Teilnehmer.ID, auid = ttd.Teilnehmer.AuftragID } };
                            }
                            else
                            {
                                tvids = Data.Rows.OfType<TeilnehmerRow>().Select(x => new IDClass { tvid = x.TvID, auid = x.AuftragID }).ToArray();
                            }
       
                            var aw = new AwData();
                            AwHerkunft herkunft;
                            // Plan mode sets only PlanAwMinuten and the planning origin. Otherwise
                            // the actual minutes, absent minutes and Anhörung are set with the
                            // attendance origin.
                            if (NewBlock.PlanMode)
                            {
                                aw.PlanAwMinuten = NewBlock.PlanMinuten;
                                herkunft = AwHerkunft.BlockfunktionPL;
                            }
                            else
                            {
                                aw.AwMinuten = NewBlock.AWMinuten;
                                aw.FzMinuten = NewBlock.FehlMinuten;
                                aw.Anhörung = NewBlock.Sachverhaltensaufklaerung;
                                herkunft = AwHerkunft.BlockfunktionAW;
                            }

                            aw.Bemerkungen = NewBlock.Bemerkungen;

                            // A direct key is looked up once by ID and is null when Keys has no
                            // match. A parent key is resolved per participant inside the loop
                            // below.
                            if (!NewBlock.IsParentKeyID)
                            {
                                if (NewBlock.PlanMode)
                                {
                                    aw.PLKey = Keys.FirstOrDefault(x => x.ID == NewBlock.KeyID); ;
                                }
                                else
                                {
                                    aw.AWKey = Keys.FirstOrDefault(x => x.ID == NewBlock.KeyID);
                                }
                            }

                            AddBlockViewModel.BusyProgress = 0;
                            AddBlockViewModel.BusyMaxProgress = minSetCount;
                            var frozenday = 0;
                            // A separate context named "AddBlock". Nothing is saved before
                            // SaveChanges after all participants are done.
                            using (var db = ConnectionManager.NewDataContext("AddBlock", null))
                            {
                                // The origin is replaced by LoadNextHerkunftSafe's result for
                                // these participants. That value is what is written, used to find
                                // the added entities, passed to RemoveChangesFromOverride and
                                // logged.
                                herkunft = (AwHerkunft)AwBlockLoadClass.LoadNextHerkunftSafe(tvids.Select(x => x.tvid).ToArray(), (int)herkunft, db);
                                foreach (var ids in tvids)
                                {
                                    // The same AwData object is reused for every participant, so
                                    // its key is overwritten on each pass. Without AuftragID the
                                    // key for the current client is taken, with one the key for
                                    // that Auftrag. No match leaves the key null.
                                    if (NewBlock.IsParentKeyID)
                                    {
                                        if (ids.auid.HasValue == false)
                                        {
                                            if (NewBlock.PlanMode)
                                            {
                                                aw.PLKey = Keys.OfType<AnwesenheitsschluesselMandanten>().FirstOrDefault(x => x.AnwesenheitsschluesselID.HasValue && x.MandantID.HasValue && x.MandantID.Value == Priletra.life.Identity.IdentityManager.ClientId && x.AnwesenheitsschluesselID.Value == NewBlock.KeyID);
                                            }
                                            else
                                            {
                                                aw.AWKey = Keys.OfType<AnwesenheitsschluesselMandanten>().FirstOrDefault(x => x.AnwesenheitsschluesselID.HasValue && x.MandantID.HasValue && x.MandantID.Value == Priletra.life.Identity.IdentityManager.ClientId && x.AnwesenheitsschluesselID == NewBlock.KeyID);
                                            }
                                        }
                                        else
                                        {
                                            if (NewBlock.PlanMode)
                                            {
                                                aw.PLKey = Keys.OfType<AnwesenheitsschluesselMassnahmen>().FirstOrDefault(x => x.AnwesenheitsschluesselID.HasValue && x.AuftragID == ids.auid.GetValueOrDefault() && x.AnwesenheitsschluesselID.Value == NewBlock.KeyID);
                                            }
                                            else
                                            {
                                                aw.AWKey = Keys.OfType<AnwesenheitsschluesselMassnahmen>().FirstOrDefault(x => x.AnwesenheitsschluesselID.HasValue && x.AuftragID == ids.auid.GetValueOrDefault() && x.AnwesenheitsschluesselID.Value == NewBlock.KeyID);
                                            }
                                        }
                                    }

                                    var result = Anwesenheiten.SetAnwesenheit(db, ids.tvid, umwelt.Von.Value, umwelt.Bis.Value, herkunft, 1, aw, NewBlock.CheckWeekends, NewBlock.CheckHolidays, ids.auid, false, false, ranges.ToArray());
                                    // A reported exception is rethrown wrapped, so the catch below
                                    // offers Retry or Cancel instead of saving partial results.
                                    if (result.Exception != null)
                                    {
                                        throw new Exception("Fehler beim Eingetragen eines Blocks", result.Exception);
                                    }
                                    frozenday += result.FrozenSetDates.Count;
                                    AddBlockViewModel.BusyProgress++;
                                    // P format shows the share of participants done. For example,
                                    // 2 of 8 gives 25 % in the culture's notation.
                                    AddBlockViewModel.SetBusy($"Anwesenheiten setzen - {(double)AddBlockViewModel.BusyProgress / AddBlockViewModel.BusyMaxProgress:P}");
                                }
                                // Change detection runs first, so the Added entries include
                                // everything SetAnwesenheit attached. Only AnwesenheitTn entities
                                // with this block's origin count as its additions.
                                db.DetectChanges();
                                var changedAW = db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Added).Select(x => x.Entity).OfType<AnwesenheitTn>().Where(x => x.Herkunft == (int)herkunft).ToArray();
                                // Every added entry gets one common stamp: the later of now and
                                // the latest stamp already on them. An entry stamped ahead of now
                                // pulls all others to that time.
                                var changeOn = changedAW.Any() ? changedAW.Max(x => x.LetzteAenderung) : DateTime.Now;
                                var date = changeOn > DateTime.Now ? changeOn : DateTime.Now;
                                var awdates = changedAW.Select(x => x.Datum.ToShortDateString());
                                // From here minSetCount holds the number of entries actually
                                // added, which the closing message reports.
                                minSetCount = changedAW.Length;
                                foreach (var add in changedAW)
                                {
                                    add.LetzteAenderung = date;
                                }
                                AddBlockViewModel.BusyMaxProgress = 0;

                                // Without overriding keys, RemoveChangesFromOverride runs on the
                                // added entries for these participants and dates before they are
                                // saved.
                                if (NewBlock.OverrideKeys == false)
                                {
                                    AddBlockViewModel.SetBusy("Änderungen überprüfen...");
                                    Anwesenheiten.RemoveChangesFromOverride(db, changedAW, (int)herkunft, tvids.Select(x => x.tvid).ToArray(), NewBlock.Dates);
                                }
                                AddBlockViewModel.SetBusy("Änderungen speichern...");
                                
                                // A single save for all participants, after the timestamps have
                                // been set.
                                db.SaveChanges();
                                Log.Info($"AW: Blockfunktion TVIDS,{string.Join(", ", tvids.Select(x => x.tvid.ToString()))}, Datum:{string.Join(", ", awdates)} KeyID:{NewBlock.KeyID}{(NewBlock.IsParentKeyID ? "(ParentID)" : "")} Planung:{(NewBlock.PlanMode ? "Ja" : "Nein")} Herkunft:{herkunft} LetzteÄnderung:{date} Überschreibend:{(NewBlock.OverrideKeys ? "Ja" : "Nein")}");
                                
                            }
                            // Runs only after a successful save. Both dialogs are closed before
                            // the host is asked to reload.
                            AddBlockWindow.Close();
                            BlockWindow.Close();
                            NeedReload?.Invoke(this, EventArgs.Empty);
                            Msg.Show("Blockfunktion", "Anwesenheiten im Block", $"Es wurden insgesamt {minSetCount} Anwesenheiten eingetragen.<br/><br/>" +
                               $"{frozenday.SelectCase("Eine Anwesenheit konnte nicht gesetzt werden, da der Tag schreibgeschützt ist.", "{} Anwesenheiten konnten nicht eingetragen werden, da die Tage schreibgeschützt sind.")}");
                            AddBlockViewModel.ClearBusy();
                            return true;
                        }
                        catch (Exception ex)
                        {
                            // Retry repeats the whole attempt in a new context; Cancel clears the
                            // busy state and returns false.
                            if (Msg.Show("Blockfunktion", "Fehler beim Setzen von Anwesenheiten", "Beim Setzen der Anwesenheiten kam es zu einem unerwarteten Fehler. Genauere Angaben entnehmen Sie den Details.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Cancel)
                            {
                                AddBlockViewModel.ClearBusy();
                                return false;
                            }
                        }
                    }
                }
            }
            // Reached when NewBlock has no dates or the user answers No. The busy state set at the
            // start is cleared.
            AddBlockViewModel.ClearBusy();
            return false;
        }

        /// <summary>
        /// Re-applies the selected blocks that do not override keys. First it checks that no
        /// participant gets two different value sets for the same day, then it asks for
        /// confirmation, and then it updates and saves all in one new context.
        /// </summary>
        private void RefreshBlock()
        {
            AddBlockViewModel.SetBusy("Blockeinträge überprüfen...");
            var sinceopt = 0;
            while (true)
            {
                try
                {
                    // Pairs each distinct participant with every selected AwBlock that contains
                    // it. Blocks with identical values for that participant are merged into one
                    // set with deduplicated dates, then grouped per participant. For example,
                    // participant 7 in block A (key 3) and block B (key 4) yields two sets for 7.
                    var groups = SelectedBlocks.OfType<AwBlock>()
                        .SelectMany(x => x.TVIDs)
                        .Distinct()
                        .SelectMany(tvid => SelectedBlocks.OfType<AwBlock>(), (tvid, block) => new 
                        { 
                            tvid, block 
                        })
                        .Where(a => a.block.TVIDs.Contains(a.tvid))
                            .GroupBy(a => new
                            {
                                a.tvid, 
                                a.block.PlanMode, 
                                a.block.KeyID, 
                                a.block.AWMinuten, 
                                a.block.FehlMinuten, 
                                a.block.PlanMinuten, 
                                a.block.Bemerkungen, 
                                a.block.Sachverhaltensaufklaerung
                            }, a => a.block.Dates)
                            .Select(d => new
                            {
                                d.Key.tvid, 
                                d.Key.PlanMode, 
                                d.Key.KeyID, 
                                d.Key.AWMinuten, 
                                d.Key.FehlMinuten, 
                                d.Key.PlanMinuten, 
                                d.Key.Bemerkungen, 
                                d.Key.Sachverhaltensaufklaerung, 
                                dates = d.SelectMany(x => x).Distinct().ToArray()
                            })
                            .GroupBy(blocks => blocks.tvid)
                            .Select(blocks => blocks)
                            .ToArray();

                    // Overlap checking is needed only when some participant has more than one
                    // value set. For example, if A covers days 1–3 and B days 3–4, day 3 appears
                    // twice and the restore is refused.
                    if (groups.Any(x => x.Count() > 1))
                    {
                        var dates = new HashSet<DateTime>();
                        AddBlockViewModel.BusyProgress = 0;
                        AddBlockViewModel.BusyMaxProgress = groups.Sum(x => x.Sum(y => y.dates.Length));
                        foreach (var group in groups)
                        {
                            foreach (var tvblock in group)
                            {
                                foreach (var day in tvblock.dates)
                                {
                                    if (dates.Contains(day))
                                    {
                                        Msg.Show("Blockfunktion",
                                            "Überschneidung gefunden",
                                            "Die ausgewählten Blöcke können nicht gemeinsam wiederhergestellt werden, da sie widersprüchliche Informationen enthalten.",
                                            MsgButtons.Ok, MsgIcons.Warning);
                                        AddBlockViewModel.ClearBusy();
                                        return;
                                    }
                                    dates.Add(day);
                                    AddBlockViewModel.BusyProgress++;
                                    AddBlockViewModel.SetBusy($"Blockeinträge überprüfen - {(double)AddBlockViewModel.BusyProgress / AddBlockViewModel.BusyMaxProgress:P}");
                                }
                            }
                            // The day set is cleared per participant, so the same day under
                            // different participants is allowed.
                            dates.Clear();
                        }
                    }

                    // Total days over all value sets; this number is shown in the confirmation
                    // text.
                    sinceopt = groups.SelectMany(x => x).Sum(x => x.dates.Count());
                    break;
                }
                catch (Exception ex)
                {
                    if (Msg.Show("Blockfunktion", "Fehler beim Aktualisieren", "Beim Aktualisieren der Anwesenheiten kam es zu einem unerwarteten Fehler. Genauere Angaben entnehmen Sie den Details.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Cancel)
                    {
                        AddBlockViewModel.ClearBusy();
                        return;
                    }
                }
            }
            if (Msg.Show("Blockfunktion", "Blockeinträge wiederherstellen", $"Die {sinceopt.SelectCaseNz("Anwesenheit", "{} Anwesenheiten")} aus {SelectedBlocks.Count.SelectCaseNz("dem ausgewählten Anwesenheitsblock", "den ausgewählten Anwesenheitsblöcken")} werden wiederhergestellt. Dabei werden manuell oder automatisiert durchgeführte Änderungen überschrieben.", MsgButtons.OkCancel, MsgIcons.Warning) == MsgResult.Ok)
            {
                AddBlockViewModel.SetBusy("Blockeinträge wiederherstellen...");
                AddBlockViewModel.BusyProgress = 0;
                while (true)
                {
                    try
                    {
                        AddBlockViewModel.BusyProgress = 0;
                        // Progress counts one step per participant of each block that does not
                        // override keys, matching the loop below.
                        AddBlockViewModel.BusyMaxProgress = SelectedBlocks.OfType<AwBlock>().Where(x => !x.OverrideKeys).Sum(x => x.TvCount);
                        var changedAW = 0;
                        var count = 0;
                        using (var db = ConnectionManager.NewDataContext("RefreshBlock", null))
                        {
                            var changeAW = new List<AnwesenheitTn>();
                            foreach (var block in SelectedBlocks.OfType<AwBlock>().Where(x => !x.OverrideKeys))
                            {
                                foreach (var tvid in block.TVIDs)
                                {
                                    // changedAW is passed by reference across all calls. Its final
                                    // value is reported as the number of updated entries.
                                    var result = Anwesenheiten.UpdateAnwesenheit(db, tvid, block.Herkunft, 1, false, ref changedAW);
                                    if (result.Exception != null)
                                    {
                                        throw new Exception("Fehler beim Aktualisieren eines Blocks", result.Exception);
                                    }
                                    count += result.FrozenSetDates.Count;
                                    AddBlockViewModel.BusyProgress++;
                                    AddBlockViewModel.SetBusy($"Blockeinträge wiederherstellen - {(double)AddBlockViewModel.BusyProgress / AddBlockViewModel.BusyMaxProgress:P}");
                                }

                                // After each block, modified AnwesenheitTn entries with that
                                // block's origin are collected for the common timestamp set below.
                                db.DetectChanges();
                                foreach (var entity in db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Modified))
                                {
                                    if (entity.Entity is AnwesenheitTn aw && aw.Herkunft == block.Herkunft)
                                    {
                                        changeAW.Add(aw);
                                    }
                                }
                            }
                            // Same stamp rule as in AddBlock: the later of now and the newest
                            // stamp among the collected entries.
                            var changeOn = changeAW.Any() ? changeAW.Max(x => x.LetzteAenderung) : DateTime.Now;
                            var date = changeOn > DateTime.Now ? changeOn : DateTime.Now;
                            foreach (var aw in changeAW)
                            {
                                aw.LetzteAenderung = date;
                            }
                            AddBlockViewModel.BusyMaxProgress = 0;
                            AddBlockViewModel.SetBusy("Änderungen speichern...");
                            db.SaveChanges();
                        }
                        BlockWindow.Close();
                        NeedReload?.Invoke(this, EventArgs.Empty);
                        Msg.Show("Blockfunktion", "Blockeinträge wiederherstellen", "Es wurde" + $"{changedAW.SelectCase(" keine Anwesenheit", " eine Anwesenheit", "n {} Anwesenheiten")} aktualisiert." +
                            $"{count.SelectCase("", " Eine Anwesenheit konnte nicht aktualisiert werden, da sie schreibgeschützt ist.", " {} Anwesenheiten konnten nicht aktualisiert werden, da diese schreibgeschützt sind.")}");
                        AddBlockViewModel.ClearBusy();
                        return;
                    }
                    catch (Exception ex)
                    {
                        // Retry repeats the restore in a new context; Cancel leaves without
                        // saving.
                        if (Msg.Show("Blockfunktion", "Fehler beim Aktualisieren", "Beim Aktualisieren der Anwesenheiten kam es zu einem unerwarteten Fehler. Genauere Angaben entnehmen Sie den Details.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Cancel)
                        {
                            AddBlockViewModel.ClearBusy();
                            return;
                        }
                    }
                }
            }
            AddBlockViewModel.ClearBusy();
        }

        /// <summary>
        /// Löscht einen Anwesenheitsblock und stellt die ursprünglichen Einträge wieder her
        /// </summary>
        private void DelBlock()
        {
            // Asks with No as the default answer. On Yes, it removes every selected AwBlock's
            // entries for each of its participants by origin, in one new context, and saves once.
            if (Msg.Show("Blockfunktion", "Block zurücksetzen", "Soll " + $"{SelectedBlocks.Count.SelectCase("", "der Anwesenheitsblock", "die {} Anwesenheitsblöcke")} wirklich entfernt und die ursprünglichen Einträge wiederhergestellt werden?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                AddBlockViewModel.SetBusy("Blockeinträge zurücksetzen...");
                while (true)
                {
                    try
                    {
                        var count = 0;
                        var optcount = 0;
                        AddBlockViewModel.BusyProgress = 0;
                        AddBlockViewModel.BusyMaxProgress = SelectedBlocks.OfType<AwBlock>().Sum(x => x.TvCount);
                        using (var db = ConnectionManager.NewDataContext("DelBlock", null))
                        {
                            foreach (var block in SelectedBlocks.OfType<AwBlock>())
                            {
                                foreach (var tvid in block.TVIDs)
                                {
                                    // Only the participant and the block's origin are passed,
                                    // without dates. Dates that could not be removed come back in
                                    // FrozenRemoveDates and are counted separately.
                                    var result = Anwesenheiten.RemoveAnwesenheit(db, tvid, null, block.Herkunft, 1, null, false);
                                    if (result.Exception != null)
                                    {
                                        throw new Exception("Fehler beim Entfernen eines Blocks", result.Exception);
                                    }
                                    optcount += result.FrozenRemoveDates.Count;
                                    AddBlockViewModel.BusyProgress++;
                                    AddBlockViewModel.SetBusy($"Blockeinträge zurücksetzen - {(double)AddBlockViewModel.BusyProgress / AddBlockViewModel.BusyMaxProgress:P}");
                                }
                            }
                            // The reported count is the number of AnwesenheitTn entries marked
                            // Deleted after change detection, not the number of removal calls.
                            db.DetectChanges();
                            count = db.ObjectStateManager.GetObjectStateEntries(Microsoft.EntityFrameworkCore.EntityState.Deleted).Count(x => x.Entity is AnwesenheitTn);
                            AddBlockViewModel.BusyMaxProgress = 0;
                            AddBlockViewModel.SetBusy("Änderungen speichern...");
                            db.SaveChanges();
                        }
                        BlockWindow.Close();
                        NeedReload?.Invoke(this, EventArgs.Empty);
                        Msg.Show("Blockfunktion", "Anwesenheiten zurücksetzen", $"Es wurden insgesamt {count} Anwesenheiten zurückgesetzt." +
                            $"{optcount.SelectCase("", " Eine Anwesenheit konnte nicht zurückgesetzt werden, da sie schreibgeschützt ist.", " {} Anwesenheiten konnten nicht zurückgesetzt werden, da diese schreibgeschützt sind.")}");
                        AddBlockViewModel.ClearBusy();
                        // Leaves the retry loop after a successful save; Cancel in the catch
                        // returns without saving.
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (Msg.Show("Blockfunktion", "Fehler beim Zurücksetzen", "Beim Zurücksetzen der Anwesenheiten kam es zu einem Unerwarteten Fehler. Genauere Angaben entnehmen Sie den Details", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Cancel)
                        {
                            AddBlockViewModel.ClearBusy();
                            return;
                        }
                    }
                }
            }
        }

        #endregion

        #region Block

        /// <summary>
        /// Entry point of the block function. It lets handlers load Blocks first, then shows the
        /// overview when blocks exist, or goes straight to the add dialog otherwise.
        /// </summary>
        public void ShowBlockFunction()
        {
            LoadBlocks?.Invoke(this, EventArgs.Empty);
            CloseToolTip();
            if (Blocks != null && Blocks.Any())
            {
                // In view mode the overview's OK button runs CancelBlockCommand, which closes the
                // overview.
                BlockWindow.OkButtonCommand = CancelBlockCommand;
                BlockWindow.Show(EditDialogWindow.EditModes.View);
            }
            else
            {
                AddBlockCommand.Execute(null);
            }
        }
        #endregion

        #region Zoom

        private void ZChanged(object sender, EventArgs e)
        {
            // Rescales the panel and the overlay of this instance. It runs for every grid on each
            // zoom change.
            Panel.ZoomChanged();
            Overlay.ZoomChanged();
        }

        public static void ZoomChanged()
        {
            // Raised with null sender and arguments. ZChanged ignores both.
            ZoomChangedEvent?.Invoke(null, null);
        }

        /// <summary>
        /// Participant ID with its optional Auftrag ID. A null auid makes AddBlock use the
        /// client-level key in parent-key mode.
        /// </summary>
        private class IDClass
        {
            public int tvid;
            public int? auid;
        }
        #endregion
        #endregion

        public static readonly DependencyProperty BlocksProperty = DependencyProperty.Register("Blocks", typeof(IEnumerable<IAwBlockValues>), typeof(AnwesenheitsGrid), new FrameworkPropertyMetadata());
        public IEnumerable<IAwBlockValues> Blocks { get => (IEnumerable<IAwBlockValues>)GetValue(BlocksProperty); set => SetValue(BlocksProperty, value); }
        /// <summary>
        /// Get-only collection filled by the selection. The enabled conditions of the reload and
        /// delete commands read its count.
        /// </summary>
        public ObservableCollection<IAwBlockValues> SelectedBlocks { get; } = new ObservableCollection<IAwBlockValues>();
        public IAwBlockValues NewBlock { get; set; }

        /// <summary>
        /// Propertyliste zum identifizieren
        /// </summary>
        private static readonly IEnumerable<PropertyInfo> AWProps = typeof(AnwesenheitTn).GetProperties()
            .Where(x => x.CanRead && x.CanWrite && x.PropertyType != typeof(ChangeTracker) && x.Name != nameof(AnwesenheitTn.LetzteAenderung) && !x.PropertyType.IsSubclassOf(typeof(CommonEntityBase)) && !x.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)) && (!x.PropertyType.IsGenericType || !x.PropertyType.GetInterfaces().Contains(typeof(IEnumerable))))
            .ToArray();
    }
}
