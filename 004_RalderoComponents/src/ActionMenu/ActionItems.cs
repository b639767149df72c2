using System.Windows.Input;
using DevExpress.Mvvm;

namespace Raldero.Components.ActionMenu
{
    /// <summary>
    /// An entry of a page's or dialog's action menu: a command item, a header or a separator.
    /// </summary>
    public abstract class ActionItemBase : BindableBase
    {
    }

    /// <summary>
    /// A menu entry with caption and icon key that runs Command with CommandParameter.
    /// </summary>
    public class ActionItem : ActionItemBase
    {
        public ActionItem(string Caption, string IconKey, ICommand Command, object CommandParameter = null)
        {
            this.Caption = Caption;
            this.IconKey = IconKey;
            this.Command = Command;
            this.CommandParameter = CommandParameter;
        }

        /// <summary>An entry whose caption, icon and command are set by an object initializer.</summary>
        public ActionItem()
        {
        }

        /// <summary>An entry with one of the action menu's icons; Command and CommandParameter are set by the caller.</summary>
        public ActionItem(string Caption, Raldero.Infrastructure.ActionMenu.ActionIcons Icon) : this(Caption, Icon.ToString(), null)
        {
        }

        public ActionItem(string Caption, Raldero.Infrastructure.ActionMenu.ActionIcons Icon, ICommand Command, object CommandParameter = null) : this(Caption, Icon.ToString(), Command, CommandParameter)
        {
        }

        public string Caption { get => GetValue<string>(); set => SetValue(value); }
        public string IconKey { get => GetValue<string>(); set => SetValue(value); }
        public ICommand Command { get => GetValue<ICommand>(); set => SetValue(value); }
        public object CommandParameter { get => GetValue<object>(); set => SetValue(value); }
        public string Description { get => GetValue<string>(); set => SetValue(value); }
    }

    /// <summary>
    /// A caption line that heads a group of entries.
    /// </summary>
    public class ActionHeaderItem : ActionItemBase
    {
        public const string DefaultCaption = "Aktionen";

        public ActionHeaderItem(string Caption)
        {
            this.Caption = Caption;
        }

        public string Caption { get => GetValue<string>(); set => SetValue(value); }

        public static ActionHeaderItem CreateDefaultHeader() => new(DefaultCaption);
    }

    /// <summary>
    /// A line between groups of entries.
    /// </summary>
    public class ActionSeparatorItem : ActionItemBase
    {
        public static ActionSeparatorItem Create() => new();
    }

    /// <summary>
    /// A view model that offers entries for the action menu of its page or grid.
    /// </summary>
    public interface ISupportsActionMenu
    {
        ActionItemBase[] ActionMenuItems { get; }

        ActionItemBase[] ContextMenuItems { get; }

        Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
    }
}
