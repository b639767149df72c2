/*
 * A BasePage that builds its own AkquisePageViewModel and makes it the DataContext before loading
 * its XAML. When the base page calls LoadDataAsyncBegin, the page starts that view model's data
 * load.
 */
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels.Controls;
using Priletra.life.Content.Widgets;
using Priletra.life.Content.Widgets.VM.Tooltip;
using Priletra.life.Infrastructure.Aop;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Akquise
{
    /// <summary>
    /// Interaction logic for AkquisePage.xaml
    /// </summary>
    public partial class AkquisePage : BasePage
    {
        public const string ViewPermissionId = "D38D5837-59CE-48FA-84B5-3DDA44535B1C";

        public AkquisePage()
        {
            // The DataContext is assigned before InitializeComponent, so the XAML bindings find
            // the view model as soon as they are created.
            this.ViewModel = new AkquisePageViewModel();
            this.DataContext = ViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// The argument is ignored. The method starts LoadData and returns true.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.LoadData();
            return true;
        }

        private AkquisePageViewModel ViewModel { get; set; }
    }
}
