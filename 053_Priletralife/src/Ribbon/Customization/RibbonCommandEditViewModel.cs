/*
 * View model that wraps one ribbon item for editing and exposes it as a change-notifying Command
 * property.
 */
using DevExpress.Mvvm;
using Raldero.Components.Ribbon.Customization;

namespace Priletra.life.Ribbon.Customization;

public class RibbonCommandEditViewModel : ViewModelBase
{
    public RibbonCommandEditViewModel(RibbonItemBase Command) 
    { 
        this.Command = Command;
    } 

    public RibbonItemBase? Command
    {
        get => GetValue<RibbonItemBase>();
        set => SetValue(value);
    }
    public Action? ApplyFilterAction { get; set; }
}
