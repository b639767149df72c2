/*
 * One entry in a settings list: a caption, a description and a command with an optional parameter.
 * Admin-only entries are shown only when the current user is a global administrator.
 */
using System.Windows;
using System.Windows.Input;

using Raldero.Components.Extensions;
using Raldero.Components.UI;

namespace Priletra.life;
public class SettingsItem : ViewModelBase
{
    public string Caption { get; set; }
    public string Description { get; set; }
    public string ToolTipText { get; set; }
    public bool IsAdminSetting { get; set; }
    public ICommand Command { get; set; }
    public object CommandParameter { get; set; }

    public SettingsItem(string Caption, string Description, ICommand Command, object CommandParameter = null, string ToolTipText = null, bool IsAdminSetting = false)
    {
        if (Caption == null) throw new ArgumentNullException("Caption");
        // A null command is accepted only in design mode, so designer previews can build items
        // without commands.
        if (!MainModule.IsInDesignMode && Command == null) throw new ArgumentNullException("Command");
        this.IsAdminSetting = IsAdminSetting;
        this.Caption = Caption;
        this.Description = Description;
        this.ToolTipText = ToolTipText;
        this.Command = Command;
        this.CommandParameter = CommandParameter;
    }

    public Visibility Visibility
    {
        // Evaluated on every read. With no current user the null-conditional yields null rather
        // than true, so an admin setting is collapsed.
        get => IsAdminSetting
            ? MainModule.ActUser?.IsGlobalAdmin == true
                ? Visibility.Visible
                : Visibility.Collapsed
            : Visibility.Visible;
    }

    protected override bool ChangeTrackingEnabled => false;
}
