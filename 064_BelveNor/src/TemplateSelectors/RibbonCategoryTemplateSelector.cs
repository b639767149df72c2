/*
 * Chooses the ribbon category template: a RibbonCategory whose IsDefault is true gets
 * DefaultCategoryTemplate, while any other category, or any item that is not a RibbonCategory,
 * gets CategoryTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using BelveNor.Services;

namespace BelveNor.TemplateSelectors;

public class RibbonCategoryTemplateSelector : DataTemplateSelector
{
    public DataTemplate DefaultCategoryTemplate
    {
        get; set;
    }

    public DataTemplate CategoryTemplate
    {
        get; set;
    }

    public override DataTemplate? SelectTemplate(object item, DependencyObject container)
    {
        if (item is not RibbonManager.RibbonCategory category || !category.IsDefault)
            return CategoryTemplate;
        else
            return DefaultCategoryTemplate;
    }
}
