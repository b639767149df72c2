/*
 * Chooses the WPF data template for each row or view model in the agreement view. It looks up
 * resources from the container element and keeps the results in one cache keyed by item type. The
 * cache is static, so every selector instance shares the template found at the first lookup for a
 * type. The first matching switch arm wins, so a derived type must come before its base. For
 * example, ZvYesNoSwitchInhaltRow comes before ZvInhaltYesNoRow, ZvSwitchInhaltRow before
 * ZvInhaltComboBoxRow, and ZvSettingsVorgängerRow before ZvSettingsRow.
 */
namespace Priletra.life.Ziele;

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

public class ZvTemplateSelector : DataTemplateSelector
{
    static Dictionary<Type, DataTemplate> CacheDictionary = new Dictionary<Type, DataTemplate>();

    public override DataTemplate? SelectTemplate(object item, DependencyObject container)
    {
        var element = container as FrameworkElement;
        // A container that is not a FrameworkElement, or a null item, gets no template, and
        // nothing is cached for it.
        if (element == null || item == null)
            return null;

        var itemType = item.GetType();

        // Cached by exact runtime type. A subclass that shares a template with its base still gets
        // its own cache entry.
        if (CacheDictionary.ContainsKey(itemType))
            return CacheDictionary[itemType];

        // Most types are found by their implicit DataTemplateKey. ZvAufgabenRow uses a named
        // resource. Any unlisted type throws instead of falling back to a default template.
        DataTemplate template = item switch
        {
            ZvStandAloneAufgabenTableRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvStandAloneAufgabenTableRow))),
            ZvAufgabenTableRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvAufgabenTableRow))),
            ZvAufgabenRow => (DataTemplate)element.FindResource("AufgabenDisplayTemplate"),
            ZvDateRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvDateRow))),
            ZvDokuHierarchieRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvDokuHierarchieRow))),
            ZvErgebnisRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvErgebnisRow))),
            ZvFixedZeitraumRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvFixedZeitraumRow))),
            ZvFoerderbedarfRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvFoerderbedarfRow))),
            ZvHeaderRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvHeaderRow))),
            ZvYesNoSwitchInhaltRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvYesNoSwitchInhaltRow))),
            ZvInhaltYesNoRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvInhaltYesNoRow))),
            ZvSwitchInhaltRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvSwitchInhaltRow))),
            ZvInhaltComboBoxRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvInhaltComboBoxRow))),
            ZvInhaltRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvInhaltRow))),
            ZvSettingsVorgängerRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvSettingsVorgängerRow))),
            ZvSettingsRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvSettingsRow))),
            ZvZeitraumRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvZeitraumRow))),
            ZvDoubleRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvDoubleRow))),
            FörderzielbereicheViewModel => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(FörderzielbereicheViewModel))),
            ZvAbschnittDisplayRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvAbschnittDisplayRow))),
            ZvNumberInhaltRow => (DataTemplate)element.FindResource(new DataTemplateKey(typeof(ZvNumberInhaltRow))),
            _ => throw new InvalidOperationException("Missing template")
        };

        // Only the first lookup for each type reaches the resources. Later containers reuse this
        // template.
        CacheDictionary.Add(itemType, template);

        return template;
    }
}
