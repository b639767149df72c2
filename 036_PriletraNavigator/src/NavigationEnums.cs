/*
 * Declares the contract a page rights manager must meet, plus two small enums for navigation and
 * content-loading state. Rights can be asked for a live page, a page name with a responsibility
 * kind, a page type with its parameters, or a ViewPermission object.
 */
namespace Priletra.Navigator
{
    public interface IPageRightsManager
    {
        public enum NonePageModus
        {
            Teilnehmer,
            Adressen,
            Konten,
            SchedulerResources,
            Off,
            Neu,
            MandantenAdressbuch,
            PersonenKonto,
            ObjectList
        }

        /// <summary>
        /// PageManager.OpenPage calls GetViewPermission first and, when it returns an object,
        /// AllowViewPage with it; on null it falls back to GetName and AllowViewPage with a name
        /// and kind, and on refusal it calls ShowNoAccess.
        /// </summary>
        bool AllowChangeRights(BasePageCore Page);
        bool AllowChangeRights(string Pagename, Raldero.Types.Enums.PageRightZuständigkeitart? OverrideZuständigkeitart = null);
        void ChangeRights(object sender, System.Windows.Input.ExecutedRoutedEventArgs e);
        bool AllowViewPage(BasePageCore Page);
        bool AllowViewPage(System.Type Pagetype, object[] Params, string PageTitle = null);
        bool AllowViewPage(string Pagename, Raldero.Types.Enums.PageRightZuständigkeitart Zuständigkeitart);
        bool AllowSavePage(BasePageCore Page);
        bool AllowSavePage(System.Type Pagetype, object[] Params, Raldero.Types.Enums.PageRightZuständigkeitart? Zuständigkeitart = null);
        bool AllowSavePage(string Pagename, Raldero.Types.Enums.PageRightZuständigkeitart Zuständigkeitart);
        bool AllowCommand(BasePageCore Page, System.Windows.Input.RoutedCommand Command);
        bool AllowCommand(System.Type Pagetype, string Commandname, object[] Params);
        void ShowNoAccess();
        string GetName(System.Type NewPageType, object[] Params);
        Raldero.Infrastructure.Security.ViewPermission GetViewPermission(System.Type pageType, object[] parameter);
        bool AllowChangeRights(Raldero.Infrastructure.Security.ViewPermission viewPermission);
        bool AllowViewPage(Raldero.Infrastructure.Security.ViewPermission viewPermission);
        bool AllowSavePage(Raldero.Infrastructure.Security.ViewPermission viewPermission);
        /// <summary> True when the user may write to at least one of the contact categories (address books). </summary>
        bool IsOneKategorieWriteable(System.Collections.Generic.IEnumerable<int> IDs);
    }

    public enum NavigateStatus
    {
        NavigateFrom,
        NavigateTo,
        NavigateCancel,
        NavigateFinished
    }

    /// <summary>
    /// Three states listed in load order: not started, in progress, finished.
    /// </summary>
    public enum ContentLoadingState
    { NotLoaded, Loading, Loaded }
}
