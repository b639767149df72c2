/*
 * Code-behind that gives the news view a new NewsViewModel as data context.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Allgemein
{
    public partial class NewsView : UserControl
    {
        public NewsView()
        {
            DataContext = new NewsViewModel();

            InitializeComponent();
        }
    }
}
