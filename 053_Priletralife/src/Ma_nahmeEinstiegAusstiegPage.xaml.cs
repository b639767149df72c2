/*
 * Shows either the entry list or the exit list for one month, chosen by the PageModes value passed
 * to the constructor. The constructor takes the view model from the XAML resources, sets its date
 * label and the reference number kinds, and subscribes to the participant filter. A reload runs in
 * three steps: RefreshData packs the mode and FilterDatum into the argument, LoadDataAsync reads
 * the registrations on the background worker and reports each finished row, and
 * LoadDataAsyncPartial adds that row to Entries. Print sends the rows the grid currently shows,
 * together with layout settings, to the report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using System.Windows.Input;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Resources;

namespace Priletra.life
{
    /// <summary>
    /// Page zur Anzeige der Maßnahmeeinstiegs- und austiegslisten
    /// </summary>
    public partial class MaßnahmeEinstiegAusstiegPage : BasePage
    {
        public enum PageModes
        {
            Einstieg,
            Ausstieg,
        }

        private readonly MaßnahmeEinstiegAusstiegPageViewModel ViewModel;

        private readonly PageModes PageMode;

        /// <summary>
        /// Gibt den Titel der Page für den übergebenen PageMode zurück.
        /// </summary>
        public static string GetTitel(params object[] parameter)
        {
            // parameter[0] must be a boxed PageModes value. Any other type makes the cast throw,
            // and an integer outside the two members reaches the default branch.
            switch ((PageModes)parameter[0])
            {
                case PageModes.Einstieg:
                    return "Maßnahmeeinstiegsliste";

                case PageModes.Ausstieg:
                    return "Maßnahmeausstiegsliste";

                default:
                    throw new NotImplementedException("PageMode nicht bekannt");
            }
        }

        // Setup/Shutdown
        /// <summary>
        /// Konstruktor
        /// </summary>
        public MaßnahmeEinstiegAusstiegPage(PageModes Mode)
        {
            InitializeComponent();

            this.PageMode = Mode;
            // The view model is the instance declared as the resource "ViewModel" in the XAML, so
            // this lookup has to come after InitializeComponent. Parent is set because the
            // FilterDatum setter calls Parent.RefreshData.
            ViewModel = (MaßnahmeEinstiegAusstiegPageViewModel)FindResource("ViewModel");
            ViewModel.Parent = this;

            ViewModel.EinstiegsAusstiegsDatumLabel = PageMode == PageModes.Einstieg ? "Einstiegsdatum" : "Ausstiegsdatum";
            // Assigning Nummern also makes the view model pick its default RefNrArt, which is the
            // Personenprovisionsnummer kind if the list contains one.
            ViewModel.Nummern = Listings.ReferenzNrArten.Where(art => art.IstPerson == true).ToList();

            // Clear removes this handler again. Otherwise the filter list's event would keep a
            // reference to the page.
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete += Filterchanged;
        }

        /// <summary>Gibt die Zuständigkeitart der Page <paramref name="Pagename"/> zurück.</summary> 
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Returns Standardberechtigung whatever page name or flag is passed.
            return Raldero.Types.Enums.PageRightZuständigkeitart.Standardberechtigung;
        }

        /// <summary>
        /// Gibt die Zuständigkeitart der Seite zurück. 
        /// </summary>
        /// <returns></returns>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Returns Standardberechtigung regardless of ChangeRights, the same as the static
            // overload.
            return Raldero.Types.Enums.PageRightZuständigkeitart.Standardberechtigung;
        }

        /// <summary>
        /// Session beenden
        /// </summary>
        protected override void Clear()
        {
            if (TeilnehmerFilter.TnFilterListe != null)
            {
                TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= Filterchanged;
            }

            base.Clear();
        }

        /// <summary>
        ///     Aktiviert das Tool Action Menu.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            base.AddMenuItem(CancelActionMenu, "Schließen", Icons.QuitWin, false);
        }

        /// <summary>
        /// Command for changing a RefNrColumn
        /// </summary>
        public static RoutedCommand ChangeRefNrColumnCommand = new RoutedCommand();

        /// <summary>
        /// Executed when the command fires
        /// </summary>
        private void ChangeRefNrColumnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // e.Parameter must be a Referenznummerarten. Setting RefNrArt moves every loaded row
            // to that kind, so its Nr column shows the matching number.
            var art = (Referenznummerarten)e.Parameter;
            ViewModel.RefNrArt = art;
        }

        /// <summary>
        /// Check if the column can be changed to another refnrart
        /// </summary>
        private void ChangeRefNrColumnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is disabled for the kind that is already shown. Before ViewModel is
            // assigned, the null-conditional gives null, so a non-null parameter counts as
            // executable.
            e.CanExecute = ViewModel?.RefNrArt != (Referenznummerarten)e.Parameter;
        }

        /// <summary>
        /// Zeigt das Filterchanged Event des FilterDialogs für Teilnehmer an
        /// </summary>
        private void Filterchanged(object sender, TnFilterListe.ListLoadedEventArgs e)
        {
            // A reload happens only when the set of participants changed and SavePage succeeds. It
            // is forced, so the list is rebuilt even if the month is unchanged.
            if (e.TeilnehmerChanged)
            {
                if (SavePage())
                {
                    RefreshData(
                        ForceRefresh: true);
                }
            }
        }

        // Active Page (UI) <-> Active Task (UI)
        /// <summary>
        ///     Aufruf vor asynchronem Datenabruf.
        /// </summary>
        /// <param name="Argument">Parameter für die asynchrone Abarbeitung.</param>
        /// <returns>True um asynchrone Abarbeitung zu starten, false um abzubrechen.</returns>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // LoadDataAsyncComplete clears this busy state again once the load ends normally or
            // the error dialog is confirmed.
            ViewModel.SetBusy("Maßnahmedaten werden abgerufen...");

            // The order column is hidden when the filter already limits the list to an order.
            ViewModel.AuftragColumnVisible = !TeilnehmerFilter.IsAuftragFiltered();

            // Entries is emptied on the UI thread before the worker starts, because rows are later
            // appended one at a time.
            ViewModel.Entries.Clear();
            return true;
        }

        /// <summary>
        ///     Aufruf während der asynchronen Datenermittlung.
        /// </summary>
        /// <param name="worker">Hintergrund-Task</param>
        /// <param name="PartialLoadedData"></param>
        /// <param name="PercentageLoaded"></param>
        /// <summary>
        /// The filtered registrations that begin (entry list) or end (exit list) in the month of
        /// the chosen date, each reported with its person, order, funding period, the person's
        /// social insurance number, rehabilitation flag and reference numbers.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            // Argument is the array built in RefreshData: index 0 holds the mode and index 1 holds
            // FilterDatum.
            var Mode = (PageModes)((object[])Argument)[0];
            var Datum = (DateTime)((object[])Argument)[1];
            // The window covers the whole month of the chosen date. A date in month M gives Von as
            // the 1st of M and Bis as the 1st of M+1, and Bis is exclusive. For December,
            // AddMonths rolls over to January of the next year.
            var Von = new DateTime(Datum.Year, Datum.Month, 1);
            var Bis = Von.AddMonths(1);
            int[] TvIDs = TeilnehmerFilter.GetFilteredTvIDs();
            // The kind is read once so that every row in this load gets the same value.
            var RefNrArt = ViewModel.RefNrArt;

            // All database access in this load runs while dbLock is held.
            using (dbLock.EnterScope())
            {
                // Only filtered, non-deleted registrations with a participant are read. Datum is
                // the start of the period in entry mode and its end in exit mode. Reha is true if
                // any info row of the person has RehaFall set, and the rows are sorted by that
                // date.
                var Verläufe = db.Teilnahmeverlauf.AsNoTracking()
                    .Where(t => TvIDs.Contains(t.ID) && t.TechDaten.Geloescht == false && t.TeilnehmerID != null)
                    .Select(t => new
                    {
                        PersonID = t.TeilnehmerID.Value,
                        t.Teilnehmer.Name,
                        Maßnahme = t.Auftrag.Anzeigename,
                        t.FoerderZeitraum,
                        Datum = Mode == PageModes.Einstieg ? t.Zeitraum.Von : t.Zeitraum.Bis,
                        SvNummer = t.Teilnehmer.Infos.SVNr,
                        Reha = db.TeilnehmerInfos.Any(i => i.TeilnehmerID == t.TeilnehmerID && i.RehaFall == true)
                    })
                    .Where(t => t.Datum >= Von && t.Datum < Bis)
                    .OrderBy(t => t.Datum).ToArray();
                // Person IDs are made distinct so that all reference numbers are read in one query
                // instead of one query per row.
                int[] PersonIDs = Verläufe.Select(t => t.PersonID).Distinct().ToArray();
                // ToArray runs the query first, and ToLookup then groups the results in memory. A
                // person without numbers gives an empty group, not an error.
                var Nummern = db.Referenznummern.AsNoTracking()
                    .Where(r => r.PersonID != null && PersonIDs.Contains(r.PersonID.Value) && r.TechDaten.Geloescht == false)
                    .Select(r => new { PersonID = r.PersonID.Value, r.Art.EnumID, r.Wert }).ToArray()
                    .ToLookup(r => r.PersonID);

                foreach (var t in Verläufe)
                {
                    // Cancelling returns null, and the rows already reported stay in Entries.
                    if (worker.CancellationPending) return null;
                    // Datum.Value can be read because null dates fail the month comparison and
                    // never arrive here. RefNrList keeps one value per kind: if a person has two
                    // numbers of the same kind, only the first from the query is used.
                    var Entry = new MaEinAusteigType
                    {
                        PersonID = t.PersonID,
                        TnName = t.Name,
                        Maßnahme = t.Maßnahme,
                        FörderZeitraum = t.FoerderZeitraum,
                        EinAusstiegsDatum = t.Datum.Value,
                        SvNummer = t.SvNummer,
                        Reha = t.Reha,
                        RefNrList = Nummern[t.PersonID].GroupBy(r => r.EnumID).Select(r => new Raldero.Infrastructure.WritableTuple<int, string>(r.Key, r.First().Wert)).ToList()
                    };
                    // RefNrArt is null when Nummern has no Personenprovisionsnummer kind. The row
                    // then keeps its default IndividuelleSynchronisationsnummer.
                    if (RefNrArt != null)
                        Entry.CurrentRefNrArt = (Raldero.Types.Enums.RefNrArten)RefNrArt.EnumID;
                    // The row is handed over as progress data, and LoadDataAsyncPartial adds it to
                    // Entries. The percentage is always 0 and is not used there.
                    worker.ReportProgress(0, Entry);
                }
            }
            // The result is null because every row has already been delivered through progress
            // reports.
            return null;
        }

        protected override void LoadDataAsyncPartial(
            BackgroundWorker worker,
            object PartialLoadedData,
            int PercentageLoaded
            )
        {
            ViewModel.Entries.Add((MaEinAusteigType)PartialLoadedData);
        }

        /// <summary>
        ///     Aufruf nach erfolgter asynchroner Datenermittlung.
        /// </summary>
        /// <param name="worker">Hintergrund-Task</param>
        /// <param name="Argument">Art der Aktion.</param>
        /// <param name="LoadedData">Datenliste</param>
        /// <param name="Canceled">Task canceled</param>
        /// <returns>Gibt false zurück, wenn nicht mit der Page gearbeitet werden soll.</returns>
        protected override bool LoadDataAsyncComplete(
            BackgroundWorker worker,
            object Argument,
            object LoadedData,
            Exception Exception,
            bool Canceled
            )
        {
            // After a load error, Ok clears the busy state and keeps the page. Cancel returns
            // false, so the page is not used further.
            if (Exception != null)
            {
                var MResult = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.OkCancel, MsgIcons.Error, MsgResult.Ok, Exception);
                switch (MResult)
                {
                    case MsgResult.Ok:
                        ViewModel.ClearBusy();
                        break;

                    case MsgResult.Cancel:
                        return false;
                }
            }
            else
            {
                if (!Canceled)
                {
                    ViewModel.ClearBusy();
                }
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                ViewModel.SetBusy("Daten werden gespeichert...");

                try
                {
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();
                    var MResult = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Ok, ex);
                    switch (MResult)
                    {
                        case MsgResult.Ok:
                            return false;

                        case MsgResult.Ignore:
                            return true;

                        case MsgResult.Cancel:
                        default:
                            continue;
                    }
                }
            }
        }

        // Actions & Commands
        /// <summary>
        ///     Führt die Aktualisierungsaktion aus.
        /// </summary>
        /// <param name="Argument">Optionale Parameter</param>
        /// <param name="ForceRefresh">Erzwingt komplette Aktualisierung</param>
        public override bool RefreshData(
            object Argument = null,
            bool ForceRefresh = false
            )
        {
            // Any Argument passed in is replaced. The array order (mode, then date) must match the
            // indices read in LoadDataAsync.
            Argument = new object[]
            {
                PageMode,
                ViewModel.FilterDatum
            };

            return base.RefreshData(Argument, ForceRefresh);
        }

        /// <summary>
        ///     Aktion zum Drucken ausführen.
        /// </summary>
        /// <param name="Preview">
        ///     Vorschau anzeigen.
        /// </param>
        /// <param name="Design">
        ///     Design anzeigen.
        /// </param>
        public override void Print(
            bool Preview,
            bool Design
            )
        {
            #region Fill Datasources

            // Suchdaten
            var navigationProps = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Daten", "");
            // Binds the row property TnName to the report's Teilnehmer navigation.
            navigationProps.Add("TnName", "Teilnehmer");


            // Criteria
            var layoutSettings = new Dictionary<string, object>();

            //Referenznummer
            var refNr = Listings.ReferenzNrArten.Where(art => art.IstPerson == true && art.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr).Select(art => new { art.Kurzname, art.Bezeichnung }).Single();
            // The query above uses Single, so it throws unless exactly one person kind has the
            // KundenNr EnumID.
            layoutSettings.Add("Referenznummer.Lang", refNr.Bezeichnung);
            layoutSettings.Add("Referenznummer.Kurz", refNr.Kurzname);

            // Einstiegsmodus
            layoutSettings.Add("Einstiegsmodus", PageMode == PageModes.Einstieg);

            // Titel
            if (PageMode == PageModes.Einstieg)
            {
                layoutSettings.Add("Titel", "Maßnahmeeinstiegsliste");
            }
            else
            {
                layoutSettings.Add("Titel", "Maßnahmeausstiegsliste");
            }

            // Datum
            layoutSettings.Add("Filter.Monat", ViewModel.FilterDatum.Month);
            // Only the month and year are passed, because the list always covers a whole month.
            layoutSettings.Add("Filter.Jahr", ViewModel.FilterDatum.Year);

            // Daten
            var list = new List<MaEinAusteigType>();
            // Only the rows left after the grid's own filtering are printed, in the order the grid
            // returns them.
            foreach (var item in DataGrid.GetFilteredRows<MaEinAusteigType>().ToList())
            {
                list.Add(item);
            }

            #endregion Fill Datasources

            // Prints the rows, data source mapping and settings with the
            // DLMassnahmeEinAusstiegsliste layout, either as a preview or in design mode as
            // requested.
            base.Print(
                Raldero.Types.Enums.PrintDocument.DLMassnahmeEinAusstiegsliste,
                list,
                navigationProps,
                layoutSettings,
                Preview,
                Design
                );
        }
    }
}
