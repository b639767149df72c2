/*
 * Gives EditDialogView its own default style key, so WPF looks up a theme style registered for
 * this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Dialogs.Views
{
    public class EditDialogView : BaseClasses.DialogView
    {
        static EditDialogView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditDialogView), new FrameworkPropertyMetadata(typeof(EditDialogView)));
        }
    }
}
