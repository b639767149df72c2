/*
 * Chooses the grid column DataTemplate for a column descriptor based on its PropertyType, looking
 * up resource keys from the container control. Each template found is cached by key for the life
 * of the selector instance, so a later container reuses the first lookup for the same key.
 */
using DevExpress.Xpf.Grid;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

public class TnListColumnTemplateSelector : DataTemplateSelector
{
    private Dictionary<string, DataTemplate> TemplateCacheDic = new();

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // The item must be a TeilnehmerListenPropertyCheck and the container a Control; any other
        // type throws InvalidCastException.
        var property = (TeilnehmerListenPropertyCheck)item;
        var ContainerControl = (Control)container;
        // ZeitraumType values are edited as text, just like strings.
        if (property.PropertyType == typeof(String) || property.PropertyType == typeof(ZeitraumType))
        {
            return GetTemplate(ContainerControl, "TextEditColumnTemplate");
        }

        if (property.PropertyType == typeof(bool))
        {
            return GetTemplate(ContainerControl, "CheckEditColumnTemplate");
        }

        // Nullable booleans get their own template, separate from plain bool.
        if (property.PropertyType == typeof(bool?))
        {
            return GetTemplate(ContainerControl, "CheckEditNullableColumnTemplate");
        }

        if (property.PropertyType == typeof(short) || property.PropertyType == typeof(short?)
            || property.PropertyType == typeof(int) || property.PropertyType == typeof(int?)
            || property.PropertyType == typeof(long) || property.PropertyType == typeof(long?))
        {
            // Integer columns use a combo box when ColumnValueType is an enum, and a spin editor
            // otherwise.
            return GetTemplate(ContainerControl, property.Attribute.ColumnValueType?.IsEnum == true
                    ? "ComboBoxEditColumnTemplate"
                    : "SpinEditColumnTemplate");
        }

        if (property.PropertyType == typeof(float) || property.PropertyType == typeof(float?)
            || property.PropertyType == typeof(double) || property.PropertyType == typeof(double?)
            || property.PropertyType == typeof(decimal) || property.PropertyType == typeof(decimal?))
        {
            return GetTemplate(ContainerControl, "SpinEditFloatColumnTemplate");
        }

        if (property.PropertyType == typeof(DateTime) || property.PropertyType == typeof(DateTime?))
        {
            // A missing StringFormat counts as "{0:d}" and gets the calendar editor; any other
            // format, e.g. "{0:g}", gets the picker editor.
            var stringFormat = property.Attribute.StringFormat ?? "{0:d}";
            return GetTemplate(ContainerControl, stringFormat == "{0:d}" ? "DateEditCalendarColumnTemplate" : "DateEditPickerColumnTemplate");
        }

        if (property.PropertyType == typeof(System.Windows.Media.Imaging.BitmapFrame))
        {
            return GetTemplate(ContainerControl, "ImageEditColumnTemplate");
        }

        if (property.PropertyType == typeof(TnListDaten))
        {
            return GetTemplate(ContainerControl, "RowNumberColumnTemplate");
        }

        // Any remaining type with a ColumnValueType is shown as a combo box; the rest use the
        // default template.
        if (property.Attribute.ColumnValueType != null)
        {
            return GetTemplate(ContainerControl, "ComboBoxEditColumnTemplate");
        }

        return GetTemplate(ContainerControl, "DefaultColumnTemplate");
    }

    private DataTemplate GetTemplate(Control Container, string ResourceKey)
    {
        if (TemplateCacheDic.TryGetValue(ResourceKey, out DataTemplate? template1))
        {
            return template1;
        }

        // FindResource searches the element tree and the application resources and throws if the
        // key is missing, so the null check only catches a resource that exists but holds null.
        var template = (DataTemplate)Container.FindResource(ResourceKey);
        if (template is null)
        {
            throw new ArgumentNullException("Template not found.");
        }

        TemplateCacheDic.Add(ResourceKey, template);
        return template;
    }
}
