/*
 * Ribbon group model whose Commands list can hold any ribbon item, including separators, galleries
 * and split commands. The parameterized constructors all end in the four-argument one, which
 * copies the params array into a new observable collection; the parameterless one starts with an
 * empty list. An optional caption command decides whether a caption button is shown.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Xml.Serialization;

namespace Raldero.Components.Ribbon.Customization
{
    public class RibbonGroup : RibbonItemBase, ICommandHolder
    {
        public RibbonGroup()
        {
            Commands = new ObservableCollection<RibbonItemBase>();
            IconKey = "tabs-group-small";
        }

        public RibbonGroup(string Caption, params RibbonItemBase[] Commands) : this(Caption, false, Commands)
        {
        }

        public RibbonGroup(string Caption, bool IsDefault, params RibbonItemBase[] Commands) : this(Caption, IsDefault, "tabs-group-small", Commands)
        {
        }

        /// <summary>
        /// Unlike RibbonCategory, this constructor does not chain to the parameterless one. IconKey
        /// therefore comes only from the argument, which the shorter overloads set to
        /// tabs-group-small.
        /// </summary>
        public RibbonGroup(string Caption, bool IsDefault, string IconKey, params RibbonItemBase[] Commands)
        {
            this.Caption = Caption;
            this.IsDefault = IsDefault;
            this.IconKey = IconKey;
            this.Commands = new ObservableCollection<RibbonItemBase>(Commands);
        }

        public ObservableCollection<RibbonItemBase> Commands
        {
            get => GetProperty(() => Commands);
            set => SetProperty(() => Commands, value);
        }

        public RibbonSpecialGroupFunction? SpecialFunction
        {
            get => GetValue<RibbonSpecialGroupFunction?>(nameof(SpecialFunction));
            set => SetValue(value, nameof(SpecialFunction));
        }

        [XmlIgnore]
        public ICommand CaptionCommand
        {
            get => GetValue<ICommand>(nameof(CaptionCommand));
            set => SetValue(value, nameof(CaptionCommand));
        }

        [XmlIgnore]
        public bool CaptionCommandButtonIsVisible => CaptionCommand is not null;
    }
}
