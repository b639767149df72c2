/*
 * Code-behind for a selection control. The constructor builds a DebitorSelectViewModel for the
 * given auftragId and makes it the DataContext.
 */
using Priletra.life.Content.Personen.Teilnahme.Views;

using System.Windows;
using System.Windows.Controls;

using DevExpress.Mvvm;

using Raldero.Components.UI;


namespace Priletra.life.Content.Personen.Teilnahme
{
    /// <summary>
    /// Interaction logic for DebitorSelectView.xaml
    /// </summary>
    public partial class DebitorSelectView : UserControl
    {
        internal DebitorSelectViewModel ViewModel = null;


        public DebitorSelectView(int auftragId) : base()
        {
            ViewModel = new DebitorSelectViewModel(auftragId);
            // The DataContext is assigned before InitializeComponent, so the XAML bindings resolve
            // against this view model as they load.
            DataContext = ViewModel;

            InitializeComponent();
        }
    }

}
