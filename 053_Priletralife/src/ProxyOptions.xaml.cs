using System.Windows.Controls;

namespace Priletra.life
{
    public partial class ProxyOptions : UserControl
    {        
        /// <summary>
        /// Only loads its XAML: the web proxy fields, bound to the user settings.
        /// </summary>
        public ProxyOptions()
        {
            InitializeComponent();
        }        
    }
}
