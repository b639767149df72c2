/*
 * Shows the project info pane, bound to the shared view model held by AuftragContainer.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    public partial class CurrentProjectInfoPane : UserControl
    {
        #region &b General &B
        public CurrentProjectInfoPane()
        {
            DataContext = AuftragContainer.ProjectInfoPaneViewModel;
            InitializeComponent();
        }
        #endregion
    }
}
