using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für DisplayIngeMessageControl.xaml
    /// </summary>
    public partial class DisplayIngeMessageControl : DockPanel
    {
        public DisplayIngeMessageControl()
        {
            InitializeComponent();
        }

        public DisplayIngeMessageControl(String HtmlText)
            : this()
        {
            // The HTML text becomes the data context of the embedded browser control, which shows it.
            DataContext = HtmlText;
        }
    }
}
