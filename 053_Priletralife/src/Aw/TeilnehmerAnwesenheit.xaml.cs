/*
 * Shows, edits, prints and saves a month-by-day attendance grid for one person's registration,
 * with the data loaded on a background worker. LoadDataAsyncBegin sets the period and builds one
 * row per month with 31 day columns. LoadDataAsync fills those cells with attendance records,
 * marks frozen billing days read-only, and passes attendance keys and holidays through
 * PartialdataLoaded to LoadDataAsyncPartial. LoadDataAsyncComplete gives the filled table to the
 * view model, and Print later reads that table to build report rows through reflection. SaveData
 * pushes the grid's edits into the shared context db and commits them under dbLock, the same lock
 * the background queries use.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Media;
using Raldero.Infrastructure;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.emawUi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Interaction logic for TeilnehmerAnwesenheit.xaml
    /// </summary>
    public partial class TeilnehmerAnwesenheit : BasePage
    {
        /// <summary>
        /// Taken from the "ViewModel" resource in the constructor. It holds the period, the busy
        /// state, the loaded keys and holidays, the blocks and the current table, and it links
        /// loading, printing and the grid.
        /// </summary>
        private AnwesenheitPageViewModel ViewModel;

        /// <summary>
        /// Person for which LoadDataAsyncBegin last set the period. It is compared by reference
        /// with TnData, so only a switch of person resets the window.
        /// </summary>
        AutoLoadPerson lastTN = null;
        /// <summary>
        /// Registration for which the period was last set. If this changes while the person stays
        /// the same, the window resets to the new registration's range.
        /// </summary>
        data.EntityClasses.Teilnahmeverlauf lastTV = null;

        /// <summary>
        /// Table being loaded, set in LoadDataAsync. LoadDataAsyncComplete calls DataSet on it, and
        /// SaveData writes only while it is set.
        /// </summary>
        DataTable Table = null;

        /// <summary>
        /// Created in the constructor before InitializeComponent and handed to RenewContext each
        /// time a load starts.
        /// </summary>
        BackgroundWorker bw = null; // Nicht entfernen!!!

        /// <summary>
        /// Each command name packs three parts split by '|': an identifier, a short title and a
        /// description.
        /// </summary>
        public static RoutedCommand FakeRightContextCommand = new RoutedCommand("Right_CONTEXT|Contextmenü der rechten Maustaste|ermöglicht das Einstellen von Anwesenheits-/Fehlzeiten und Bemerkungen zur Anwesenheit", typeof(TeilnehmerAnwesenheit));
        public static RoutedCommand FakeAnwesenheitsContextCommand = new RoutedCommand("Anwesenheit_CONTEXT|Contextmenü der linken Maustaste im Anwesenheitsmodus|ermöglicht das Einstellen von Anwesenheitsschlüssel im Anwesenheitsmodus", typeof(TeilnehmerAnwesenheit));
        public static RoutedCommand FakePlanungsContextCommand = new RoutedCommand("Planung_CONTEXT|Contextmenü der linken Maustaste im Planungsmodus|ermöglicht das Einstellen von Planungsschlüssel im Planungsmodus", typeof(TeilnehmerAnwesenheit));

        public static RoutedCommand FakeAWKeyboardCommand = new RoutedCommand("Anwesenheit_KEYBOARD|Tastatureingabe im Anwesenheitsmodus|ermöglicht das Einstellen von Anwesenheitsschlüssel und Zeiten im Anwesenheitsmodus per Tastatur", typeof(TeilnehmerAnwesenheit));
        public static RoutedCommand FakePLKeyboardCommand = new RoutedCommand("Planung_KEYBOARD|Tastatureingabe im Planungsmodus|ermöglicht das Einstellen von Planungsschlüssel und Zeiten im Planungsmodus per Tastatur", typeof(TeilnehmerAnwesenheit));

        /// <summary>
        /// Shown in the action menu and gated by BlockFunctionCommandCanExecute.
        /// </summary>
        public static RoutedCommand BlockFunctionCommand = new RoutedCommand("Block_FUNC|Blockfunktion|Diese Funktion ermöglicht es, regelmäßige Anwesenheiten in eimem Schritt zu setzen.", typeof(TeilnehmerAnwesenheit));

        /// <summary>
        /// Shown in the action menu. EmawSendCommandCanExecute enables it and
        /// EmawSendCommandExecuted runs it.
        /// </summary>
        public static RoutedCommand EmawSendCommand = new RoutedCommand("Emaw_SEND", typeof(TeilnehmerAnwesenheit));

        private void FakeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        }

        private void FakeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Enabled only when the grid exists and the page is editable, so block entry can't write
        /// into a read-only view.
        /// </summary>
        private void BlockFunctionCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = AwGrid != null && !IsReadOnly;
        }

        private void BlockFunctionCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The grid opens its own block entry. This page only gates it through CanExecute.
            AwGrid.ShowBlockFunction();
        }

        /// <summary>
        /// The title is fixed and the parameters are ignored.
        /// </summary>
        public static string GetTitel(params object[] parameter)
        {
            return "Anwesenheiten";
        }

        /// <summary>
        /// The worker is created before InitializeComponent. FindResource throws if the "ViewModel"
        /// resource is missing, and the as-cast yields null if the resource has another type, so
        /// SetParentPage needs that resource to be an AnwesenheitPageViewModel.
        /// </summary>
        public TeilnehmerAnwesenheit()
        {
            bw = new BackgroundWorker();
            InitializeComponent();
            // A new period reloads the page through ZeitraumChanged. The grid's NeedReload and
            // LoadBlocks events route to the handlers near the end of this class.
            Zeitraum.EditValueChanged += ZeitraumChanged;
            AwGrid.NeedReload += AwGrid_NeedReload;
            AwGrid.LoadBlocks += AwGrid_LoadBlocks;
            ViewModel = FindResource("ViewModel") as AnwesenheitPageViewModel;
            ViewModel.SetParentPage(this);
            RemoveFocusWhileSaving = false;
        }

        /// <summary>
        /// Both overloads return Teilnehmer, whatever arguments they get.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Teilnehmer;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Teilnehmer;
        }

        /// <summary>
        /// Adds Close-with-save, block entry and EMAW sending. The CanExecute handlers in this
        /// class decide when the last two are enabled.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Close, false);
            AddMenuItem(BlockFunctionCommand, "Anwesenheiten im Block eintragen", Icons.Clock, true, IconColors.Red, IconColors.White, false);
            AddMenuItem(EmawSendCommand, "Anwesenheiten senden", Icons.DownloadGreen, true, IconColors.NoChange, IconColors.White, false);
        }

        /// <summary>
        /// Sending needs an active registration and a person flagged as a participant, so an
        /// employee's page keeps it disabled.
        /// </summary>
        void EmawSendCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ActiveRegistration != null && TnData.IsTeilnehmer;
        }

        void EmawSendCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Permission is checked with the mailbox page's name and responsibility rather than
            // this page's. The user therefore needs the "Emaw_NEW" right on that page.
            if (((RightsGuard)MainWindow.PageManager.RightManager).AllowCommand(PostfachPageBase.GetPageName(null, null), "Emaw_NEW", PostfachPageBase.get_Zuständigkeitart(PostfachPageBase.GetPageName(null, null), false)))
            {
                EmawWizardWindow Dialog = new EmawWizardWindow(ActiveRegistration, EmawSendTypes.Anwesenheit);
                // A result of true means the wizard finished, and only then is the success message
                // shown. A cancelled wizard shows nothing.
                if (Dialog.ShowDialog(false) == true)
                {
                    Msg.ShowThread("EMAW-Nachricht versenden", Priletra.life.Resources.Strings.NachrichtErfolgreichErstellt, Priletra.life.Resources.Strings.NachrichtErfolgreichErstelltDetails, MsgButtons.OK, MsgIcons.Information);
                }
            }
            else Msg.Show(Priletra.life.Resources.Strings.EmawSchnittstelle, "Keine Berechtigung", "Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.", MsgButtons.OK);
        }

        /// <summary>
        /// Runs before the background load. It sets the period, clears the lists that
        /// LoadDataAsyncPartial refills, and fills the Argument table with 31 day columns and
        /// ascending month rows. It returns false and clears the busy state when no valid period
        /// results.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Anwesenheiten werden abgerufen...");
            // Datum is the view model's period; LoadDataAsync reads ViewModel.Zeitraum again for
            // its own bounds.
            ZeitraumType Datum = ViewModel.Zeitraum;
            // lastTN and lastTV are read and updated together under a lock on TnData.
            lock (TnData)
            {
                // A new person resets the period. Employees get six months before and after today,
                // cut to the registration's range where that is shorter. Other persons get the
                // registration's own range.
                if (lastTN != TnData)
                {
                    if (TnData.IsMitarbeiter)
                    {
                        Datum.Von = DateTime.Now.Date.AddMonths(-6);
                        Datum.Bis = DateTime.Now.Date.AddMonths(6);
                        // Example: if today minus six months lies before a registration that
                        // started two months ago, Von becomes that registration's start. Bis is
                        // cut the same way at the registration's end.
                        if (ActiveRegistration.Zeitraum.Von != null && ActiveRegistration.Zeitraum.Von > Datum.Von) Datum.Von = ActiveRegistration.Zeitraum.Von;
                        if (ActiveRegistration.Zeitraum.Bis != null && ActiveRegistration.Zeitraum.Bis < Datum.Bis) Datum.Bis = ActiveRegistration.Zeitraum.Bis;
                    }
                    else
                    {
                        // Without a registration, a non-employee has no range to show, so the load
                        // is called off and the busy state cleared.
                        if (ActiveRegistration == null)
                        {
                            ViewModel.ClearBusy();
                            return false;
                        }
                        // Open bounds fall back to the current calendar year. On the 75th day of a
                        // year, AddDays(1 - DayOfYear) moves back 74 days to 1 January; adding one
                        // year and taking away one day then gives 31 December.
                        Datum.Von = ActiveRegistration.Zeitraum.Von ?? (DateTime.Now.Date.AddDays(1 - DateTime.Now.Date.DayOfYear));
                        Datum.Bis = ActiveRegistration.Zeitraum.Bis ?? (DateTime.Now.Date.AddDays(1 - DateTime.Now.Date.DayOfYear).AddYears(1).AddDays(-1));
                    }
                    lastTN = TnData;
                    lastTV = ActiveRegistration;
                }
                else if (lastTV != ActiveRegistration)
                {
                    if (ActiveRegistration == null)
                    {
                        ViewModel.ClearBusy();
                        return false;
                    }
                    Datum.Von = ActiveRegistration.Zeitraum.Von ?? (DateTime.Now.Date.AddDays(1 - DateTime.Now.Date.DayOfYear));
                    Datum.Bis = ActiveRegistration.Zeitraum.Bis ?? (DateTime.Now.Date.AddDays(1 - DateTime.Now.Date.DayOfYear).AddYears(1).AddDays(-1));
                    lastTV = ActiveRegistration;
                }
            }
            // Cleared here because LoadDataAsyncPartial only adds. Without this, every reload
            // would append duplicate keys and holidays.
            ViewModel.Anwesenheitsschlüssel.Clear();
            ViewModel.Feiertage.Clear();
            ViewModel.FrozenList.Clear();
            // A missing bound, or Von equal to or after Bis, skips building and returns false.
            if (Datum.Von != null && Datum.Bis != null && Datum.Von < Datum.Bis)
            {
                // RenewContext runs before the cells are made, and each AwCell below receives the
                // db current at that point.
                RenewContext(bw);
                // Bounds widen to whole months. A period from the 10th of one month to the 5th of
                // a later month covers both months in full.
                DateTime Von = DateTimeHelper.FirstDayInMonth(Datum.Von.Value);
                DateTime Bis = DateTimeHelper.LastDayInMonth(Datum.Bis.Value);
                DataTable Data = Argument as DataTable;
                // There are always 31 columns, one per possible day. Days past a month's end get
                // an EmptyCell, so every row has the same width.
                Data.AddColoumn(Enumerable.Range(1, 31).Select(x => new DayColumn(x)).ToArray());
                List<DataRow> Rows = new List<DataRow>();
                // Walks every month of every year in range and keeps those between Von and Bis.
                // Rows therefore come out in ascending month order, which the forward-only row
                // walks in LoadDataAsync rely on.
                for (int i = Von.Year; i <= Bis.Year; i++)
                {
                    for (int j = 1; j <= 12; j++)
                    {
                        DateTime Month = new DateTime(i, j, 1);
                        // Von is the first of a month and Bis the last day of one, so both the
                        // start and end months pass this test.
                        if (Month >= Von && Month <= Bis)
                        {
                            // Grid links each row back to the table that holds it.
                            MonthRow Row = new MonthRow(Month) { Grid = Data };
                            Rows.Add(Row);
                            // cont is the last zero-based day index. A 30-day month gives cont 29,
                            // so indexes 0 to 29 become AwCells and index 30 an EmptyCell; a
                            // 28-day February gets three EmptyCells.
                            int cont = DateTime.DaysInMonth(i, j) - 1;
                            for (int day = 0; day <= cont; day++)
                            {
                                Row.addCell(day, new AwCell(db, this));
                            }
                            for (int day = cont + 1; day < 31; day++)
                            {
                                Row.addCell(day, new EmptyCell());
                            }
                        }
                    }
                }
                // All month rows are added in one call after building.
                Data.AddRows(Rows);
                return true;
            }
            ViewModel.ClearBusy();
            return false;
        }

        /// <summary>
        /// Runs on the worker. It fills the month rows with the registration's attendance records,
        /// marks billing-frozen days read-only, then pages attendance keys and holidays out through
        /// PartialdataLoaded. It returns null when cancelled or without a registration, and
        /// otherwise returns the filled table.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            int? AuftragID = null;
            int TvID = 0;
            DateTime von;
            DateTime bis;
            // Distinct key IDs found on the loaded records, from both attendance and planning
            // keys. The later key query for an order also matches these IDs.
            List<int> AwSchlüsselIDs = new List<int>();

            // Checked before any query, so a cancelled or registration-less load touches no data.
            if (worker.CancellationPending || ActiveRegistration == null) return null;

            AuftragID = ActiveRegistration.AuftragID;
            TvID = ActiveRegistration.ID;
            ZeitraumType Datum = ViewModel.Zeitraum;

            // count is the page size. Each paged loop below doubles it before its first query
            // while it is under 1000.
            int count = 50;
            int currentcount = 0;
            int skiped = 0;

            DataTable Data = Argument as DataTable;

            if (AuftragID != null)
            {
                // Runs with the order's ID and type before any record is read.
                Anwesenheiten.SetStandardAnwesenheitsschluessel(db, AuftragID.Value, ActiveRegistration.Auftrag.TypID);

                // FreezeDay comes from the first order setting that has FreezeAWList on. If there
                // is none, FirstOrDefault leaves the default value.
                if (Data is TeilnehmerDataTable DataPerson)
                {
                    DataPerson.FreezeDay = db.AuftraegeKonfig
                        .Where(a => a.AuftragID == AuftragID && a.FreezeAWList)
                        .Select(a => a.FreezeAWListDay)
                        .FirstOrDefault();
                }
            }
            // The same whole-month widening as in LoadDataAsyncBegin, so the query covers every
            // cell of the rows built there.
            von = DateTimeHelper.FirstDayInMonth(Datum.Von.Value);
            bis = DateTimeHelper.LastDayInMonth(Datum.Bis.Value);
            // Kept for LoadDataAsyncComplete, which calls DataSet on it, and for SaveData's check.
            Table = Data;
            // A manual enumerator lets the record loop move through the rows forward only, in step
            // with the date-ordered records.
            IEnumerator E = Data.Rows.GetEnumerator();
            if (E.MoveNext())
            {
                MonthRow Row = E.Current as MonthRow;
                // Page size for attendance records. The 500 doubles to 1000 on the first pass and
                // stays there, so records are read 1000 at a time until a page comes back short.
                count = 500;
                currentcount = 0;
                skiped = 0;
                do
                {
                    if (count < 1000) count *= 2;
                    AnwesenheitTn[] Anwesenheiten1;
                    // SaveData commits under the same lock, so queries and commits never use the
                    // context at the same time.
                    lock (dbLock)
                    {
                        // Ordered by date and then by last change, so for one day the most
                        // recently changed record is added last. Texte is included so each record
                        // arrives with its texts.
                        Anwesenheiten1 = db.AnwesenheitTn.Include(x => x.Texte)
                            .Where(a => a.TeilnahmeverlaufID == TvID && a.Datum >= von && a.Datum <= bis)
                            .OrderBy(a => a.Datum)
                            .ThenBy(a => a.LetzteAenderung)
                            .Skip(skiped)
                            .Take(count).ToArray();
                    }
                    foreach (AnwesenheitTn Anwesenheit in Anwesenheiten1)
                    {
                        // Contains keeps each ID in the list only once.
                        if (Anwesenheit.AnwesenheitsschluesselID != null && !AwSchlüsselIDs.Contains(Anwesenheit.AnwesenheitsschluesselID.Value)) AwSchlüsselIDs.Add(Anwesenheit.AnwesenheitsschluesselID.Value);
                        if (Anwesenheit.PlanungsschluesselID != null && !AwSchlüsselIDs.Contains(Anwesenheit.PlanungsschluesselID.Value)) AwSchlüsselIDs.Add(Anwesenheit.PlanungsschluesselID.Value);
                        // Cancellation is checked per record, so a long page can stop partway
                        // through.
                        if (worker.CancellationPending)
                        {
                            return null;
                        }
                        AnwesenheitTn Aw = Anwesenheit;
                        // Moves to the row whose month holds the record. Example: with the January
                        // row current, a record in March moves the enumerator two steps. If the
                        // rows run out, the last row stays current.
                        while (Row.Month.Year < Aw.Datum.Year || Row.Month.Month < Aw.Datum.Month)
                        {
                            if (!E.MoveNext())
                            {
                                break;
                            }
                            Row = E.Current as MonthRow;
                        }
                        // Day d sits in column d - 1, so a record on the 15th goes to column 14.
                        // Real days only ever map to AwCells, never to the padding EmptyCells.
                        AwCell Cell = Row.Cells[Data.Columns[Aw.Datum.Day - 1]] as AwCell;
                        Cell.ADDAnwesenheit(Aw);
                    }
                    // A page with fewer rows than count ends the loop, while a full page means
                    // more may follow. Exactly 1000 matching records cost one extra, empty query.
                    currentcount = Anwesenheiten1.Count();
                    skiped += currentcount;
                } while (currentcount == count);
            }

            if (AuftragID != null)
            {
                // Frozen billing ranges inside the period. Every day in them gets IsReadOnlyAGH on
                // its cell.
                ZeitraumType[] Freeze = Anwesenheiten.GetFreezedAbrechnungDays(db, TvID, AuftragID.Value, new ZeitraumType(von, bis));

                // A fresh enumerator starts again at the first month row.
                E = Data.Rows.GetEnumerator();
                if (E.MoveNext())
                {
                    MonthRow Row = E.Current as MonthRow;
                    foreach (var item in Freeze)
                    {
                        for (DateTime Tag = item.Von.Value; Tag <= item.Bis.Value; Tag = Tag.AddDays(1))
                        {
                            // Moves on while the current row's month ended before Tag. The March
                            // row is left once Tag reaches 1 April, since March plus one month is
                            // not after that day.
                            while (Row.Month.AddMonths(1) <= Tag)
                            {
                                if (!E.MoveNext())
                                {
                                    break;
                                }
                                Row = E.Current as MonthRow;
                            }
                            // The enumerator never moves back, so a day earlier than the current
                            // row's month fails this test and stays unmarked.
                            if (Row.Month <= Tag)
                            {
                                (Row.Cells[Data.Columns[Tag.Day - 1]] as AwCell).IsReadOnlyAGH = true;
                            }
                        }
                    }
                }
            }

            // Key paging: 250 doubles to 500, then to 1000, and stays there.
            count = 250;
            currentcount = 0;
            skiped = 0;
            // Collects base key IDs of order-bound keys as they are read.
            LinkedList<int> akt = new LinkedList<int>();
            do
            {
                if (count < 1000) count *= 2;
                Anwesenheitsschluessel[] RdAw;
                lock (dbLock)
                {
                    // Cancellation is checked inside the lock before each query.
                    if (worker.CancellationPending)
                    {
                        return null;
                    }
                    // Without an order, the client's own keys are loaded. With an order, keys
                    // bound to it are loaded, along with those whose ID is among the IDs collected
                    // from the records. Both queries sort by Reihenfolge.
                    if (AuftragID == null)
                    {
                        RdAw = db.AnwesenheitsschluesselMandanten
                            .Include("Anwesenheitsschluessel")
                            .Where(a => a.MandantID == IdentityManager.ClientId)
                            .OrderBy(a => a.Reihenfolge)
                            .Skip(skiped)
                            .Take(count).ToArray();
                    }
                    else
                    {
                        RdAw = db.AnwesenheitsschluesselMassnahmen.Include("Anwesenheitsschluessel").Where(a => a.AuftragID == AuftragID || AwSchlüsselIDs.Contains(a.ID)).OrderBy(a => a.Reihenfolge).Skip(skiped).Take(count).ToArray();
                    }
                }
                foreach (Anwesenheitsschluessel Aw in RdAw)
                {
                    if (worker.CancellationPending)
                    {
                        return null;
                    }
                    // For an order-bound key that points at a base key, emawName is computed only
                    // when it is empty (??=), and the base key ID is added to akt.
                    if (Aw is AnwesenheitsschluesselMassnahmen Ma && Ma.AnwesenheitsschluesselID != null)
                    {
                        Ma.emawName ??= Priletra.emaw.Core.Helper.GetEmawName(Ma.emawName, Ma.AnwesenheitsschluesselID);
                        akt.AddLast(Ma.AnwesenheitsschluesselID.Value);
                    }
                    // Each key goes to LoadDataAsyncPartial, which adds it to
                    // ViewModel.Anwesenheitsschlüssel.
                    PartialdataLoaded(Aw);
                }
                currentcount = RdAw.Count();
                skiped = skiped + currentcount;

            } while (currentcount == count);

            // 2) Feiertage!!!
            count = 200;
            // Holiday paging starts at 200 and doubles to 400, 800, then 1600. It stays at 1600
            // because that is not under 1000.
            currentcount = 0;
            skiped = 0;
            do
            {
                if (count < 1000) count *= 2;
                Feiertage[] Feiertages;
                lock (dbLock)
                {
                    if (worker.CancellationPending)
                    {
                        return null;
                    }
                    // Holidays of the current client that are flagged for automatic attendance,
                    // not deleted, and inside the widened period.
                    Feiertages = db.Feiertage.Where(a => a.MandantID == IdentityManager.ClientId && a.AwAutomatik == true && a.TechDaten.Geloescht == false && a.Tag >= von && a.Tag <= bis).OrderBy(a => a.Tag).Skip(skiped).Take(count).ToArray();
                }
                foreach (Feiertage Feiertag in Feiertages)
                {
                    if (worker.CancellationPending)
                    {
                        return null;
                    }
                    // Holidays reach ViewModel.Feiertage through LoadDataAsyncPartial. Print later
                    // checks days against that list.
                    PartialdataLoaded(Feiertag);
                }
                currentcount = Feiertages.Count();
                skiped = skiped + currentcount;

            } while (currentcount == count);
            // The same object that came in as Argument, now with its cells filled.
            return Data;
        }

        /// <summary>
        /// Sorts partial results by type. Keys and holidays go into the view model lists cleared in
        /// LoadDataAsyncBegin, and anything else is ignored.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            if (PartialLoadedData is Anwesenheitsschluessel AwS)
            {
                ViewModel.Anwesenheitsschlüssel.Add(AwS);
            }
            else if (PartialLoadedData is Feiertage Feiertag)
            {
                ViewModel.Feiertage.Add(Feiertag);
            }
        }

        /// <summary>
        /// On an error, OK clears the busy state and returns true, while Cancel returns false and
        /// leaves the busy state set. On success, the table is finished with DataSet before it
        /// becomes ViewModel.Data. A null result, as from a cancelled load, only clears the busy
        /// state.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.OKCancel, MsgIcons.ErrorRound, MsgResult.OK, Exception))
                {
                    case MsgResult.OK:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Cancel:
                        return false;
                }
            }
            else if (LoadedData != null)
            {
                ViewModel.ClearBusy();
                // Table and LoadedData are the same object here, because LoadDataAsync stores Data
                // in Table and returns that same Data.
                Table.DataSet();
                ViewModel.Data = LoadedData as DataTable;
            }
            else
            {
                ViewModel.ClearBusy();
            }
            return true;
        }

        /// <summary>
        /// Reloads with force only when the period is a valid span and the editor passes
        /// validation. An invalid entry leaves the grid as it is.
        /// </summary>
        private void ZeitraumChanged()
        {
            if (ViewModel.Zeitraum.IsValidTimespan && MainModule.IsValid(Zeitraum)) RefreshData(null, true);
        }

        private void ZeitraumChanged(object sender, EventArgs e)
        {
            ZeitraumChanged();
        }

        /// <summary>
        /// Builds the report data from ViewModel.Data: a value dictionary for header fields, one
        /// MonatClass per month row, remark texts and a key legend. It hands these to base.Print
        /// wrapped in an Anwesenheit object. It needs a loaded table with at least one row, since
        /// the first cell is read straight away.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            // These names match the property names of the Anwesenheit class below.
            EntityDataProvider.NavigationProperties NavPaths = new EntityDataProvider.NavigationProperties("Anwesenheit")
            {
                "Teilnehmer",
                "Legende",
                "Monate",
                "Auftrag",
                "Texte"
            };
            DataTable data = ViewModel.Data;
            ZeitraumType Zeitraum = ViewModel.Zeitraum;
            // The first cell of the first row supplies the AuftragID that filters the legend.
            AwCell Cell = data.Rows[0].Cells[data.Columns[0]] as AwCell;
            Dictionary<string, object> PriletraValues = new Dictionary<string, object>();
            List<MonatClass> Monate = new List<MonatClass>();
            List<TextEintragModel> Texte = new List<TextEintragModel>();
            List<Legende> Legende = new List<Legende>();

            // A title is added only in planning mode. In attendance mode the dictionary has no
            // Titel key.
            if (PlaningButton.IsChecked == true)
            {
                PriletraValues.Add("Titel", "Anwesenheitsplanung");
            }
            PriletraValues.Add("Name", TnData.Data.Name);
            // The kind of reference number depends on whether the person is a participant or an
            // employee.
            PriletraValues.Add("KundenNr", TnData.IsTeilnehmer ? MainModule.GetReferenzNr(RefNrArten.Teilnehmer, TnData) : MainModule.GetReferenzNr(RefNrArten.Mitarbeiter, TnData));
            PriletraValues.Add("Zeitraum", Zeitraum.ToString());
            if (ActiveRegistration.Auftrag != null)
            {
                // One projection query reads the EMAW flag, numbers, branch, product, site and
                // reference numbers without tracking. EmawAktiv takes the order setting's
                // IsEmawActive when it has a value, and falls back to EmawDaten.EmawAktiv only
                // when the setting or its value is missing.
                var Auftrag = db.Auftraege.AsNoTracking()
                    .Where(a => a.ID == ActiveRegistration.AuftragID.Value)
                    .Select(a => new
                    {
                        EmawAktiv = (a.Konfig != null && a.Konfig.IsEmawActive != null && a.Konfig.IsEmawActive.Value) || ((a.Konfig == null || a.Konfig.IsEmawActive == null) && a.EmawDaten != null && a.EmawDaten.EmawAktiv),
                        EmawNummern = a.EmawNummern.Where(x => x.TechDaten.Geloescht == false).Select(x => x.Massnahme.Massnahmenummer),
                        Verfahrenszweig = a.EmawDaten.Verfahrenszweig,
                        Produkt = a.Produkt.Bezeichnung,
                        Standort = a.Standort.Anzeigename,
                        Referenznummern = a.Referenznummern.Where(x => x.TechDaten.Geloescht == false).Select(x => new { x.ArtID, x.Wert })
                    })
                    .FirstOrDefault();
                PriletraValues.Add("Auftrag.Anzeigename", ActiveRegistration.Auftrag.Anzeigename);
                PriletraValues.Add("Auftrag.Leistungstitel", ActiveRegistration.Auftrag.Leistungstitel);
                PriletraValues.Add("Auftrag.Leistungsbeschreibung", ActiveRegistration.Auftrag.Leistungsbeschreibung);
                PriletraValues.Add("Auftrag.Auftragsdatum", ActiveRegistration.Auftrag.Auftragsdatum);
                PriletraValues.Add("Auftrag.EmawAktiv", Auftrag.EmawAktiv.ToString() + ActiveRegistration.EmawAktiv.ToString());
                // Non-deleted EMAW numbers, each run through ToStringExtended and joined with ",
                // ".
                PriletraValues.Add("Auftrag.EmawNummern", string.Join(", ", Auftrag.EmawNummern.Select(x => x.ToStringExtended())));
                PriletraValues.Add("Auftrag.Verfahrenszweig", Auftrag.Verfahrenszweig);
                PriletraValues.Add("Auftrag.Produkt", ActiveRegistration.Auftrag.Produkt);
                PriletraValues.Add("Auftrag.Standort", Auftrag.Standort);
                PriletraValues.Add("Auftrag.Von", ActiveRegistration.Auftrag.Zeitraum.Von);
                PriletraValues.Add("Auftrag.Bis", ActiveRegistration.Auftrag.Zeitraum.Bis);

                // One field per reference number kind marked for orders. The key drops spaces and
                // turns dots into underscores, so a Bezeichnung of "Ref. Nr" gives
                // "Auftrag.Ref_Nr". A kind with no value gets an empty string. The names must stay
                // distinct after this, since Dictionary.Add throws on a repeated key.
                foreach (Referenznummerarten Ref in Listings.ReferenzNrArten.Where(x => x.IstAuftrag == true))
                {
                    PriletraValues.Add("Auftrag." + Ref.Bezeichnung.Replace(" ", "").Replace(".", "_"), Auftrag.Referenznummern.Where(x => x.ArtID == Ref.ID).Select(x => x.Wert).FirstOrDefault() ?? string.Empty);
                }
            }
            else
            {
                // Without an order, the same keys are filled with empty strings, so the dictionary
                // holds the same Auftrag fields in both branches.
                PriletraValues.Add("Auftrag.Anzeigename", string.Empty);
                PriletraValues.Add("Auftrag.Leistungstitel", string.Empty);
                PriletraValues.Add("Auftrag.Leistungsbeschreibung", string.Empty);
                PriletraValues.Add("Auftrag.Auftragsdatum", string.Empty);
                PriletraValues.Add("Auftrag.EmawAktiv", string.Empty);
                PriletraValues.Add("Auftrag.EmawNummern", string.Empty);
                PriletraValues.Add("Auftrag.Verfahrenszweig", string.Empty);
                PriletraValues.Add("Auftrag.Produkt", string.Empty);
                PriletraValues.Add("Auftrag.Standort", string.Empty);
                PriletraValues.Add("Auftrag.Von", string.Empty);
                PriletraValues.Add("Auftrag.Bis", string.Empty);
                foreach (Referenznummerarten Ref in Listings.ReferenzNrArten.Where(x => x.IstAuftrag == true))
                {
                    PriletraValues.Add("Auftrag." + Ref.Bezeichnung.Replace(" ", "").Replace(".", "_"), string.Empty);
                }
            }

            // Each row becomes one MonatClass. Days are looped only up to the month's length, so
            // the padding EmptyCells are never read.
            foreach (MonthRow Row in data.Rows)
            {
                MonatClass MO = new MonatClass();
                MO.Monat = Row.MonthYear;
                MO.MonatTageAnzahl = DateTime.DaysInMonth(Row.Month.Year, Row.Month.Month);
                MO.MonatWert = Row.Month.Month;
                MO.JahrWert = Row.Month.Year;
                // i is the day of the month, one-based, while columns are zero-based, hence i - 1.
                for (int i = 1; i <= MO.MonatTageAnzahl; i++)
                {
                    if (Row.Cells[data.Columns[i - 1]] is AwCell)
                    {
                        AwCell cell = Row.Cells[data.Columns[i - 1]] as AwCell;

                        // A text entry is made only for days that have a remark or a hearing note.
                        if (!string.IsNullOrEmpty(cell.Bemerkungen) || !string.IsNullOrEmpty(cell.Anhörung))
                        {
                            TextEintragModel Test1 = new TextEintragModel();
                            Test1.Datum = cell.Datum;
                            Test1.Bemerkung = cell.Bemerkungen;
                            Test1.Sachverhaltsaufklärung = cell.Anhörung;
                            Texte.Add(Test1);
                        }

                        // Property names are built per day. Day 5 gives Tag5, AW1_Tag05,
                        // AW2_Tag05, AW1_TagAW05 and AW1_TagFZ05. The Tag names are unpadded and
                        // the others use two digits. A name that MonatClass lacks makes
                        // GetProperty return null, and SetValue on that null then throws.
                        PropertyInfo Tag = typeof(MonatClass).GetProperty($"Tag{i}");
                        PropertyInfo TagBG = typeof(MonatClass).GetProperty($"Tag{i}_BG");
                        PropertyInfo TagFG = typeof(MonatClass).GetProperty($"Tag{i}_FG");

                        PropertyInfo AW1 = typeof(MonatClass).GetProperty($"AW1_Tag{i:00}");
                        PropertyInfo AW1BG = typeof(MonatClass).GetProperty($"AW1_Tag{i:00}_BG");
                        PropertyInfo AW1FG = typeof(MonatClass).GetProperty($"AW1_Tag{i:00}_FG");

                        PropertyInfo AW2 = typeof(MonatClass).GetProperty($"AW2_Tag{i:00}");
                        PropertyInfo AW2BG = typeof(MonatClass).GetProperty($"AW2_Tag{i:00}_BG");
                        PropertyInfo AW2FG = typeof(MonatClass).GetProperty($"AW2_Tag{i:00}_FG");

                        PropertyInfo AwMinuten = typeof(MonatClass).GetProperty($"AW1_TagAW{i:00}");
                        PropertyInfo FehlMinuten = typeof(MonatClass).GetProperty($"AW1_TagFZ{i:00}");

                        // Days off get fixed colour codes with black text: -3 for weekends and
                        // holidays, -2 for other days off. Their symbols and hours stay unset.
                        if (cell.offDay)
                        {
                            if (cell.Datum.DayOfWeek == DayOfWeek.Saturday || cell.Datum.DayOfWeek == DayOfWeek.Sunday || ViewModel.Feiertage.Any(x => x.Tag == cell.Datum.Date))
                            {
                                AW1BG.SetValue(MO, -3);
                                AW1FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                TagBG.SetValue(MO, -3);
                                TagFG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                AW2BG.SetValue(MO, -3);
                                AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                            }
                            else
                            {
                                AW1BG.SetValue(MO, -2);
                                AW1FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                TagBG.SetValue(MO, -2);
                                TagFG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                AW2BG.SetValue(MO, -2);
                                AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                            }
                        }
                        else
                        {
                            // Background for slots without a key: white on weekdays that are not
                            // holidays, -1 on weekends and holidays. This value is written only to
                            // BG properties.
                            int Foreground = cell.Datum.DayOfWeek != DayOfWeek.Saturday && cell.Datum.DayOfWeek != DayOfWeek.Sunday && !ViewModel.Feiertage.Any(x => x.Tag == cell.Datum.Date) ? ColorHelper.ToListLabelRgb(255, 255, 255) : -1;
                            // Planning mode prints planning keys and planned hours. Attendance
                            // mode prints attendance keys with attendance and absence hours.
                            if (PlaningButton.IsChecked == true)
                            {
                                // The first key fills both the AW1 set and the Tag set with the
                                // same symbol and colours. The second key fills AW2, or AW2 gets
                                // the plain background.
                                if (cell.Planungsschluessel != null)
                                {
                                    Color PLvg = ColorHelper.ConvertFromString(cell.Planungsschluessel.FarbeVordergrund);
                                    Color PLbg = ColorHelper.ConvertFromString(cell.Planungsschluessel.FarbeHintergrund);
                                    AW1.SetValue(MO, cell.Planungsschluessel.Symbol);
                                    AW1BG.SetValue(MO, ColorHelper.ToListLabelRgb(PLbg.R, PLbg.G, PLbg.B));
                                    AW1FG.SetValue(MO, ColorHelper.ToListLabelRgb(PLvg.R, PLvg.G, PLvg.B));
                                    // Minutes become hours: 90 planned minutes print as 1.5.
                                    AwMinuten.SetValue(MO, cell.PlanAwMinuten / 60d);
                                    Tag.SetValue(MO, cell.Planungsschluessel.Symbol);
                                    TagBG.SetValue(MO, ColorHelper.ToListLabelRgb(PLbg.R, PLbg.G, PLbg.B));
                                    TagFG.SetValue(MO, ColorHelper.ToListLabelRgb(PLvg.R, PLvg.G, PLvg.B));
                                    if (cell.Planungsschluessel2 != null)
                                    {
                                        PLvg = ColorHelper.ConvertFromString(cell.Planungsschluessel2.FarbeVordergrund);
                                        PLbg = ColorHelper.ConvertFromString(cell.Planungsschluessel2.FarbeHintergrund);
                                        AW2.SetValue(MO, cell.Planungsschluessel2.Symbol);
                                        AW2BG.SetValue(MO, ColorHelper.ToListLabelRgb(PLbg.R, PLbg.G, PLbg.B));
                                        AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(PLvg.R, PLvg.G, PLvg.B));
                                    }
                                    else
                                    {
                                        AW2BG.SetValue(MO, Foreground);
                                        AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    }
                                }
                                else if (cell.Planungsschluessel2 != null)
                                {
                                    // Only a second key: AW1 and Tag get the plain background with
                                    // black text, and AW2 shows the key.
                                    AW1BG.SetValue(MO, Foreground);
                                    AW1FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    TagBG.SetValue(MO, Foreground);
                                    TagFG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    Color PL2vg = ColorHelper.ConvertFromString(cell.Planungsschluessel2.FarbeVordergrund);
                                    Color PL2bg = ColorHelper.ConvertFromString(cell.Planungsschluessel2.FarbeHintergrund);
                                    AW2.SetValue(MO, cell.Planungsschluessel2.Symbol);
                                    AW2BG.SetValue(MO, ColorHelper.ToListLabelRgb(PL2bg.R, PL2bg.G, PL2bg.B));
                                    AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(PL2vg.R, PL2vg.G, PL2vg.B));
                                }
                                else
                                {
                                    // No key at all: every slot gets the plain background and
                                    // black text.
                                    AW1BG.SetValue(MO, Foreground);
                                    AW1FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    TagBG.SetValue(MO, Foreground);
                                    TagFG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    AW2BG.SetValue(MO, Foreground);
                                    AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                }
                            }
                            else
                            {

                                // Same layout as planning mode, but with attendance keys.
                                if (cell.Anwesenheitsschluessel != null)
                                {
                                    Color AWvg = ColorHelper.ConvertFromString(cell.Anwesenheitsschluessel.FarbeVordergrund);
                                    Color AWbg = ColorHelper.ConvertFromString(cell.Anwesenheitsschluessel.FarbeHintergrund);

                                    AW1.SetValue(MO, cell.Anwesenheitsschluessel.Symbol);
                                    AW1BG.SetValue(MO, ColorHelper.ToListLabelRgb(AWbg.R, AWbg.G, AWbg.B));
                                    AW1FG.SetValue(MO, ColorHelper.ToListLabelRgb(AWvg.R, AWvg.G, AWvg.B));
                                    // Attendance mode prints both attendance and absence minutes
                                    // as hours; 450 minutes becomes 7.5.
                                    AwMinuten.SetValue(MO, cell.AwMinuten / 60d);
                                    FehlMinuten.SetValue(MO, cell.FehlMinuten / 60d);
                                    Tag.SetValue(MO, cell.Anwesenheitsschluessel.Symbol);
                                    TagBG.SetValue(MO, ColorHelper.ToListLabelRgb(AWbg.R, AWbg.G, AWbg.B));
                                    TagFG.SetValue(MO, ColorHelper.ToListLabelRgb(AWvg.R, AWvg.G, AWvg.B));

                                    if (cell.Anwesenheitsschluessel2 != null)
                                    {
                                        AWvg = ColorHelper.ConvertFromString(cell.Anwesenheitsschluessel2.FarbeVordergrund);
                                        AWbg = ColorHelper.ConvertFromString(cell.Anwesenheitsschluessel2.FarbeHintergrund);
                                        AW2.SetValue(MO, cell.Anwesenheitsschluessel2.Symbol);
                                        AW2BG.SetValue(MO, ColorHelper.ToListLabelRgb(AWbg.R, AWbg.G, AWbg.B));
                                        AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(AWvg.R, AWvg.G, AWvg.B));
                                    }
                                    else
                                    {
                                        AW2BG.SetValue(MO, Foreground);
                                        AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    }
                                }
                                else if (cell.Anwesenheitsschluessel2 != null)
                                {
                                    AW1BG.SetValue(MO, Foreground);
                                    AW1FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    TagBG.SetValue(MO, Foreground);
                                    TagFG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    Color AW2vg = ColorHelper.ConvertFromString(cell.Anwesenheitsschluessel2.FarbeVordergrund);
                                    Color AW2bg = ColorHelper.ConvertFromString(cell.Anwesenheitsschluessel2.FarbeHintergrund);
                                    AW2.SetValue(MO, cell.Anwesenheitsschluessel2.Symbol);
                                    AW2BG.SetValue(MO, ColorHelper.ToListLabelRgb(AW2bg.R, AW2bg.G, AW2bg.B));
                                    AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(AW2vg.R, AW2vg.G, AW2vg.B));
                                }
                                else
                                {
                                    AW1BG.SetValue(MO, Foreground);
                                    AW1FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    TagBG.SetValue(MO, Foreground);
                                    TagFG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                    AW2BG.SetValue(MO, Foreground);
                                    AW2FG.SetValue(MO, ColorHelper.ToListLabelRgb(0, 0, 0));
                                }
                            }
                        }
                    }
                }

                Monate.Add(MO);
            }

            // The legend holds keys bound to the first cell's order plus all client keys. Keys
            // bound to other orders are left out.
            foreach (Anwesenheitsschluessel Entry in ViewModel.Anwesenheitsschlüssel)
            {
                if (Entry is AnwesenheitsschluesselMassnahmen Ma && Ma.AuftragID == Cell.AuftragID)
                {
                    Color AWvg = ColorHelper.ConvertFromString(Entry.FarbeVordergrund);
                    Color AWbg = ColorHelper.ConvertFromString(Entry.FarbeHintergrund);
                    Legende.Add(new Legende(
                        Entry.Symbol,
                        Entry.Bezeichnung,
                        ColorHelper.ToListLabelRgb(AWbg.R, AWbg.G, AWbg.B),
                        ColorHelper.ToListLabelRgb(AWvg.R, AWvg.G, AWvg.B)));
                }
                else if (Entry is AnwesenheitsschluesselMandanten)
                {
                    Color AWvg = ColorHelper.ConvertFromString(Entry.FarbeVordergrund);
                    Color AWbg = ColorHelper.ConvertFromString(Entry.FarbeHintergrund);
                    Legende.Add(new Legende(
                        Entry.Symbol,
                        Entry.Bezeichnung,
                        ColorHelper.ToListLabelRgb(AWbg.R, AWbg.G, AWbg.B),
                        ColorHelper.ToListLabelRgb(AWvg.R, AWvg.G, AWvg.B)));
                }
            }

            // Root of the report data. Its property names match the entries in NavPaths.
            var Auswahl = new Anwesenheit
            {
                Teilnehmer = TnData.Data,
                Auftrag = ActiveRegistration.Auftrag,
                Monate = Monate,
                Legende = Legende,
                Texte = Texte,
            };

            base.Print(PrintDocument.Anwesenheit, Auswahl, NavPaths, PriletraValues, Preview, Design);
        }

        /// <summary>
        /// Loads only when there is a registration with a participant, wrapping it in a new
        /// TeilnehmerDataTable that carries the page's read-only state. Otherwise nothing loads and
        /// true is returned.
        /// </summary>
        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            if (ActiveRegistration != null && ActiveRegistration.Teilnehmer != null)
            {
                return base.RefreshData(new TeilnehmerDataTable(ActiveRegistration) { IsReadOnly = IsReadOnly }, ForceRefresh);
            }
            return true;
        }

        /// <summary>
        /// One report row per month, written only through reflection in Print, looked up by
        /// property name. Tag{n}, AW1_Tag{nn} and AW2_Tag{nn} hold a key symbol with _BG and _FG
        /// colour values, and AW1_TagAW{nn} and AW1_TagFZ{nn} hold hours. Renaming a property makes
        /// the matching lookup in Print return null, so the SetValue call on it throws.
        /// </summary>
        private class MonatClass
        {
            /// <summary>
            /// MonthYear of the row. MonatWert and JahrWert hold the month and year numbers, and
            /// MonatTageAnzahl the day count that Print uses as its loop bound.
            /// </summary>
            public string Monat { get; set; }
            public int MonatWert { get; set; }
            public int MonatTageAnzahl { get; set; }
            public int JahrWert { get; set; }
            /// <summary>
            /// First key per day, days 01 to 31. Each has a symbol plus background and foreground
            /// values, taken from ColorHelper.ToListLabelRgb or the fixed codes.
            /// </summary>
            public string AW1_Tag01 { get; set; }
            public int AW1_Tag01_BG { get; set; }
            public int AW1_Tag01_FG { get; set; }

            public string AW1_Tag02 { get; set; }
            public int AW1_Tag02_BG { get; set; }
            public int AW1_Tag02_FG { get; set; }

            public string AW1_Tag03 { get; set; }
            public int AW1_Tag03_BG { get; set; }
            public int AW1_Tag03_FG { get; set; }

            public string AW1_Tag04 { get; set; }
            public int AW1_Tag04_BG { get; set; }
            public int AW1_Tag04_FG { get; set; }

            public string AW1_Tag05 { get; set; }
            public int AW1_Tag05_BG { get; set; }
            public int AW1_Tag05_FG { get; set; }

            public string AW1_Tag06 { get; set; }
            public int AW1_Tag06_BG { get; set; }
            public int AW1_Tag06_FG { get; set; }

            public string AW1_Tag07 { get; set; }
            public int AW1_Tag07_BG { get; set; }
            public int AW1_Tag07_FG { get; set; }

            public string AW1_Tag08 { get; set; }
            public int AW1_Tag08_BG { get; set; }
            public int AW1_Tag08_FG { get; set; }

            public string AW1_Tag09 { get; set; }
            public int AW1_Tag09_BG { get; set; }
            public int AW1_Tag09_FG { get; set; }

            public string AW1_Tag10 { get; set; }
            public int AW1_Tag10_BG { get; set; }
            public int AW1_Tag10_FG { get; set; }

            public string AW1_Tag11 { get; set; }
            public int AW1_Tag11_BG { get; set; }
            public int AW1_Tag11_FG { get; set; }

            public string AW1_Tag12 { get; set; }
            public int AW1_Tag12_BG { get; set; }
            public int AW1_Tag12_FG { get; set; }

            public string AW1_Tag13 { get; set; }
            public int AW1_Tag13_BG { get; set; }
            public int AW1_Tag13_FG { get; set; }

            public string AW1_Tag14 { get; set; }
            public int AW1_Tag14_BG { get; set; }
            public int AW1_Tag14_FG { get; set; }

            public string AW1_Tag15 { get; set; }
            public int AW1_Tag15_BG { get; set; }
            public int AW1_Tag15_FG { get; set; }

            public string AW1_Tag16 { get; set; }
            public int AW1_Tag16_BG { get; set; }
            public int AW1_Tag16_FG { get; set; }

            public string AW1_Tag17 { get; set; }
            public int AW1_Tag17_BG { get; set; }
            public int AW1_Tag17_FG { get; set; }

            public string AW1_Tag18 { get; set; }
            public int AW1_Tag18_BG { get; set; }
            public int AW1_Tag18_FG { get; set; }

            public string AW1_Tag19 { get; set; }
            public int AW1_Tag19_BG { get; set; }
            public int AW1_Tag19_FG { get; set; }

            public string AW1_Tag20 { get; set; }
            public int AW1_Tag20_BG { get; set; }
            public int AW1_Tag20_FG { get; set; }

            public string AW1_Tag21 { get; set; }
            public int AW1_Tag21_BG { get; set; }
            public int AW1_Tag21_FG { get; set; }

            public string AW1_Tag22 { get; set; }
            public int AW1_Tag22_BG { get; set; }
            public int AW1_Tag22_FG { get; set; }

            public string AW1_Tag23 { get; set; }
            public int AW1_Tag23_BG { get; set; }
            public int AW1_Tag23_FG { get; set; }

            public string AW1_Tag24 { get; set; }
            public int AW1_Tag24_BG { get; set; }
            public int AW1_Tag24_FG { get; set; }

            public string AW1_Tag25 { get; set; }
            public int AW1_Tag25_BG { get; set; }
            public int AW1_Tag25_FG { get; set; }

            public string AW1_Tag26 { get; set; }
            public int AW1_Tag26_BG { get; set; }
            public int AW1_Tag26_FG { get; set; }

            public string AW1_Tag27 { get; set; }
            public int AW1_Tag27_BG { get; set; }
            public int AW1_Tag27_FG { get; set; }

            public string AW1_Tag28 { get; set; }
            public int AW1_Tag28_BG { get; set; }
            public int AW1_Tag28_FG { get; set; }

            public string AW1_Tag29 { get; set; }
            public int AW1_Tag29_BG { get; set; }
            public int AW1_Tag29_FG { get; set; }

            public string AW1_Tag30 { get; set; }
            public int AW1_Tag30_BG { get; set; }
            public int AW1_Tag30_FG { get; set; }

            public string AW1_Tag31 { get; set; }
            public int AW1_Tag31_BG { get; set; }
            public int AW1_Tag31_FG { get; set; }

            /// <summary>
            /// Second key per day. The symbol is set only when a cell has a second key; otherwise
            /// only the colours are set.
            /// </summary>
            public string AW2_Tag01 { get; set; }
            public int AW2_Tag01_BG { get; set; }
            public int AW2_Tag01_FG { get; set; }

            public string AW2_Tag02 { get; set; }
            public int AW2_Tag02_BG { get; set; }
            public int AW2_Tag02_FG { get; set; }

            public string AW2_Tag03 { get; set; }
            public int AW2_Tag03_BG { get; set; }
            public int AW2_Tag03_FG { get; set; }

            public string AW2_Tag04 { get; set; }
            public int AW2_Tag04_BG { get; set; }
            public int AW2_Tag04_FG { get; set; }

            public string AW2_Tag05 { get; set; }
            public int AW2_Tag05_BG { get; set; }
            public int AW2_Tag05_FG { get; set; }

            public string AW2_Tag06 { get; set; }
            public int AW2_Tag06_BG { get; set; }
            public int AW2_Tag06_FG { get; set; }

            public string AW2_Tag07 { get; set; }
            public int AW2_Tag07_BG { get; set; }
            public int AW2_Tag07_FG { get; set; }

            public string AW2_Tag08 { get; set; }
            public int AW2_Tag08_BG { get; set; }
            public int AW2_Tag08_FG { get; set; }

            public string AW2_Tag09 { get; set; }
            public int AW2_Tag09_BG { get; set; }
            public int AW2_Tag09_FG { get; set; }

            public string AW2_Tag10 { get; set; }
            public int AW2_Tag10_BG { get; set; }
            public int AW2_Tag10_FG { get; set; }

            public string AW2_Tag11 { get; set; }
            public int AW2_Tag11_BG { get; set; }
            public int AW2_Tag11_FG { get; set; }

            public string AW2_Tag12 { get; set; }
            public int AW2_Tag12_BG { get; set; }
            public int AW2_Tag12_FG { get; set; }

            public string AW2_Tag13 { get; set; }
            public int AW2_Tag13_BG { get; set; }
            public int AW2_Tag13_FG { get; set; }

            public string AW2_Tag14 { get; set; }
            public int AW2_Tag14_BG { get; set; }
            public int AW2_Tag14_FG { get; set; }

            public string AW2_Tag15 { get; set; }
            public int AW2_Tag15_BG { get; set; }
            public int AW2_Tag15_FG { get; set; }

            public string AW2_Tag16 { get; set; }
            public int AW2_Tag16_BG { get; set; }
            public int AW2_Tag16_FG { get; set; }

            public string AW2_Tag17 { get; set; }
            public int AW2_Tag17_BG { get; set; }
            public int AW2_Tag17_FG { get; set; }

            public string AW2_Tag18 { get; set; }
            public int AW2_Tag18_BG { get; set; }
            public int AW2_Tag18_FG { get; set; }

            public string AW2_Tag19 { get; set; }
            public int AW2_Tag19_BG { get; set; }
            public int AW2_Tag19_FG { get; set; }

            public string AW2_Tag20 { get; set; }
            public int AW2_Tag20_BG { get; set; }
            public int AW2_Tag20_FG { get; set; }

            public string AW2_Tag21 { get; set; }
            public int AW2_Tag21_BG { get; set; }
            public int AW2_Tag21_FG { get; set; }

            public string AW2_Tag22 { get; set; }
            public int AW2_Tag22_BG { get; set; }
            public int AW2_Tag22_FG { get; set; }

            public string AW2_Tag23 { get; set; }
            public int AW2_Tag23_BG { get; set; }
            public int AW2_Tag23_FG { get; set; }

            public string AW2_Tag24 { get; set; }
            public int AW2_Tag24_BG { get; set; }
            public int AW2_Tag24_FG { get; set; }

            public string AW2_Tag25 { get; set; }
            public int AW2_Tag25_BG { get; set; }
            public int AW2_Tag25_FG { get; set; }

            public string AW2_Tag26 { get; set; }
            public int AW2_Tag26_BG { get; set; }
            public int AW2_Tag26_FG { get; set; }

            public string AW2_Tag27 { get; set; }
            public int AW2_Tag27_BG { get; set; }
            public int AW2_Tag27_FG { get; set; }

            public string AW2_Tag28 { get; set; }
            public int AW2_Tag28_BG { get; set; }
            public int AW2_Tag28_FG { get; set; }

            public string AW2_Tag29 { get; set; }
            public int AW2_Tag29_BG { get; set; }
            public int AW2_Tag29_FG { get; set; }

            public string AW2_Tag30 { get; set; }
            public int AW2_Tag30_BG { get; set; }
            public int AW2_Tag30_FG { get; set; }

            public string AW2_Tag31 { get; set; }
            public int AW2_Tag31_BG { get; set; }
            public int AW2_Tag31_FG { get; set; }

            /// <summary>
            /// Hours per day, from minutes divided by 60. They stay null on days off and on days
            /// without a first key.
            /// </summary>
            public double? AW1_TagAW01 { get; set; }
            public double? AW1_TagAW02 { get; set; }
            public double? AW1_TagAW03 { get; set; }
            public double? AW1_TagAW04 { get; set; }
            public double? AW1_TagAW05 { get; set; }
            public double? AW1_TagAW06 { get; set; }
            public double? AW1_TagAW07 { get; set; }
            public double? AW1_TagAW08 { get; set; }
            public double? AW1_TagAW09 { get; set; }
            public double? AW1_TagAW10 { get; set; }
            public double? AW1_TagAW11 { get; set; }
            public double? AW1_TagAW12 { get; set; }
            public double? AW1_TagAW13 { get; set; }
            public double? AW1_TagAW14 { get; set; }
            public double? AW1_TagAW15 { get; set; }
            public double? AW1_TagAW16 { get; set; }
            public double? AW1_TagAW17 { get; set; }
            public double? AW1_TagAW18 { get; set; }
            public double? AW1_TagAW19 { get; set; }
            public double? AW1_TagAW20 { get; set; }
            public double? AW1_TagAW21 { get; set; }
            public double? AW1_TagAW22 { get; set; }
            public double? AW1_TagAW23 { get; set; }
            public double? AW1_TagAW24 { get; set; }
            public double? AW1_TagAW25 { get; set; }
            public double? AW1_TagAW26 { get; set; }
            public double? AW1_TagAW27 { get; set; }
            public double? AW1_TagAW28 { get; set; }
            public double? AW1_TagAW29 { get; set; }
            public double? AW1_TagAW30 { get; set; }
            public double? AW1_TagAW31 { get; set; }

            /// <summary>
            /// Absence hours, set only in attendance mode on days with a first key.
            /// </summary>
            public double? AW1_TagFZ01 { get; set; }
            public double? AW1_TagFZ02 { get; set; }
            public double? AW1_TagFZ03 { get; set; }
            public double? AW1_TagFZ04 { get; set; }
            public double? AW1_TagFZ05 { get; set; }
            public double? AW1_TagFZ06 { get; set; }
            public double? AW1_TagFZ07 { get; set; }
            public double? AW1_TagFZ08 { get; set; }
            public double? AW1_TagFZ09 { get; set; }
            public double? AW1_TagFZ10 { get; set; }
            public double? AW1_TagFZ11 { get; set; }
            public double? AW1_TagFZ12 { get; set; }
            public double? AW1_TagFZ13 { get; set; }
            public double? AW1_TagFZ14 { get; set; }
            public double? AW1_TagFZ15 { get; set; }
            public double? AW1_TagFZ16 { get; set; }
            public double? AW1_TagFZ17 { get; set; }
            public double? AW1_TagFZ18 { get; set; }
            public double? AW1_TagFZ19 { get; set; }
            public double? AW1_TagFZ20 { get; set; }
            public double? AW1_TagFZ21 { get; set; }
            public double? AW1_TagFZ22 { get; set; }
            public double? AW1_TagFZ23 { get; set; }
            public double? AW1_TagFZ24 { get; set; }
            public double? AW1_TagFZ25 { get; set; }
            public double? AW1_TagFZ26 { get; set; }
            public double? AW1_TagFZ27 { get; set; }
            public double? AW1_TagFZ28 { get; set; }
            public double? AW1_TagFZ29 { get; set; }
            public double? AW1_TagFZ30 { get; set; }
            public double? AW1_TagFZ31 { get; set; }

            /// <summary>
            /// Same symbol and colours as the AW1 set for the first key, but under unpadded names.
            /// </summary>
            public string Tag1 { get; set; }
            public int Tag1_BG { get; set; }
            public int Tag1_FG { get; set; }

            public string Tag2 { get; set; }
            public int Tag2_BG { get; set; }
            public int Tag2_FG { get; set; }

            public string Tag3 { get; set; }
            public int Tag3_BG { get; set; }
            public int Tag3_FG { get; set; }

            public string Tag4 { get; set; }
            public int Tag4_BG { get; set; }
            public int Tag4_FG { get; set; }

            public string Tag5 { get; set; }
            public int Tag5_BG { get; set; }
            public int Tag5_FG { get; set; }

            public string Tag6 { get; set; }
            public int Tag6_BG { get; set; }
            public int Tag6_FG { get; set; }

            public string Tag7 { get; set; }
            public int Tag7_BG { get; set; }
            public int Tag7_FG { get; set; }

            public string Tag8 { get; set; }
            public int Tag8_BG { get; set; }
            public int Tag8_FG { get; set; }

            public string Tag9 { get; set; }
            public int Tag9_BG { get; set; }
            public int Tag9_FG { get; set; }

            public string Tag10 { get; set; }
            public int Tag10_BG { get; set; }
            public int Tag10_FG { get; set; }

            public string Tag11 { get; set; }
            public int Tag11_BG { get; set; }
            public int Tag11_FG { get; set; }

            public string Tag12 { get; set; }
            public int Tag12_BG { get; set; }
            public int Tag12_FG { get; set; }

            public string Tag13 { get; set; }
            public int Tag13_BG { get; set; }
            public int Tag13_FG { get; set; }

            public string Tag14 { get; set; }
            public int Tag14_BG { get; set; }
            public int Tag14_FG { get; set; }

            public string Tag15 { get; set; }
            public int Tag15_BG { get; set; }
            public int Tag15_FG { get; set; }

            public string Tag16 { get; set; }
            public int Tag16_BG { get; set; }
            public int Tag16_FG { get; set; }

            public string Tag17 { get; set; }
            public int Tag17_BG { get; set; }
            public int Tag17_FG { get; set; }

            public string Tag18 { get; set; }
            public int Tag18_BG { get; set; }
            public int Tag18_FG { get; set; }

            public string Tag19 { get; set; }
            public int Tag19_BG { get; set; }
            public int Tag19_FG { get; set; }

            public string Tag20 { get; set; }
            public int Tag20_BG { get; set; }
            public int Tag20_FG { get; set; }

            public string Tag21 { get; set; }
            public int Tag21_BG { get; set; }
            public int Tag21_FG { get; set; }

            public string Tag22 { get; set; }
            public int Tag22_BG { get; set; }
            public int Tag22_FG { get; set; }

            public string Tag23 { get; set; }
            public int Tag23_BG { get; set; }
            public int Tag23_FG { get; set; }

            public string Tag24 { get; set; }
            public int Tag24_BG { get; set; }
            public int Tag24_FG { get; set; }

            public string Tag25 { get; set; }
            public int Tag25_BG { get; set; }
            public int Tag25_FG { get; set; }

            public string Tag26 { get; set; }
            public int Tag26_BG { get; set; }
            public int Tag26_FG { get; set; }

            public string Tag27 { get; set; }
            public int Tag27_BG { get; set; }
            public int Tag27_FG { get; set; }

            public string Tag28 { get; set; }
            public int Tag28_BG { get; set; }
            public int Tag28_FG { get; set; }

            public string Tag29 { get; set; }
            public int Tag29_BG { get; set; }
            public int Tag29_FG { get; set; }

            public string Tag30 { get; set; }
            public int Tag30_BG { get; set; }
            public int Tag30_FG { get; set; }

            public string Tag31 { get; set; }
            public int Tag31_BG { get; set; }
            public int Tag31_FG { get; set; }

        }

        /// <summary>
        /// One legend line for the report: the key's symbol, its name, and background and
        /// foreground values, fixed at construction.
        /// </summary>
        private class Legende
        {
            public string Schlüssel { get; }
            public string Bezeichnung { get; }
            public int BG { get; }
            public int FG { get; }

            public Legende(string Schlüssel, string Bezeichnung, int BG, int FG)
            {
                this.Schlüssel = Schlüssel;
                this.Bezeichnung = Bezeichnung;
                this.BG = BG;
                this.FG = FG;
            }
        }

        /// <summary>
        /// Root of the report data. Print sets every property before handing it to base.Print.
        /// </summary>
        private class Anwesenheit
        {
            public List<MonatClass> Monate { get; set; }
            public List<Legende> Legende { get; set; }
            public List<TextEintragModel> Texte { get; set; }
            public PersonenBase Teilnehmer { get; set; }
            public Auftraege Auftrag { get; set; }
        }

        /// <summary>
        /// Remark and hearing text of one day. Unlike the other report types, this class is public.
        /// </summary>
        public class TextEintragModel
        {
            public DateTime Datum { get; set; }
            public string Bemerkung { get; set; }
            public string Sachverhaltsaufklärung { get; set; }
        }

        /// <summary>
        /// Marks this page type for reload, then refreshes without force.
        /// </summary>
        private void AwGrid_NeedReload(object sender, EventArgs e)
        {
            MustReload(GetType());
            RefreshData(null);
        }

        /// <summary>
        /// Loads the participant's blocks and links each to its key by KeyID among the keys already
        /// loaded. A key not among them leaves Key null. Every block gets the table's title as its
        /// only name. Nothing happens before a table is loaded.
        /// </summary>
        private void AwGrid_LoadBlocks(object sender, EventArgs e)
        {
            if (ViewModel?.Data != null)
            {
                // ViewModel.Data is cast as the TeilnehmerDataTable that RefreshData created.
                AwBlock[] AwGrid1 = AwBlockLoadClass.LoadSafe(new int[] { (ViewModel.Data as TeilnehmerDataTable).Teilnehmer.ID }, db);
                foreach (AwBlock block in AwGrid1)
                {
                    block.Key = ViewModel.Anwesenheitsschlüssel.FirstOrDefault(x => x.ID == block.KeyID);
                    block.TvNames = new string[] { (ViewModel.Data as TeilnehmerDataTable).Titel };
                }
                ViewModel.Blocks = AwGrid1;
            }
        }

        /// <summary>
        /// Writes grid edits into db and commits them. The loop ends only on success or on a choice
        /// in the error dialog. A DbUpdateException runs the save again with log set to true for
        /// AwGrid.SaveData. Any other error shows a dialog: Ignore returns true, OK returns false,
        /// and other answers retry.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            bool log = false;
            while (true)
            {
                try
                {
                    ViewModel.SetBusy("Daten werden gespeichert...");
                    Mouse.OverrideCursor = Cursors.Wait;
                    // When saving is cancelled or no table has loaded, nothing is written; the
                    // method still clears the busy state and returns true.
                    if (Cancel == false && Table != null)
                    {
                        // Saving must run on the UI thread. From any other thread it returns false
                        // at once.
                        if (Dispatcher.CheckAccess() == false) return false;
                        AwGrid.SaveData(db, log, ViewModel);
                        log = false;

                        // If the busy state was cleared during AwGrid.SaveData, it is restored
                        // before the commit.
                        if (!ViewModel.IsBusy)
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                            ViewModel.SetBusy("Daten werden gespeichert...");
                        }

                        // The commit shares dbLock with the background queries in LoadDataAsync.
                        lock (dbLock)
                        {
                            db.SaveChanges();
                        }
                    }
                    Mouse.OverrideCursor = null;
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (DbUpdateException)
                {
                    // The retry passes log = true to AwGrid.SaveData. A pass that gets past that
                    // call resets it to false.
                    log = true;
                    continue;
                }
                catch (Exception Ex)
                {
                    // Cursor and busy state are reset before the dialog, so it isn't shown under a
                    // wait cursor.
                    Mouse.OverrideCursor = null;
                    ViewModel.ClearBusy();
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.ErrorRound, MsgResult.OK, Ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.OK:
                            return false;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
