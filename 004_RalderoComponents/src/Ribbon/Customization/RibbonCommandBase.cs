/*
 * Shared base for executable ribbon entries. It holds the numeric Identifier kept in XML layouts,
 * the runtime-only ICommand and parameter, a supertip and the display styles, and it derives
 * BarItemName from the Identifier. Subclass constructors call CreateSuperTip after setting their
 * other fields.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Xml.Serialization;

namespace Raldero.Components.Ribbon.Customization
{
    public abstract class RibbonCommandBase : RibbonItemBase, IRibbonItemIdentifier
    {
        public RibbonCommandBase()
        {
            // All three size styles are allowed by default, so the bar may show the item large,
            // small with its caption, or as an icon only.
            RibbonStyle = RibbonItemStyles.Large | RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText;
        }

        public int Identifier { get => GetProperty(() => Identifier); set => SetProperty(() => Identifier, value); }

        [XmlIgnore]
        public ICommand Command { get => GetProperty(() => Command); set => SetProperty(() => Command, value); }

        [XmlIgnore]
        public object CommandParameter { get => GetProperty(() => CommandParameter); set => SetProperty(() => CommandParameter, value); }

        internal void CreateSuperTip(string Header, string Content, string Footer)
        {
            // Description is overwritten with the content even when no supertip is built. Example:
            // header null, content "Save" and footer "" give a header row, a content row, a
            // separator and an empty footer row, since only a null footer is skipped.
            Description = Content;
            if (!string.IsNullOrEmpty(Header) || !string.IsNullOrEmpty(Content))
            {
                var Tip = new SuperTip();
                Tip.Items.Add(new SuperTipHeaderItem { Content = Header });
                Tip.Items.Add(new SuperTipItem { Content = Content });
                if (Footer is not null)
                {
                    Tip.Items.Add(new SuperTipItemSeparator());
                    Tip.Items.Add(new SuperTipItem { Content = Footer });
                }
                SuperTip = Tip;
            }
        }

        [XmlIgnore]
        public virtual SuperTip SuperTip { get => GetProperty(() => SuperTip); set => SetProperty(() => SuperTip, value); }

        [XmlIgnore]
        public IEnumerable<string> Tags { get => GetProperty(() => Tags); set => SetProperty(() => Tags, value); }

        [XmlIgnore]
        public RibbonItemStyles RibbonStyle { get => GetValue<RibbonItemStyles>(nameof(RibbonStyle)); set => SetValue(value, nameof(RibbonStyle)); }
        [XmlIgnore]
        public virtual string BarItemName { get { return Identifier.ToString(); } }
    }
}
