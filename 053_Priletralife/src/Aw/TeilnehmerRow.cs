/*
 * Draws the left header cell of a participant row: a closed outline, a right-aligned running index
 * with a dot, and the row's Name beside it. OnZoomChanged caches a number factory, the width of
 * the widest index for the grid's row count, and a name factory clipped to the space left in
 * BezeichnungWidth. Render only reads these cached values and raises NeedsUpdate to TextUpdate
 * while a factory is still missing.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows;
using System.Windows.Media;
using Priletra.life.Aw.UserControls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Aw.AnwesenheitsPanel;

namespace Priletra.life.Aw;

public class TeilnehmerRow : DataRow
{
   public int? FreezeDay { get; set; }

   public ZeitraumType FörderZeitraum { get; set; }
   internal int? AuftragID;
   public int TvID;
   public int PersonID;
   public DateTime? Geburtsdatum { get; set; }
   public int? DebitorID { get; set; }

   private double IndexWidth;
   private NumberToGlyphFactory NumberGlyphFactory;
   private TextToGlyphFactory GlyphFactory;

   internal AnwesenheitTn[] oldAW;

   public override void OnZoomChanged()
   {
      base.OnZoomChanged();

      if (Grid?.Panel is not null && !string.IsNullOrWhiteSpace(Name))
      {
         double FontSize = Math.Round(AwTheme.RowHeaderFontSize * ZoomValue);
         NumberGlyphFactory = Grid.Panel.GetNumberGlyphFactory(FontSize, false);

         // The width is measured for Grid.Rows.Length, the largest index, so all indexes share one
         // column. For example, with 120 rows it is measured as "120." with its dot.
         IndexWidth = NumberGlyphFactory.WidthOfNumberWithDot(Grid.Rows.Length);

         // The name may be at most BezeichnungWidth minus the index column minus 19 zoomed units
         // wide. A width of 200, an index width of 30 and zoom 1 leave 151.
         GlyphFactory = Grid.Panel.GetGlyphFactory(Name, FontSize, false, Grid.BezeichnungWidth - (IndexWidth + 19 * ZoomValue));
      }
   }

   public TeilnehmerRow(int TvID) : base()
   {
      this.TvID = TvID;
      // This is an unzoomed height, and Render centres the name vertically against this Height
      // rather than against RealRect.Height.
      this.Height = 32;
   }
   public override void Render(int Index,
                               Rect RealRect, Rect CellRect,
                               StreamGeometryContext GeoHeaderLeftContext,
                               List<IGlyphtext> GlyphHeaderDrawing,
                               ref UpdateForm NeedsUpdate)
   {
      // Header links
      GeoHeaderLeftContext.BeginFigure(CellRect.TopLeft, true, false);
      GeoHeaderLeftContext.PolyLineTo(new[] { CellRect.TopRight, CellRect.BottomRight, CellRect.BottomLeft, CellRect.TopLeft }, true, true);

      double IndexWidth = this.IndexWidth;

      TextToGlyphFactory Factory = GlyphFactory;

      NumberToGlyphFactory NumberFactory = NumberGlyphFactory;

      if (NumberFactory != null)
      {
         GlyphHeaderDrawing.Add(NumberFactory.BuildNumberWithDotGlyphRun(Index,
                                                                         AwTheme.RowHeaderForeground,
                                                                         CellRect,
                                                                         Size => new Point(Math.Floor(IndexWidth + 9 * ZoomValue - Size.Width),
                                                                                              Math.Floor(RealRect.Top + RealRect.Height - (RealRect.Height - Size.Height) / 2.0))));

         if (Factory != null)
         {
            GlyphHeaderDrawing.Add(Factory.BuildGlyphRun(AwTheme.RowHeaderForeground,
                                                         CellRect,
                                                         new Point(Math.Floor(RealRect.Left + IndexWidth + 15 * ZoomValue),
                                                                   Math.Floor(RealRect.Bottom - (Height - Factory.Size.Height) / 2))));
         }
         else
         {
            if (!string.IsNullOrWhiteSpace(Name) && NeedsUpdate < UpdateForm.TextUpdate)
            {
               NeedsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;
            }
         }
      }
      else
      {
         // Without a number factory, a text pass is requested even when Name is blank, unlike the
         // inner branch.
         if (NeedsUpdate < UpdateForm.TextUpdate)
         {
            NeedsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;
         }
      }
   }
}
