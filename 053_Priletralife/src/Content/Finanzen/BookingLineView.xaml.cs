/*
 * Code-behind for a user control that loads its XAML layout in the constructor and otherwise has
 * no fields, handlers or logic.
 */
using Raldero.Types.Casting;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// Interaction logic for BookingLineView.xaml
    /// </summary>
    public partial class BookingLineView : UserControl
    {
        #region Constructor
        public BookingLineView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
