/*
 * Code-behind that sets a new AusbildungenViewModel as DataContext before InitializeComponent. No
 * reference to it is kept, so the view model is reachable only through DataContext.
 */
using Raldero.Components.BaseClasses;
using System.Windows.Controls;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// Interaktionslogik für AusbildungenView.xaml
    /// </summary>
    public partial class AusbildungenView : UserControl
    {
        public AusbildungenView()
        {
            DataContext = new AusbildungenViewModel();
            InitializeComponent();
        }
    }
}
