/*
 * Gives ErrorDialogView its own default style key, so WPF looks up a theme style registered for
 * this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Dialogs.Views
{
    public class ErrorDialogView : BaseClasses.DialogView
    {
        static ErrorDialogView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ErrorDialogView), new FrameworkPropertyMetadata(typeof(ErrorDialogView)));
        }
    }
}
