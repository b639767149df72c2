/*
 * Ribbon command bound to one custom page. Its constructors fill caption, command, icon, parameter
 * and supertip the same way RibbonCommand does. The added CustomPageID has no XmlIgnore, so it is
 * kept in XML layouts. It is joined with the numeric Identifier to form the bar item name, which
 * lets one command Identifier appear on several custom pages under distinct names.
 */
using DevExpress.Xpf.Bars;
using System.Windows.Input;
using System.Xml.Serialization;

namespace Raldero.Components.Ribbon.Customization
{
    public class CustomPageRibbonCommand : RibbonCommandBase
    {
        public CustomPageRibbonCommand() { }
        /// <summary>
        /// Shorter overloads pass null for the missing footer or parameter, and a null footer drops
        /// the separator and footer row from the supertip.
        /// </summary>
        public CustomPageRibbonCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, ICommand Command) :
            this(Caption, IconKey, SuperTipHeader, SuperTipContent, null, Command, null)
        { }
        public CustomPageRibbonCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, ICommand Command, object CommandParameter) :
          this(Caption, IconKey, SuperTipHeader, SuperTipContent, null, Command, CommandParameter)
        { }

        public CustomPageRibbonCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, string SuperTipFooter, ICommand Command) :
            this(Caption, IconKey, SuperTipHeader, SuperTipContent, SuperTipFooter, Command, null)
        { }

        public CustomPageRibbonCommand(string Caption, string IconKey, string SuperTipHeader, string SuperTipContent, string SuperTipFooter, ICommand Command, object CommandParameter)
        {
            this.Caption = Caption;
            this.Command = Command;
            this.IconKey = IconKey;
            this.CommandParameter = CommandParameter;
            CreateSuperTip(SuperTipHeader, SuperTipContent, SuperTipFooter);
        }

        public string CustomPageID { get; set; }

        /// <summary>
        /// Example: Identifier 42 with CustomPageID "Orders" gives "42.Orders", and a null
        /// CustomPageID gives "42.".
        /// </summary>
        [XmlIgnore]
        public string CustomPageIdentifier { get { return $"{Identifier}.{CustomPageID}"; } }
        [XmlIgnore]
        public override string BarItemName { get { return CustomPageIdentifier.ToString(); } }
    }
}
