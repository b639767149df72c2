/*
 * Named bundle of ribbon categories for configuration. The supplied categories are copied into a
 * new observable collection, the bundle starts visible, and the second constructor also sets
 * IsDefault.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace Raldero.Components.Ribbon.Customization
{
    /// <summary>
    /// With no parameterless constructor, it cannot be cloned by ShallowCopy, which creates the
    /// copy through Activator.CreateInstance.
    /// </summary>
    public class RibbonConfigurationGroupViewModel : RibbonItemBase
    {
        public RibbonConfigurationGroupViewModel(string Caption, IEnumerable<RibbonCategory> Categories)
        {
            this.Caption = Caption;
            IsVisible = true;
            this.Categories = new ObservableCollection<RibbonCategory>(Categories);
        }

        public RibbonConfigurationGroupViewModel(string Caption, IEnumerable<RibbonCategory> Categories, bool IsDefault) : this(Caption, Categories)
        {
            this.IsDefault = IsDefault;
        }

        public ObservableCollection<RibbonCategory> Categories
        {
            get => GetProperty(() => Categories);
            set => SetProperty(() => Categories, value);
        }
    }
}
