/*
 * Code-behind for the section edit user control. It only loads the control's XAML markup.
 */
using System.Windows.Controls;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf.Views
{
    /// <summary>
    /// Interaction logic for TnAbschnittEditView.xaml
    /// </summary>
    public partial class TnAbschnittEditView : UserControl
    {
        public TnAbschnittEditView()
        {
            InitializeComponent();
        }


    }
}
