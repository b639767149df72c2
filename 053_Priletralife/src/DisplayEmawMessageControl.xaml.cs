using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Shows one eM@w message, as the mailbox page's preview or in a window of its own, like
    /// DisplayIngeMessageControl; the message, with its rendered Html, is the data context of the
    /// embedded browser.
    /// </summary>
    public partial class DisplayEmawMessageControl : DockPanel
    {
        public DisplayEmawMessageControl()
        {
            InitializeComponent();
        }

        public DisplayEmawMessageControl(EmawEreignis Ereignis) : this()
        {
            DataContext = Ereignis;
        }
    }
}
