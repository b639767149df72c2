/*
 * Code-behind whose constructor only calls InitializeComponent; everything the control shows and
 * does is declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;


namespace Priletra.life.Content.Seltania.Vorgänge.Views
{
    /// <summary>
    /// Interaction logic for ProcessEditView.xaml
    /// </summary>
    public partial class ProcessEditView : UserControl
    {
        #region Constructors
        public ProcessEditView() => InitializeComponent();
        #endregion
    }
}
