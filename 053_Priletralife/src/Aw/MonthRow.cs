/*
 * A header row for one month. Render outlines the left header cell and draws the month-and-year
 * label, using a glyph factory that OnZoomChanged rebuilds. Until a factory exists, Render raises
 * NeedsUpdate to TextUpdate, as the day columns do.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Priletra.life.Aw;

public class MonthRow : DataRow
{
    public DateTime Month;

    private TextToGlyphFactory? GlyphFactory = null;

    public override void OnZoomChanged()
    {
        base.OnZoomChanged();
        if (Grid?.Panel != null && !string.IsNullOrWhiteSpace(MonthYear))
            GlyphFactory = Grid.Panel.GetGlyphFactory(MonthYear, Math.Round(AwTheme.RowHeaderFontSize * ZoomValue), false, double.NaN, true);
    }

    public MonthRow(DateTime Month)
    {
        this.Month = Month;
        // The full month name and four-digit year, in the current culture's format.
        MonthYear = Month.ToString("MMMM yyyy");
        Height = 32;
    }

    public override void Render(int Index, Rect RealRect, Rect CellRect, StreamGeometryContext GeoHeaderLeftContext, List<IGlyphtext> GlyphHeaderDrawing, ref AnwesenheitsPanel.UpdateForm NeedsUpdate)
    {
        GeoHeaderLeftContext.BeginFigure(CellRect.TopLeft, true, false);
        GeoHeaderLeftContext.PolyLineTo([
            CellRect.TopRight,
            CellRect.BottomRight,
            CellRect.BottomLeft,
            CellRect.TopLeft
        ], true, true);

        var GL = GlyphFactory;
        if (GL != null)
        {
            // The label starts 15 zoomed units from the left, for example 30.5 at zoom 2. It is
            // centred vertically using the row's Height rather than RealRect's height.
            GlyphHeaderDrawing.Add(GL.BuildGlyphRun(AwTheme.RowHeaderForeground,
                        CellRect,
                        new Point(
                            Math.Floor(15 * ZoomValue) + .5,
                            Math.Floor(RealRect.Bottom - (Height - GL.Size.Height) / 2) - .5)));
        }
        else if (NeedsUpdate < AnwesenheitsPanel.UpdateForm.TextUpdate)
            NeedsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;
    }
}
