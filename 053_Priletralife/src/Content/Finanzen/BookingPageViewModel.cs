/*
 * Backs a bookings page: choosing a fiscal year rebuilds the batch list, and choosing a batch
 * reloads the booking grid and puts the booking line into add mode. Bookings are loaded either for
 * the current batch (Primanota view) or for one account across all batches of the fiscal year
 * (Buchungskonto view). The booking line raises OperationExecute, which is dispatched to add,
 * update or soft-delete handlers; each writes through its own data context, patches the grid and
 * refreshes account balances. Setters with change callbacks chain the reloads, and the year, batch
 * and account data come from the BookingManager instance. Initialize fills the fiscal years, and
 * through CurrentFiscalYear it also loads the batches.
 */
using UICommand = DevExpress.Mvvm.UICommand;
using DevExpress.Data;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure.CbxGewerbeanmeldung;
using Raldero.Components.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life.Content.Finanzen
{
    public class BookingPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Passed with CancelDialogCommand to the batch dialog; StartChangeBatch compares the
        /// returned command to this instance by reference.
        /// </summary>
        private readonly UICommand OkDialogCommand;

        private readonly UICommand CancelDialogCommand;

        public ObservableCollection<BookingBatchViewModel> BookingBatches { get; private set; } = new ObservableCollection<BookingBatchViewModel>();

        public ObservableCollection<Wirtschaftsjahre> FiscalYears { get; private set; } = new ObservableCollection<Wirtschaftsjahre>();



        public BookingPageViewModel()
        {
		   // The underscore in each caption marks the access key; IsDefault and IsCancel bind the
		   // buttons to Enter and Escape.
		   OkDialogCommand = new UICommand()
            {
                Id = MessageResult.OK,
                Caption = "_Buchungsstapel öffnen",
                IsCancel = false,
                IsDefault = true
            };
            CancelDialogCommand = new UICommand()
            {
                Id = MessageResult.Cancel,
                Caption = "Abbre_chen",
                IsCancel = true,
                IsDefault = false
            };
        }



        /// <summary>
        /// Fetched through GetInstance on every access rather than held in a field; fiscal years,
        /// batches and accounts all come from it.
        /// </summary>
        private BookingManager Manager => BookingManager.GetInstance();

        public void StartChangeBatch()
        {
            // The dialog's view model gets this page as Parent; the chosen batch is read
            // afterwards from SelectedBookingBatch, not from the dialog result.
            var result = this.GetService<IDialogService>("BookingBatchDialog").ShowDialog(new UICommand[2] { OkDialogCommand, CancelDialogCommand }, "Buchungsstapel auswählen", new BookingBatchViewModel() { Parent = this });

            // A null result is treated like OK, so a batch selected before the dialog was closed
            // still becomes current.
            result ??= OkDialogCommand;


            if (result == OkDialogCommand && SelectedBookingBatch != null)
            {
                // Assigning CurrentBookingBatch runs CurrentBookingBatchChanged, which reloads the
                // grid and resets the booking line.
                CurrentBookingBatch = SelectedBookingBatch;
            }

        }

        public void Initialize()
        {
            InitializeFiscalYears();
        }

        private void InitializeFiscalYears()
        {
            // Cleared first so repeated initialisation does not duplicate entries.
            FiscalYears.Clear();
            foreach (var item in Manager.DbFiscalYears)
            {
                FiscalYears.Add(item);
            }

            // Setting CurrentFiscalYear activates it in the manager and reloads the batch list
            // through CurrentFiscalYearChanged; the same year raises no change, e.g. after Reset,
            // so its batch list is reloaded here.
            if (CurrentFiscalYear != null && CurrentFiscalYear == Manager.CurrentFiscalYear)
                InitializeBatches();
            // Assigning a different year runs CurrentFiscalYearChanged, which activates it in the
            // manager and rebuilds BookingBatches.
            CurrentFiscalYear = Manager.CurrentFiscalYear;

        }

        /// <summary>
        /// BookingBatches is the lookup that LoadBookings uses to attach each booking to its batch
        /// view model, so it must be filled before bookings load.
        /// </summary>
        private void InitializeBatches()
        {
            BookingBatches.Clear();
            foreach (var item in Manager.DbBookingBatches)
            {
                BookingBatches.Add(new BookingBatchViewModel(item));
            }
        }


        /// <summary>
        /// CurrentFiscalYear, CurrentBookingBatch and CurrentAccount are left as they are here.
        /// </summary>
        public void Reset()
        {
            SelectedBookingBatch = null;
            BookingGrid.Bookings.Clear();
            BookingBatches.Clear();
            FiscalYears.Clear();
        }

        /// <summary>
        /// CurrentBooking is cleared first, so its change handler does not load an old booking into
        /// the line; called after each batch change, add and update.
        /// </summary>
        public void StartAddBooking()
        {
            CurrentBooking = null;
            BookingLine.ClearLine(true);
            BookingLine.Batch = CurrentBookingBatch;
            BookingLine.Mode = BookingLineModes.Add;
        }

        public void StartEditBooking()
        {
            StartEditBooking(BookingGrid.SelectedBooking);
        }

        /// <summary>
        /// A booking is editable only if it belongs to the current batch and that batch is in Edit
        /// state; otherwise a message is shown and nothing changes. A null Booking throws at the
        /// first check, which CanEditBooking avoids by requiring a selection.
        /// </summary>
        public void StartEditBooking(BookingViewModel Booking)
        {
            if (Booking.Batch != CurrentBookingBatch)
            {
                Msg.Show("Buchungen",
                    "Bearbeitung nicht möglich",
                    "Die gewählte Buchung gehört nicht zum aktuell bearbeiteten Buchungsstapel.<br/><br/>Wechseln Sie den Stapel, um die Buchung zu bearbeiten.");
                return;
            }

            if (Booking.Batch.State != BookingBatchState.Edit)
            {
                Msg.Show("Buchungen",
                "Bearbeitung nicht möglich",
                "Der aktuelle Buchungsstapel ist festgeschrieben.<br />Daher kann die Buchung nicht bearbeitet werden.",
                MsgButtons.OK,
                MsgIcons.Stop);
                return;
            }

            // Batch and Mode are set before CurrentBooking, whose change handler reads the
            // booking's OriginalItem into the line.
            BookingLine.Batch = Booking.Batch;
            BookingLine.Mode = BookingLineModes.Edit;
            CurrentBooking = Booking;


        }

        public void StartDeleteBooking()
        {
            StartDeleteBooking(BookingGrid.SelectedBooking);
        }

        public void StartDeleteBooking(BookingViewModel Booking)
        {

        }

        /// <summary>
        /// Three cases: switch to the account view, switch to another account, or, with view and
        /// account unchanged, reload explicitly because no change handler would fire.
        /// </summary>
        public async void AccountNavigation(int NewAccount)
        {
            if (ActiveView != BookingViewType.Buchungskonto)
            {
                CurrentAccount = NewAccount;
                ActiveView = BookingViewType.Buchungskonto;
                return; //The active view changed event already calls LoadBookings.
            }
            else if (CurrentAccount != NewAccount)
            {
                CurrentAccount = NewAccount;
                return; // The property changed event already calls LoadBookings.
            }
            else
            {
                await LoadBookings();
            }
        }

        public void AccountNavigationForward()
        {

        }

        public void AccountNavigationBackward()
        {

        }

        /// <summary>
        /// Created on the first load and shared by later loads; a running load is cancelled through
        /// it before a new one starts.
        /// </summary>
        private CancellationTokenSource LoadTaskTokenSource;

        /// <summary>
        /// Holds the most recent load; its result is a Buchungen array, an Exception object, or
        /// null.
        /// </summary>
        private Task<object> LoadTask;

        /// <summary>
        /// Waits for any running load after cancelling it, starts a new load, then blocks on its
        /// result and rebuilds the grid from it.
        /// </summary>
        private async Task LoadBookings()
        {
            if (LoadTaskTokenSource == null)
            {
                LoadTaskTokenSource = new CancellationTokenSource();
            }
            else if (LoadTask != null && LoadTask.Status == TaskStatus.Running)
            {
                LoadTaskTokenSource.Cancel();
                await LoadTask;
            }

            var Token = LoadTaskTokenSource.Token;
            // This Task.Run overload unwraps the inner Task<object>, so LoadTask completes when
            // LoadBookingsAsync completes; the catch turns an exception thrown while starting the
            // call into a faulted task.
            LoadTask = Task.Run(() =>
            {
                try
                {
                    return LoadBookingsAsync(Token);
                }
                catch (Exception ex)
                {
                    return Task.FromException<object>(ex);
                }

            }, LoadTaskTokenSource.Token);

            // Result waits synchronously; a cancelled or faulted task surfaces here as an
            // AggregateException instead of taking the Exception-object path below.
            var bookings = LoadTask.Result;

            BookingGrid.Bookings.Clear();
            // Query errors come back as a returned Exception object and are rethrown only after
            // the grid has been cleared, so a failed load leaves the grid empty.
            if (bookings is Exception ex2)
            {
                throw ex2;
            }
            if (bookings != null)
            {
                foreach (var item in (Buchungen[])bookings)
                {
                    var batchvm = GetBookingBatch(item.BuchungsstapelID);
                    // Parent is set on the shared batch view model each time a booking of that
                    // batch is added.
                    batchvm.Parent = this;

                    BookingGrid.Bookings.Add(new BookingViewModel(batchvm, item));
                }
            }

        }

        /// <summary>
        /// Single throws when BookingBatches holds no entry, or more than one, with that ID.
        /// </summary>
        private BookingBatchViewModel GetBookingBatch(int ID)
        {
            return BookingBatches.Single(x => x.DbEntry.ID == ID);
        }

        /// <summary>
        /// The one-second delay takes the token, so a load cancelled during it ends before any
        /// database work. CurrentFiscalYear and CurrentBookingBatch must be set by then, or reading
        /// their IDs throws.
        /// </summary>
        private async Task<object> LoadBookingsAsync(CancellationToken Token)
        {
            await Task.Delay(1000, Token);

            var WJ = CurrentFiscalYear.ID;
            var Stapel = CurrentBookingBatch.DbEntry.ID;
            var CurrentKonto = CurrentAccount;

            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(LoadBookingsAsync));

            // Primanota lists the current batch's bookings in the current fiscal year without the
            // Geloescht flag; both branches sort by Beleg ascending, then by ID and Datum
            // descending.
            if (ActiveView == BookingViewType.Primanota)
            {
                try
                {
                    var buchungen = from x in db.Buchungen
                                    where x.WirtschaftsjahrID == WJ && x.BuchungsstapelID == Stapel && x.TechDaten.Geloescht == false
                                    orderby x.Beleg, x.ID descending, x.Datum descending
                                    select x;

                    return await buchungen.ToArrayAsync(Token);
                }
                catch (Exception ex)
                {
                    return ex;
                }

            }
            else
            {
                try
                {


                    // The batch IDs of the fiscal year are fetched first so that Contains on the
                    // local array can be translated into an IN condition.
                    var StapelIDs = await db.Buchungsstapel.Where(x => x.WirtschaftsjahrID == WJ).Select(x => x.ID).ToArrayAsync(Token);

                    // A booking is listed when CurrentAccount is either its Konto or its
                    // Gegenkonto, e.g. account 1200 matches 1200/8400 as well as 8400/1200.
                    var Buchungen = from x in db.Buchungen
                                    where (x.BuchungsstapelID == Stapel || StapelIDs.Contains(x.BuchungsstapelID)) && x.TechDaten.Geloescht != true
                                    && (x.Konto == CurrentKonto || x.Gegenkonto == CurrentKonto)
                                    orderby x.Beleg, x.ID descending, x.Datum descending
                                    select x;

                    return await Buchungen.ToArrayAsync(Token);

                }
                catch (Exception ex)
                {
                    return ex;
                }



            }

        }

        /// <summary>
        /// CanAddBooking needs only a current batch; CanDeleteBooking checks only the selected
        /// booking's batch state, and the cast to int? makes a missing selection compare as null
        /// and yield false.
        /// </summary>
        public bool CanAddBooking => CurrentBookingBatch is not null;
        public bool CanEditBooking => CurrentBookingBatch is not null && BookingGrid?.SelectedBooking is not null;
        public bool CanDeleteBooking => (int?)(BookingGrid?.SelectedBooking?.Batch?.State) == (int)BookingBatchState.Edit;



        public BookingBatchViewModel SelectedBookingBatch
        {
            get { return GetValue<BookingBatchViewModel>(); }
            set { SetValue(value); }
        }


        public BookingLineViewModel BookingLine { get => GetValue<BookingLineViewModel>(); set => SetValue(value, BookingLineChanged); }


        /// <summary>
        /// Each assignment of BookingLine attaches this page's handler to the new line, so
        /// operations from it reach BookingOperationExecute.
        /// </summary>
        private void BookingLineChanged()
        {
            BookingLine.OperationExecute += BookingOperationExecute;
        }

        /// <summary>
        /// Operations other than Add, Edit and Delete are ignored.
        /// </summary>
        private void BookingOperationExecute(object sender, OperationExecuteEventArgs e)
        {
            switch (e.Operation)
            {
                case Operation.Add:
                    BookingAdd(e.Booking);
                    break;

                case Operation.Edit:
                    BookingUpdate(e.Booking);
                    break;

                case Operation.Delete:
                    BookingDelete(e.Booking);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// A null Datum throws an InvalidOperationException here through Value, before
        /// ValidateBooking would report the empty date.
        /// </summary>
        private void EnsureBatchIsEditable(BookingViewModel Booking)
        {
            if (Booking.Batch.State != BookingBatchState.Edit)
            {
                throw new InvalidOperationException("Booking state is not edit.");
            }
            if (!Booking.Batch.Period.Contains(Booking.Datum!.Value))
            {
                throw new InvalidOperationException("Booking date is not in batch period.");
            }
        }

        /// <summary>
        /// Stops at the first empty field in the order Konto, Gegenkonto, Umsatz, Datum and logs
        /// which one; an invalid account pair from IsAccountValid returns false without a log entry
        /// here.
        /// </summary>
        private bool ValidateBooking(BookingViewModel Booking)
        {
            if (!Booking.Konto.HasValue)
            {
                Log.Info($"Validierung Buchung {Booking.ID}: Konto leer");
                return false;
            }

            if (!Booking.Gegenkonto.HasValue)
            {
                Log.Info($"Validierung Buchung {Booking.ID}: Gegenkonto leer");
                return false;
            }

            if (!Booking.Umsatz.HasValue)
            {
                Log.Info($"Validierung Buchung {Booking.ID}: Umsatz leer");
                return false;
            }

            if (!Booking.Datum.HasValue)
            {
                Log.Info($"Validierung Buchung {Booking.ID}: Datum leer");
                return false;
            }
            if (!Manager.IsAccountValid(Booking.Konto.Value, Booking.Gegenkonto.Value))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// An async void handler: exceptions from the guards or the save are not returned to the
        /// booking line that raised the event.
        /// </summary>
        private async void BookingAdd(BookingViewModel Booking)
        {

            EnsureBatchIsEditable(Booking);
            if (Booking.OriginalItem != null)
            {
                throw new InvalidOperationException("Cannot add while db item is set.");
            }
            if (!ValidateBooking(Booking))
            {
                throw new InvalidOperationException("This booking is not valid.");
            }

            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(BookingAdd));
            Buchungen DbItem = new();
            Booking.WriteValues(DbItem);
            // Batch and fiscal year IDs come from the page's current selection, not from the
            // booking.
            DbItem.BuchungsstapelID = CurrentBookingBatch!.DbEntry.ID;
            DbItem.WirtschaftsjahrID = CurrentFiscalYear!.ID;


            db.Buchungen.Add(DbItem);
            await db.SaveChangesAsync();
            // The saved entity is read back into the view model after SaveChangesAsync.
            Booking.ReadValues(DbItem);

            // The grid only gets bookings the current view would show: every booking of the batch
            // in Primanota, otherwise only those touching CurrentAccount.
            if (ActiveView == BookingViewType.Primanota || Booking.Konto == CurrentAccount || Booking.Gegenkonto == CurrentAccount)
            {
                BookingGrid.Bookings.Add(Booking);
            }

            // Both accounts of the line refresh their balances; a null account is skipped.
            BookingLine.CounterAccount?.UpdateBalance();
            BookingLine.Account?.UpdateBalance();


            StartAddBooking();
        }

        private async void BookingUpdate(BookingViewModel Booking)
        {
            EnsureBatchIsEditable(Booking);
            if (Booking.OriginalItem == null)
            {
                throw new InvalidOperationException("Cannot update while db item is not set.");
            }
            if (!ValidateBooking(Booking))
            {
                throw new InvalidOperationException("This booking is not valid.");
            }

            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(BookingUpdate));
            // The row is reloaded by ID in a fresh context; SingleAsync throws if it no longer
            // exists.
            var DbItem = await db.Buchungen.SingleAsync(x => x.ID == Booking.ID);
            Booking.WriteValues(DbItem);
            await db.SaveChangesAsync();

            if (ActiveView == BookingViewType.Primanota || Booking.Konto == CurrentAccount || Booking.Gegenkonto == CurrentAccount)
            {
                // The grid row is matched by ID, since it can be a different instance from
                // Booking.
                var bookingvm = BookingGrid.Bookings.SingleOrDefault(x => x.ID == Booking.ID);
                bookingvm?.ReadValues(DbItem);
            }


            BookingLine.CounterAccount?.UpdateBalance();
            BookingLine.Account?.UpdateBalance();
            StartAddBooking();
        }

        /// <summary>
        /// Deleting skips ValidateBooking but still requires an editable batch and a date inside
        /// its period.
        /// </summary>
        private async void BookingDelete(BookingViewModel Booking)
        {
            EnsureBatchIsEditable(Booking);
            if (Booking.OriginalItem == null)
            {
                throw new InvalidOperationException("Cannot delete while db item is not set.");
            }

            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(BookingDelete));
            var DbItem = await db.Buchungen.SingleAsync(x => x.ID == Booking.ID);

            // The row stays in the table; the loading queries exclude it because Geloescht is set,
            // and time and user acronym are recorded with it.
            DbItem.TechDaten.Geloescht = true;
            DbItem.TechDaten.GeloeschtDatum = DateTime.Now;
            DbItem.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
            await db.SaveChangesAsync();
            if (ActiveView == BookingViewType.Primanota || Booking.Konto == CurrentAccount || Booking.Gegenkonto == CurrentAccount)
            {
                BookingGrid.Bookings.Remove(Booking);
            }

            BookingLine.CounterAccount?.UpdateBalance();
            BookingLine.Account?.UpdateBalance();
        }

        public BookingGridViewModel BookingGrid { get => GetValue<BookingGridViewModel>(); set => SetValue(value); }


        public Wirtschaftsjahre CurrentFiscalYear { get => GetValue<Wirtschaftsjahre>(); set => SetValue(value, CurrentFiscalYearChanged); }


        /// <summary>
        /// ActivateFiscalYear runs before the batch list is rebuilt from the manager.
        /// </summary>
        private void CurrentFiscalYearChanged()
        {
            Manager.ActivateFiscalYear(CurrentFiscalYear);
            InitializeBatches();
        }


        public BookingBatchViewModel CurrentBookingBatch { get => GetValue<BookingBatchViewModel>(); set => SetValue(value, CurrentBookingBatchChanged); }


        /// <summary>
        /// CanAddBooking is raised because it depends on this property; the line is reset only
        /// after the load has finished.
        /// </summary>
        private async void CurrentBookingBatchChanged()
        {
            this.RaisePropertyChanged(nameof(CanAddBooking));
            await LoadBookings();
            StartAddBooking();
        }


        public int CurrentAccount { get => GetValue<int>(); set => SetValue(value, CurrentAccountChanged); }


        /// <summary>
        /// Retries the load whenever a missing account gets created. Example: account 4711 does not
        /// exist and its default account has an empty Beschriftung, so the prompt is prefilled with
        /// Kontenzweck; confirming calls CreateAccount and the loop loads again, cancelling ends
        /// it. Without a default account the exception is rethrown; any other exception ends the
        /// handler silently.
        /// </summary>
        private async void CurrentAccountChanged()
        {
            while (true)
            {
                try
                {
                    await LoadBookings();
                    await UpdateAccountData(CurrentAccount);
                    break;
                }
                catch (AccountNotExistException ex)
                {
                    var Account = Manager.GetDefaultAccount(CurrentAccount);
                    if (Account == null)
                    {
                        throw;
                    }

                    var Name = string.IsNullOrEmpty(Account.Beschriftung) ? Account.Kontenzweck : Account.Beschriftung;

                    if (Input.Show("Kontobeschriftung", $"Das Konto {Manager.GetAccountNumber(ex.Account)} wurde bisher nicht beschriftet. Wenn Sie es verwenden wollen, geben Sie jetzt die Beschriftung ein:", ref Name, Input.InputTypes.Text, 0))

                    {
                        Manager.CreateAccount(ex.Account, Name, Account);
                    }
                    else
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                    return;
                }
            }

        }

        /// <summary>
        /// A null account puts a not-found text with the account number into the grid header
        /// instead of a name.
        /// </summary>
        private async Task UpdateAccountData(int Account)
        {
            var curkonto = Manager.GetAccount(Account, true);

            BookingGrid.CurrentAccountName = curkonto == null ? $"KONTO {Account} NICHT VORHANDEN" : curkonto.Name;
            await Task.CompletedTask;
        }

        public BookingViewModel? CurrentBooking
        {
            get { return GetValue<BookingViewModel?>(); }
            set { SetValue(value, CurrentBookingChanged); }
        }



        /// <summary>
        /// Setting null loads nothing, so the line keeps whatever StartAddBooking's ClearLine left.
        /// </summary>
        private void CurrentBookingChanged()
        {
            if (CurrentBooking != null)
            {
                BookingLine.ReadValues(CurrentBooking.OriginalItem);
            }
        }


        public BookingViewType ActiveView { get => GetValue<BookingViewType>(); set => SetValue(value, ActiveViewChanged); }

        /// <summary>
        /// LoadBookings reads ActiveView to pick the query, so switching the view switches the
        /// booking list.
        /// </summary>
        private async void ActiveViewChanged()
        {
            await LoadBookings();
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
