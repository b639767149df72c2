/*
 * Chooses the editor template for a property definition from three templates set on the selector.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Configurator;

public class PropertyDefinitionTemplateSelector : DataTemplateSelector
{
    public DataTemplate DefinitionTemplate { get; set; }


    public DataTemplate CollectionDefinitionTemplate { get; set; }


    public DataTemplate CustomDefinitionTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        var vmDefinition = (PropertyDefinitionDescriptor)item;

        var prop = vmDefinition.PropertyDescriptor;

        // Order matters: no descriptor gives the plain template, collections win over a
        // PropertyEditorAttribute, and only non-collection properties carrying that attribute get
        // the custom template.
        if (prop == null)
            return DefinitionTemplate;

        if (vmDefinition.IsCollection)
            return CollectionDefinitionTemplate;

        if (prop.Attributes.Cast<Attribute>().Any(n => n is PropertyEditorAttribute))
            return CustomDefinitionTemplate;

        return DefinitionTemplate;
    }
}
