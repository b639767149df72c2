/*
 * Loads every membership that is not deleted and whose member person or member company is not
 * deleted, for a statistics view. LoadDataAsyncBegin shows the busy indicator. LoadDataAsync then
 * runs on the background worker and queries person memberships first and company memberships
 * second, both while holding dbLock. It hands the combined rows to the view model that the
 * constructor took from the page resources. LoadDataAsyncComplete hides the indicator or offers
 * abort and retry on an error. Rights, title and navigation give fixed answers whatever arguments
 * they receive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Utilities;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Reporting.Parameters;
using Raldero.Reporting.Utilities;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;


namespace Priletra.life
{
    public partial class MitgliedschaftStatistikPage : BasePage
    {

        private readonly MitgliedschaftStatistikViewModel _ViewModel;

        public MitgliedschaftStatistikPage()
        {
            InitializeComponent();
            // The page works on the same object that the XAML declares under the
            // "StatistikViewModel" key, so data set here reaches the bindings; FindResource throws
            // if that key cannot be found.
            _ViewModel = (MitgliedschaftStatistikViewModel)FindResource("StatistikViewModel");
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Unverändert;
        }

        /// <summary>
        /// The static form ignores the page name and flag and gives the same answer as the instance
        /// override, so asking before a page exists yields the same right.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Unverändert;
        }

        public override void NavigatedTo(object[] Params)
        {
        }

        public static string GetTitle(params object[] Params)
        {
            return "Mitgliedschaftstatistik";
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Priletra.Navigator.BasePageCore.Icons.NavArrowDown);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            BusyIndicator.BusyContent = "Mitgliedschaften werden abgerufen...";
            BusyIndicator.IsBusy = true;
            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);
            var Query_Mitgliedschaften = new List<MitgliedschaftStatistikViewModel.LoadMitglied>();

            // Both queries and the hand-over to the view model run inside this scope, which the
            // using block releases even when a query throws.
            using (dbLock.EnterScope())
            {
                // Person rows carry Zeitraum, Name, Geburtstag and Geschlecht; Anzeigename stays
                // unset for them. The membership and the person must both be flagged as not
                // deleted.
                Query_Mitgliedschaften = db.Mitgliedschaften.AsNoTracking().Where(m => 
                    m.TechDaten.Geloescht == false &&
                    m.MitgliedPersonID != null &&
                    m.MitgliedPerson.TechDaten.Geloescht == false).Select(m => new MitgliedschaftStatistikViewModel.LoadMitglied { Zeitraum = m.Zeitraum, Name = m.MitgliedPerson.Name, Geburtstag = m.MitgliedPerson.Geburtsdatum, Geschlecht = m.MitgliedPerson.Geschlecht }).ToList();
            
                
                // Company rows are appended after all person rows and fill only Zeitraum and
                // Anzeigename. A membership that holds both a person ID and a company ID passes
                // both filters and so yields one row in each part.
                Query_Mitgliedschaften.AddRange(db.Mitgliedschaften.AsNoTracking().Where(m => 
                    m.TechDaten.Geloescht == false &&
                    m.MitgliedFirmaID != null &&
                    m.MitgliedFirma.TechDaten.Geloescht == false).Select(m => new MitgliedschaftStatistikViewModel.LoadMitglied { Zeitraum = m.Zeitraum , Anzeigename = m.MitgliedFirma.Anzeigename }).ToArray());

                // The result goes out through the view model, not through the return value, so
                // LoadedData in LoadDataAsyncComplete is null.
                _ViewModel.Mitgliedschaften = Query_Mitgliedschaften;
            }

            return null;
        }//LoadDataAsync

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {

            // The dialog preselects Retry. Retry hides the indicator and returns true, Abort
            // returns false, and any other answer returns true with the indicator still shown.
            if (Exception != null)
            {
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetry, MsgIcons.Error, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                        BusyIndicator.IsBusy = false;
                        return true;
                    case MsgResult.Abort:
                        return false;
                    default:
                        return true;
                }
            }


            // After a cancel the indicator keeps its busy state; only a finished, error-free load
            // clears it here.
            if (!Canceled)
            {
                BusyIndicator.IsBusy = false;
            }

            return true;
        } //LoadDataAsyncComplete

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
                catch (Exception e)
                {
                    BusyIndicator.IsBusy = false;

                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, e))
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Retry:
                            return false;
                        default:
                            continue;
                    }

                }
            }
        } //SaveData

        public override void Print(bool Preview, bool Design)
        {
            EntityDataProvider.NavigationProperties navProps = new EntityDataProvider.NavigationProperties("Daten", "", null);

            Dictionary<string, object> parameters = new Dictionary<string, object>();
        }
    }
}
