/*
 * Code-behind whose constructor only loads the XAML layout; the control defines no further logic
 * or state.
 */
using DevExpress.Xpf.Grid;
using System.Windows.Controls;

namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// Interaction logic for BookingGridView.xaml
    /// </summary>
    public partial class BookingGridView : UserControl
    {
        #region Constructor
        public BookingGridView()
        {
            InitializeComponent();


        }

        #endregion



    }
}
