/*
 * Control that creates its own FeinzieleViewModel and sets it as DataContext before loading the
 * markup, so bindings resolve at once.
 */
using System.Windows.Controls;
using Priletra.life.Content.Doku.Feinziele.ViewModels;

namespace Priletra.life.Content.Doku.Feinziele.Views
{
    public partial class FeinzieleView : UserControl
    {
        public FeinzieleView()
        {
            var viewModel = new FeinzieleViewModel();
            this.DataContext = viewModel;
            this.InitializeComponent();
        }
    }
}
