using System.Windows.Controls;

namespace Raldero.Update.Client.AppWindow.Views
{
    /// <summary>
    /// Interaction logic for NewsView.xaml
    /// </summary>
    public partial class NewsView : Border
    {
        public NewsView()
        {
            InitializeComponent();
        }
    }
}
