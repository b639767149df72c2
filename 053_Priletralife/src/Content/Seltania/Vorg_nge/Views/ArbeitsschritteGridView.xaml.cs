/*
 * Code-behind for a WPF user control that does nothing beyond building its XAML element tree in
 * the constructor.
 */
using System.Windows.Controls;


namespace Priletra.life.Content.Seltania.Vorgänge.Views
{
    /// <summary>
    /// Interaction logic for ArbeitsschritteGridView.xaml
    /// </summary>
    public partial class ArbeitsschritteGridView : UserControl
    {
        #region Constructors
        public ArbeitsschritteGridView() => InitializeComponent();
        #endregion
    }
}
