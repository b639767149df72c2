/*
 * Chooses the grid cell template for an assignment's date value according to its resource's time
 * unit. Day-based resources get DayDataTemplate and every other unit gets TimeDataTemplate. Each
 * template is looked up from the container's resources the first time it is needed and then kept
 * in a field. Cells that are not assignment rows fall back to the base selector.
 */
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using OrgaVM = Priletra.life.Content.Orga.Ressourcen.ViewModels;

namespace Priletra.life.Content.Orga.Ressourcen.Helper
{
    public class DynamicDateTimeTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// A cache filled on first use. A lookup that yields null is not stored, so it is tried
        /// again next time.
        /// </summary>
        DataTemplate DayTemplate;
        DataTemplate TimeTemplate;

        /// <summary>
        /// Wählt die passende Template für die Ressourcenzeitdaten aus
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is EditGridCellData editGridCellData)
            {
                if (editGridCellData.Row is OrgaVM.AssignmentViewModel row)
                {
                    if (container is FrameworkElement element)
                    {
                        // Only the Day unit gets its own template. Any other time unit uses the
                        // time template.
                        switch (row.Resource.Type.TimeUnit)
                        {
                            case Raldero.Enums.ResourceTimeUnit.Day:
                                return DayTemplate ?? (DayTemplate = GetDataTemplate("DayDataTemplate", element));
                            default:
                                return TimeTemplate ?? (TimeTemplate = GetDataTemplate("TimeDataTemplate", element));
                        }
                    }
                }
            }

            return base.SelectTemplate(item, container);
        }

        private DataTemplate GetDataTemplate(string name, FrameworkElement container)
        {
            // FindResource searches upward from the cell element and throws if the key is missing.
            // A resource that is not a DataTemplate becomes null.
            return container.FindResource(name) as DataTemplate;
        }
    }
}
