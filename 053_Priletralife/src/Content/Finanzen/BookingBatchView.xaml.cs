/*
 * Code-behind for a user control that loads its XAML layout and declares an OperationExecute event
 * that hands OperationExecuteEventArgs to its subscribers.
 */
using System.Windows.Controls;


namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// Interaction logic for BookingBatchView.xaml
    /// </summary>
    public partial class BookingBatchView : UserControl
    {
        public event OperationExecuteEventHandler OperationExecute;
        public delegate void OperationExecuteEventHandler(object sender, OperationExecuteEventArgs e);

        public BookingBatchView()
        {
            InitializeComponent();
        }


    }
}
