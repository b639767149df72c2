/*
 * A table column whose header shows the day number as two digits. Render draws the cell outline,
 * then centres the day text using a glyph factory that OnZoomChanged builds and caches. If no
 * factory exists yet, Render raises NeedsUpdate to TextUpdate instead, so a later pass can draw
 * the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Aw;

public class DayColumn : DataColumn
{
    public int Day;
    public string? Status { get => null; }
    public data.ValueTypeClasses.ZeitraumType? Zeitraum { get => null; }
    public bool IsReadOnlyAGH { get; set; } = false;
    public bool IsReadOnlyPage { get => Grid.IsReadOnly; }
    public string? DayString { get; set; }
    public DateTime? ColumnDate { get; set; }
    public double ZoomValue => AnwesenheitsGrid.ZoomValue;

    private TextToGlyphFactory? GlyphFactory = null;

    public DayColumn(int Day)
    {
        this.Day = Day;
        // Day 7 becomes "07". OnZoomChanged turns this string into glyphs.
        DayString = Day.ToString("00");
        Width = 50;
    }

    public override void OnZoomChanged()
    {
        // The font size scales with zoom and is rounded to a whole value. For example, a header
        // size of 12 at zoom 1.25 gives 15.
        if (Grid?.Panel != null && !string.IsNullOrWhiteSpace(DayString))
            GlyphFactory = Grid.Panel.GetGlyphFactory(DayString, Math.Round(AwTheme.ColumnHeaderFontSize * ZoomValue), true, double.NaN, true);
    }

    public override void Render(Rect RealRect, Rect CellRect, DrawContext DrawContext,
        bool PlanungsMode, bool ShowFullDate, ref AnwesenheitsPanel.UpdateForm NeedsUpdate)
    {
        // The field is read once into a local, so the null check and the glyph run below use the
        // same instance.
        var GL = GlyphFactory;
        var Context = DrawContext.Hud.Context;
        Context.BeginFigure(CellRect.TopLeft, true, false);
        Context.PolyLineTo([
            CellRect.TopRight,
            CellRect.BottomRight,
            CellRect.BottomLeft,
            CellRect.TopLeft
        ], true, true);

        // X centres the text in RealRect. Y places the baseline half the spare height above the
        // bottom. Both are floored and shifted by half a pixel. Without glyphs, the update level
        // is only ever raised here, never lowered.
        if (GL != null)
        {
            DrawContext.HudTexte.Add(GL.BuildGlyphRun(PlanungsMode
                        ? AwTheme.ColumnHeaderPlanForeground
                        : AwTheme.ColumnHeaderForeground,
                        CellRect,
                        new Point(
                            Math.Floor(RealRect.Left + (RealRect.Width - GL.Size.Width) / 2) - .5,
                            Math.Floor(RealRect.Bottom - (RealRect.Height - GL.Size.Height) / 2) - .5)));
        }
        else if (NeedsUpdate < AnwesenheitsPanel.UpdateForm.TextUpdate)
            NeedsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;
    }
}
