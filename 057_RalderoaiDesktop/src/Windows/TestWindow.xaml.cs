using System.Windows;

namespace Raldero.ai.Desktop.Windows
{
    /// <summary>
    /// Interaction logic for TestWindow.xaml
    /// </summary>
    public partial class TestWindow : Window
    {
        /// <summary>
        /// This window has no logic beyond loading its XAML.
        /// </summary>
        public TestWindow()
        {
            InitializeComponent();
        }
    }
}
