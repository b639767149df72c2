/*
 * A WPF page and its view model that load membership fee rows whose period overlaps a one-year
 * window and group them by fee type for display. The page's background load reads the view model's
 * Datum, queries the fee records and assigns the projected rows to Mitgliedschaften. That setter
 * links each row back to the view model, rebuilds the fee-type groups and raises change
 * notifications so bound views refresh. Setting Datum moves it to a year start and reloads through
 * the back-referenced page. Group sums and member lists are recomputed from the shared row list on
 * every read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Resources;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Ql.life.Components;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using seltania.controlsWPF;
using Microsoft.VisualBasic.FileIO;
using Raldero.Components.FileExport;
using Priletra.life.Reporting;
using Priletra.Navigator;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für beitragsstatistikpage.xaml
    /// </summary>
    public partial class BeitragsartStatistikPage : BasePage
    {
        private readonly BeitragsartStatistikViewModel _ViewModel;

        public BeitragsartStatistikPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the resource comes from the loaded XAML;
            // page code and bindings then share this one view model instance.
            _ViewModel = (BeitragsartStatistikViewModel)FindResource("StatistikViewModel");
            // This back-reference lets the Datum setter call RefreshData and the selection setter
            // refresh grid totals; until it is set, neither does anything.
            _ViewModel.Page = this;
        }

        /// <summary>
        /// Returns the enum's zero value whatever the arguments are.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return 0;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return 0;
        }

        public override void NavigatedTo(object[] Params)
        {
        }

        /// <summary>
        /// Fixed title; Params is ignored.
        /// </summary>
        public static string GetTitle(params object[] Params)
        {
            return "Beitragsart-Statistik";
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.MenuItemActActionMenuClose,
                           Priletra.Navigator.BasePageCore.Icons.Close);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "Ermittle Beiträge...";
            BusyIndicator.IsBusy = true;

            return true;
        }

        /// <summary>
        /// Runs on the background worker, so the context is renewed for it before querying.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            var Von = _ViewModel.Datum;
            // Half-open one-year window, e.g. Datum 2023-07-01 gives Bis 2024-07-01.
            var Bis = Von.AddYears(1);

            // Serializes use of the shared db context with other code that takes dbLock.
            lock (dbLock)
            {
                // Overlap test: a period is kept if it starts before Bis and ends on or after Von.
                // With Von 2023-07-01, a period ending 2023-07-01 is kept and one ending
                // 2023-06-30 is dropped. Assigning the list runs the view model's regrouping
                // setter.
                _ViewModel.Mitgliedschaften = db.Mitgliedsbeiträge
                    .AsNoTracking()
                    .Where(m => m.Zeitraum.Von < Bis && m.Zeitraum.Bis >= Von)
                    .Select(m =>
                        new BeitragsartStatistikViewModel.LoadMitglied
                        {
                            BetragsartID = m.BeitragsartID,
                            Betragsart = m.Beitragsart.Bezeichnung,
                            BeitragsArtSmall = m.Beitragsart.Bezeichnung,
                            Betrag = m.Betrag,

                            Anzeigename = m.Mitgliedschaft.MitgliedFirma.Anzeigename,
                            Name = m.Mitgliedschaft.MitgliedPerson.Name
                        }).ToList();
            }

            // Results travel through the view model, not through LoadedData.
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        public void Close(object sender, EventArgs e)
        {
        }

        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // Retry returns false; Cancel and any other result hide the busy indicator and fall
            // through to return true.
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.OK, MsgIcons.Error, MsgResult.Cancel, Exception))
                {

                    case MsgResult.Cancel:
                    default:
                        BusyIndicator.IsBusy = false;
                        break;

                    case MsgResult.Retry:
                        return false;
                }
            }
            else if (!Canceled)
            {
                // Totals are refreshed only after a successful, non-cancelled load; on cancel the
                // busy indicator is left as it is here.
                Grid.UpdateTotalSummary();
                BusyIndicator.IsBusy = false;
            }

            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            bool Ok;

            do
            {
                BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                BusyIndicator.IsBusy = true;

                // The try body sets Ok and leaves the loop at once, so the catch path only runs if
                // something inside it throws.
                try
                {
                    BusyIndicator.IsBusy = false;
                    Ok = true;
                    break;
                }
                catch (Exception ex)
                {
                    BusyIndicator.IsBusy = false;
                    // Ignore counts as success and Cancel as failure; any other result reaches
                    // continue, which restarts the do loop and retries.
                    switch (Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                                            Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                    {

                        case MsgResult.Ignore:
                            Ok = true;
                            break;

                        case MsgResult.Cancel:
                            Ok = false;
                            break;

                        default:
                            continue;
                    }
                }

                // Needed because break inside the switch only leaves the switch; without it,
                // Ignore and Cancel would loop forever.
                break;
            }
            while (true);

            return Ok;
        }

        public override void Print(bool Preview, bool Design)
        {
            var properties = new EntityDataProvider.NavigationProperties("Daten", "", null);
            var dic = new Dictionary<string, object>();
        }

    }

    public class BeitragsartStatistikViewModel : ViewModelBase
    {
        private List<LoadMitglied> _Mitgliedschaften = new List<LoadMitglied>();

        public BeitragsartStatistikPage Page;

        private AltersGruppe _SelectedAlterGruppe;

        public BeitragsartStatistikViewModel()
        {
            // Set while Page is still null, so the setter only moves the date to a year start and
            // triggers no reload.
            Datum = DateTime.Now.Date.AddYears(-1);
        }

        public List<LoadMitglied> Mitgliedschaften
        {
            // Returns a fresh copy on each read, so callers filtering it cannot change the backing
            // list.
            private get { return _Mitgliedschaften.ToList(); }
            set
            {
                // A null assignment throws here, before anything is replaced.
                foreach (var einzahlung in value)
                {
                    einzahlung.ViewModel = this;
                }
                _Mitgliedschaften = value;

                // One group per distinct ID, name and short-name combination. Groups hold no rows
                // themselves; they filter the shared list by ArtID on access.
                AltersGruppen = Mitgliedschaften
                    .GroupBy(x =>
                        new
                        {
                            x.BetragsartID,
                            x.Betragsart,
                            x.BeitragsArtSmall
                        })
                    .Select(
                        Group =>
                            new AltersGruppe
                            {
                                ViewModel = this,
                                ArtID = Group.Key.BetragsartID,
                                BeitragsArt = Group.Key.Betragsart,
                                BeitragsArtSmall = Group.Key.BeitragsArtSmall
                            })
                    .ToList();

                // Both properties derive from the new groups, so both must be announced.
                Changed(nameof(AltersGruppen));
                Changed(nameof(VisibleAltersGruppen));
            }
        }

        public AltersGruppe SelectedAlterGruppe
        {
            get { return _SelectedAlterGruppe; }
            set
            {
                _SelectedAlterGruppe = value;
                // Null-conditional, so selecting before the page is attached only stores the
                // value.
                Page?.WerteGrid.UpdateTotalSummary();

                Changed(nameof(SelectedAlterGruppe));
            }
        }

        public IEnumerable<AltersGruppe> AltersGruppen { get; set; }

        public IEnumerable<AltersGruppe> VisibleAltersGruppen
        {
            get
            {
                // Null until the first load assigns AltersGruppen; otherwise a snapshot of groups
                // whose IsVisible is true.
                return AltersGruppen?.Where(x => x.IsVisible).ToList();
            }
        }

        private DateTime _Datum;

        public DateTime Datum
        {
            get { return _Datum; }

            set
            {
                // Only the year of the incoming value is kept. With a stored year start of 1
                // October, a value of 2023-05-15 becomes 2023-10-01. Without Vereinsdaten it
                // becomes 2023-01-01. A 29 February start in a non-leap year makes the DateTime
                // constructor throw.
                DateTime? von = null;
                var VJ = MainModule.ActMandant.Vereinsdaten.FirstOrDefault();
                if (VJ != null)
                    von = VJ.Vereinsjahr.Von;

                if (von == null)
                    _Datum = new DateTime(value.Year, 1, 1);
                else
                    _Datum = new DateTime(value.Year, von.GetValueOrDefault().Month, von.GetValueOrDefault().Day);

                // Reloads on every assignment, even when the normalized date is unchanged.
                if (Page != null)
                    Page.RefreshData();
            }
        }

        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        public class LoadMitglied
        {
            /// <summary>
            /// Assigned by the Mitgliedschaften setter for every row.
            /// </summary>
            public BeitragsartStatistikViewModel ViewModel;
            public NameType Name { get; set; }
            public string Anzeigename { get; set; }
            public int BetragsartID { get; set; }
            public string Betragsart { get; set; }
            public string BeitragsArtSmall { get; set; }
            public decimal Betrag { get; set; }

            public string ResolvedName
            {
                get 
                { 
                    // A non-blank Anzeigename wins; otherwise Name is formatted as salutation plus
                    // surname.
                    if (!string.IsNullOrWhiteSpace(Anzeigename))
                        return Anzeigename;

                    return Name.ToString(NameType.NameFormat.AnredeNachname);
                }
            }
        }

        public class AltersGruppe : ViewModelBase
        {
            public BeitragsartStatistikViewModel ViewModel;
            /// <summary>
            /// Null means visibility was never set explicitly.
            /// </summary>
            private bool? _IsVisible;

            public IEnumerable<LoadMitglied> Mitglieder
            {
                // Recomputed, and the list copied, on every read.
                get { return ViewModel.Mitgliedschaften.Where(m => m.BetragsartID == ArtID).ToList(); }
            }

            public bool IsVisible
            {
                get
                {
                    // Without an explicit choice, a group is visible exactly when it has at least
                    // one row for its ArtID.
                    if (_IsVisible == null)
                        return Mitglieder.Any();
                    else
                        return _IsVisible.GetValueOrDefault();
                }
                set
                {
                    _IsVisible = value;
                    Changed(nameof(IsVisible));
                    // Notifies the parent as well, so its filtered list of visible groups is
                    // re-evaluated.
                    ViewModel.Changed(nameof(ViewModel.VisibleAltersGruppen));
                }
            }

            public int ArtID { get; set; }
            public string BeitragsArt { get; set; }
            public string BeitragsArtSmall { get; set; }
            /// <summary>
            /// Summed on each read, e.g. rows of 12.50 and 30.00 give 42.50; an empty group gives
            /// 0.
            /// </summary>
            public decimal Betrag { get { return Mitglieder.Sum(x => x.Betrag); } }
            protected override bool ChangeTrackingEnabled
            {
                get { return false; }
            }
        }
    }
}
