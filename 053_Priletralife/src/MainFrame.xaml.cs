/*
 * Frame subclass whose only setup is loading its XAML markup.
 */
using System.Windows.Controls;

namespace Priletra.life
{
    public partial class MainFrame : Frame
    {
        public MainFrame()
        {
            InitializeComponent();
        }
    }
}
