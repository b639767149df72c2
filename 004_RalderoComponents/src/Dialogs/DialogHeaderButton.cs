/*
 * Holds the command, tooltip, icon and icon brush for one dialog header button; the
 * primary-constructor parameters only seed settable properties, and nothing is validated.
 */
using DevExpress.Xpf.Core.Native;
using System.Windows.Media;
using Raldero.Components.Commands;
using Ql.Events;
using Priletra.life.Resources;
using Priletra.life.Infrastructure;

namespace Raldero.Components.Dialogs;

public class DialogHeaderButton(RelayCommand<object> Command, string ToolTip, object IconSource, SolidColorBrush IconBrush)
{
    public RelayCommand<object> Command { get; set; } = Command;

    public string ToolTip { get; set; } = ToolTip;

    public object IconSource { get; set; } = IconSource;

    public SolidColorBrush IconBrush { get; set; } = IconBrush;
}
