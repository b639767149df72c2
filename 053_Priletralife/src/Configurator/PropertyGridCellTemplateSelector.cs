/*
 * Selects a property grid cell template named by a PropertyEditorAttribute on the row's property,
 * and otherwise defers to the base selector.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.PropertyGrid;

namespace Priletra.life.Configurator;

public class PropertyGridCellTemplateSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        var rowdata = (RowData)item;

        if (rowdata != null)
        {
            var DefinitionDescriptor = (PropertyDefinitionDescriptor)rowdata.Definition.DataContext;
            if (DefinitionDescriptor != null)
            {
                // The first PropertyEditorAttribute wins. A null PropertyDescriptor yields null
                // through the conditional access, so the base template is used.
                var propAttr = (PropertyEditorAttribute)DefinitionDescriptor.PropertyDescriptor?
                    .Attributes
                    .Cast<Attribute>()
                    .FirstOrDefault(x => x is PropertyEditorAttribute);

                if (propAttr != null)
                    return (DataTemplate)((FrameworkElement)container).FindResource(propAttr.TemplateKey);
            }
        }

        return base.SelectTemplate(item, container);
    }
}
