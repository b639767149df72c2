/*
 * Start page that fills the base page's hooks with fixed answers. It reports no responsibility
 * type, loads and saves nothing, and its close hook returns false. The loading hooks return null,
 * false and true, and the save hook always returns true. Its only real action is a click handler
 * that calls RefreshData.
 */
using System.ComponentModel;
using System.Windows;
using Raldero.Types.Enums;


namespace Priletra.Navigator
{
    /// <summary>
    /// Interaction logic for StartPage.xaml
    /// </summary>
    public partial class DefaultStartPage : BasePageCore
    {
        public DefaultStartPage()
        {
            InitializeComponent();
        }

        #region Base Interface Implementation
        /// <summary>
        /// Delegates to the static overload, which ignores both of its arguments and returns None.
        /// </summary>
        public override Raldero.Types.Enums.PageRightZuständigkeitart Zuständigkeitart => GetZuständigkeitart(null, false);

        public static Raldero.Types.Enums.PageRightZuständigkeitart GetZuständigkeitart(string Pagename, bool RightsGuard)
            => PageRightZuständigkeitart.None;

        /// <summary>
        /// This overload also ignores its flag and returns None.
        /// </summary>
        public Raldero.Types.Enums.PageRightZuständigkeitart GetZuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.None;
        }

        public override bool ActionMenuEnabled => true;

        protected override void ActivateActionMenu()
        {

        }

        /// <summary>
        /// The click handler only calls RefreshData; all refresh logic lives outside this class.
        /// </summary>
        private void MenuItemClick_Update(object sender, RoutedEventArgs e)
        {
            RefreshData();
        }


        #region LoadDataAsync
        /// <summary>
        /// Returns no loaded data and leaves the Close flag unchanged.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
        {
            return null;
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            return false;
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception Exception, bool Canceled)
        { return true; }

        #endregion

        /// <summary>
        /// Returns true regardless of the three flags, without storing anything.
        /// </summary>
        protected override bool SavePageData(bool Cancel, bool Closing = false, bool OverridesCanSaveCheck = false)
        {
            return true;
        }

        public override bool MustClose => false;

        #endregion
    }
}
