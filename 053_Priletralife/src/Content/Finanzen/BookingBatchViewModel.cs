/*
 * Represents one booking batch as a list row and also carries the toolbar logic for adding,
 * editing, deleting and locking batches. The row part mirrors a Buchungsstapel entity: assigning
 * DbEntry refreshes name, period, state, change data and the tab caption. The toolbar part works
 * on the parent page's BookingBatches and SelectedBookingBatch, so Parent must be set, through
 * OnParentViewModelChanged, before any command runs. Each database step opens its own data
 * context, reloads the entity by ID, saves and disposes the context. Only after a successful save
 * does it update the parent's list, selection or state.
 */
using ViewModelBase = DevExpress.Mvvm.ViewModelBase;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using System;
using System.Data;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.ValueTypeClasses;
using DevExpress.Mvvm.UI;
using Priletra.common;

namespace Priletra.life.Content.Finanzen
{
    public class BookingBatchViewModel : ViewModelBase, ISupportParentViewModel
    {
        protected override bool ChangeTrackingEnabled => false;

        public ObservableCollection<BookingViewModel> Bookings { get; set; } = new ObservableCollection<BookingViewModel>();

        public BookingBatchViewModel()
        {
            // Closes the hosting dialog with a true result; it can run only while the parent has a
            // selected batch, and does nothing when no window service is available.
            OpenSelectedBatchCommand = new RelayCommand(o =>
            {
                var windowService = (CurrentWindowService)CurrentWindowService;
                if (windowService != null)
                    windowService.ActualWindow.DialogResult = true;
            }, o => Parent?.SelectedBookingBatch != null);
            // One command serves all four toolbar actions, with the action chosen by the string
            // parameter.
            BatchOperationCommand = new RelayCommand<string>(BatchOperationCommandExecuted, BatchOperationCommandCanExecute);
            // Konfigurieren der Dialog-Buttons
            OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose, IsCancel = false, IsDefault = true };
            CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };
        }

        public BookingBatchViewModel(Priletra.life.data.EntityClasses.Buchungsstapel Batch)
            :this()
        {
            DbEntry = Batch;
        }

    #region Toolbar Commands

        /// <summary>
        /// Proposes a one-month period for a new batch. Without batches it starts at the fiscal
        /// year start; otherwise it starts on the first of the month after the latest batch start,
        /// for example a latest start in month 3 gives the first of month 4. A latest start in
        /// month 12 keeps month 12.
        /// </summary>
        private void StartAddBatch()
        {
            DateTime From;
            if (!Parent.BookingBatches.Any())
                From = Parent.CurrentFiscalYear.Zeitraum.Von.Value;
            else
            {
                var HighestBookingDate = Parent.BookingBatches.Max(x => x.Period.Von.Value);
                var DefaultFrom = new DateTime(HighestBookingDate.Year, HighestBookingDate.Month + (HighestBookingDate.Month < 12 ? +1 : 0), 1);
                From = DefaultFrom;
            }
            // The end is one day before the same day of the next month, so a start on the first of
            // month 4 ends on the last day of month 4. The new edit model has no DbEntry, which
            // makes the dialog create a batch.
            EditBatchDialog(new BookingBatchEditViewModel(true, Parent.CurrentFiscalYear, new ZeitraumType(From, From.AddMonths(1).AddDays(-1))));
        }

        private async void StartEditBatch()
        {
            // The period may be changed only while the selected batch holds no bookings.
            var CanChangePeriod = !await BatchHasBookings();
            EditBatchDialog(new BookingBatchEditViewModel(CanChangePeriod, Parent.CurrentFiscalYear, Parent.SelectedBookingBatch.DbEntry));
        }

        private async void StartDeleteBatch()
        {
            // An empty batch is deleted without asking; only a batch with bookings triggers the
            // confirmation, whose text depends on the booking count through SelectCase.
            var DeleteConfirmed = !await BatchHasBookings();
            if (!DeleteConfirmed)
            {
                int rows = await GetBookingsCount();
                DeleteConfirmed = Msg.Show("Buchungen"
                                    , "Buchungsstapel löschen"
                                    , "Das Löschen des Buchungsstapels entfernt auch "
                                        + rows.SelectCase("",
                                                          "die enthaltene Buchung",
                                                          "alle {} enthaltenen Buchungen.<br/><br/>Möchten Sie den Stapel wirklich löschen?")
                                    ,MsgButtons.YesNo
                                    ,MsgIcons.Question
                                    ,MsgResult.No) == MsgResult.Yes;
            }

            if (DeleteConfirmed)
            {
                // The splash screen covers the deletion and is removed after DeleteBatch
                // completes.
                MainModule.ActivateSplashScreen("Buchungen werden gelöscht...", true, true, SplashScreenPosition.CenterPage);
                await DeleteBatch();
                MainModule.DeactivateSplashScreen();
            }
        }

        private async void StartLockBatch()
        {
            // An empty batch is never locked; the user only gets a hint that the batch can be
            // deleted instead.
            if (!await BatchHasBookings())
                Msg.Show("Buchungen", "Buchungsstapel festschreiben",
                    "Dieser Buchungsstapel enthält keine Buchungen. Daher ist eine Festschreibung nicht erforderlich.<br/>Sie können den Stapel löschen, wenn Sie diesen nicht benötigen.");
            else
            {
                var Result = Msg.Show("Buchungen", "Buchungsstapel festschreiben",
                    "Das Festschreiben des Buchungsstapels sorgt dafür, dass die enthaltenen Buchungen nicht mehr geändert werden können.<br/><br/>Möchten Sie fortfahren?",
                    MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No);
                if (Result == MsgResult.Yes)
                    await LockBatch();
            }
        }
    #endregion

    #region Toolbar Logic

        /// <summary>
        /// Reloads the selected batch in a new context, where SingleAsync throws unless exactly one
        /// row matches, then stamps the change time and user.
        /// </summary>
        private async Task LockBatch()
        {
            QlDataContext db = ConnectionManager.NewDataContext("LockBatch");
            try
            {
                var Batch = await db.Buchungsstapel.
                            SingleAsync(x => x.ID == Parent.SelectedBookingBatch.DbEntry.ID);
                Log.Info($"Buchungsstapel festschreiben: ID {Batch.ID}");
                Batch.Status = 1; // Festgeschrieben
                Batch.TechDaten.GeaendertDatum = DateTime.Now;
                Batch.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                await db.SaveChangesAsync();
                // The row state switches to Formalized only after the save succeeded, which
                // disables edit, delete and lock for it.
                Parent.SelectedBookingBatch.State = BookingBatchState.Formalized;
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Marks every booking of the selected batch and then the batch itself as deleted through
        /// their TechDaten fields, and saves all of them in one SaveChangesAsync call. The rows
        /// stay in the database; only the flags, time and user are set.
        /// </summary>
        private async Task DeleteBatch()
        {
            QlDataContext db = ConnectionManager.NewDataContext("DeleteBatch");
            try
            {
                var Bookings = await db.Buchungen
                    .Where(x => x.BuchungsstapelID == Parent.SelectedBookingBatch.DbEntry.ID)
                    .ToArrayAsync();
                Log.Info($"Buchungen löschen (Stapel löschen): IDs {string.Join(", ", Bookings.Select(x => x.ID).ToArray())}");
                foreach (var co in Bookings)
                {
                    co.TechDaten.Geloescht = true;
                    co.TechDaten.GeloeschtDatum = DateTime.Now;
                    co.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                }

                var Batch = await db.Buchungsstapel.
                            SingleAsync(x => x.ID == Parent.SelectedBookingBatch.DbEntry.ID);
                Log.Info($"Buchungsstapel löschen: ID {Batch.ID}");
                Batch.TechDaten.Geloescht = true;
                Batch.TechDaten.GeloeschtDatum = DateTime.Now;
                Batch.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                await db.SaveChangesAsync();
                // The row leaves the parent's list only after the save has succeeded.
                Parent.BookingBatches.Remove(Parent.SelectedBookingBatch);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Each check opens and disposes its own context, so it is safe to call before a dialog or
        /// a save that uses another context.
        /// </summary>
        private async Task<bool> BatchHasBookings()
        {
            QlDataContext db = ConnectionManager.NewDataContext("BatchHasBookings");
            try
            {
                return await db.Buchungen.AnyAsync(x => x.BuchungsstapelID == Parent.SelectedBookingBatch.DbEntry.ID);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        private async Task<int> GetBookingsCount()
        {
            QlDataContext db = ConnectionManager.NewDataContext("GetBookingsCount");
            try
            {
                return await db.Buchungen.CountAsync(x => x.BuchungsstapelID == Parent.SelectedBookingBatch.DbEntry.ID);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        private readonly UICommand OkDialogCommand;
        private readonly UICommand CancelDialogCommand;

        public void EditBatchDialog(BookingBatchEditViewModel Batch)
        {
            // The dialog service is looked up by its key, so the view must register an
            // IDialogService under that name.
            var dialogService = this.GetService<IDialogService>("BookingBatchEditDialog");
            UICommand? result = dialogService.ShowDialog(
                                dialogCommands: new[] { OkDialogCommand, CancelDialogCommand },
                                title: "Buchungsstapel " + (Batch.DbEntry == null ? "erstellen" : "ändern"),
                                viewModel: Batch);
            // A null result, such as when the dialog is closed without a button, is treated like
            // OK, so the batch is saved in that case too.
            if (result == null)
                result = OkDialogCommand;
            if (result == OkDialogCommand)
            {
                Log.Info($"Buchungsstapel {(Batch.DbEntry == null ? "erstellt: " + Batch.Name : "geändert: ID " + Batch.DbEntry.ID.ToString() + " - " + Batch.Name)}");
                // CreateOrUpdateBatch is async void and runs without being awaited, so this method
                // returns before the save finishes.
                CreateOrUpdateBatch(Batch);
            }
        }
        
        /// <summary>
        /// A batch without DbEntry is inserted with status 0 for the current fiscal year; an
        /// existing one is reloaded by ID, receives only the changed values and the change stamp.
        /// After saving, the edit model rereads the stored values.
        /// </summary>
        private async void CreateOrUpdateBatch(BookingBatchEditViewModel Batch)
        {
            QlDataContext db = ConnectionManager.NewDataContext("CreateOrUpdateBatch");
            try
            {
                bool IsNew = false;
                if (Batch.DbEntry == null)
                {
                    Batch.DbEntry = new data.EntityClasses.Buchungsstapel
                    {
                        Bezeichnung = Batch.Name,
                        Status = 0, // Angelegt
                        WirtschaftsjahrID = Parent.CurrentFiscalYear.ID,
                        Zeitraum = Batch.Period
                    };
                    db.Buchungsstapel.Add(Batch.DbEntry);
                    IsNew = true;
                }
                else
                {
                    var batch = await db.Buchungsstapel.
                                SingleAsync(x => x.ID == Batch.DbEntry.ID);
                    Batch.WriteValues(batch);
                    batch.TechDaten.GeaendertDatum = DateTime.Now;
                    batch.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                    Batch.DbEntry = batch;
                }
                await db.SaveChangesAsync();
                Batch.ReadValues(Batch.DbEntry);
                if (IsNew)
                {
                    // A new batch is wrapped in its own row model, added to the parent's list and
                    // selected.
                    var NewItem = new BookingBatchViewModel(Batch.DbEntry);
                    Parent.BookingBatches.Add(NewItem);
                    Parent.SelectedBookingBatch = NewItem;
                }
                else
                {
                    // Refreshes the row's name, period, state and caption from the saved entity
                    // after an edit.
                    Parent.SelectedBookingBatch.DbEntry = Batch.DbEntry;
                    // SetValue runs its change callback only when the value differs, so this
                    // explicit call refreshes the row even when the same entity instance was
                    // assigned.
                    Parent.SelectedBookingBatch.DbEntryChanged();
                }
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        #endregion

        #region Toolbar Command Properties

        public RelayCommand OpenSelectedBatchCommand { get; private set; }

        #endregion

        #region Navbar

        /// <summary>
        /// Returns null instead of throwing when the service cannot be resolved, which lets the
        /// open command simply do nothing.
        /// </summary>
        private ICurrentWindowService CurrentWindowService
        {
            get
            {
                try
                {
                    return this.GetService<ICurrentWindowService>();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        #endregion

        #region Commands

        public RelayCommand<string> BatchOperationCommand { get; set; }

        // can execute
        bool BatchOperationCommandCanExecute(string Arg)
        {
            // EDIT, DEL and LOCK need a selected batch still in the Edit state; any unknown
            // argument disables the command.
            switch (Arg)
            {
                case "ADD":
                    return true;  // Immer möglich
                case "EDIT":
                    return Parent.SelectedBookingBatch != null && Parent.SelectedBookingBatch.State == BookingBatchState.Edit; // nur wenn ausgewählt und nicht festgeschrieben
                case "DEL":
                    return Parent.SelectedBookingBatch != null && Parent.SelectedBookingBatch.State == BookingBatchState.Edit; // nur wenn ausgewählt und nicht festgeschrieben
                case "LOCK":
                    return Parent.SelectedBookingBatch != null && Parent.SelectedBookingBatch.State == BookingBatchState.Edit; // nur wenn ausgewählt und nicht festgeschrieben
                default:
                    return false;
            }
        }

        // Implementation
        void BatchOperationCommandExecuted(string Arg)
        {
            // The chosen Start methods are async void, so execution returns here as soon as each
            // reaches its first await.
            switch (Arg)
            {
                case "ADD": StartAddBatch(); break;
                case "EDIT": StartEditBatch(); break;
                case "DEL": StartDeleteBatch(); break;
                case "LOCK": StartLockBatch(); break;
                default: break;
            }
        }

        #endregion

        #region Members

        public BookingPageViewModel Parent { get => GetValue<BookingPageViewModel>(); set => SetValue(value); }

        #endregion

        #region ISupportParentViewModel
        /// <summary>
        /// The handler is removed from the old parent before switching, so the row never listens to
        /// two pages. The cast requires the parent to be a BookingPageViewModel.
        /// </summary>
        protected override void OnParentViewModelChanged(object parentViewModel)
        {
            if (Parent != null)
                RemoveParentHandler();
            Parent = (BookingPageViewModel)parentViewModel;
            AddParentHandler();
            RaisePropertyChanged(() => Caption);
            base.OnParentViewModelChanged(parentViewModel);
        }

        void AddParentHandler()
        {
            Parent.PropertyChanged += ParentPropertyChanged;
        }
        void RemoveParentHandler()
        {
            Parent.PropertyChanged -= ParentPropertyChanged;
        }
        /// <summary>
        /// Only a change of the parent's ActiveView re-raises Caption; the caption text itself is
        /// unchanged.
        /// </summary>
        void ParentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Parent.ActiveView))
                RaisePropertyChanged(() => Caption);
        }
        #endregion

        #region Tabcaption
        public string Caption { get => GetValue<string>(); set => SetValue(value); }
        #endregion

        #region Properties
        public Buchungsstapel DbEntry { get => GetValue<Buchungsstapel>(); set => SetValue(value, DbEntryChanged); }
        public string Name { get => GetValue<string>(); set => SetValue(value); }
        public BookingBatchState State { get => GetValue<BookingBatchState>(); set => SetValue(value); }
        public ZeitraumType Period { get => GetValue<ZeitraumType>(); set => SetValue(value); }
        /// <summary>
        /// Compares only the month numbers of start and end, not the years, and needs the period
        /// and both bounds set, since .Value throws on a missing date.
        /// </summary>
        public bool IsPeriodOneMonth { get => Period.Von.Value.Month == Period.Bis.Value.Month; }
        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
        #endregion

        #region Methods
        /// <summary>
        /// Called by the DbEntry setter and directly after an edit; it requires a non-null entity
        /// and builds the caption as the name followed by the period text in parentheses.
        /// </summary>
        internal void DbEntryChanged()
        {
            Name = DbEntry.Bezeichnung;
            Period = DbEntry.Zeitraum;
            State = (BookingBatchState)DbEntry.Status;
            TechDaten = DbEntry.TechDaten;
            Caption = Name + " (" + Period.ToString() + ")";
        }
        #endregion
    }
}
