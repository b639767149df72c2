/*
 * Chooses the tree-list cell template for a ribbon customization row by the runtime type of the
 * row. The first matching type test decides, and each branch looks up a resource key through the
 * container; rows of any other type fall back to the base selector.
 */
using DevExpress.Xpf.Grid;
using Raldero.Components.Ribbon.Customization;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Ribbon.Customization;

public class TreeCellDisplayTemplateSelector : DataTemplateSelector
{
    public override DataTemplate? SelectTemplate(object? Item, DependencyObject Container)
    {
        // The container must be a FrameworkElement and Item an EditGridCellData; other types make
        // these casts throw.
        var container = (FrameworkElement)Container;
        var itemData = (EditGridCellData)Item!;

        var row = itemData.Row;
        // FindResource throws if the key cannot be found in the container's resource lookup chain.
        if (row is RibbonCommandBase)
            return (DataTemplate)container.FindResource("TreeListRibbonCommandItemTemplate");
        else if (row is RibbonGroup || row is RibbonCategory)
            return (DataTemplate)container.FindResource("TreeListRibbonGroupCategoryTemplate");
        else if (row is RibbonStaticItem || row is RibbonGallery)
            return (DataTemplate)container.FindResource("TreeListRibbonStaticItemTemplate");
        else if (row is RibbonConfigurationGroupViewModel)
            return (DataTemplate)container.FindResource("TreeListRibbonConfigurationGroupTemplate");
        else if (row is RibbonSeperator)
            return (DataTemplate)container.FindResource("TreeListRibbonSeperatorTemplate");
        else
            return base.SelectTemplate(Item, Container);
    }
}
