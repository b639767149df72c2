/*
 * Code-behind for the FristenTableView user control. It only loads its XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.Fristen
{
    /// <summary>
    /// Example For ListPage
    /// </summary>
    public partial class FristenTableView : UserControl
    {
        public FristenTableView()
        {
            this.InitializeComponent();
        }
    }
}
