/*
 * Code-behind that creates a TätigkeitenViewModel as DataContext and takes part in DevExpress
 * navigation. When the control is navigated to, it passes the parent page view model from the
 * navigation parameter into its view model.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using Priletra.life.Documents.Models;
using Priletra.life.Documents.ViewModel;
using Priletra.life.Enums;
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Interaktionslogik für TätigkeitenView.xaml
    /// </summary>
    public partial class TätigkeitenView : UserControl, INavigationAware
    {
        private readonly TätigkeitenViewModel ViewModel;

        public TätigkeitenView()
        {
            ViewModel = new TätigkeitenViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// The parameter must be an SdKontaktPageViewModel, or the cast throws. The view model
        /// later reads Parent for the contact id and the action-menu callback, so this has to run
        /// before loading.
        /// </summary>
        public void NavigatedTo(NavigationEventArgs e)
        {
            ViewModel.Parent = (SdKontaktPageViewModel)e.Parameter;
        }

        /// <summary>
        /// Nothing happens when navigating away; the view model keeps its Parent.
        /// </summary>
        public void NavigatingFrom(NavigatingEventArgs e)
        {
        }

        public void NavigatedFrom(NavigationEventArgs e)
        {
        }
    }
}
