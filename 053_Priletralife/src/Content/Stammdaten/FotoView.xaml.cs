/*
 * Code-behind for the photo view: it creates its own FotoViewModel and assigns it as DataContext
 * before InitializeComponent, so bindings resolve against it.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Stammdaten
{
    /// <summary>
    /// Interaktionslogik für FotoView.xaml
    /// </summary>
    public partial class FotoView : UserControl
    {
        private readonly FotoViewModel viewModel;
        public FotoView()
        {
            viewModel = new FotoViewModel();
            this.DataContext = viewModel;
            InitializeComponent();
        }
    }
}
