/*
 * Code-behind that creates a BerufeViewModel, exposes it through a read-only property and sets it
 * as the DataContext.
 */
using Priletra.life.Content.SdKontakt.ViewModels.Components;
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Interaktionslogik für BerufeView.xaml
    /// </summary>
    public partial class BerufeView : UserControl
    {
        public BerufeView()
        {
            // Set before InitializeComponent so markup bindings find the view model when the
            // content is built.
            ViewModel = new BerufeViewModel();
            DataContext = ViewModel;
            InitializeComponent();
        }

        public BerufeViewModel ViewModel { get; }
    }
}
