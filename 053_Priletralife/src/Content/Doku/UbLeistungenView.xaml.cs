/*
 * Code-behind that creates its own UbLeistungenViewModel with a null argument, keeps it in a
 * field, and makes it the DataContext before InitializeComponent, so bindings resolve against it
 * from the start.
 */
using Priletra.life.Content.Doku.Leistungserfassung;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik fÃ¼r UbLeistungenView.xaml
    /// </summary>
    public partial class UbLeistungenView : System.Windows.Controls.UserControl
    {
        UbLeistungenViewModel ViewModel;

        #region Constructors

        public UbLeistungenView()
        {
            ViewModel = new UbLeistungenViewModel(null);
            DataContext = ViewModel;
            InitializeComponent();
        }

        #endregion Constructors
    }
}
