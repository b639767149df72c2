using System.Windows.Controls;

namespace Priletra.life
{
    public partial class ProxyOptions : UserControl
    {        
        /// <summary>
        /// Only loads its XAML. The layout is an empty grid.
        /// </summary>
        public ProxyOptions()
        {
            InitializeComponent();
        }        
    }
}
