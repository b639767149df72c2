/*
 * Gives MessageDialogView its own default style key, so WPF looks up a theme style registered for
 * this exact type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Dialogs.Views
{
    public class MessageDialogView : BaseClasses.DialogView
    {
        static MessageDialogView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MessageDialogView), new FrameworkPropertyMetadata(typeof(MessageDialogView)));
        }
    }
}
