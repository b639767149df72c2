using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Attendance list of an order (all its participants), or of every order when opened without one.
    /// Navigation parameters: the order (or its ID); none for all orders.
    /// </summary>
    public partial class AnwesenheitListPage : BasePage
    {
        internal AnwesenheitPageViewModel ViewModel;

        /// <summary>
        /// Runs once, when the page has finished loading its data.
        /// </summary>
        internal System.Func<System.Threading.Tasks.Task> LoadCompleted;

        /// <summary>
        /// The heading the page shows above the list, taken from the filter (order and period).
        /// </summary>
        public class ÜberschriftFromFilterClass : BindableBase
        {
            private string _Text;
            public string Text { get => _Text; set => SetProperty(ref _Text, value, nameof(Text)); }
        }

        public static string getTitle()
        {
            return "Anwesenheitsliste";
        }

        public static string getTitle(Auftraege Auftrag)
        {
            return Auftrag == null ? getTitle() : getTitle() + ": " + Auftrag.Anzeigename;
        }

        public AnwesenheitListPage()
        {
            InitializeComponent();
            ViewModel = FindResource("ViewModel") as AnwesenheitPageViewModel;
            ViewModel.SetParentPage(this);
            PropertyChanged += async (_, e) =>
            {
                if (e.PropertyName == nameof(IsLoading) && !IsLoading && LoadCompleted is { } completed)
                {
                    LoadCompleted = null;
                    await completed();
                }
            };
        }

        /// <summary>
        /// The order commands and the order list open the page with the order or its ID (null: every order).
        /// </summary>
        public AnwesenheitListPage(object Auftrag) : this()
        {
            NavigatedTo([Auftrag]);
        }

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Auftrag;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Auftrag;
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Close, false);
        }

        public override void NavigatedTo(object[] Params)
        {
            // The order comes as entity (order commands) or as its ID (order list); none shows all orders.
            object Parameter = Params?.FirstOrDefault();
            Auftraege Auftrag = Parameter as Auftraege;
            if (Auftrag == null && Parameter is int AuftragID)
            {
                using var db = ConnectionManager.NewDataContext(nameof(AnwesenheitListPage));
                Auftrag = db.Auftraege.Include(a => a.Typ).FirstOrDefault(a => a.ID == AuftragID);
            }
            if (Auftrag?.ID != ViewModel.Auftrag?.ID)
            {
                ViewModel.Auftrag = Auftrag;
                ViewModel.Überschrift.Text = getTitle(Auftrag);
                Init = true;
            }
        }

        /// <summary>
        /// Each load fills a new table, which carries the page's read-only state (as the participant's page).
        /// </summary>
        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            return base.RefreshData(new DataTable(ViewModel.Überschrift.Text) { IsReadOnly = IsReadOnly }, ForceRefresh);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Anwesenheiten werden abgerufen...");
            return Argument is DataTable;
        }

        /// <summary>
        /// The order's participations over the chosen period (the chosen section's, else the dates), in the page's
        /// context, which SaveData saves.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            var Data = (DataTable)Argument;
            using (dbLock.EnterScope())
            {
                var (Placed, Keys, Feiertage) = AnwesenheitPageViewModel.LoadListe(db, Data, ViewModel.Auftrag, ViewModel.SelectedAbschnitt?.Zeitraum.Von ?? ViewModel.Datum,
                    ViewModel.SelectedAbschnitt?.Zeitraum.Bis ?? ViewModel.EndDatum, ViewModel.FilterDaysBy, () => new AwCell(db, this),
                    Auftrag => Anwesenheiten.SetStandardAnwesenheitsschluessel(db, Auftrag.ID, Auftrag.TypID));
                foreach (var (Cell, Aw) in Placed)
                    ((AwCell)Cell).ADDAnwesenheit(Aw);
                return worker.CancellationPending ? null : (Data, Keys, Feiertage);
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            ViewModel.ClearBusy();
            if (Exception != null)
                return Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.OKCancel, MsgIcons.ErrorRound, MsgResult.OK, Exception) != MsgResult.Cancel;
            if (!Canceled && LoadedData is (DataTable Data, data.EntityClasses.Anwesenheitsschluessel[] Keys, data.EntityClasses.Feiertage[] Feiertage))
            {
                ViewModel.Anwesenheitsschlüssel.Clear();
                ViewModel.Feiertage.Clear();
                foreach (var Key in Keys) ViewModel.Anwesenheitsschlüssel.Add(Key);
                foreach (var Tag in Feiertage) ViewModel.Feiertage.Add(Tag);
                Data.DataSet();
                ViewModel.Data = Data;
            }
            return true;
        }

        /// <summary>
        /// As the participant's page: the grid writes its changed cells into the page's context, saved under the
        /// loader's lock; a failed save is tried once more with its changes logged, then asks.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            bool log = false;
            while (true)
            {
                try
                {
                    if (!Cancel && ViewModel.Data != null)
                    {
                        if (!Dispatcher.CheckAccess()) return false;
                        AwGrid.SaveData(db, log, ViewModel);
                        using (dbLock.EnterScope())
                            db.SaveChanges();
                    }
                    return true;
                }
                catch (Microsoft.EntityFrameworkCore.DbUpdateException) when (!log)
                {
                    log = true;
                }
                catch (Exception Ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.ErrorRound, MsgResult.OK, Ex))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.OK:
                            return false;
                    }
                }
            }
        }
    }
}
