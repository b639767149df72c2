/*
 * Code-behind for a user control whose constructor only loads the XAML layout; it holds no state
 * or logic.
 */
using System.Windows.Controls;


namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// Interaction logic for BookingBatchEditView.xaml
    /// </summary>
    public partial class BookingBatchEditView : UserControl
    {
        #region Constructor
        public BookingBatchEditView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
