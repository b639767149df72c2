/*
 * Page that hosts ProfilingProfilesPageViewModel for SSA profiles. Loading is done by the view
 * model rather than by the base page's worker: LoadDataAsyncBegin starts ViewModel.LoadData and
 * returns false, and LoadDataAsync returns no data. After a successful load, the first hamburger
 * menu item is selected if nothing is selected yet. Saving goes to ViewModel.Save, and the action
 * menu offers only close-and-save.
 */
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using System.ComponentModel;
namespace Priletra.life.Content.Doku.Profiling.Views
{
    /// <summary>
    /// Interaction logic for ProfilingProfilesPage.xaml
    /// </summary>
    [Raldero.Infrastructure.Attributes.Permission("ProfilingProfileBearbeitenPage")]
    public partial class ProfilingProfilesPage : BasePage
    {
        private readonly ViewModels.ProfilingProfilesPageViewModel ViewModel;
        public ProfilingProfilesPage() : base()
        {
            InitializeComponent();
            // This single instance serves as the DataContext and is used by every override.
            DataContext = ViewModel = new();
        }

        #region Page-Interaction

        public static string getTitle() => "SSA-Profile";

        public static string getTitle(params object[] Params) => "SSA-Profile";

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Priletra.life.Resources.Strings.ButtonSchliessen, Icons.Exit, false, IconColors.Default, IconColors.Red, false);
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.LoadData(() =>
            {
                ViewModel.HamburgerMenuSelectedItem = ViewModel.HamburgerMenuItems.First();
            });

            return false;
        }

        protected override object? LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close) => null;

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded) { }

        /// <summary>
        /// On an error, the Abort/Retry/Ignore dialog defaults to Retry. Retry clears the busy
        /// state and returns true, and Ignore returns false. Abort returns true without clearing
        /// the busy state.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object? LoadedData, Exception? Exception, bool Canceled)
        {
            if (Exception != null)
            {
                switch (Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Exception))
                {
                    case MsgResult.Retry:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Ignore:
                        return false;
                }
                return true;
            }
            
            // A canceled load skips this block, so it neither clears the busy state nor selects a
            // menu item, but it still returns true.
            if (!Canceled)
            {
                ViewModel.ClearBusy();
                // The selection is set only if the LoadData callback has not already made one.
                if (ViewModel.HamburgerMenuSelectedItem == null)
                {
                    ViewModel.HamburgerMenuSelectedItem = ViewModel.HamburgerMenuItems.First();
                }
            }

            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false) => ViewModel.Save();

        public override bool RefreshData(object? Argument = null, bool ForceRefresh = false) => base.RefreshData(Argument, ForceRefresh);

        /// <summary>
        /// Both overloads return GrundsätzlichNamentlich whatever their arguments are.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string? Pagename, bool RightsGuard) => PageRightZuständigkeitart.GrundsätzlichNamentlich;

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.GrundsätzlichNamentlich;

        #endregion
    }
}
