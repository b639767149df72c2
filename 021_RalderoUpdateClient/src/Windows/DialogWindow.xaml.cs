/*
 * Gives the dialog view model a reference back to this window and sets it as the data context
 * before the XAML loads, so bindings resolve against it at once.
 */
using Raldero.Update.Client.Desktop.Windows.ViewModels;
using System.Windows;

namespace Raldero.Update.Client.Windows
{
    /// <summary>
    /// Interaction logic for DialogWindow.xaml
    /// </summary>
    public partial class DialogWindow : Window
    {
        public DialogWindow(string title, DialogViewModelBase viewModel)
        {
            Title = title;
            viewModel.DialogWindow = this;
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
