/*
 * Abstract base for root ribbon categories: the parameterless constructor sets the tab icon, and
 * the captioned one chains to it, then copies the categories into an observable collection.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Raldero.Components.Ribbon.Customization;

public abstract class RibbonRootCategory : RibbonItemBase
{
    protected RibbonRootCategory() : base()
    {
        IconKey = "tabs-small";
    }
    protected RibbonRootCategory(string caption, RibbonCategory[] categories) : this()
    {
        Caption = caption;
        // A null array throws here, because the collection constructor rejects null.
        Categories = new ObservableCollection<RibbonCategory>(categories);
    }

    /// <summary>
    /// Kept out of XML serialization and stored through the base's value store, keyed by property
    /// name.
    /// </summary>
    [XmlIgnore]
    public ObservableCollection<RibbonCategory> Categories
    {
        get => GetValue<ObservableCollection<RibbonCategory>>(nameof(Categories));
        set => SetValue(value, nameof(Categories));
    }
}
