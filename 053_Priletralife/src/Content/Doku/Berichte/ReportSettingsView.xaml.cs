/*
 * Code-behind for the report settings view; its constructor only loads the component tree.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Berichte
{
    /// <summary>
    /// Interaktionslogik für ReportSettingsView.xaml
    /// </summary>
    public partial class ReportSettingsView : UserControl
    {
        public ReportSettingsView()
        {
            InitializeComponent();
        }
    }
}
