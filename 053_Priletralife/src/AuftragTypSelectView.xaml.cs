/*
 * WPF user control whose content and layout come from its XAML markup.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    public partial class AuftragTypSelectView : UserControl
    {
        public AuftragTypSelectView()
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
