/*
 * A spacer column of caller-chosen width that only draws its cell outline. It has no text, so
 * Render never touches NeedsUpdate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Aw;

public class EmptyColumn : DataColumn
{
    public EmptyColumn(double width)
    {
        Width = width;
    }

    public string? Status { get => null; }
    public data.ValueTypeClasses.ZeitraumType? Zeitraum { get => null; }
    public bool IsReadOnlyAGH { get; set; } = false;
    public bool IsReadOnlyPage { get => Grid.IsReadOnly; }
    public double ZoomValue => AnwesenheitsGrid.ZoomValue;

    public override void Render(Rect RealRect, Rect CellRect, DrawContext DrawContext,
        bool PlanungsMode, bool ShowFullDate, ref AnwesenheitsPanel.UpdateForm NeedsUpdate)
    {
        var Context = DrawContext.Hud.Context;
        // Traces the cell border as one filled figure that returns to its start point.
        Context.BeginFigure(CellRect.TopLeft, true, false);
        Context.PolyLineTo([
            CellRect.TopRight,
            CellRect.BottomRight,
            CellRect.BottomLeft,
            CellRect.TopLeft
        ], true, true);
    }
}
