/*
 * Code-behind for a user control whose only logic is loading its XAML layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for TeilnehmerEinstufungstestTypBig.xaml
    /// </summary>
    public partial class TeilnehmerEinstufungstestTypBig : UserControl
    {
        public TeilnehmerEinstufungstestTypBig()
        {
            InitializeComponent();
        }
    }
}
