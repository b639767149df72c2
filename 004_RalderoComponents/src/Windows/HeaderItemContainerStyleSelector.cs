/*
 * Picks each header item's container style by looking up the item's ResourceKey from the
 * container, and defines the item models that carry that key. Each concrete model fixes its key in
 * its constructor, so the model type decides the style. Values live in DevExpress BindableBase
 * storage, so bindings are notified when they change.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Core;

namespace Raldero.Components.Windows;

public class HeaderItemContainerStyleSelector : StyleSelector
{
    public override Style SelectStyle(object item, DependencyObject container)
        => SelectStyle(item as BaseHeaderItemModel, container as HeaderItemControl) ?? base.SelectStyle(item, container);

    protected Style SelectStyle(BaseHeaderItemModel item, HeaderItemControl container)
    {
        if (item != null && container != null && !string.IsNullOrEmpty(item.ResourceKey))
        {
            // Searches upward from the container; a missing key or a non-Style resource gives null
            // instead of throwing.
            return container.TryFindResource(item.ResourceKey) as Style;
        }
        return null;
    }

}


public class ActionMenuHeaderItemModel : BaseHeaderItemModel
{
    public ActionMenuHeaderItemModel(params ActionMenu.ActionItemBase[] menuItems)
    {
        ResourceKey = "ActionMenuHeaderItemStyle";
        MenuItemsSource = menuItems;
    }
    public ActionMenu.ActionItemBase[] MenuItemsSource { get; set; }
}


public abstract class BaseHeaderItemModel : DevExpress.Mvvm.BindableBase
{
    public virtual bool IsVisible { get => GetValue<bool>(); set => SetProperty(() => IsVisible, value); }
    public string ResourceKey { get => GetValue<string>(); set => SetValue(value); }
    public string ToolTip { get => GetValue<string>(); set => SetValue(value); }
}

public abstract class BaseIconHeaderItemModel : BaseHeaderItemModel
{
    public string Glyph { get => GetValue<string>(); set => SetValue(value); }
    public bool IsIconMonochrome { get => GetValue<bool>(); set => SetValue(value); }
}


public class CommandHeaderItemModel : BaseIconHeaderItemModel, DevExpress.Mvvm.IDelegateCommand
{
    public CommandHeaderItemModel()
    {
        ResourceKey = "DefaultHeaderItemControlStyle";
        // The default command wraps this object's own Execute and CanExecute, which refuse
        // execution unless a subclass overrides them.
        Command = new Commands.RelayCommand(Execute, CanExecute);
    }
    /// <summary>
    /// Chains to the default constructor for the style key, then replaces its command with the
    /// given one.
    /// </summary>
    public CommandHeaderItemModel(System.Windows.Input.ICommand command, object commandParameter, string toolTip, string iconSource) : this()
    {
        Command = command;
        CommandParameter = commandParameter;
        ToolTip = toolTip;
        Glyph = iconSource;
    }
    public System.Windows.Input.ICommand Command { get => GetValue<System.Windows.Input.ICommand>(); set => SetValue(value); }
    public object CommandParameter { get => GetValue<object>(); set => SetValue(value); }
    public bool VisibilityDependsOnIsEnabled { get => GetValue<bool>(); set => SetValue(value); }

    public virtual bool CanExecute(object parameter) => false;
    public virtual void Execute(object parameter) { }
    public event EventHandler CanExecuteChanged;
    /// <summary>
    /// Notifies Command and CommandParameter so bound controls re-read them, then raises
    /// CanExecuteChanged.
    /// </summary>
    public void RaiseCanExecuteChanged() { RaisePropertiesChanged("Command", "CommandParameter"); CanExecuteChanged?.Invoke(this, EventArgs.Empty); }
}
