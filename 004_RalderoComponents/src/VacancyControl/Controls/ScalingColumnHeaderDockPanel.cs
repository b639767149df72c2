/*
 * Subclasses the grid library's column header dock panel, and both layout passes pass straight
 * through to the base panel. A private helper gets the panel's visible size. It uses the bounds of
 * the layout clip when WPF has clipped the panel, and the full actual size otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Grid;
namespace Raldero.Components.VacancyControl.Controls;

public class ScalingColumnHeaderDockPanel : ColumnHeaderDockPanel
{
    public ScalingColumnHeaderDockPanel() : base()
    {
    }

    private Size GetVisibleSize()
    {
        var panel = this;
        var clipBounds = LayoutInformation.GetLayoutClip(panel)?.Bounds;
        if (clipBounds == null)
            return new Size(panel.ActualWidth, panel.ActualHeight);
        return new Size(clipBounds.Value.Width, clipBounds.Value.Height);
    }

    protected override Size MeasureOverride(Size constraint)
    {
        return base.MeasureOverride(constraint);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        return base.ArrangeOverride(finalSize);
    }
}
