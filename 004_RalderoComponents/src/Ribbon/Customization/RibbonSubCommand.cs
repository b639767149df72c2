using System.Collections.ObjectModel;

namespace Raldero.Components.Ribbon.Customization
{
    // Written from its callers (Priletra.life's ribbon managers and configuration tree): no part
    // holds this type.

    /// <summary>
    /// Menu item without a command of its own that holds a nested list of items in Commands.
    /// </summary>
    public class RibbonSubCommand : RibbonCommandBase, ICommandHolder
    {
        public RibbonSubCommand()
        {
        }

        public RibbonSubCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, params RibbonItemBase[] Commands)
        {
            this.Caption = Caption;
            this.IconKey = IconKey;
            CreateSuperTip(SuperTipHeader, SuperTipContent, null);
            this.Commands = new ObservableCollection<RibbonItemBase>(Commands);
        }

        public ObservableCollection<RibbonItemBase> Commands
        {
            get => GetProperty(() => Commands);
            set => SetProperty(() => Commands, value);
        }
    }
}
