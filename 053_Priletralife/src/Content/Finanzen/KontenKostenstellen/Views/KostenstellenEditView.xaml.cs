/*
 * Only loads the control's XAML markup; no data context or event handling is set up here.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.Views
{
    /// <summary>
    /// Interaction logic for KostenstellenEditView.xaml
    /// </summary>
    public partial class KostenstellenEditView : UserControl
    {
        public KostenstellenEditView()
        {
            InitializeComponent();
        }
    }
}
