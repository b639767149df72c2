/*
 * Ribbon command that also holds a drop-down list of child items. The constructors forward
 * caption, icon, supertip text, command and parameter to RibbonCommand, then copy the trailing
 * params array into Commands. The parameterless constructor leaves Commands null until it is
 * assigned. RibbonItemBase adds a menu suffix to its selection caption.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Raldero.Components.Ribbon.Customization
{
    public class RibbonSplitCommand : RibbonCommand, ICommandHolder
    {
        public RibbonSplitCommand()
        {
        }

        /// <summary>
        /// Shorter overloads pass null for the footer and for the command parameter.
        /// </summary>
        public RibbonSplitCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, ICommand Command, params RibbonItemBase[] Commands) :
            this(Caption, IconKey, SuperTipHeader, SuperTipContent, null, Command, null, Commands)
        { }

        public RibbonSplitCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, string SuperTipFooter, ICommand Command, params RibbonItemBase[] Commands) :
            this(Caption, IconKey, SuperTipHeader, SuperTipContent, SuperTipFooter, Command, null, Commands)
        { }

        public RibbonSplitCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, ICommand Command, object CommandParameter, params RibbonItemBase[] Commands) :
          this(Caption, IconKey, SuperTipHeader, SuperTipContent, null, Command, CommandParameter, Commands)
        { }

        public RibbonSplitCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, string SuperTipFooter, ICommand Command, object CommandParameter, params RibbonItemBase[] Commands) : base(Caption, IconKey, SuperTipHeader, SuperTipContent, SuperTipFooter, Command, CommandParameter)
        {
            // The params array is copied, so later changes to the caller's array do not affect
            // Commands.
            this.Commands = new ObservableCollection<RibbonItemBase>(Commands);
        }

        public ObservableCollection<RibbonItemBase> Commands
        {
            get => GetProperty(() => Commands);
            set => SetProperty(() => Commands, value);
        }
    }
}
