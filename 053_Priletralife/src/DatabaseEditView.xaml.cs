/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für DatabaseEditView.xaml
    /// </summary>
    public partial class DatabaseEditView : UserControl
    {

        #region constructors
        public DatabaseEditView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
