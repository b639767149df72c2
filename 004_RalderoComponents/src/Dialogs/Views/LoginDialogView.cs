/*
 * Gives LoginDialogView its own default style key, so WPF looks up a theme style registered for
 * this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Dialogs.Views
{
    public class LoginDialogView : BaseClasses.DialogView
    {
        static LoginDialogView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LoginDialogView), new FrameworkPropertyMetadata(typeof(LoginDialogView)));
        }
    }
}
