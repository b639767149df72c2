/*
 * Chooses the row template in a DevExpress grid of HubItemViewModel rows: planning steps, goal
 * agreements and fine goals get ParentTemplate, and every other wrapped item gets DokuTemplate.
 */
using DevExpress.Xpf.Grid;
using Priletra.life.Content.Doku.Overview.ViewModels;
using Priletra.life.Content.Ziele;
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Content.Doku.Feinziele.ViewModels;

namespace Priletra.life.Content.Doku.Overview.Helpers
{
    public class RowTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ParentTemplate { get; set; }
        public DataTemplate DokuTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is RowData row && row.Row is HubItemViewModel hubItem)
            {
                var data = hubItem.Data;

                if (data is PlanungsschrittViewModel || data is ZielvereinbarungViewModel || data is FeinzielViewModel)
                    return ParentTemplate;

                return DokuTemplate;
            }

            // Rows that are not HubItemViewModel go to the WPF base selector, which returns null
            // so the grid uses its default.
            return base.SelectTemplate(item, container); // fallback
        }


    }
}
