using Ql.Islib.WPFInfrastructure;
using Priletra.emaw.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Priletra.life.emawUi
{
    /// <summary>
    /// Interaction logic for emawProcessPage.xaml
    /// </summary>
    public partial class emawProcessPage : BasePage
    {
        /// <summary>
        /// Passed to Flatten as its first argument on both loading paths.
        /// </summary>
        private const double marginDiv = 20;
        public emawProcessPage(EmawProcess todo, bool firstProcessing)
        {
            this.InitializeComponent();
            var collectionViewSource = (CollectionViewSource)FindResource("Todo");
            // Flatten gets the margin value, the flag, 0 and null, and its result replaces
            // whatever Source the resource held.
            collectionViewSource.Source = todo.Flatten(marginDiv, firstProcessing, 0, null);
        }

        /// <summary>
        /// Both overloads grant read access whatever arguments they receive.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.LeseZugriff;
        }
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.LeseZugriff;
        }

        public override void NavigatedTo(object[] Params)
        {
            var collectionViewSource = (CollectionViewSource)FindResource("Todo");
            // Params must hold an EmawProcess at index 0 and a bool at index 1; fewer entries or
            // other types make the index or the casts throw.
            collectionViewSource.Source = ((EmawProcess)Params[0]).Flatten(marginDiv, (bool)Params[1], 0, null);
        }
        protected override void ActivateActionMenu() { }

        /// <summary>
        /// No asynchronous loading happens here: these hooks return fixed values, so the shown data
        /// comes only from the constructor and NavigatedTo.
        /// </summary>
        protected override bool LoadDataAsyncBegin(Object Argument) { return false; }
        protected override Object LoadDataAsync(BackgroundWorker worker, Object Argument, ref bool Close) { return null; }
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, Object PartialLoadedData, int PercentageLoaded) { }
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, Object Argument, Object LoadedData, Exception Exception, bool Canceled) { return true; }

        /// <summary>
        /// Nothing is saved; the page reports success and returns true as its result.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false) { return true; }
        public override Object GetReturnValue()
        { return true; }
    }
}
