/*
 * A page for running one SQL script against many databases, which a view model keeps as a list.
 * Loading fetches the active databases in growing pages on a background worker and adds each page
 * to that view model as it arrives. A script, either typed or opened into the rich-text editor or
 * built in code from a fixed query, is written into a MemoryStream. That stream is assigned to the
 * view model's Script property and ExecuteScript is then called, so Script must always be set
 * before execution starts. Static routed commands and action-menu items only forward to the view
 * model, which holds the shared state for the page.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.ComponentModel;
using Microsoft.WindowsAPICodePack.Dialogs;
using Raldero.Components;
using Dialogs = Raldero.Components.Dialogs;

namespace Priletra.life
{
    public partial class MultiScriptDatenbankenPage : BasePage
    {
        /// <summary>
        /// The view model comes from the page's resources, so it can only be looked up after
        /// InitializeComponent has loaded the XAML. The resource key is the field name through
        /// nameof, and a missing key makes FindResource throw.
        /// </summary>
        public MultiScriptDatenbankenPage()
        {
            InitializeComponent();

            MultiScriptManagerView = (MultiScriptManagerViewModel)FindResource(nameof(MultiScriptManagerView));
            // Gives the view model a reference back to this page.
            MultiScriptManagerView.SetParent(this);

            // Add eventhandler for Loaded Event
            this.Loaded += MultiScriptDatenbankenPage_Loaded;
        }

        /// <summary>
        /// Returns Admin for every page name and flag; neither argument affects the result.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return (Raldero.Types.Enums.PageRightZuständigkeitart.Admin);
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Passes the runtime type name, so a derived page would be looked up under its own
            // name.
            return get_Zuständigkeitart(GetType().Name, ChangeRights);
        }

        /// <summary>
        /// Replaces the editor content with the chosen file only when the dialog returns Ok;
        /// cancelling leaves the current script untouched.
        /// </summary>
        private void OpenScriptCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Create an instance of a CommonOpenFileDialog.
            CommonOpenFileDialog openFileDlg = new CommonOpenFileDialog()
            {
                Title = "SQL-Script auswählen",
                Multiselect = false,

                EnsureFileExists = true,
                EnsurePathExists = true,
            };

            // Call the ShowDialog method to show the dialog box.
            using (CommonOpenFileDialog Dlg = openFileDlg)
            {
                // Set filter for file extension and default file extension
                Dlg.Filters.Add(new CommonFileDialogFilter("SQL-Script (.sql)", "*.sql"));
                Dlg.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));

                // Process open file dialog box results
                if (Dlg.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The file is loaded as plain text, so any formatting is ignored and the
                    // editor holds the raw SQL.
                    this.DxRichEdit.LoadDocument(Dlg.FileName, DevExpress.XtraRichEdit.DocumentFormat.PlainText);
                }
            }
        }

        private void OpenScriptCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ExecuteScriptCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Nothing runs unless the user confirms; Cancel is the default result of the dialog.
            if (Dialogs.Msg.Show("Script ausführen",
                                  "Soll das Script ausgeführt werden?",
                                  "Das Script wird auf allen ausgewählten Datenbanken die angezeigt sind ausgeführt. Wollen Sie fortfahren?",
                                  Dialogs.MsgButtons.OkCancel, Dialogs.MsgIcons.Question, Dialogs.MsgResult.Cancel,
                                  null) == Dialogs.MsgResult.OK)
            {
                // A new stream is created for each run, and the editor text is exported into it as
                // plain text using the UTF-8 encoding set in the Loaded handler.
                MultiScriptManagerView.Script = new MemoryStream();
                this.DxRichEdit.SaveDocument(MultiScriptManagerView.Script, DevExpress.XtraRichEdit.DocumentFormat.PlainText);
                // Clearing the log first means it shows only the output of this run.
                MultiScriptManagerView.Log = string.Empty;
                // Any non-null command parameter passes true, whatever its value.
                MultiScriptManagerView.ExecuteScript(e.Parameter != null); 
            }
        }

        private void ExecuteScriptCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Static fields, so every instance of the page and the XAML bindings share the same
        /// command objects.
        /// </summary>
        static public RoutedCommand OpenScriptCommand = new RoutedCommand();
        static public RoutedCommand ExecuteScriptCommand = new RoutedCommand();
        static public RoutedCommand GetActiveCountCommand = new RoutedCommand();
        private void GetActiveCountCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A null parameter is passed on as null instead of throwing.
            MultiScriptManagerView.GetActiveTn(e.Parameter?.ToString());
        }

        private void GetActiveCountCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled for a null parameter. "LIST" is always allowed; any other value needs both
            // Von and Bis of TnCountZeitraum. For example, "COUNT" with only Von set stays
            // disabled.
            e.CanExecute = e.Parameter != null &&
                           (e.Parameter.ToString() == "LIST" ||
                           (MultiScriptManagerView != null && MultiScriptManagerView.TnCountZeitraum?.Von != null &&
                           MultiScriptManagerView.TnCountZeitraum?.Bis != null));
        }

        /// <summary>
        /// Adds three entries to the action menu, in this order.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu),
               "Schließen", Icons.BackArchive, false,
               IconColors.Grey);

            AddMenuItem(new RoutedEventHandler(StartFixPersonInfo),
               "Korrektur Personen/TeilnehmerInfos starten", Icons.Log, false,
               IconColors.Grey);

            AddMenuItem(new RoutedEventHandler(DistributeSSATemplate),
               "SSA verteilen", Icons.Log, false,
               IconColors.Grey);
        }

        private void DistributeSSATemplate(object sender, RoutedEventArgs e)
        {
            MultiScriptManagerView.DistributeSSATemplate();
        }

        private void StartFixPersonInfo(object sender, RoutedEventArgs e)
        {
            MultiScriptManagerView.StartFixPersonInfo();
        }

        /// <summary>
        /// Assigned once in the constructor from the page resources; every handler below depends on
        /// it.
        /// </summary>
        private readonly MultiScriptManagerViewModel MultiScriptManagerView;

        /// <summary>
        /// Builds a report of log rows whose Details start with 'ERROR:', joined to their session
        /// row, and runs it as a summary query.
        /// </summary>
        private void StartErrorReport(object sender, RoutedEventArgs e)
        {
            string strSql = @"SELECT lg.[ID]
                               ,[EreignisID]
                               ,[TnID]
                               ,[Datum]
                               ,[Details]
                               ,[SessionID]
                               ,[TnvID]
                               ,[LastLogin]
                               ,[SoftwareVersion]
                               ,[NetFxVersion]
                               ,[OSVersion]
                               ,[Logoff]
                               ,[LastPing]
                           FROM [Common].[Log] as lg
                           INNER JOIN [Common].[LogAp] as lap
                         ON lg.[SessionID] = lap.ID
                         Where left(Details, 6) = 'ERROR:'";
            // The column list starts with DbName, then the selected columns in the same order as
            // the SELECT, so the summary table lines up with each result row.
            MultiScriptManagerView.Columns.Clear();
            MultiScriptManagerView.Columns.Add("DbName");
            MultiScriptManagerView.Columns.Add("ID");
            MultiScriptManagerView.Columns.Add("EreignisID");
            MultiScriptManagerView.Columns.Add("TnID");
            MultiScriptManagerView.Columns.Add("Datum");
            MultiScriptManagerView.Columns.Add("Details");
            MultiScriptManagerView.Columns.Add("SessionID");
            MultiScriptManagerView.Columns.Add("TnvID");
            MultiScriptManagerView.Columns.Add("LastLogin");
            MultiScriptManagerView.Columns.Add("SoftwareVersion");
            MultiScriptManagerView.Columns.Add("NetFxVersion");
            MultiScriptManagerView.Columns.Add("OSVersion");
            MultiScriptManagerView.Columns.Add("Logoff");
            MultiScriptManagerView.Columns.Add("LastPing");

            // Each statement ends with a GO line, the same batch format the other generated
            // scripts use.
            string SqlWithReplaces = strSql + Environment.NewLine + " GO" + Environment.NewLine;

            MemoryStream ms = new MemoryStream();
            // The writer is flushed but not disposed, because disposing a StreamWriter also closes
            // the MemoryStream the view model still has to read.
            StreamWriter sw = new StreamWriter(ms);
            sw.Write(SqlWithReplaces);
            sw.Flush();

            // Rewinds the stream so reading starts at the first byte rather than at the end of
            // what was written.
            ms.Position = 0;
            MultiScriptManagerView.Script = ms;
            // Results go into the summary table with the columns set above; false is passed as the
            // flag that ExecuteScriptCommandExecuted sets from a non-null parameter.
            MultiScriptManagerView.FillSummaryTable = true;
            MultiScriptManagerView.ExecuteScript(false);
        }

        private void GenerateAllUserScript(object sender, RoutedEventArgs e)
        {
            string completeSql = string.Empty;
            // Counts unlocked users with a recent last login. The alias Count1 matches the column
            // added below.
            string sql = "Select Count(*) AS Count1 From [SEC].[User] Where LockReason= 0 And LastLoginDate > '2018-01-01'";
            MultiScriptManagerView.Columns.Clear();
            MultiScriptManagerView.Columns.Add("DbName");
            MultiScriptManagerView.Columns.Add("Count1");

            completeSql = sql + Environment.NewLine + " GO" + Environment.NewLine;

            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            sw.Write(completeSql);
            sw.Flush();
            ms.Position = 0;
            MultiScriptManagerView.Script = ms;
            MultiScriptManagerView.FillSummaryTable = true;
            MultiScriptManagerView.ExecuteScript(false);
        }

        private void GenerateAllPagesScript(object sender, RoutedEventArgs e)
        {
            string completeSql = string.Empty;
            // The number 26 is the length of the prefix 'navigation: navigatedto - '. For a page
            // name "FooPage" the statement compares left(details, 33) with 'navigation:
            // navigatedto - FooPage'.
            string sql = "Select Count(*) From [Common].[Log] Where datum > '2017.01.01' and left( details,26+len('{page}')) = 'navigation: navigatedto - {page}'";
            MultiScriptManagerView.Columns.Clear();
            MultiScriptManagerView.Columns.Add("DbName");
            
            // Each mapping entry adds one column and one GO-terminated statement in the same pass,
            // so the column after DbName at position i matches statement i.
            foreach (var page in Priletra.life.Navigation.NavigationProvider.PageTypeNameMapping)
            {
                // Removes the namespace prefix so the bare type name is used for both the column
                // header and the log text.
                string Pagename = page.Key.ToString().Replace("Priletra.life.","");
                MultiScriptManagerView.Columns.Add(Pagename);
                completeSql = completeSql + sql.Replace("{page}",Pagename) + Environment.NewLine + " GO" + Environment.NewLine;
            }

            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            sw.Write(completeSql);
            sw.Flush();
            ms.Position = 0;
            MultiScriptManagerView.Script = ms;
            MultiScriptManagerView.FillSummaryTable = true;
            MultiScriptManagerView.ExecuteScript(false);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Shows the busy indicator and empties the list before the worker starts, so reloading
            // does not append duplicates.
            BusyIndicator.BusyContent = "Datenbanken werden abgerufen...";
            BusyIndicator.IsBusy = true;
            MultiScriptManagerView.Clear();
            return (true);
        }

        /// <summary>
        /// Reads the databases in pages and reports each page, returning nothing itself. The page
        /// size doubles before each query while it is below 1000: 100, 200, 400, 800, then 1600
        /// from then on.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            int take = 50;
            var dbCount = 0;
            var currentLoadedCount = 0;

            while (true)
            {
                if (take < 1000)
                    take = take * 2;
                var databases = new List<CheckableDatenbankenViewModel>();
                // Holds dbLock while the shared context is queried, so this query does not run at
                // the same time as other code that takes the same lock.
                using (dbLock.EnterScope())
                {
                    // Only undeleted databases with Status 1 are read. Ordering by DbName keeps
                    // the Skip and Take pages consistent from one query to the next.
                    databases = db.PriletraVerträgeDatenbanken
                    .Where(x => x.TechDaten.Geloescht == false && x.Status == 1)
                    .OrderBy(x => x.DbName)
                    .Select(db => new CheckableDatenbankenViewModel
                    {
                        DbName = db.DbName,
                        Server = db.Server,
                        Einrichtungszustand = (Raldero.Types.Enums.PriletraDbEinrichtungszustände)db.Einrichtungszustand,
                        IstQL5 = db.IstQL5,
                        IstQL6 = db.IstQL6
                    })
                    .Skip(currentLoadedCount)
                    .Take(take)
                    .ToList();
                }

                // Each page, including an empty last one, goes out through ReportProgress with 0
                // percent; LoadDataAsyncPartial casts it back to this list type.
                worker.ReportProgress(0, databases);

                dbCount = databases.Count;
                currentLoadedCount = currentLoadedCount + dbCount;

                // A short page ends the loop. With 250 databases, the pages hold 100, then 150 of
                // 200, so the loop stops. With exactly 300, a third query for 400 returns 0 rows
                // and ends it.
                if (dbCount != take)
                    break;
            }

            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // The cast has to match the list type that LoadDataAsync reports.
            MultiScriptManagerView.AddRange((List<CheckableDatenbankenViewModel>)PartialLoadedData);
        }

        /// <summary>
        /// On an error, Close hides the busy indicator and Report returns false with the indicator
        /// still shown; any other dialog result falls through to true. A cancelled run hides the
        /// indicator, and a successful one also writes a log entry.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // Fehler im Worker Thread aufgetreten
            if (Exception != null)
            {
                // < Standardfehlerbehandlung, Zeile nicht löschen >
                // Anzeige Fehlermeldung
                switch (Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, // Überschrift (Muss überall angelegt sein)
                                         Priletra.life.Resources.Strings.TopFehlerLaden,
                                         Priletra.life.Resources.Strings.TextFehlerLaden,
                                         Dialogs.MsgButtons.ReportClose,
                                         Dialogs.MsgIcons.Error,
                                         Dialogs.MsgResult.Close,
                                         Exception))
                {
                    // Schliessen
                    case Dialogs.MsgResult.Close:
                        BusyIndicator.IsBusy = false;
                        break;

                    case Dialogs.MsgResult.Report:
                        return false;
                }
                // < /Standardfehlerbehandlung, Zeile nicht löschen >
            }
            else if (Canceled)
            {
                // Asynchrone Operation wurde abgebrochen
                BusyIndicator.IsBusy = false;
            }
            else
            {
                MultiScriptManagerView.AddLogEntry("Erfolgreich: Datenbanken wurden abgerufen!");
                BusyIndicator.IsBusy = false;
            }

            return true;
        }

        /// <summary>
        /// Retries in a loop. Ignore returns true, Close returns false, and Retry leaves the switch
        /// and goes round the loop again.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                // BusyIndicator vorbereiten
                BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                BusyIndicator.IsBusy = true;

                try
                {
                    // BusyIndicator deaktivieren
                    BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception Exception)
                {
                    // BusyIndicator deaktivieren
                    BusyIndicator.IsBusy = false;

                    // Anzeige Fehlermeldung
                    switch (Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
                                             Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                                             Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry,
                                             Dialogs.MsgButtons.CancelRetryIgnore, Dialogs.MsgIcons.Error,
                                             Dialogs.MsgResult.Close,
                                             Exception))
                    {
                        // Ignorieren
                        case Dialogs.MsgResult.Ignore:
                            return true;

                        // Schliessen
                        case Dialogs.MsgResult.Close:
                            return false;

                        // wiederholen:
                        case Dialogs.MsgResult.Retry:
                            // This break only leaves the switch, so the while loop starts the save
                            // again.
                            break;
                    }
                }
            }
        }

        // Überschreibt das Drucken des Users
        public override void Print(bool Preview, bool Design)
        {
            // Printing does nothing on this page.
            return;
        }

        /// <summary>
        /// Setzt beim Laden der Seite die UTF-8-Kodierung für den Klartextexport des Editors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MultiScriptDatenbankenPage_Loaded(object sender, RoutedEventArgs e)
        {
            // UTF8Encoding created with its default constructor writes no byte-order mark, so the
            // script stream holds only the SQL text.
            this.DxRichEdit.Options.Export.PlainText.Encoding = new System.Text.UTF8Encoding();
        }
    }
}
