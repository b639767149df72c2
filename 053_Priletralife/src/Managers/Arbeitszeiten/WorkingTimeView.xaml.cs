/*
 * Creates the working-time view model and sets it as DataContext before InitializeComponent, so
 * XAML bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;
using static Raldero.Components.Dialogs.Msg;

namespace Priletra.life.Managers.Arbeitszeiten
{
    public partial class WorkingTimeView : UserControl
    {
        private readonly WorkingTimeViewModel ViewModel;

        public WorkingTimeView()
        {
            this.ViewModel = new WorkingTimeViewModel();
            this.DataContext = ViewModel;
            InitializeComponent();
        }
    }
}
