/*
 * Shows, without editing, the PriletraRechnungenTn rows that belong to one RechnungID. The
 * constructor takes the ID from the XAML-defined view model and stores it there. Loading starts in
 * LoadDataAsyncBegin, which clears the list and shows the busy indicator. LoadDataAsync then
 * queries under dbLock and passes each row through PartialdataLoaded. LoadDataAsyncPartial adds
 * each row to the bound ObservableCollection, and LoadDataAsyncComplete handles errors. Saving has
 * nothing to write and reports success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.connect.core.Interfaces;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.Logic;
using Priletra.life.Resources;
using Priletra.Navigator;

namespace Priletra.life
{
    public partial class RechnungBerechneteTnPage : BasePage
    {
        /// <summary>
        /// Comes from the "ViewModel" resource in the page markup; null! covers the time before the
        /// constructor assigns it.
        /// </summary>
        private readonly RechnungBerechneteTnPageViewModel ViewModel = null!;

        public RechnungBerechneteTnPage(int RechnungID) : base()
        {
            InitializeComponent();
            // Has to run after InitializeComponent, because the markup's resources, including
            // "ViewModel", only exist once it has loaded.
            ViewModel = (RechnungBerechneteTnPageViewModel)FindResource("ViewModel");
            ViewModel.RechnungID = RechnungID;
        }

        /// <summary>
        /// Returns PRZart_nicht_zugelassen whatever the page name or RightsGuard value.
        /// </summary>
        public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.PRZart_nicht_zugelassen;
        }


        /// <summary>
        /// Gives the same fixed result as the static overload, whatever ChangeRights is.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.PRZart_nicht_zugelassen;
        }

        protected override void ActivateActionMenu()
        {
            // Adds a single close item; the page offers no other actions.
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Schliessen);
        }


        protected override bool LoadDataAsyncBegin(object Argument)
        {
            this.BusyIndicator.BusyContent = "Daten werden vom Server abgerufen...";
            this.BusyIndicator.IsBusy = true;
            // Clearing before the worker starts keeps a reload or a Retry from appending a second
            // copy of every row.
            ViewModel.BerechneteTn.Clear();
            return true;
        }

        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            var ID = ViewModel.RechnungID;
            IEnumerable<PriletraRechnungenTn> Tns;
            // ToArray runs inside the lock, so the query has been carried out completely before
            // dbLock is released.
            lock (dbLock)
            {
                // hole alle BerechneteTn's
                if (worker.CancellationPending) return null;
                // Rows are sorted by Auftragname; rows with the same Auftragname are ordered by
                // Nachname, then Vorname.
                Tns = db.PriletraRechnungenTn.Where(y => y.Rechnungsposition.RechnungID == ID).OrderBy(y => y.Auftragname).ThenBy(y => y.Name.Nachname).ThenBy(y => y.Name.Vorname).ToArray();
            }

            // Each row is handed over with progress value 0, which LoadDataAsyncPartial treats as
            // the marker for a participant row. Because cancellation is checked per row, a
            // cancelled load can leave a partly filled list.
            foreach (PriletraRechnungenTn Tn in Tns)
            {
                if (worker.CancellationPending) return null;
                base.PartialdataLoaded(Tn, 0);
            }
            // All rows arrive through the partial callbacks, so the LoadedData that reaches the
            // complete handler is null.
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Only progress value 0 is handled; any other value is ignored.
            switch (PercentageLoaded)
            {
                case 0:
                    ViewModel.BerechneteTn.Add((PriletraRechnungenTn)PartialLoadedData);
                    break;
            }
        }

        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Retry returns false to start the load again; Cancel and Ignore hide the busy
                // indicator.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception))
                {
                    case MsgResult.Ignore:
                    case MsgResult.Cancel: BusyIndicator.IsBusy = false; break;
                    case MsgResult.Retry: return false;
                }
            }
            else if (!Canceled) BusyIndicator.IsBusy = false;
            // Returns true after a successful load, after Ignore and after Cancel, which ends the
            // load; only Retry returns false.
            return true;
        }


        /// <summary>
        /// The try block only toggles the busy indicator and returns true, so a save succeeds
        /// unless that step throws. On an exception, Cancel returns false, Ignore returns true and
        /// Retry repeats the attempt.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                BusyIndicator.BusyContent = Strings.BusySaveData;
                BusyIndicator.IsBusy = true;
                try
                {
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                                                           MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {
                        case MsgResult.Cancel: return false;
                        case MsgResult.Ignore: return true;
                        // This break only leaves the switch, so the while loop runs the save
                        // attempt again.
                        case MsgResult.Retry: break;
                    }
                }
            }
        }


        public override void Print(bool Preview, bool Design)
        {
        }

    }

    #region "ViewModell"
    /// <summary>
    /// Change tracking is turned off; the page only displays rows.
    /// </summary>
    public class RechnungBerechneteTnPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Set by the page constructor and read by LoadDataAsync on the worker thread.
        /// </summary>
        public int RechnungID = 0;

        public ObservableCollection<PriletraRechnungenTn> BerechneteTn { get; set; } = new ObservableCollection<PriletraRechnungenTn>();

        protected override bool ChangeTrackingEnabled => false;
    }
    #endregion "ViewModell"
}
