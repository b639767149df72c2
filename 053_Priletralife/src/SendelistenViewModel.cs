/*
 * Holds the send lists and the selected list for the send-list page, and resets send jobs to the
 * unprocessed state. ResetCommand accepts "SENDLIST" to reset every job of the selected list or
 * "JOBS" to reset only the selected jobs. ResetJobs opens its own data context, clears the start
 * and end times of the send order and of the chosen positions, updates the matching view models,
 * and saves once.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Priletra.life.data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Priletra.life
{
    /// <summary>
    ///     ViewModel für die Seite Sendeliste (SendList).
    /// </summary>
    public class SendelistenViewModel : ViewModelBase
    {
        /// <summary>Datenbankkontext</summary>
        public QlDataContext PageDb;

        #region Commands

        /// <summary>Die aktuelle Bearbeitung zurücksetzen.</summary>
        public RelayCommand<string> ResetCommand { get; private set; }

        #endregion Commands

        #region Felder

        private SendelisteViewModel _SelectedSendeliste;

        private readonly ObservableCollection<SendelisteViewModel>
            _Sendelisten = new ObservableCollection<SendelisteViewModel>();

        #endregion Felder

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SendelistenViewModel()
        {
            // The command parameter is a string that names what should be reset.
            ResetCommand = new RelayCommand<string>(ResetCommandExecuted);
        }

        #endregion Konstruktor


        #region Eigenschaften

        /// <summary>
        /// Enthält die Sendelisten.
        /// </summary>
        public ObservableCollection<SendelisteViewModel> Sendelisten
        {
            get { return _Sendelisten; }
        }

        /// <summary>
        /// Die ausgewählte Sendeliste.
        /// </summary>
        public SendelisteViewModel SelectedSendeliste
        {
            get { return _SelectedSendeliste; }
            set
            {
                _SelectedSendeliste = value;
                Changed("SelectedSendeliste");
            }
        }

        #endregion Eigenschaften

        #region Behavior

        private async void ResetCommandExecuted(string Parameter)
        {
            // A null parameter does nothing. "SENDLIST" takes all jobs of the selected list, and
            // "JOBS" takes the selected jobs that are SendJobViewModel instances.
            if (Parameter != null)
            {
                try
                {
                    // Was soll zurückgesetzt werden
                    IEnumerable<SendJobViewModel> ItemsToReset = null;

                    // Sendliste
                    if (Parameter == "SENDLIST")
                        ItemsToReset = SelectedSendeliste.SendJobs;

                    // Ausgewählte Jobs
                    else if (Parameter == "JOBS")
                        ItemsToReset = SelectedSendeliste.SelectedSendJobs.OfType<SendJobViewModel>();

                    // The busy state is shown while the reset is awaited. The finally block clears
                    // it even if ResetJobs throws.
                    SetBusy("Sendeaufträge werden zurückgesetzt...");
                    await ResetJobs(SelectedSendeliste, ItemsToReset);
                }
                finally
                {
                    ClearBusy();
                }
            }
        }

        /// <summary>
        /// Setzt die Sendeaufträge und Sendelisten-Charge Positionen auf unbearbeitet zurück und löscht die Start- und Endzeitpunkte.
        /// </summary>
        private async Task ResetJobs(SendelisteViewModel SendeListe, IEnumerable<SendJobViewModel> SelectedJobs)
        {
            // JobIds is the ID of each job's DbEntry. It is not evaluated until the position query
            // below runs.
            var JobIds = SelectedJobs.Select(x => x.DbEntry.ID);
            var OrderId = SendeListe.DbEntry.ID;

            // A fresh context is opened just for this reset and is disposed when the method ends.
            await using QlDataContext db = ConnectionManager.NewDataContext("ResetJobs");

            // Job/ Liste ebenfalls zurücksetzen und Ausführungzeiten entfernen
            var s = await db.Sendeaufträge.Where(y => y.ID == OrderId).SingleAsync();
            // Start and end are cleared on the send order row. The SingleAsync above throws if no
            // order with that ID exists.
            s.GestartetZeit = null;
            s.BeendetZeit = null;

            // VieWModel auch
            SendeListe.StartTime = null;
            SendeListe.EndTime = null;

            // Selects the positions whose ID matches a job ID. Each is reset to status 0 and its
            // transfer start and end are cleared.
            var dbPositions = db.SendeaufträgePositionen.Where(y => JobIds.Contains(y.ID));
            foreach (var dbPos in await dbPositions.ToArrayAsync())
            {
                dbPos.Übermittlungsstatus = 0;
                dbPos.Übermittlungsbeginn = null;
                dbPos.Übermittlungsende = null;
            }

            // The job view models are changed before SaveChangesAsync, so the UI already shows the
            // reset state even if saving then fails.
            foreach (var selJob in SelectedJobs)
            {
                // SendJob auch zurücksetzen
                selJob.State = SendStates.Unprocessed;
                selJob.DbEntry.Übermittlungsbeginn = null;
                selJob.DbEntry.Übermittlungsende = null;
            }

            // One save writes the send order and all of its positions together.
            await db.SaveChangesAsync();
        }

        #endregion Behavior

        #region Data

        /// <summary>
        /// Legt fest, ob Datenänderung erfasst wird.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            // Change tracking is switched off for this view model.
            get { return false; }
        }

        #endregion Data
    }
}
