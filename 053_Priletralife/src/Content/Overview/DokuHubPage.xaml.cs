/*
 * Doku hub page that supplies its own view model and XAML setup to the shared entry base page. It
 * reports a fixed right category and, when saving, stores the current view unless the save was
 * cancelled.
 */
namespace Priletra.life.Content.Overview;
public partial class DokuHubPage : Priletra.life.Content.Doku.EntryBasePage
    {
    //------------------------- 
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => get_Zuständigkeitart("DokuHub", true);
        /// <summary>
        /// Ignores both arguments and returns Welcome, so the page name and flag passed by the
        /// instance override do not change the result.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(String Pagename, bool RightsGuard) => Raldero.Types.Enums.PageRightZuständigkeitart.Welcome;


    //------------------------- 
        protected override Priletra.life.Content.Doku.EntryBasePageViewModelBase CreateViewModel() => new Priletra.life.Content.Doku.Overview.ViewModels.DokuHubPageViewModel(); 
        protected override void InitializeComponentAction() => InitializeComponent();


	//-------------------------
        protected override bool SaveData(bool Cancel, bool Closing = false)
            {
            //-------------------------
            if (!Cancel) ViewModel.SaveCurrentView();
            // Returns true whether or not Cancel is set; when Cancel is set, nothing is saved.
            return true;
            }
     
     }
