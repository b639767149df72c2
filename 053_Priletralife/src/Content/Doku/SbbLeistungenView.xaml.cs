/*
 * Code-behind that creates its own SbbLeistungenViewModel with a null argument, keeps it in a
 * field, and sets it as DataContext before InitializeComponent, so bindings resolve against it
 * from the start.
 */
using Priletra.life.Content.Doku.Leistungserfassung;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik fÃ¼r SbbLeistungenView.xaml
    /// </summary>
    public partial class SbbLeistungenView : UserControl
    {
        SbbLeistungenViewModel ViewModel;

        #region Constructors

        public SbbLeistungenView()
        {
            ViewModel = new SbbLeistungenViewModel(null);
            DataContext = ViewModel;
            InitializeComponent();
        }

        #endregion Constructors
    }
}
