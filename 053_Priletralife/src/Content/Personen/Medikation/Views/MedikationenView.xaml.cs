/*
 * Control that shows a person's medications. It creates its own MedikationenViewModel as
 * DataContext and then loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Personen.Medikation.ViewModels;

namespace Priletra.life.Content.Personen.Medikation.Views
{
    /// <summary>
    /// Interaktionslogik für MedikationenView.xaml
    /// </summary>
    public partial class MedikationenView : UserControl
    {
        public MedikationenView()
        {
            var vm = new MedikationenViewModel();
            // DataContext is set before InitializeComponent, so XAML bindings find the view model
            // as soon as they are created.
            this.DataContext = vm;
            this.InitializeComponent();
        }
    }
}
