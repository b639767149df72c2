/*
 * Shows an age statistic for the persons chosen by a shared participant filter. The page reloads
 * when the filter reports changed participants, or marks itself for reload if it is hidden, and
 * Clear removes that subscription again. When the club module is active, both the constructor and
 * NavigatedTo switch the filter to patients. Loading follows the base page's background-worker
 * steps: LoadDataAsyncBegin sets the busy text, LoadDataAsync queries the database under a lock
 * and gives the persons to the view model, and LoadDataAsyncComplete handles errors, cancellation
 * and the grid's total summary.
 */
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.Resources;
using Priletra.life.Support;
using Priletra.life.ViewModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.ValueTypeClasses;
using System.Windows;
using Priletra.Navigator;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für AltersstatistikPage.xaml
    /// </summary>
    public partial class AltersStatistikPage : BasePage
    {
        /// <summary>
        /// The view model comes from the page resources and is shared with the XAML bindings; it
        /// receives the loaded persons and the busy state.
        /// </summary>
        private readonly AltersStatistikViewModel _ViewModel;

        public AltersStatistikPage(Licensing.Modules Modul) : base()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the resources exist only after it; the
            // cast throws if the resource has another type.
            _ViewModel = (AltersStatistikViewModel)this.FindResource("StatistikViewModel");
            // In the club module only patients are shown, and the person type is assigned only
            // when it differs.
            if (Modul == Licensing.Modules.club)
            {
                if (TeilnehmerFilter.TnFilterListe.CurrentPersonType != PersonenFilterMode.Patienten)
                {
                    TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Patienten;
                }
            }
            // Clear removes this handler again; otherwise the filter list would keep referencing
            // this page.
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete += Filterchanged;
        }

        private void Filterchanged(object sender, TnFilterListe.ListLoadedEventArgs e)
        {
            // Only changes to the participant set matter here; other list loads are ignored.
            if (e.TeilnehmerChanged)
            {
                // Relevante Filter-Parameter geändert
                if (IsVisible)
                {
                    // The page is showing, so it reloads at once.
                    RefreshData(null);
                }
                else
                {
                    // Beim nächsten anzeigen der Seite laden
                    Init = true;
                }
            }
        }

        protected override void Clear()
        {
            // The filter list may already be gone when the page is cleared.
            if (TeilnehmerFilter.TnFilterListe is not null)
            {
                TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= Filterchanged;
            }
            base.Clear();
        }

        public override void NavigatedTo(object[] Params)
        {
            Licensing.Modules Modul;
            // Params[0] must be a Licensing.Modules value; an empty array throws.
            Modul = (Licensing.Modules)Params[0];
            if (Modul == Licensing.Modules.club)
            {
                if (TeilnehmerFilter.TnFilterListe.CurrentPersonType != PersonenFilterMode.Patienten)
                {
                    TeilnehmerFilter.TnFilterListe.CurrentPersonType = PersonenFilterMode.Patienten;
                }
            }
        }

        /// <summary>
        /// This page is not restricted by any responsibility kind.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.None;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.None;
        }


        /// <summary>
        /// The title is fixed and ignores Params.
        /// </summary>
        public static string GetTitle(params object[] Params)
        {
            return "Altersstatistik";
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.MenuActionSchliessen, BasePageCore.Icons.Close, false);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Returning true lets the background load go ahead.
            _ViewModel.SetBusy("Ermittle die Altersstruktur...");
            return true;
        }

        /// <summary>
        /// The persons of the participant filter with birth date and gender, each once, valid over
        /// the span of its filtered registrations (open without one). The view model counts them
        /// per age group on its date.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            // Both ID sets are turned into arrays so the Contains calls in the queries below act
            // on a fixed list.
            int[] TnIDs = TeilnehmerFilter.GetFilteredTnIDs().ToArray();
            int[] TvIDs = TeilnehmerFilter.GetFilteredTvIDs();
            AltersStatistikViewModel.LoadPerson[] Personen;
            using (dbLock.EnterScope())
            {
                // This loads the spans of the filtered registrations that have a participant and
                // groups them in memory by participant ID; a lookup gives an empty sequence for an
                // ID it lacks.
                var Zeiträume = db.Teilnahmeverlauf.AsNoTracking().Where(t => TvIDs.Contains(t.ID) && t.TeilnehmerID != null)
                                  .Select(t => new { TnID = t.TeilnehmerID.Value, t.Zeitraum }).ToArray()
                                  .ToLookup(t => t.TnID, t => t.Zeitraum);
                // Deleted persons are left out. The start is the earliest start unless any start
                // is open, and the end is the latest end unless any end is open. A null span
                // counts as open at both ends. For example, spans from March to June and from
                // January with no end give January to open.
                Personen = db.PersonenBase.AsNoTracking().Where(p => TnIDs.Contains(p.ID) && p.TechDaten.Geloescht == false)
                             .Select(p => new { p.ID, p.Name, p.Geburtsdatum, p.Geschlecht }).ToArray()
                             .Select(p => new AltersStatistikViewModel.LoadPerson
                             {
                                 Name = p.Name,
                                 Geburtstag = p.Geburtsdatum,
                                 Geschlecht = p.Geschlecht,
                                 Zeitraum = Zeiträume[p.ID].Any()
                                     ? new ZeitraumType(Zeiträume[p.ID].Any(z => z?.Von == null) ? null : Zeiträume[p.ID].Min(z => z.Von),
                                                        Zeiträume[p.ID].Any(z => z?.Bis == null) ? null : Zeiträume[p.ID].Max(z => z.Bis))
                                     : new ZeitraumType()
                             }).ToArray();
            }
            // On cancellation the view model keeps its previous list.
            if (worker.CancellationPending) return null;
            _ViewModel.Personen = Personen;
            return Personen;
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, System.Exception Exception, bool Canceled)
        {
            if (Exception is not null)
            {
                // OK clears the busy state and ends the load, while Wiederholen returns false
                // without clearing it.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.OK_Wiederholen, MsgIcons.Fehler, MsgResult.OK, Exception))
                {
                    case MsgResult.OK:
                        _ViewModel.ClearBusy();
                        break;
                    case MsgResult.Wiederholen:
                        return false;
                    default:
                        break;
                }

            }
            else
            {
                if (Canceled)
                {
                    _ViewModel.ClearBusy();
                }
                else
                {
                    // The total summary is recalculated only after a successful load.
                    Grid.UpdateTotalSummary();
                    _ViewModel.ClearBusy();
                }
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            bool Retry = true;
            bool Saved = false;
            // Retry is reset on each pass. Ignore counts as saved, OK ends with false, and
            // Wiederholen or any other result repeats the attempt.
            while (Retry)
            {
                Retry = false;
                try
                {

                    Saved = true;
                }
                catch (System.Exception ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte,
                        Strings.SaveErrorMessageTitle,
                        Strings.SaveErrorMessageIgnoreCancelRetry,
                        MsgButtons.Ignore_Abbruch_Wiederholen,
                        MsgIcons.Fehler, MsgResult.OK, ex))
                    {
                        case MsgResult.Ignore:
                            Saved = true;
                            break;
                        case MsgResult.OK:
                            Retry = false;
                            Saved = false;
                            break;
                        case MsgResult.Wiederholen:
                        default:
                            Retry = true;
                            break;
                    }
                }
            }
            return Saved;
        }
        /// <summary>
        /// Printing and preview do nothing on this page.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
        }
    }
}
