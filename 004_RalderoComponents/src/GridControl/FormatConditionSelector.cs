/*
 * Picks the editor template for a format condition. A model with an Expression gets
 * ExpressionTemplate, a model without one gets FormatTemplate, and any item that is not a
 * FormatConditionModel gets null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.GridControl
{
    public class FormatConditionSelector : DataTemplateSelector
    {
        public DataTemplate ExpressionTemplate { get; set; }
        public DataTemplate FormatTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var model = item as FormatConditionModel;
            if (model == null) return null;
            if (model.Expression == null) return this.FormatTemplate;
            return this.ExpressionTemplate;
        }
    }
}
