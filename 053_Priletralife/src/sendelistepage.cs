/*
 * Shows the current client's send orders, lets the user open one to see its positions, and mails
 * the positions of an order over SMTP. The order list is loaded on the base page's loader in
 * batches of growing size, and each row is handed to LoadDataAsyncPartial as it arrives. A
 * separate BackgroundWorker does the sending. It writes each position's status and times to its
 * own database context before and after each mail, and reports them through SendProgressChanged
 * into the selected order's job list. The order ID being sent is kept in _SendingSendeauftragsID
 * so the completion handler can refresh that row. A preselected order ID from the second
 * constructor is applied once, after the first load that is not canceled.
 */
using Aspose.Email;
using Aspose.Email.Clients.Smtp;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Components.Interfaces;
using Raldero.Components.Threading;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Model.Emails;
using Priletra.life.Resources;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life
{
    public partial class SendelistePage : BasePage
    {
        #region Commands

        /// <summary>
        /// The command name holds three pipe-separated parts; ActivateActionMenu puts this command
        /// in the action menu.
        /// </summary>
        public static RoutedCommand EditCommand = new RoutedCommand("EditCommand|Sendeauftrag bearbeiten|Gestattet es, Sendeaufträge einzusehen und zu bearbeiten", typeof(SendelistePage));

        public static RoutedCommand SendCommand = new RoutedCommand("SendCommand|Sendeauftrag starten|Gestattet es, Sendeaufträge zu starten", typeof(SendelistePage));

        /// <summary>
        /// Unlike EditCommand and SendCommand, CancelCommand and OkCommand carry no name and are
        /// not added to the action menu.
        /// </summary>
        public static RoutedCommand CancelCommand = new RoutedCommand();

        public static RoutedCommand OkCommand = new RoutedCommand();

        #endregion
        #region Constructors und so

        #region Public

        /// <summary>
        /// Erstellt eine neue Instanz
        /// </summary>
        public SendelistePage() : base()
        {
            // The worker is created once per page and reused for every send run. Its handlers are
            // attached here so that each RunWorkerAsync call goes through SendDoWork,
            // SendProgressChanged and SendRunWorkerCompleted.
            _SendBackgroundWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _SendBackgroundWorker.DoWork += SendDoWork;
            _SendBackgroundWorker.ProgressChanged += SendProgressChanged;
            _SendBackgroundWorker.RunWorkerCompleted += SendRunWorkerCompleted;
            InitializeComponent();
            // The ViewModel comes from the page resource keyed "ViewModel", so this must run after
            // InitializeComponent has loaded the resources. FindResource throws if the key is
            // absent.
            ViewModel = (SendelistenViewModel)this.FindResource("ViewModel");
        }

        /// <summary>
        /// Erstellt eine neue Instanz mit Selektion des Sendeauftrags
        /// </summary>
        public SendelistePage(int SendeauftragsID) : this()
        {
            // The ID is only stored here. LoadDataAsyncComplete consumes it after the first load
            // that is not canceled, then clears it so later reloads do not reselect it.
            _PreselectedSendeauftragsID = SendeauftragsID;
        }

        /// <summary>
        /// Liefert die für die aufgerufene Seite zutreffenden Zuständigkeitsstufe
        /// zurück. Also für welche Übergeordneten Instanzen (bezogen auf das Datenmodell) man
        /// berechtigt sein muss, dass die Seite gewählt werden kann.
        /// </summary>
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Returns Mandant whatever the page name or flag.
            return PageRightZuständigkeitart.Mandant;
        }

        /// <summary>
        /// Liefert die für die aufgerufene Seite zutreffenden Zuständigkeitsstufe
        /// zurück. Also für welche Übergeordneten Instanzen (bezogen auf das Datenmodell) man
        /// berechtigt sein muss, dass die Seite gewählt werden kann.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Returns Mandant for either value of the flag, like the static overload.
            return PageRightZuständigkeitart.Mandant;
        }

        #endregion
        #region Protected

        /// <summary>
        /// Bereitet das Aktionsmenü vor
        /// </summary>
        protected override void ActivateActionMenu()
        {
            // The action menu gets three entries in this order: close-and-save, open the selected
            // order, start sending it.
            this.AddMenuItem(this.CloseAndSaveActionMenu, "Schließen");
            this.AddMenuItem(EditCommand, "Gewählten Auftrag öffnen");
            this.AddMenuItem(SendCommand, "Sendevorgang für gewählten Auftrag starten");
        }

        /// <summary>
        /// Vorbereitungsmethode vor dem Laden der zu ladenden Informationen
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            this.BusyIndicator.BusyContent = "Sendeaufträge werden vom Server abgerufen...";
            this.BusyIndicator.IsBusy = true;
            // The list is emptied first because LoadDataAsyncPartial only appends. Without this, a
            // reload would duplicate every row.
            this.ViewModel.Sendelisten.Clear();
            return true;
        }

        /// <summary>
        /// Holt die informationen aus der Datenbank
        /// </summary>
        /// <param name="Argument">Frei verfügbares Objekt</param>
        /// <returns></returns>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The context renewed here is also handed to the ViewModel, so the page and its
            // ViewModel share one context.
            this.RenewContext(worker);
            this.ViewModel.PageDb = this.db;

            // Count is the Skip offset. The batch size doubles before each query while below 1000,
            // giving batches of 200, 400, 800, 1600 and then 1600 for every further batch.
            int ColpackSize = 100;
            int Count = 0;
            int Total = 0;
            do
            {
                if (ColpackSize < 1000) ColpackSize *= 2;
                // Only orders that are not marked deleted and belong to the current client are
                // read.
                var qry1 = db.Sendeaufträge.Where(y => y.TechDaten.Geloescht == false && y.MandantID == IdentityManager.ClientId);
                // The status is worked out in the query from the positions, checked in this order:
                // any 0 gives Unprocessed, else any 4 Processed, else any 3 ProcessedWithError,
                // else any 1 Canceled, else any 2 Processing. An order without positions falls
                // through to ProcessedWithError. Example: positions with statuses {3, 4} give
                // Processed, because 4 is tested before 3. Sorting by descending ID keeps the
                // Skip/Take paging stable and puts the newest orders first.
                var intermediate = qry1.Select(y => new { y, Status = (y.Positionen.Any(z => z.Übermittlungsstatus == 0) ? SendStates.Unprocessed :
                                                                            y.Positionen.Any(z => z.Übermittlungsstatus == 4) ? SendStates.Processed :
                                                                            y.Positionen.Any(z => z.Übermittlungsstatus == 3) ? SendStates.ProcessedWithError :
                                                                            y.Positionen.Any(z => z.Übermittlungsstatus == 1) ? SendStates.Canceled :
                    y.Positionen.Any(z => z.Übermittlungsstatus == 2) ? SendStates.Processing : SendStates.ProcessedWithError)
                })
                                .OrderByDescending(a => a.y.ID).Skip(Count).Take(ColpackSize);
                // ToArray runs the database query once per batch. qry2 is a deferred projection
                // over that array, so the Count() below enumerates the array again rather than
                // querying the database.
                var qry2 = intermediate.ToArray().Select(x => new SendelisteViewModel(x.y) { Status = x.Status });

                foreach (var item in qry2) // die einzelnen daten an den aufrufer schicken...
                {
                    // Cancellation is checked per row, so a load can stop in the middle of a
                    // batch. Rows already delivered stay in the list.
                    if (worker.CancellationPending) return null;
                    // Each row goes to the base page with a percentage of 0; it reaches
                    // LoadDataAsyncPartial, which adds it to Sendelisten.
                    this.PartialdataLoaded(item, 0);
                }
                // The loop stops on the first batch shorter than requested. Example: with 600
                // orders, batches of 200 and 400 are full (Count becomes 600), then a request for
                // 800 returns 0 and ends the loop.
                Total = qry2.Count();
                Count += Total;
            } while (Total == ColpackSize);

            // Returns null because every row has already been delivered through the partial
            // callback.
            return null;

        }

        /// <summary>
        /// verarbeitet Teilabschnitte des Ladevorgangs
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Only SendelisteViewModel instances are passed in by LoadDataAsync, so this cast
            // holds for every partial.
            this.ViewModel.Sendelisten.Add((SendelisteViewModel)PartialLoadedData);
        }

        /// <summary>
        /// verarbeitet die geladenen Daten
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {

            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                    case MsgResult.Ignore:
                        // Retry and Ignore only hide the busy indicator here and return true.
                        // Abort returns false.
                        this.BusyIndicator.IsBusy = false;
                        break;
                    case MsgResult.Abort: return false;
                    default:
                        break;
                }
            }
            else
            {
                // When canceled, neither the preselection nor the busy indicator is touched, so
                // the indicator stays visible and the stored ID waits for the next load.
                if (!Canceled)
                {
                    if (_PreselectedSendeauftragsID != null)
                    {
                        // FirstOrDefault yields null if the preselected order is not among the
                        // loaded rows, which leaves nothing selected.
                        this.ViewModel.SelectedSendeliste = this.ViewModel.Sendelisten.Where(y => y.DbEntry.ID == _PreselectedSendeauftragsID).FirstOrDefault();
                        _PreselectedSendeauftragsID = null;
                    }
                    this.BusyIndicator.IsBusy = false;
                }
            }

            return true;
        }

        /// <summary>
        /// Daten speichern
        /// </summary>
        /// <param name="Cancel">Ob gecancelt werden soll</param>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The try block contains no save step. It only clears the busy indicator and returns
            // true.
            while (true)
            {
                this.BusyIndicator.BusyContent = Strings.BusySaveData;
                this.BusyIndicator.IsBusy = true;
                try
                {
                    this.BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception ex)
                {
                    this.BusyIndicator.IsBusy = false;
                    var r = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Retry, ex);
                    switch (r)
                    {
                        case MsgResult.Abort:
                            continue;
                        case MsgResult.Retry:
                            return false;
                        case MsgResult.Ignore:
                            return true;
                        default:
                            continue;
                    }
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Das Haupt-ViewModel
        /// </summary>
        private readonly SendelistenViewModel ViewModel;

        /// <summary>
        /// Der vorausgewählte Sendeauftrag
        /// </summary>
        private int? _PreselectedSendeauftragsID;

        /// <summary>
        /// Weiterleitungsmethode für Drucken
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
        }

        #region Eventhandler

        /// <summary>
        /// Prüft, ob das Command EditCommand ausgeführt werden kann
        /// </summary>
        private void EditCommandCanExecute(object Sender, CanExecuteRoutedEventArgs E)
        {
            // Opening is allowed only while an order is selected.
            E.CanExecute = this.ViewModel.SelectedSendeliste != null;
        }
              
        /// <summary>
        /// Führt das Command EditCommand aus
        /// </summary>
        private void EditCommandExecuted(object Sender, ExecutedRoutedEventArgs E)
        {
            // The busy indicator stays up until the dispatcher callback below has filled the job
            // list.
            this.BusyIndicator.SetBusy("Auftragdetails werden abgerufen...", true);
            // die Details asynchron laden
            ThreadHelper.BeginAsyncThenDispatcher((Parameter) =>
            {
                // The positions are read with their own short-lived context on the background
                // thread, separate from the page's context. ToArray materializes them before the
                // context is disposed at the end of this delegate. The order ID arrives as the
                // boxed parameter passed last to BeginAsyncThenDispatcher.
                using var QlDbContext = ConnectionManager.NewDataContext("EditCommandExecuted");
                var Id = Convert.ToInt32(Parameter);
                return QlDbContext.SendeaufträgePositionen.Where(y => y.SendeauftragID == Id && y.TechDaten.Geloescht == false).ToArray();
            }, (Parameter) =>
            {
                // This part runs through the dispatcher. It replaces the jobs of the order
                // selected at that moment with one SendJobViewModel per undeleted position.
                ViewModel.SelectedSendeliste.SendJobs.Clear();
                foreach (var item in (SendeaufträgePositionen[])Parameter)
                {
                    ViewModel.SelectedSendeliste.SendJobs.Add(new SendJobViewModel(item, ViewModel.SelectedSendeliste));
                }
                this.BusyIndicator.IsBusy = false;
            }, ViewModel.SelectedSendeliste.DbEntry.ID);

            ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.CleanEdit;
        }

        /// <summary>
        /// Prüft, ob das Command SendCommand ausgeführt werden kann
        /// </summary>
        private void SendCommandCanExecute(object Sender, CanExecuteRoutedEventArgs E)
        {
            // Sending needs a selected order and an idle worker, and the order must not have the
            // status Processed. Requiring an idle worker also keeps RunWorkerAsync from being
            // called while a run is active, which BackgroundWorker rejects with an exception.
            E.CanExecute = this.ViewModel.SelectedSendeliste != null && !_SendBackgroundWorker.IsBusy && !(this.ViewModel.SelectedSendeliste.Status == SendStates.Processed);
        }

        /// <summary>
        /// Führt das Command SendCommand aus
        /// </summary>
        private void SendCommandExecuted(object Sender, ExecutedRoutedEventArgs E)
        {
            // The ID is stored in a field as well as passed as the worker argument, because
            // SendRunWorkerCompleted needs it to find the row to refresh.
            _SendingSendeauftragsID = ViewModel.SelectedSendeliste.DbEntry.ID;
            this._SendBackgroundWorker.RunWorkerAsync(_SendingSendeauftragsID);
        }

        private BackgroundWorker _SendBackgroundWorker;

        /// <summary>
        /// Set on the UI thread when a send starts and read by SendRunWorkerCompleted when the run
        /// ends.
        /// </summary>
        private int _SendingSendeauftragsID;

        /// <summary>
        /// Führt die Arbeit im Hintergrund aus
        /// </summary>
        public void SendDoWork(object sender, DoWorkEventArgs e)
        {
            // Vorbereitungen...
            BackgroundWorker worker = sender as BackgroundWorker;
            // DB zum Speichern am Anfang und Ende
            using var QlDbContext = ConnectionManager.NewDataContext("SendDoWork");
            // Single throws if the order does not exist. The exception ends the run, and
            // BackgroundWorker hands it to SendRunWorkerCompleted as e.Error.
            var Id = Convert.ToInt32(e.Argument);
            var Item = QlDbContext.Sendeaufträge.Where(y => y.ID == Id).Single();
            // The start time is saved before any mail goes out, so it is recorded even if every
            // position fails.
            Item.GestartetZeit = DateTime.Now;

            QlDbContext.SaveChanges();
            // Selects undeleted positions with status 0, 2 or 3, which the list query labels
            // Unprocessed, Processing and ProcessedWithError. Positions with 1 or 4 are never
            // resent. Status 2 is included, so a position that never reached its final save in an
            // earlier run is picked up again.
            var SendJobs = QlDbContext.SendeaufträgePositionen.Where(y => y.SendeauftragID == Id && (y.Übermittlungsstatus == 2 || y.Übermittlungsstatus == 0 || y.Übermittlungsstatus == 3) && y.TechDaten.Geloescht == false).ToArray();

            // Client
            SmtpClient mailClient;
            // Without OAuth, the security option is SSLExplicit when SSL is configured and Auto
            // otherwise. The HELO name comes from the settings or falls back to the machine name.
            // The log file name carries a timestamp in the "s" format, passed through
            // AsFilenameName.
            if (!App.ClientDbSettings.MailSmtpUseOauth2)
            {
                mailClient = new SmtpClient(App.ClientDbSettings.MailSmtpServerAddress, App.ClientDbSettings.MailSmtpServerPort, App.ClientDbSettings.MailSmtpServerUser,
                    App.ClientDbSettings.MailSmtpPassword, App.ClientDbSettings.MailSmtpUseSsl
                    ? Aspose.Email.Clients.SecurityOptions.SSLExplicit : Aspose.Email.Clients.SecurityOptions.Auto);
                mailClient.EnableLogger = App.ClientDbSettings.MailSmtpLogEnabled;
                mailClient.HelloMessage = string.IsNullOrEmpty(App.ClientDbSettings.MailSmtpClientHostName) ? Environment.MachineName.ToSmtpHostName() : App.ClientDbSettings.MailSmtpClientHostName.ToSmtpHostName();
                mailClient.LogFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Seltania GmbH", "Priletra.life", "Log", $"SmtpMail-Client-{DateTime.Now:s}.log".AsFilenameName());
            }
            else
            {
                // The OAuth branch passes true as an extra argument before the security option and
                // sets no logger or HELO name.
                mailClient = new SmtpClient(App.ClientDbSettings.MailSmtpServerAddress, App.ClientDbSettings.MailSmtpServerPort, App.ClientDbSettings.MailSmtpServerUser,
                    App.ClientDbSettings.MailSmtpPassword, true, App.ClientDbSettings.MailSmtpUseSsl
                    ? Aspose.Email.Clients.SecurityOptions.SSLExplicit : Aspose.Email.Clients.SecurityOptions.Auto);
            }
            // One client serves every position of the run and is disposed after the last one.
            using (mailClient)
            {
                // The document library is created once per run; attachments are fetched from it by
                // document ID.
                var OnlineDocLibrary = new OnlineDokumentenBibliothek("Rechnungenlib", MainModule.DbConnectionString, "[intern] Rechnungen_(Rechnungen)", InterneBibliotheksarten.RechnungManager);

                foreach (var SendJob in SendJobs)
                {
                    // vor dem Senden aktualisieren
                    SendJob.Übermittlungsbeginn = DateTime.Now;
                    // Status 2 is saved and reported before the mail is built, so the list shows
                    // the position as in progress while it is sent.
                    SendJob.Übermittlungsstatus = 2;
                    QlDbContext.SaveChanges();
                    // ReportProgress's percentage argument carries the position ID, not a
                    // percentage. The array holds status, start, end and error text, in the order
                    // SendProgressChanged unpacks them.
                    worker.ReportProgress(SendJob.ID, new object[] {SendJob.Übermittlungsstatus, SendJob.Übermittlungsbeginn, SendJob.Übermittlungsende, SendJob.Fehlertext });
                    // einzelne Mail senden...
                    MailMessage message = new MailMessage();
                    try
                    {
                        // An address error sets status 3 but the message is still built. The later
                        // steps check for status 2, so attachments and sending are skipped for
                        // this position.
                        if (string.IsNullOrWhiteSpace(App.ClientDbSettings.MailSmtpFromAddress)) throw new ArgumentNullException("In den Mandanteneinstellungen fehlt die Absenderadresse.");
                        message.From = new MailAddress(App.ClientDbSettings.MailSmtpFromAddress, App.ClientDbSettings.MailSmtpFromDisplayName); 
                        if (!string.IsNullOrWhiteSpace(App.ClientDbSettings.MailSmtpCcAddress)) message.CC.Add(new MailAddress(App.ClientDbSettings.MailSmtpCcAddress, App.ClientDbSettings.MailSmtpCcDisplayName));
                        message.To.Add(new MailAddress(SendJob.Empfängeradresse, SendJob.Empfängername));
                    }
                    catch (Exception ex)
                    {
                        SendJob.Übermittlungsstatus = 3;
                        SendJob.Fehlertext = ex.Message;
                    }
                    // The text before the first "##ATTACHEMENTS##" marker becomes the body. The
                    // part after it is a comma-separated list of document IDs. Example:
                    // "Hello##ATTACHEMENTS##12,15" gives the body "Hello" and the attachments 12
                    // and 15.
                    message.Body = SendJob.Text.Split(new string[] { "##ATTACHEMENTS##" }, StringSplitOptions.RemoveEmptyEntries)[0];
                    var splitted = SendJob.Text.Split(new string[] { "##ATTACHEMENTS##" }, StringSplitOptions.RemoveEmptyEntries);
                    // Attachments are fetched only while the position is still at status 2.
                    if (splitted.Length > 1 && SendJob.Übermittlungsstatus == 2)
                    {
                        // The first attachment that fails sets status 3 and stops the remaining
                        // IDs, so the position is not sent at all.
                        try
                        {
                            foreach (var item in splitted[1].Split(','))
                            {
                                // Each ID must parse as an integer, or Convert.ToInt32 throws and the
                                // item fails (3) unsent. Every attachment is sent as a PDF under the
                                // document's name.
                                using var doc = OnlineDocLibrary.GetFileByID(Convert.ToInt32(item), false);
                                message.Attachments.Add(new Attachment(doc.ToStream(true, true), doc.File.Bezeichnung, "application/pdf"));
                            }
                        }
                        catch (Exception ex)
                        {
                            SendJob.Übermittlungsstatus = 3;
                            SendJob.Fehlertext = ex.Message;
                        }
                    }
                    // The mail is always sent as plain text.
                    message.IsBodyHtml = false;
                    message.Subject = SendJob.Betreff;
                    try
                    {
                        // A mail is sent only if every earlier step left the status at 2. A
                        // successful send sets 4.
                        if (SendJob.Übermittlungsstatus == 2)
                        {
                            mailClient.Send(message);
                            SendJob.Übermittlungsstatus = 4;
                        }
                    }
                    catch (SmtpException ex)
                    {
                        SendJob.Übermittlungsstatus = 3;
                        // For SMTP errors, the text also records the status code and the error
                        // details, or "n/a" when there are none.
                        SendJob.Fehlertext = $"Sendefehler: {ex.Message}; StatusCode: {ex.StatusCode}; error details: {ex.ErrorDetails ?? "n/a"}; ";
                    }
                    catch (Exception ex)
                    {
                        SendJob.Übermittlungsstatus = 3;
                        SendJob.Fehlertext = ex.Message;
                    }
                    // nach dem Senden aktualisieren
                    SendJob.Übermittlungsende = DateTime.Now;
                    // The end time and final status are saved after each position, so each outcome
                    // is stored before the next mail is tried.
                    QlDbContext.SaveChanges();
                    worker.ReportProgress(SendJob.ID, new object[] { SendJob.Übermittlungsstatus, SendJob.Übermittlungsbeginn, SendJob.Übermittlungsende, SendJob.Fehlertext });
                }
                // am Ende...
                Item.BeendetZeit = DateTime.Now;
                // The order's end time is saved once, after the last position.
                QlDbContext.SaveChanges();
            }
        }

        /// <summary>
        /// Zeigt den State 
        /// </summary>
        public void SendProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The position ID and the state array are unpacked in the order SendDoWork packed
            // them.
            int ID = e.ProgressPercentage;
            var State = (SendStates)((object[])e.UserState)[0];
            var Start = (DateTime?)((object[])e.UserState)[1];
            var Stop = (DateTime?)((object[])e.UserState)[2];
            var Error = ((object[])e.UserState)[3]?.ToString();

            // Reports only update the view when the currently selected order holds a job with that
            // ID. Otherwise they are dropped from the view, though the database already holds the
            // values.
            if (this.ViewModel.SelectedSendeliste != null)
            {
                var SendJob = this.ViewModel.SelectedSendeliste.SendJobs.Where(y => y.DbEntry.ID == ID).SingleOrDefault();
                if (SendJob != null)
                {
                    SendJob.State = State;
                    SendJob.DbEntry.Übermittlungsbeginn = Start;
                    SendJob.DbEntry.Übermittlungsende = Stop;
                    SendJob.DbEntry.Fehlertext = Error;
                    // Raising a change for "Status" lets the order row update its displayed status
                    // from the changed job.
                    this.ViewModel.SelectedSendeliste.Changed("Status");
                }
            }
        }

        /// <summary>
        /// Fertigstellung der Hintergrundarbeit
        /// gleich abschließen und Refresh auslösen...
        /// </summary>
        public void SendRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Once the run ends, the order that was sent is refreshed to pick up the final database
            // state.
            if (e.Error != null) Msg.Show(Strings.TopError, Strings.TopError, e.Error.Message, MsgButtons.OK, MsgIcons.Error, MsgResult.OK, e.Error);
            // The null-conditional skips the refresh when the sent order is no longer in the list,
            // for example after a reload.
            this.ViewModel.Sendelisten.Where(y => y.DbEntry.ID == _SendingSendeauftragsID).FirstOrDefault()?.Refresh();
        }

        /// <summary>
        /// Prüft, ob das Command OkCommand ausgeführt werden kann
        /// </summary>
        private void OkCommandCanExecute(object Sender, CanExecuteRoutedEventArgs E)
        {
            // OK is always enabled.
            E.CanExecute = true;
        }

        /// <summary>
        /// Führt das Command OkCommand aus
        /// </summary>
        private void OkCommandExecuted(object Sender, ExecutedRoutedEventArgs E)
        {
            // die aktuellen Details speichern

            if (this.SavePage(false)) ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.NoEdit;
        }

        /// <summary>
        /// Prüft, ob das Command CancelCommand ausgeführt werden kann
        /// </summary>
        private void CancelCommandCanExecute(object Sender, CanExecuteRoutedEventArgs E)
        {
            // Cancel is always enabled.
            E.CanExecute = true;
        }

        /// <summary>
        /// Führt das Command CancelCommand aus
        /// </summary>
        private void CancelCommandExecuted(object Sender, ExecutedRoutedEventArgs E)
        {
            ((ContentTabItem)this.MainTab.SelectedItem).EditMode = EditModeEventArgs.Modes.NoEdit;
        }

        #endregion
    }
}
