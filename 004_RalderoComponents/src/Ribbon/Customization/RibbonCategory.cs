/*
 * Ribbon tab model holding an observable list of groups. Every constructor chain ends in the
 * parameterless one, which sets the tab icon and an empty list; a copy of any supplied groups then
 * replaces that list. SetInitialVisibility cascades the initial visibility reset from the category
 * to its groups and their commands.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Xml.Serialization;

namespace Raldero.Components.Ribbon.Customization
{
    public class RibbonCategory : RibbonItemBase
    {
        public RibbonCategory()
        {
            IconKey = "tabs-small";
            Groups = new ObservableCollection<RibbonGroup>();
        }

        public RibbonCategory(string Caption, IEnumerable<RibbonGroup> Groups) : this()
        {
            this.Caption = Caption;
            this.Groups = new ObservableCollection<RibbonGroup>(Groups);
        }

        public RibbonCategory(string Caption, bool IsDefault, IEnumerable<RibbonGroup> Groups) : this(Caption, Groups)
        {
            this.IsDefault = IsDefault;
        }

        /// <summary>
        /// The cast makes this call bind to the IEnumerable overload, because passing the array
        /// directly would select this same constructor again.
        /// </summary>
        public RibbonCategory(string Caption, bool IsDefault, params RibbonGroup[] Groups) : this(Caption, IsDefault, (IEnumerable<RibbonGroup>)Groups)
        {
        }

        public ObservableCollection<RibbonGroup> Groups
        {
            get => GetProperty(() => Groups);
            set => SetProperty(() => Groups, value);
        }

        [XmlIgnore]
        public bool IsSelected { get => GetValue<bool>(nameof(IsSelected)); set => SetValue(value, nameof(IsSelected)); }

        public override void SetInitialVisibility()
        {
            base.SetInitialVisibility();
            SetIntialGroupVisibility();
        }

        public void SetIntialGroupVisibility()
        {
            foreach (var Group in Groups)
            {
                Group.SetInitialVisibility();

                // Only the group's direct items are reset; children held inside a split command's
                // own Commands list are not visited.
                foreach (var Command in Group.Commands)
                    Command.SetInitialVisibility();
            }
        }
    }
}
