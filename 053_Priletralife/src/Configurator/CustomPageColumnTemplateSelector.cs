/*
 * Chooses a table column's cell template from resources keyed by type.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator;

public class CustomPageColumnTemplateSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        var column = (TableColumnModel)item;

        var tool = column.Tool;

        // A choosing textbox that shows display text uses the TextboxWithChoosingTool key, other
        // tools use their own type, and columns without a tool use the column type. A miss falls
        // back to the ToolBase template, which must exist because FindResource throws otherwise.
        return (tool is TextboxWithChoosingTool && tool.UseDisplayText
                   ? (DataTemplate)((Control)container).TryFindResource(typeof(TextboxWithChoosingTool))
                   : tool != null
                       ? (DataTemplate)((Control)container).TryFindResource(tool.GetType())
                       : (DataTemplate)((Control)container).TryFindResource(column.GetType())) ??
               (DataTemplate)((Control)container).FindResource(typeof(ToolBase));
    }
}
