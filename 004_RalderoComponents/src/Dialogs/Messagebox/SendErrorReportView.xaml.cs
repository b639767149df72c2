using System.Runtime.CompilerServices;

using System.Windows.Controls;
using System.Windows;

namespace Raldero.Components.Dialogs.Messagebox
{
    /// <summary>
    /// Interaktionslogik für SendErrorReportView.xaml
    /// </summary>
    public partial class SendErrorReportView : UserControl
    {
        /// <summary>
        /// Only loads the markup; the view has no code-behind logic.
        /// </summary>
        public SendErrorReportView()
        {
            InitializeComponent();
        }
    }
}
