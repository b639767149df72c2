/*
 * Lets privileged users unlock the abbreviation field of the user edit control with an F12
 * shortcut. A tunneling key handler checks the key combination and the current user's role, then
 * flips the view model's read-only flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.Content.Sicherheit.Benutzer.ViewModels.Dialogs;
using Priletra.life.Identity;
using Priletra.life.Managers;

namespace Priletra.life.Content.Sicherheit.Benutzer.Views.Dialogs
{
    /// <summary>
    /// Interaktionslogik für UserEditView.xaml
    /// </summary>
    public partial class UserEditView : UserControl
    {
        public UserEditView()
        {
            InitializeComponent();
            PreviewKeyDown += EditUserDialog_PreviewKeyDown;
        }

        private void EditUserDialog_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (KeyboardManager.UserHoldsSpecialKeys(e.Key, Key.F12))
            {
                if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsSeltaniaSupport)
                {
                    var viewModel = (UserEditViewModel)DataContext;
                    // The warning is visible exactly while the abbreviation is editable, so both
                    // values are changed together.
                    viewModel.IsKürzelReadOnly = !viewModel.IsKürzelReadOnly;
                    viewModel.KürzelWarnungVisibility = viewModel.IsKürzelReadOnly
                        ? Visibility.Collapsed
                        : Visibility.Visible;
                }
            }
        }
    }
}
