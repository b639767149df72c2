/*
 * Shows messages from the exchange server database in a grid, lets the user open a message's
 * stored file, change the status of selected messages and save the change. Loading runs on a
 * background worker: LoadDataAsync reports the provider list with progress 0, each message with
 * progress 1 and an end marker with progress 2. LoadDataAsyncPartial handles these reports and
 * feeds them into MessageVM, and the end marker starts MDispatcher, which raises one "Messages"
 * change. The database context is created on the first load and then shared by opening files and
 * saving; locking on it keeps the file query apart from a running load. The three status brushes
 * are stored once in a static array and read by StatusToStatusColorConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Raldero.Components.Dialogs;
using Priletra.life.Content.Seltania.Wizard;
using Priletra.life.Enumerations;
using Priletra.emaw.data.EntityClasses;
using seltania.controlsWPF;
using Priletra.Navigator;
using System.Data.Common;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.IO;
using System.Windows.Media;
using Priletra.life.Resources;
using Raldero.Types.Enums;
using Raldero.Components.Threading;
using Raldero.Components.GridControl;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;

namespace Priletra.life
{
    public partial class EreignissePage : Priletra.life.BasePage
    {
        public static RoutedCommand OpenEntrysCommand = new RoutedCommand();
        public static RoutedCommand SearchEntrysCommand = new RoutedCommand();
        /// <summary>
        /// The command text is split by pipes into three parts, and the command is added to the
        /// action menu in ActivateActionMenu.
        /// </summary>
        public static RoutedCommand ChangeStatusCommand = new RoutedCommand("Status_CHANGE|Nachrichten Status ändern|ermöglicht es den Status einer oder mehrerer Dateien auf dem Server zu ändern.", typeof(EreignissePage));

        /// <summary>
        /// Taken from the page resources after InitializeComponent; holds the message list, the
        /// busy state, the current search and the status filter.
        /// </summary>
        private readonly MessageViewModel MessageVM;
        /// <summary>
        /// Null until the first LoadDataAsync run creates it; afterwards the same context serves
        /// later loads, file opening and SaveData.
        /// </summary>
        private Priletra.emaw.data.QualliemawdataDataContext context;
        /// <summary>
        /// Raises a single "Messages" change once loading ends, instead of one change per added
        /// row.
        /// </summary>
        private readonly DelayedSubProcess MDispatcher;
        public EreignissePage()
        {
            // Created before MessageVM is assigned; this works because the delegate only reads
            // MessageVM when the process is started after loading.
            MDispatcher = new DelayedSubProcess(ProcessExecutionMode.Only, delegate
            {
                MessageVM.Changed("Messages");
            }, 50, int.MaxValue, false, DispatcherPriority.Normal);

            this.InitializeComponent();
            // FindResource throws if no resource with this key exists.
            MessageVM = (MessageViewModel)this.FindResource("MessageObject");
            
            // The brushes are filled only once for all pages. Their order (green, yellow, red)
            // matches indices 0, 1 and 2 used by the converter.
            if (SeltaniaServerMessage.StatusColors == null)
            {
                SeltaniaServerMessage.StatusColors = new Brush[] { App.GetBrush("QlGreenDark", true), App.GetBrush("QlYellowDark", true), App.GetBrush("QlRedDark", true) };
            }
        }

        /// <summary>
        /// Returns Ohne whatever the page name and flag.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Ohne;
        }
        /// <summary>
        /// Like the static overload, ignores its argument and returns Ohne.
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Ohne;
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Speichern & schließen", Icons.icon_save, false, IconColors.Green, IconColors.Default);
            AddMenuItem(ChangeStatusCommand, "Status manuell ändern", Icons.ic_transform, true, IconColors.Orange, IconColors.Default);
            AddMenuItem(new RoutedEventHandler(OpenEmawSupportWizard), "EMAW-Support Assistent starten", Icons.ic_support_agent, true, IconColors.Blue, IconColors.Default);
        }

        private void OpenEmawSupportWizard(object sender, RoutedEventArgs e)
        {
            new EmawSupportWizard().ShowDialog();
        }

        /// <summary>
        /// Die Meta-Daten haben einen eindeutigen Dateinamen, dieser wird zum öffnen der Schnittstellendatei verwendet.
        /// </summary>
        private void OpenEntrysCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Works on the single selected grid row and its Metadaten entry.
            var EntrySelected = (SeltaniaServerMessage)EreignisGrid.SelectedItem;
            Priletra.emaw.data.EntityClasses.Metadaten Meta = EntrySelected.Daten;
            if (Meta != null)
            {
                byte[] Data;
                // Locking on the shared context keeps this query from running while the background
                // load uses the context.
                lock (context)
                {
                    // SingleOrDefault yields null when no file row belongs to the entry and throws
                    // when more than one does.
                    Data = (from d in context.Dateien
                            where d.Metadaten.ID == Meta.ID
                            select d.Daten).SingleOrDefault();
                }
                if (Data == null || Data.Length == 0)
                {
                    MessageBox.Show("Metadateneintrag enthält keine dazugehörige Datei oder der Wert \"Daten\" ist Null.", Strings.TopError, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // GetFileName drops any folder part of the stored name, so "in\a.xml" becomes
                // "a.xml" in the temp subfolder; FileMode.Create then overwrites an earlier copy
                // with that name.
                string Filename = System.IO.Path.Combine(FileSystemHelper.EnsureDirectory(System.IO.Path.GetTempPath(), "Priletra.life.xml"), System.IO.Path.GetFileName(Meta.Dateiname));

                FileStream Writer = new FileStream(Filename, FileMode.Create);
                Writer.Write(Data, 0, Data.Length);
                Writer.Flush();
                Writer.Close();

                // With UseShellExecute the file opens in the application the system associates
                // with its extension.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Filename) { UseShellExecute = true });
            }
        }

        private void OpenEntrysCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void SearchEntrysCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Reloads the list with the search currently held by the view model.
            RefreshData(MessageVM.GetSearch, true);
        }
        private void SearchEntrysCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Beim Verändern des Status MUSS zusätzlich ein neuer Log Eintrag angelegt werden.
        /// 
        /// Es wird immer nur der aktuellste Trägereintrag genommmen!
        /// </summary>
        private void ChangeStatusCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // OfType is evaluated lazily, so the selection is read again for the count below and
            // again in the loop inside the dialog callback.
            var messages = EreignisGrid.SelectedItems.OfType<SeltaniaServerMessage>();

            // Only a Yes answer goes on; Help is the default button.
            if (Msg.Show("Status ändern"
                , "Status manuell ändern?"
                , $"Soll der Status von diesen {messages.Count()} Nachrichten wirklich geändert werden dies sollte nur zur Fehlerbehebung gemacht werden."
                , MsgButtons.YesNoHelp
                , MsgIcons.Information
                , MsgResult.Help
                , null) == MsgResult.Yes)
            {
                // The select dialog lists the status filter entries as pairs of status number and
                // description, and the delegate receives the chosen status.
                Dialog.ShowSelectDialog(
                typeof(ChooseListPage),
                "Neuer Status",
                delegate (DateiLogStatus Status)
                {
                    // The log text names the current user's acronym and the description of the new
                    // status.
                    string LogEntry = $"Der Status wurde von {MainModule.ActUser.Acronym} manuell auf {Status.GetEnumDescription()} gesetzt.";
                    string GrundEintrag = "";
                    // The reason is appended only if the input dialog returns true. The allowed
                    // length is 247 minus the log text's length, so a longer log text leaves less
                    // room for the reason.
                    if (seltania.controlsWPF.Input.Show("Statusänderung", "Grund für die Änderung angeben:", ref GrundEintrag, seltania.controlsWPF.Input.InputTypes.Text, 247 - LogEntry.Length))
                    {
                        LogEntry += $" Grund: {GrundEintrag}";
                    }

                    foreach (var message in messages)
                    {
                        // The status is written both on the entry and in a new log row that shares
                        // one text for all selected messages.
                        message.Daten.Status = (int)Status;
                        // TraegerID comes from the newest log row that has one. For example, with
                        // a newer row without a TraegerID and an older row with TraegerID 5, the
                        // new row gets 5; with none at all it gets null.
                        message.Daten.Dateilog.Add(new Dateilog() { Datum = DateTime.Now, Status = (int)Status, Details = LogEntry, TraegerID = message.Daten.Dateilog.OrderByDescending(x => x.Datum).Where(x => x.TraegerID.HasValue).Select(x => x.TraegerID).FirstOrDefault() }); //neuen Logeintrag zufügen
                        // Change notifications make the grid refresh the date, tooltip, color and
                        // visibility columns of this row.
                        message.Changed("LastDatum");
                        message.Changed("LastToolTip");
                        message.Changed("StatusColor");
                        message.Changed("FromSourceVisibility");
                        message.Changed("ToSourceVisibility");
                    }
                    //Änderung sofort speichern!
                    SavePage(false, false);
                }
                 , MessageVM.Statusfilter.Select(m=> new KeyValuePair<int,string>((int)m.Status, ((System.Enum)m.Status).GetEnumDescription())).ToList()
                 );
               
            }
        }
        /// <summary>
        /// Enabled only while at least one row is selected.
        /// </summary>
        private void ChangeStatusCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = EreignisGrid != null && EreignisGrid.SelectedItems != null && EreignisGrid.SelectedItems.Count > 0;
        }

        protected override bool LoadDataAsyncBegin(object? Argument)
        {
            // Runs before the background load: shows the busy text and empties the list so rows
            // arrive into an empty collection.
            MessageVM.SetBusy("Ereignisse werden abgerufen...");
            MessageVM.Clear();
            return true;
        }
        /// <summary>
        /// Called only through the ??= in LoadDataAsync, so one context is created per page.
        /// </summary>
        Priletra.emaw.data.QualliemawdataDataContext NewEmawDataContext()
        {
            return new Priletra.emaw.data.QualliemawdataDataContext("data source=dbserver.example;initial catalog=PriletraExchangeServer;integrated security=SSPI");
        }
        /// <summary>
        /// On the exchange server's context (opened once, kept for opening files and saving): the
        /// providers, then the messages the search given as argument (else the page's search)
        /// selects, newest first and at most its count, one by one with their providers and logs;
        /// a last report refreshes the list. The search's kinds of terms narrow each other: statuses,
        /// source and target provider, period, customer numbers, provider and measure numbers, file
        /// and package names, event IDs and words in the customer's name, the measure, the event
        /// kind or the file name.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
        {
            // A search passed as argument wins; otherwise the page's current search is used.
            var Search = Argument as MessageViewModel.SearchClass ?? MessageVM.GetSearch;
            context ??= NewEmawDataContext();
            lock (context)
            {
                // Progress 0 carries the providers. AsNoTracking keeps them out of the change
                // tracking that SaveData saves.
                worker.ReportProgress(0, context.ExterneProvider.AsNoTracking().ToArray());

                // Logs and both providers are loaded together with each entry.
                IQueryable<Metadaten> Query = context.Metadaten.Include(m => m.Dateilog).Include(m => m.QuellProvider).Include(m => m.ZielProvider);
                // A null or empty status list adds no filter; the same holds for the other term
                // lists below.
                if (Search.Status?.Any() == true)
                {
                    var Status = Search.Status.ToArray();
                    Query = Query.Where(m => Status.Contains(m.Status));
                }
                if (Search.QuellProviderID != null)
                    Query = Query.Where(m => m.QuellProviderID == Search.QuellProviderID);
                if (Search.ZielProviderID != null)
                    Query = Query.Where(m => m.ZielProviderID == Search.ZielProviderID);
                if (Search.Zeitraum?.Von != null)
                {
                    // Von is cut to midnight, so the whole start day is included.
                    var Von = Search.Zeitraum.Von.Value.Date;
                    Query = Query.Where(m => m.Datum >= Von);
                }
                if (Search.Zeitraum?.Bis != null)
                {
                    // Bis at any time of day becomes midnight of the next day, and the comparison
                    // is strict, so every entry of the end day is included.
                    var Bis = Search.Zeitraum.Bis.Value.Date.AddDays(1);
                    Query = Query.Where(m => m.Datum < Bis);
                }
                if (Search.SearchKNR?.Any() == true)
                {
                    var Kdnr = Search.SearchKNR.ToArray();
                    // The terms are matched against the lower-cased customer number.
                    Query = Query.Where(m => Kdnr.Contains(m.Kunde.Kundennummer.ToLower()));
                }
                if (Search.SearchTRF?.Any() == true)
                {
                    // In the database the two numbers are filtered separately, with a missing
                    // number as 0. Terms (1,5) and (2,7) therefore also let (1,7) through; the
                    // exact pairs are checked after loading.
                    var AANr = Search.SearchTRF.Select(t => t.AANr ?? 0).ToArray();
                    var LfdNr = Search.SearchTRF.Select(t => t.LfdNr ?? 0).ToArray();
                    Query = Query.Where(m => AANr.Contains(m.Traeger.Traegernummer.AANr) && LfdNr.Contains(m.Traeger.Traegernummer.LfdNr));
                }
                if (Search.SearchMRF?.Any() == true)
                {
                    var AANr = Search.SearchMRF.Select(t => t.AANr ?? 0).ToArray();
                    var LfdNr = Search.SearchMRF.Select(t => t.LfdNr ?? 0).ToArray();
                    Query = Query.Where(m => AANr.Contains(m.Massnahme.Massnahmenummer.AANr) && LfdNr.Contains(m.Massnahme.Massnahmenummer.LfdNr));
                }
                // Each file name term adds its own condition, so an entry must contain all of
                // them.
                foreach (var Name in Search.SearchFNE ?? [])
                    Query = Query.Where(m => m.Dateiname.ToLower().Contains(Name));
                foreach (var Name in Search.SearchFNP ?? [])
                    Query = Query.Where(m => m.DateinamePaket.ToLower().Contains(Name));
                if (Search.SearchGID?.Any() == true)
                {
                    // Guid.ToString gives lower-case text, which is compared with the lower-cased
                    // event ID.
                    var IDs = Search.SearchGID.Select(g => g.ToString()).ToArray();
                    Query = Query.Where(m => IDs.Contains(m.EreignisID.ToLower()));
                }
                // Each word must occur in at least one of the five fields, and every word must
                // match.
                foreach (var Wort in Search.SearchTXT ?? [])
                    Query = Query.Where(m => m.Kunde.Name.ToLower().Contains(Wort) || m.Kunde.Vorname.ToLower().Contains(Wort) ||
                                             m.Massnahme.Bezeichnung.ToLower().Contains(Wort) || m.Ereignisart.ToLower().Contains(Wort) ||
                                             m.Dateiname.ToLower().Contains(Wort));

                // The exact check runs in memory on each row: number pairs must match, and a term
                // without Quelle or Jahr accepts any value. Take comes after this check, so Count
                // limits exactly matching rows, newest first.
                var Messages = Query.OrderByDescending(m => m.Datum).AsSplitQuery().AsEnumerable()
                    .Where(m => (Search.SearchTRF?.Any() != true || Search.SearchTRF.Any(t => t.AANr == m.Traeger.Traegernummer.AANr && t.LfdNr == m.Traeger.Traegernummer.LfdNr && (t.Quelle ?? m.Traeger.Traegernummer.Quelle) == m.Traeger.Traegernummer.Quelle)) &&
                                (Search.SearchMRF?.Any() != true || Search.SearchMRF.Any(t => t.AANr == m.Massnahme.Massnahmenummer.AANr && t.LfdNr == m.Massnahme.Massnahmenummer.LfdNr && (t.Jahr ?? m.Massnahme.Massnahmenummer.Jahr) == m.Massnahme.Massnahmenummer.Jahr)))
                    .Take(Search.Count);
                foreach (var Message in Messages)
                {
                    // A cancelled load returns at once, without the end marker.
                    if (worker.CancellationPending) return null;
                    // Each matching entry is wrapped and reported on its own, so rows appear while
                    // the query is still being read.
                    worker.ReportProgress(1, new SeltaniaServerMessage(Message));
                }
            }
            // Sent after the lock is released; it tells LoadDataAsyncPartial that the list is
            // complete.
            worker.ReportProgress(2, null);
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
        {
            if (PercentageLoaded == 1 && PartialLoadedData is SeltaniaServerMessage)
            {
                var at = ((SeltaniaServerMessage)PartialLoadedData);
                // Index counts from 1 in order of arrival, which is newest first.
                at.Index = MessageVM.Messages.Count + 1;
                MessageVM.Messages.Add(at);
            }
            else if (PercentageLoaded == 2)
            {
                // A single change notification for the list after all rows have been added.
                MDispatcher.Start();
            }
            else if (PartialLoadedData is System.Collections.Generic.IEnumerable<ExterneProvider> ep)
            {
                // Progress 0 carries the provider array, which reaches the view model here.
                MessageVM.SetProvider(ep);
            }
        }

        /// <summary>
        /// Daten müssen nach dem neu Laden vorhanden sein und in den Controls hinterlegt sein.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, Object? Argument, Object? LoadedData, Exception? Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // The dialog offers Abort, Ignore, Retry and Help, with Ignore as the default.
                MsgResult result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortIgnoreRetryHelp, MsgIcons.Error, MsgResult.Ignore, Exception);
                switch (result)
                {
                    case MsgResult.Ignore:
                        // Ignore keeps the page with whatever rows arrived and hides the busy
                        // text.
                        MessageVM.ClearBusy();
                        break;
                    case MsgResult.Abort:
                        // Abort returns false; every other answer falls through to return true.
                        return false;
                }
            }
            else if (!Canceled)
            {
                // A cancelled load leaves the busy text in place.
                MessageVM.ClearBusy();
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The loop repeats only for Retry. Ignore and Abort return false without attempting
            // the save again.
            while (true)
            {
                MessageVM.SetBusy(Strings.BusySaveData);
                try
                {
                    // When Cancel is true nothing is written, yet the method still reports
                    // success.
                    if (!Cancel)
                    {
                        // Changes to the status and new log rows are detected before saving; the
                        // argument true accepts all changes once the save succeeds.
                        context.DetectChanges();
                        context.SaveChanges(true);
                    }
                    MessageVM.ClearBusy();
                    return true;
                }
                catch (Exception ex)
                {
                    MessageVM.ClearBusy();
                    // Retry repeats the loop with a new busy text; every other answer ends the
                    // save with false.
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortIgnoreRetry, MsgIcons.Error, MsgResult.Ignore, ex))
                    {
                        case MsgResult.Retry:
                            continue;
                        case MsgResult.Ignore:
                            return false;
                        default:
                            return false;
                    }
                }
            }
        }

        /// <summary>
        /// Gibt es noch nicht.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
        }
    }

    /// <summary>
    /// Carries an optional tooltip text for an attributed member.
    /// </summary>
    public class LogStatusAttribute : System.Attribute
    {
        public string? Tooltip { get; set; }
    }

    /// <summary>
    /// Maps an integer status to one of the three shared status brushes.
    /// </summary>
    [ValueConversion(typeof(int), typeof(Brush))]
    public class StatusToStatusColorConverter: IValueConverter
    {
        /// <summary>
        /// Created on the first access to Instance; the private constructor keeps it the only
        /// instance.
        /// </summary>
        static StatusToStatusColorConverter _Instance;
        private StatusToStatusColorConverter() { }

        public static StatusToStatusColorConverter Instance
        {
            get
            {
                if (_Instance == null) _Instance = new StatusToStatusColorConverter();
                return _Instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or non-integer value gets the red brush, or null if the brushes have not
            // been set yet.
            if (value == null || !(value is int))
            {
                if (SeltaniaServerMessage.StatusColors != null)
                    return SeltaniaServerMessage.StatusColors[2];
                return null;
            }

            int iStatus = (int)value;

            // For example, 8 gives index 0 (green), 30 gives index 1 (yellow) and a number in
            // neither list, such as 4, gives index 2 (red).
            if (new int[] { 11, 8, 2 }.Contains(iStatus))//Grün
            {
                return SeltaniaServerMessage.StatusColors[0];
            }
            else if (new int[] { 10, 9, 0, 13, 7, 6, 1, 30, 25, 20, 21 }.Contains(iStatus))//Gelb
            {
                return SeltaniaServerMessage.StatusColors[1];
            }
            else
            {
                return SeltaniaServerMessage.StatusColors[2];//Rot
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null, so the conversion only works from status to brush.
            return null;
        }
    }
}
