/*
 * Settings panel whose only code copies the password box into the view model, because PasswordBox
 * exposes its password as a plain property that XAML cannot bind.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Update.Client.AppWindow.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : ScrollViewer
    {
        public SettingsView()
        {
            InitializeComponent();
        }
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is not null)
                ((AppWindowViewModel)DataContext).Settings.WebProxyPassword = ((PasswordBox)sender).Password;
        }
    }
}
