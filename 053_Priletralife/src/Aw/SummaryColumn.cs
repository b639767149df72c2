/*
 * Draws one summary cell of the attendance grid: a closed outline of the cell and, when a glyph
 * factory exists, the Summe text centred in the visible rectangle. OnZoomChanged builds that
 * factory from Summe at a font size scaled by the grid zoom, and Render only reads it. Text
 * therefore appears only after a zoom pass has run with a panel attached and a non-blank Summe.
 * Until then Render raises NeedsUpdate to ask for a text pass.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Priletra.life.Aw.Model;
using Priletra.life.Aw.UserControls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Aw.AnwesenheitsPanel;

namespace Priletra.life.Aw;

/// <summary>
/// Summenspalte
/// </summary>
public class SummaryColumn : DataColumn
{
   public string             Summe;

   public override   string   ToolTip2 { get; set; } = "Monatswert";

   public string             DayString { get; set; }

   public DateTime?          ColumnDate { get; set; }
       
   /// <summary>
   /// Status and Zeitraum return null for every instance of this column.
   /// </summary>
   public string             Status => null;

   public ZeitraumType       Zeitraum => null;

   public bool               IsReadOnlyAGH { get; set; }

   public bool               IsReadOnlyPage => Grid.IsReadOnly;

   public double             ZoomValue => AnwesenheitsGrid.ZoomValue;

   public IEnumerable<int>   Keys = Array.Empty<int>();

   private TextToGlyphFactory GlyphFactory;


   public SummaryColumn(string Summe, string ToolTip, IEnumerable<int> Keys)
   {
      this.ToolTip    = ToolTip;
      this.Summe      = Summe;
      this.Keys       = Keys;
      Width           = 50;
   }

   public override void OnZoomChanged()
   {
      if (Grid?.Panel is not null && !string.IsNullOrWhiteSpace(Summe))
      {
         // The font size is rounded to whole units. For example, header size 12 at zoom 1.25 gives
         // 15.
         GlyphFactory = Grid.Panel.GetGlyphFactory(Summe, Math.Round(AwTheme.ColumnHeaderFontSize * ZoomValue));
      }
   }

   public override void Render(Rect RealRect, Rect CellRect, DrawContext DrawContext, bool PlanungsMode, bool ShowFullDate, ref UpdateForm NeedsUpdate)
   {
      // The field is read once so that the null check and the glyph build use the same factory,
      // even if OnZoomChanged replaces it in between.
      TextToGlyphFactory Factory = GlyphFactory;

      StreamGeometryContext Context = DrawContext.Hud.Context;

      Context.BeginFigure(CellRect.TopLeft, true, false);
      Context.PolyLineTo(new[] { CellRect.TopRight, CellRect.BottomRight, CellRect.BottomLeft, CellRect.TopLeft }, true, true);

      if (Factory != null)
      {
         // x is floor(Left + (Width − text width) / 2) − 0.5. For example, Left 100, Width 50 and
         // a text 20 wide give 114.5. y is measured from the bottom edge the same way.
         DrawContext.HudTexte.Add(Factory.BuildGlyphRun(PlanungsMode ? AwTheme.ColumnHeaderPlanForeground : AwTheme.ColumnHeaderForeground, CellRect, new Point(Math.Floor(RealRect.Left  + (RealRect.Width  - Factory.Size.Width)  / 2) - 0.5, 
                                                                                                                                                          Math.Floor(RealRect.Bottom - (RealRect.Height - Factory.Size.Height) / 2) - 0.5)));
      }
      else
      {
         // Raises the request only to TextUpdate and never lowers a stronger request
         // that is already pending.
         if (!string.IsNullOrWhiteSpace(Summe) && NeedsUpdate < UpdateForm.TextUpdate)
         {
            NeedsUpdate = UpdateForm.TextUpdate;  // Sollte sich der Text geändert haben aber nicht als Glyph Existieren, zum erzeugen des notwendigen Glyphs einen ReRender anfordern.
         }
      }
   }
}
