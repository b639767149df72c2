/*
 * Code-behind that only initializes the control's XAML-defined content; it holds no state and
 * handles no events.
 */
using DevExpress.Mvvm.Native;
using System.Windows;
using System.Windows.Controls;


namespace Priletra.life.Content.Seltania.Vorgänge.Views
{
    /// <summary>
    /// Interaction logic for WorkingStepsView.xaml
    /// </summary>
    public partial class WorkingStepsView : UserControl
    {
        #region Constructors
        public WorkingStepsView() => InitializeComponent();
        #endregion
    }
}
