/*
 * A content control that shows one day cell of the vacancy grid. When its value changes, it picks
 * a DataTemplate keyed by the cell's CellState from a shared resource dictionary. Once layout has
 * run, it passes its rendered width back to the cell data so that partial days can be drawn to
 * scale. Empty cells and states with no template leave the control blank.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Raldero.Components.Containers;
using Raldero.Components.VacancyControl.Data;
using Raldero.Components.VacancyControl.Enums;
namespace Raldero.Components.VacancyControl.Controls;

public class VacancyCellControl : TemplatedValueControl
{
    static VacancyCellControl()
    {
        // The dictionary is loaded once for all instances. Its keys must be CellState values,
        // because ApplyTemplate indexes it with the state directly.
        Templates = new ResourceDictionary()
        {
            Source = new Uri("/Priletra.life.Components;component/Themes/VacancyControl/CellTemplates.xaml",
                UriKind.RelativeOrAbsolute)
        };
    }
    private static readonly ResourceDictionary Templates;

    protected override void EvaluateContentTemplate(object oldValue, object newValue)
    {
        if (Equals(oldValue, newValue))
            return;

        // Empty cells, and values that are not VacancyCellData, clear any template and content
        // that are already set. Equal old and new values skip all work.
        if (Value is VacancyCellData cellData && cellData.State != CellState.Empty)
            ApplyTemplate(cellData);
        else if (ContentTemplate != null || Content != null)
        {
            ContentTemplate = null;
            Content = null;
        }
    }

    private void ApplyTemplate(VacancyCellData cellData)
    {
        // A state with no DataTemplate in the dictionary gives null here, and the control then
        // shows nothing.
        ContentTemplate = Templates[cellData.State] as DataTemplate;
        if (this.ContentTemplate == null)
        {
            this.Content = null;
            return;
        }

        this.Content = cellData;
        // Queued at Normal priority so that it runs after the content change has been laid out and
        // ActualWidth reflects the new template. A synchronous read could still see the old width.
        this.Dispatcher.BeginInvoke(
            new Action(() =>
            {
                _ = this.ActualWidth;
                cellData.ApplyRelativeCellFillWidth(this.ActualWidth);
            }),
            DispatcherPriority.Normal);
    }
}
