/*
 * Plain executable ribbon command. Each shorter constructor forwards to the full one, passing null
 * for the missing footer or command parameter. The full one stores caption, command, icon and
 * parameter before building the supertip. Because CreateSuperTip also writes Description, the
 * content text becomes the Description whether or not a supertip is created.
 */
using System.Windows.Input;

namespace Raldero.Components.Ribbon.Customization
{
    public class RibbonCommand : RibbonCommandBase
    {
        public RibbonCommand() { }
        public RibbonCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, ICommand Command) :
            this(Caption, IconKey, SuperTipHeader, SuperTipContent, null, Command, null)
        { }
        public RibbonCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, ICommand Command, object CommandParameter) :
          this(Caption, IconKey, SuperTipHeader, SuperTipContent, null, Command, CommandParameter)
        { }

        public RibbonCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, string SuperTipFooter, ICommand Command) :
            this(Caption, IconKey, SuperTipHeader, SuperTipContent, SuperTipFooter, Command, null)
        { }

        public RibbonCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, string SuperTipFooter, ICommand Command, object CommandParameter)
        {
            this.Caption = Caption;
            this.Command = Command;
            this.IconKey = IconKey;
            this.CommandParameter = CommandParameter;
            CreateSuperTip(SuperTipHeader, SuperTipContent, SuperTipFooter);
        }
    }
}
