/*
 * Hosts the FallBeziehungen XAML view and sets a new FallBeziehungenViewModel as its DataContext
 * before the XAML bindings are built.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Stammdaten
{
    /// <summary>
    /// Interaktionslogik für FallBeziehungenView.xaml
    /// </summary>
    public partial class FallBeziehungenView : UserControl
    {
        private readonly FallBeziehungenViewModel viewModel;

        public FallBeziehungenView()
        {
            viewModel = new FallBeziehungenViewModel();
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
