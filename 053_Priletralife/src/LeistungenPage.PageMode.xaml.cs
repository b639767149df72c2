/*
 * Code-behind for the Leistungen page, which runs in a mode held by LeistungenPageViewModel. The
 * mode decides the page-name suffix and the responsibility kind used for rights. In Allgemein mode
 * it also decides whether the page listens for the participant filter's list-loaded event. The
 * rights title, rights description and help URL come from the view model's current sub-view-model.
 * Of the base page's async load hooks, only LoadDataAsyncBegin does work: it checks prerequisites
 * and starts the view model's own load, while the other hooks return fixed values.
 */
using DevExpress.Xpf.Core;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Raldero.Types.Enums;
using Priletra.life.Navigation;
using static Priletra.life.data.EntityClasses.LeistungenEntity;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik fÃ¼r LeistungenPage.xaml
    /// </summary>
    public partial class LeistungenPage
        : Priletra.life.BasePage

    {
        /// <summary>
        /// Each command text holds three parts separated by pipes: a key, a display title and a
        /// description.
        /// </summary>
        public static RoutedCommand AddEntryCommand = new("Entry_ADD|Leistung erfassen|Ermöglicht es eine Leistung hinzuzufügen.", typeof(LeistungenPage));
        public static RoutedCommand EditEntryCommand = new("Entry_EDIT|Leistung bearbeiten|Ermöglicht es eine Leistung zu bearbeiten.", typeof(LeistungenPage));
        public static RoutedCommand DeleteEntryCommand = new("Entry_DEL|Leistung entfernen|Ermöglicht es eine Leistung zu entfernen.", typeof(LeistungenPage));
        public static RoutedCommand SendLBRCommand = new("LBR_SEND|Reha-Leistungen an DRV senden|Ermöglicht es die Reha-Leistungen über die LBR-Datenübermittlung an den Deutsche Rentenversicherung Bund zu senden.", typeof(LeistungenPage));
        public static RoutedCommand CopyEntryCommand = new("Entry_COPY|Leistung kopieren|Kopiert einen Leistung auf andere Dokumentationen bzw. dupliziert diese.", typeof(LeistungenPage));

        LeistungenPageViewModel ViewModel;

        #region Constructors

        public LeistungenPage(LeistungenPageMode pageMode)
        {
            // The view model is created first because HelpUrl below and the XAML bindings both
            // read from it. The callback lets the view model close the page.
            ViewModel = new LeistungenPageViewModel(pageMode, () => ClosePage());
            DataContext = ViewModel;
            HelpUrl = ViewModel.CurrentViewModel.HelpUrl;

            // Only Person mode raises the required participant status to fully active
            // registrations. Other modes keep the inherited value.
            if (pageMode ==  LeistungenPageMode.Person)
                NeededTnStatus = BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_Aktiv;

            // Called last, so DataContext is already set when the bindings are created.
            InitializeComponent();
        }

        #endregion Constructors

        #region Commands

        private void NavigateToLeistungenPage(object sender, RoutedEventArgs e)
        {
            // Opens a further LeistungenPage in Person mode as the last tab. The page mode is
            // passed as the navigation parameter.
            Priletra.life.Navigation.NavigationProvider.NavigateToPage<Priletra.life.LeistungenPage>(LeistungenPage.getTitle(Priletra.life.LeistungenPage.PageMode.Person), Priletra.Navigator.PageManager.NewTabOption.ToLast, Priletra.life.LeistungenPage.PageMode.Person);
        }
        #endregion Commands

        #region Rights

        /// <summary>
        /// Works from the page name alone, by suffix. "[Global]" maps to nichts, "[Auftrag]" and
        /// "[AuftragOverview]" to Maßnahme. Any other name, including one without a suffix, maps to Person.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            if (Pagename.EndsWith("[Global]"))
                return Raldero.Types.Enums.PageRightZuständigkeitart.nichts;    //Global
            else if (Pagename.EndsWith("[Auftrag]") || Pagename.EndsWith("[AuftragOverview]"))
                return Raldero.Types.Enums.PageRightZuständigkeitart.Maßnahme;  //Auftrag
            else
                return Raldero.Types.Enums.PageRightZuständigkeitart.Person;    //Person
        }

        /// <summary>
        /// Maps the mode in the same way as the static overload maps page names. For example,
        /// Allgemein gives the name "LeistungenPage[Global]", which maps to nichts in both
        /// overloads, and Auftrag or AuftragOverview give Maßnahme.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // BUGFIX: dynamische Rückgabe, da navigierte Page ihren Typ mit dem Aufruf noch nicht kennen kann
            switch (ViewModel.PageMode)
            {
                case LeistungenPageMode.Person:
                    return Raldero.Types.Enums.PageRightZuständigkeitart.Person;
                case LeistungenPageMode.Auftrag:
                    return Raldero.Types.Enums.PageRightZuständigkeitart.Maßnahme;
                case LeistungenPageMode.Allgemein:
                    return Raldero.Types.Enums.PageRightZuständigkeitart.nichts;
                case LeistungenPageMode.AuftragOverview:
                    return Raldero.Types.Enums.PageRightZuständigkeitart.Maßnahme;
                // Any mode not listed above falls back to nichts, the least specific
                // responsibility.
                default:
                    return Raldero.Types.Enums.PageRightZuständigkeitart.nichts;
            }
        }

        #endregion Rights

        /// <summary>
        /// The getter delegates to the current sub-view-model, and the setter discards whatever is
        /// assigned.
        /// </summary>
        public override string RightsTitle
        {
            get
            {
                return ViewModel.CurrentViewModel.RightsTitle;
            }
            set
            {
            }
        }

        public override string RightsDescription
        {
            get
            {
                return ViewModel.CurrentViewModel.RightsDescription;
            }
            set
            {
            }
        }

        /// <summary>
        /// A page instance takes precedence over parameters. Without either, the bare type name
        /// "LeistungenPage" is returned, which get_Zuständigkeitart maps to Person.
        /// </summary>
        public static string GetPageName(object[] Parameter = null, Priletra.Navigator.BasePageCore Page = null)
        {
            string Result = typeof(LeistungenPage).Name;

            if (Page != null && Page is LeistungenPage PageCore)
                return GetPageName(Result, PageCore.ViewModel.PageMode);
            // The first parameter must be the LeistungenPageMode, as passed by navigation.
            if (Parameter != null && Parameter.Any())
                return GetPageName(Result, (LeistungenPageMode)Parameter[0]);

            return Result;
        }

        /// <summary>
        /// Liefert den kompletten (Fenster)Namen abhängig von der Enum <see cref="LeistungenPageMode"/> und der übergebenen <paramref name="PageTypeName"/>
        /// </summary>
        private static string GetPageName(string PageTypeName, LeistungenPageMode Mode)
        {
            switch (Mode)
            {
                case LeistungenPageMode.Allgemein:
                    return PageTypeName + "[Global]";

                case LeistungenPageMode.Auftrag:
                    return PageTypeName + "[Auftrag]";

                case LeistungenPageMode.AuftragOverview:
                    return PageTypeName + "[AuftragOverview]";

                // Person mode and any other unlisted mode get no suffix.
                default:
                    return PageTypeName;
            }
        }

        /// <summary>
        /// Params[0] must be a LeistungenPageMode. If the mode is unchanged, nothing happens.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            LeistungenPageMode Mode = (LeistungenPageMode)Params[0];
            if (ViewModel.PageMode != Mode)
            {
                // The handler is unsubscribed before the mode is switched away from Allgemein.
                // Together with the subscribe step below, this keeps the handler attached at most
                // once and only while the page is in Allgemein mode.
                if (ViewModel.PageMode == LeistungenPageMode.Allgemein)
                    TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= PersonFilterChanged;

                ViewModel.PageMode = Mode;

                if (ViewModel.PageMode == LeistungenPageMode.Allgemein)
                    TeilnehmerFilter.TnFilterListe.ListLoadedComplete += PersonFilterChanged;

                // Clearing Init marks the page as not yet initialized for the new mode.
                Init = false;
            }
        }

        public static string GetTitle(LeistungenPageMode pageMode)
        {
            return GetSpecificTitle(pageMode);
        }

        /// <summary>
        /// Erstellen der BackgroundWork für das Laden der Seite.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // If the prerequisites fail, the page closes and returns false, so no load is started.
            var canLoad = ViewModel.CheckLoadPrerequisites();

            if (!canLoad)
            {
                ClosePage();
                return false;
            }

            // API-LADEN WIRD ÜBER DEN METHODENAUFRUF INITIIERT
            ViewModel.StartLoadData();

            return true;
        }

        /// <summary>
        /// Returns null because the data is not loaded through the background worker; the view
        /// model's own load carries it.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
        }
        /// <summary>
        /// Reports success without doing anything, because the loaded data does not pass through
        /// this hook.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }

        /// <summary>
        /// Reports success without writing anything.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            return true;
        }
    }
}
