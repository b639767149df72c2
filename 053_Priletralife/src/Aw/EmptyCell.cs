/*
 * A placeholder cell that carries the same descriptive properties as other cells but draws nothing
 * and offers no context-menu entries. Status and Zeitraum always return null. The read-only and
 * zoom values come from the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Aw;

public class EmptyCell : DataCell
{
    public string? Name { get; set; }
    public string? Auftrag { get; set; }
    public string? MonthYear { get; set; }
    public string? DayString { get; set; }
    public DateTime? ColumnDate { get; set; }
    public string? Datum { get; set; }
    public string? Feiertag { get; set; }
    public string? AnwesenheitsBezeichnung { get; set; }
    public string? PlanungsBezeichnung { get; set; }
    public string? AnwesenheitsBezeichnung2 { get; set; }
    public string? PlanungsBezeichnung2 { get; set; }
    public string? Anhörung { get; set; }
    public bool offDay { get; set; }
    public bool IsReadOnlyTime { get; set; }
    public bool IsReadOnlyFreeze { get; set; }
    public string? Status { get => null; }
    public data.ValueTypeClasses.ZeitraumType? Zeitraum { get => null; }
    public bool IsReadOnlyAGH { get; set; } = false;
    public bool IsReadOnlyPage { get => Grid.IsReadOnly; }
    public double ZoomValue => AnwesenheitsGrid.ZoomValue;

    #region Cell Framework

    /// <summary>
    /// Unlike the column types, this Render draws no outline and never requests a text update.
    /// </summary>
    public override void Render(Rect RealRect, Rect CellRect, DrawContext DrawContext,
        bool PlanungsMode, bool ShowPlanningMode, ref AnwesenheitsPanel.UpdateForm NeedsUpdate)
    {
    }

    /// <summary>
    /// Returns an empty collection expression, so the menu gets no entries from this cell.
    /// </summary>
    public override IEnumerable<FrameworkElement> RightContextMenuItems { get => []; }

    #endregion
}
