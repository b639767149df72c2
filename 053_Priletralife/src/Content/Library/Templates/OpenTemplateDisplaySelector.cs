/*
 * Picks the cell template for a DevExpress tree-list row by the row's view model type. Group rows
 * get the group item template and template rows get the item template; the template resources are
 * looked up from the container upward. Any other row falls back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life.Content.Library.Templates
{
    public class OpenTemplateDisplaySelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object Item, DependencyObject Container)
        {
            var src = (FrameworkElement)Container;
            // The cast to EditGridCellData throws for any other item type. Row is the bound view
            // model that decides the template.
            var item = ((EditGridCellData)Item).Row;            

            if (item is TemplateGroupViewModel)
            {
                return (DataTemplate)src.FindResource("TreeListTemplateGroupItemTemplate");
            }
            else if (item is TemplateViewModel)
            {
                return (DataTemplate)src.FindResource("TreeListTemplateItemTemplate");
            }
            else
            {
                return base.SelectTemplate(Item, Container);
            }
        }
    }
}
