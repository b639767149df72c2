using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Shows one eM@w message in a window of its own, like DisplayIngeMessageControl; the message,
    /// with its rendered Html, is the data context of the embedded browser.
    /// </summary>
    public partial class DisplayEmawMessageControl : DockPanel
    {
        public DisplayEmawMessageControl(EmawEreignis Ereignis)
        {
            InitializeComponent();
            DataContext = Ereignis;
        }
    }
}
