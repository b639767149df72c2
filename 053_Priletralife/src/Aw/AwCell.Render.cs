/*
 * Draws one attendance-grid cell by appending figures to the shared geometry streams and glyph-run
 * list of a DrawContext, so cells that use the same brush are batched together. Render first lays
 * down the base fill for a weekday, weekend or holiday, then the out-of-period and read-only
 * overlays, then the remarks triangle. After that it draws either the attendance keys or the
 * planning keys, each followed by a time box. Half days split the cell along a diagonal that
 * Diagonale takes from the unclipped RealRect and clips to the visible CellRect. When a key has a
 * symbol but its glyph factory is still null, NeedsUpdate is raised so the caller can build the
 * text later.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Priletra.life.Pages.Anwesenheit;

using ColorHelper = Raldero.Components.Media.ColorHelper;

namespace Priletra.life.Aw
{
	public partial class AwCell : DataCell, System.ComponentModel.INotifyPropertyChanged, IAnwesenheitsCell
	{
		/// <summary>
		/// RealRect is the cell's full, unclipped extent and CellRect the visible part of it.
		/// Shapes derived from RealRect are clipped against CellRect. NeedsUpdate is only raised
		/// here, never lowered. Every path through the attendance branch ends in a return, so the
		/// planning branch runs only in planning mode or when the cell has no attendance key.
		/// </summary>
		public override void Render(Rect RealRect, Rect CellRect, DrawContext DrawContext, bool PlannungsMode, bool ShowPlanningMode, ref AnwesenheitsPanel.UpdateForm NeedsUpdate)
		{
			KeyFactoryDictionary factAwPrim = FactAwPrim;
			KeyFactoryDictionary factAwSek = FactAwSek;
			KeyFactoryDictionary factPlanPrim = FactPlanPrim;
			KeyFactoryDictionary factPlanSek = FactPlanSek;
			NumberToGlyphFactory zahlenFactory = NumberGlyphFactory;
			// Theme heights are in unzoomed units and are scaled by lastzoom. For example, a
			// 10-unit time box at zoom 1.5 takes 15 units.
			double zeitBoxHoehe = AwTheme.ZeitBoxHeight * lastzoom;
			double bemerkungenHoehe = AwTheme.BemerkungenHeight * lastzoom;
			StreamGeometryContext wochenende = DrawContext.Wochenende.Context;
			StreamGeometryContext arbeitstag = DrawContext.Arbeitstag.Context;
			StreamGeometryContext ausserhalbFoerderzeitraum = DrawContext.AusserhalbFörderzeitraum.Context;
			StreamGeometryContext schreibgeschuetzt = DrawContext.Schreibgeschützt.Context;
			// zeitBoxFehl and zeitBoxAw are both taken from the ZeitBox stream, so every time-box
			// figure lands in the same geometry.
			StreamGeometryContext zeitBoxFehl = DrawContext.ZeitBox.Context;
			StreamGeometryContext zeitBoxAw = DrawContext.ZeitBox.Context;
			StreamGeometryContext bemerkungen = DrawContext.ContentBemerkungen.Context;
			List<IGlyphtext> texte = DrawContext.ContentTexte;

			// If the column is neither a DatumsColumn nor a DayColumn in a MonthRow, datum stays
			// default(DateTime), which is a Monday and so counts as a working day. Day is 1-based,
			// so day 1 yields Month itself.
			DateTime datum = default;
			if (Column is DatumsColumn datumsColumn)
				datum = datumsColumn.ColumnDate;
			else if (Column is DayColumn dayColumn && Row is MonthRow monthRow)
				datum = monthRow.Month.AddDays(dayColumn.Day - 1);

			// The corners are listed clockwise from the top right. FillCell starts its figure at
			// the top left and closes through these points back to it.
			Point[] zellenEcken = { CellRect.TopRight, CellRect.BottomRight, CellRect.BottomLeft, CellRect.TopLeft };
			bool istWochenende = datum.DayOfWeek == DayOfWeek.Sunday || datum.DayOfWeek == DayOfWeek.Saturday;

			// Grundfläche der Zelle
			FillCell(istWochenende || IstFeiertag ? wochenende : arbeitstag);
			// offDay and IsReadOnly each add another full-cell figure on top of the base fill, so
			// one cell can appear in up to three of these streams.
			if (offDay)
				FillCell(ausserhalbFoerderzeitraum);
			if (IsReadOnly)
				FillCell(schreibgeschuetzt);

			// Dreieck oben rechts für Bemerkungen
			if (HasBemerkungen && RealRect.Right - bemerkungenHoehe < CellRect.Right && RealRect.Top + bemerkungenHoehe > CellRect.Top)
			{
				// The triangle is added only when it reaches into the visible part of the cell. It
				// is inset one unit from the top and right edges and runs from (Right - h, Top +
				// 1) to (Right - 1, Top + 1) to (Right - 1, Top + h).
				bemerkungen.BeginFigure(new Point(RealRect.Right - bemerkungenHoehe, RealRect.Top + 1d), true, false);
				bemerkungen.PolyLineTo(new[] { new Point(RealRect.Right - 1d, RealRect.Top + 1d), new Point(RealRect.Right - 1d, RealRect.Top + bemerkungenHoehe), new Point(RealRect.Right - bemerkungenHoehe, RealRect.Top + 1d) }, true, false);
			}

			// A cell clipped to no more than the grid border thickness in either direction gets
			// only the base fill and the remarks triangle.
			if (CellRect.Height > AwTheme.AnwesenheitsGridBorder.Thickness && CellRect.Width > AwTheme.AnwesenheitsGridBorder.Thickness)
			{
				#region Anwesenheit
				// Outside planning mode, attendance keys take precedence over planning keys. A
				// cell with only the second key set is still drawn as a half day.
				if (!PlannungsMode && (Anwesenheitsschluessel is not null || Anwesenheitsschluessel2 is not null))
				{
					// A second key means half days. Otherwise the else branch uses the first key,
					// which the check above guarantees is non-null.
					if (Anwesenheitsschluessel2 is not null)
					{
						// Halbe Tage: Zelle diagonal teilen
						Rect realRect = RealRect;
						Rect zelle = CellRect;
						if (HasAnwesendStunden || HasFehlStunden)
						{
							// The time box sits at the bottom of the row, so the diagonal is
							// confined to the area above it. For example, a 40-high cell with a
							// 12-high time box splits only its top 28 units. zelle is shortened to
							// match unless that edge is already below the visible bottom.
							realRect.Height = Math.Max(0d, realRect.Height - zeitBoxHoehe);
							if (realRect.Bottom < zelle.Bottom)
								zelle.Height = Math.Max(0d, realRect.Bottom - zelle.Top);
						}
						// Attendance diagonals keep their fractional width and height; only their
						// origin is floored.
						Rect diagonale = Diagonale(realRect, zelle, false);

						if (Anwesenheitsschluessel is not null)
						{
							Color hintergrund = ColorHelper.ConvertFromString(Anwesenheitsschluessel.FarbeHintergrund);
							// Attendance colours are forced opaque, whatever alpha the key's
							// colour string carries.
							hintergrund.A = 255;
							ErsteHaelfte(HintergrundContext(false, hintergrund), zelle, diagonale);
							if (factAwPrim != null)
							{
								SolidColorBrush vordergrund = ThemedBrush(ColorHelper.ConvertFromString(Anwesenheitsschluessel.FarbeVordergrund));
								// First-half text is centred in the left half of the column. With
								// a column width of 40 and a text width of 10, the x offset is (20
								// - 10) / 2 = 5. The offset never drops below 1, even when the
								// text is wider than the half.
								if (HasAnwesendStunden || HasFehlStunden)
									texte.Add(factAwPrim.HalfDayTimeSize.BuildGlyphRun(vordergrund, CellRect, new Point(RealRect.Left + Math.Max(1d, (Column.Width / 2d - factAwPrim.HalfDayTimeSize.Size.Width) / 2d), RealRect.Bottom - zeitBoxHoehe - (Row.Height - zeitBoxHoehe) / 2d - ((Row.Height - zeitBoxHoehe) / 2d - factAwPrim.HalfDayTimeSize.Size.Height) / 2d + AnwesenheitsGrid.ZoomValue + 0.25)));
								else
									texte.Add(factAwPrim.HalfDaySize.BuildGlyphRun(vordergrund, CellRect, new Point(RealRect.Left + Math.Max(1d, (Column.Width / 2d - factAwPrim.HalfDaySize.Size.Width) / 2d), RealRect.Bottom - Row.Height / 2d - (Row.Height / 2d - factAwPrim.HalfDaySize.Size.Height) / 2d + 0.5)));
							}
							else if (!string.IsNullOrWhiteSpace(Anwesenheitsschluessel?.Symbol))
								TextUpdateAnfordern(ref NeedsUpdate);
						}
						else if (ShowPlanningMode && Planungsschluessel is not null)
						{
							Color hintergrund = ColorHelper.ConvertFromString(Planungsschluessel.FarbeHintergrund);
							hintergrund.A = 100;
							ErsteHaelfte(HintergrundContext(false, hintergrund), zelle, diagonale);
							if (factPlanPrim != null)
							{
								Color vordergrund = ColorHelper.ConvertFromString(Planungsschluessel.FarbeVordergrund);
								// Inside the attendance branch PlannungsMode is false, so the
								// planning text here is always drawn at alpha 100, like its
								// background.
								if (!PlannungsMode)
									vordergrund.A = 100;
								if (HasAnwesendStunden || HasFehlStunden)
									texte.Add(factPlanPrim.HalfDayTimeSize.BuildGlyphRun(ThemedBrush(vordergrund), CellRect, new Point(Math.Floor(RealRect.Left + Math.Max(1d, (Column.Width / 2d - factPlanPrim.HalfDayTimeSize.Size.Width) / 2d)), Math.Floor(RealRect.Bottom - zeitBoxHoehe - (Row.Height - zeitBoxHoehe) / 2d - ((Row.Height - zeitBoxHoehe) / 2d - factPlanPrim.HalfDayTimeSize.Size.Height) / 2d + AnwesenheitsGrid.ZoomValue) + 0.25)));
								else
									texte.Add(factPlanPrim.HalfDaySize.BuildGlyphRun(ThemedBrush(vordergrund), CellRect, new Point(RealRect.Left + Math.Max(1d, (Column.Width / 2d - factPlanPrim.HalfDaySize.Size.Width) / 2d), RealRect.Bottom - Row.Height / 2d - (Row.Height / 2d - factPlanPrim.HalfDaySize.Size.Height) / 2d + 0.5)));
							}
							else if (!string.IsNullOrWhiteSpace(Planungsschluessel?.Symbol))
								TextUpdateAnfordern(ref NeedsUpdate);
						}

						// The second half always uses Anwesenheitsschluessel2 and is drawn whether
						// or not the first half has a key.
						Color hintergrund2 = ColorHelper.ConvertFromString(Anwesenheitsschluessel2.FarbeHintergrund);
						hintergrund2.A = 255;
						// The second half goes to the bordered background streams, while the first
						// half goes to the borderless ones.
						StreamGeometryContext zweiteHaelfte = HintergrundContext(true, hintergrund2);
						zweiteHaelfte.BeginFigure(diagonale.BottomLeft, true, false);
						// The outline runs from the diagonal's bottom-left point to its top-right
						// point, then around the right and bottom of zelle, which fills the
						// lower-right triangle.
						zweiteHaelfte.PolyLineTo(new[] { diagonale.TopRight, zelle.TopRight, zelle.BottomRight, zelle.BottomLeft, diagonale.BottomLeft }, true, true);
						if (factAwSek != null)
						{
							SolidColorBrush vordergrund2 = ThemedBrush(ColorHelper.ConvertFromString(Anwesenheitsschluessel2.FarbeVordergrund));
							if (HasAnwesendStunden || HasFehlStunden)
								texte.Add(factAwSek.HalfDayTimeSize.BuildGlyphRun(vordergrund2, CellRect, new Point(RealRect.Left + Column.Width - factAwSek.HalfDayTimeSize.Size.Width - Math.Max(1d, (Column.Width / 2d - factAwSek.HalfDayTimeSize.Size.Width) / 2d), RealRect.Bottom - zeitBoxHoehe - ((Row.Height - zeitBoxHoehe) / 2d - factAwSek.HalfDayTimeSize.Size.Height) / 2d - 3d * AnwesenheitsGrid.ZoomValue - 0.75)));
							else
								texte.Add(factAwSek.HalfDaySize.BuildGlyphRun(vordergrund2, CellRect, new Point(RealRect.Left + Column.Width - factAwSek.HalfDaySize.Size.Width - Math.Max(1d, (Column.Width / 2d - factAwSek.HalfDaySize.Size.Width) / 2d), RealRect.Bottom - (Row.Height / 2d - factAwSek.HalfDaySize.Size.Height) / 2d - 3d * AnwesenheitsGrid.ZoomValue)));
						}
						else if (!string.IsNullOrWhiteSpace(Anwesenheitsschluessel2?.Symbol))
							TextUpdateAnfordern(ref NeedsUpdate);
					}
					else
					{
						// Ganzer Tag
						Color hintergrund = ColorHelper.ConvertFromString(Anwesenheitsschluessel.FarbeHintergrund);
						hintergrund.A = 255;
						// A full-day attendance key fills the whole visible cell in a bordered
						// stream.
						FillCell(HintergrundContext(true, hintergrund));
						if (factAwPrim != null)
						{
							SolidColorBrush vordergrund = ThemedBrush(ColorHelper.ConvertFromString(Anwesenheitsschluessel.FarbeVordergrund));
							if (HasAnwesendStunden || HasFehlStunden)
								texte.Add(factAwPrim.FullDayTimeSize.BuildGlyphRun(vordergrund, CellRect, new Point(RealRect.Left + Math.Max(1d, (Column.Width - factAwPrim.FullDayTimeSize.Size.Width) / 2d), RealRect.Bottom - zeitBoxHoehe - (Row.Height - zeitBoxHoehe - factAwPrim.FullDayTimeSize.Size.Height) / 2d)));
							else
								texte.Add(factAwPrim.FullDaySize.BuildGlyphRun(vordergrund, CellRect, new Point(RealRect.Left + Math.Max(1d, (Column.Width - factAwPrim.FullDaySize.Size.Width) / 2d), RealRect.Bottom - (Row.Height - factAwPrim.FullDaySize.Size.Height) / 2d - 2d * AnwesenheitsGrid.ZoomValue)));
						}
						else if (!string.IsNullOrWhiteSpace(Anwesenheitsschluessel?.Symbol))
							TextUpdateAnfordern(ref NeedsUpdate);
					}

					// Without the number factory, no time box is drawn and a text update is
					// requested instead.
					if (zahlenFactory == null)
					{
						TextUpdateAnfordern(ref NeedsUpdate);
						return;
					}
					// Stops here when the time box's top edge is not above the visible bottom,
					// meaning it is scrolled out, or when there are no hours to show.
					if (!(RealRect.Bottom - zeitBoxHoehe < CellRect.Bottom) || !HasAnwesendStunden && !HasFehlStunden)
						return;

					// Zeitbox mit Anwesend- bzw. Fehlstunden
					Rect innen = InnenRect();
					// The text is skipped once yPos lies a full glyph height or more below the
					// inner bottom. For example, with an inner bottom of 100 and a glyph height of
					// 10, the text is dropped from yPos 110 on.
					double textUnterkante = innen.Bottom + zahlenFactory.Size.Height;
					double yPos = Math.Floor(RealRect.Bottom - AnwesenheitsGrid.ZoomValue) - 1d;
					// boxOben clamps the top of the time box into the cell's visible vertical
					// range.
					double boxOben = Math.Max(Math.Min(RealRect.Bottom - zeitBoxHoehe, CellRect.Bottom), CellRect.Top);
					bool textPasst = yPos < textUnterkante;
					if (HasAnwesendStunden && HasFehlStunden)
					{
						// With both kinds of hours, the box is split at the middle of RealRect,
						// clamped into CellRect. Missing hours go in the left half and attended
						// hours in the right half.
						double cellHalfWidth = RealRect.Width / 2d;
						double mitte = Math.Min(Math.Max(RealRect.Left + cellHalfWidth, CellRect.Left), CellRect.Right);
						// Each figure strokes only its top edge. The remaining edges are added
						// with isStroked false, so they only close the fill.
						zeitBoxFehl.BeginFigure(new Point(innen.Left, boxOben), true, false);
						zeitBoxFehl.LineTo(new Point(mitte, boxOben), true, false);
						zeitBoxFehl.PolyLineTo(new[] { new Point(mitte, innen.Bottom), innen.BottomLeft, new Point(innen.Left, boxOben) }, false, false);
						zeitBoxAw.BeginFigure(new Point(mitte, boxOben), true, false);
						zeitBoxAw.LineTo(new Point(innen.Right, boxOben), true, false);
						zeitBoxAw.PolyLineTo(new[] { innen.BottomRight, new Point(mitte, innen.Bottom), new Point(mitte, boxOben) }, false, false);
						if (textPasst)
						{
							texte.Add(zahlenFactory.BuildTimeByMinutesGlyphRun(FehlMinuten, AwTheme.ZeitBoxFehlZeit, CellRect, groesse => new Point(RealRect.Left + (cellHalfWidth - groesse.Width) / 2d, yPos), false));
							texte.Add(zahlenFactory.BuildTimeByMinutesGlyphRun(AwMinuten, AwTheme.ZeitBoxAwZeit, CellRect, groesse => new Point(RealRect.Left + cellHalfWidth + (cellHalfWidth - groesse.Width) / 2d + AnwesenheitsGrid.ZoomValue, yPos), false));
						}
						return;
					}

					// With a single kind of hours, one full-width box and one centred text are
					// drawn in its colour.
					int minuten = HasAnwesendStunden ? AwMinuten : FehlMinuten;
					Brush zeitFarbe = HasAnwesendStunden ? AwTheme.ZeitBoxAwZeit : AwTheme.ZeitBoxFehlZeit;
					StreamGeometryContext zeitBox = HasAnwesendStunden ? zeitBoxAw : zeitBoxFehl;
					zeitBox.BeginFigure(new Point(innen.Left, boxOben), true, false);
					zeitBox.LineTo(new Point(innen.Right, boxOben), true, false);
					zeitBox.PolyLineTo(new[] { innen.BottomRight, innen.BottomLeft, new Point(innen.Left, boxOben) }, false, false);
					if (textPasst)
						texte.Add(zahlenFactory.BuildTimeByMinutesGlyphRun(minuten, zeitFarbe, CellRect, groesse => new Point(RealRect.Left + (Column.Width - groesse.Width) / 2d + AnwesenheitsGrid.ZoomValue, yPos), false));
					return;
				}
				#endregion Anwesenheit

				#region Planung
				// This branch is reached in planning mode, or when ShowPlanningMode is set and the
				// cell carries only planning keys.
				if ((PlannungsMode || ShowPlanningMode) && (Planungsschluessel is not null || Planungsschluessel2 is not null))
				{
					// mitStunden decides whether space is reserved for a time box. That is the
					// case for attendance hours outside planning mode, or for plan hours when
					// planning mode is on or the cell has no attendance key. The second part is
					// the same condition that draws the plan time box further down.
					bool mitStunden = !PlannungsMode && (HasAnwesendStunden || HasFehlStunden) || HasPlanStunden && (PlannungsMode || Anwesenheitsschluessel is null && Anwesenheitsschluessel2 is null);
					if (Planungsschluessel2 is not null)
					{
						// Halbe Tage: Zelle diagonal teilen
						Rect realRect = RealRect;
						Rect zelle = CellRect;
						if (mitStunden)
						{
							realRect.Height = Math.Max(0d, realRect.Height - zeitBoxHoehe);
							if (realRect.Bottom < zelle.Bottom)
								zelle.Height = Math.Max(0d, realRect.Bottom - zelle.Top);
						}
						// Planning diagonals are floored in all four values, unlike the attendance
						// ones.
						Rect diagonale = Diagonale(realRect, zelle, true);

						if (Planungsschluessel is not null)
						{
							Color hintergrund = ColorHelper.ConvertFromString(Planungsschluessel.FarbeHintergrund);
							// The first planning half is opaque in planning mode and uses alpha
							// 100 outside it.
							hintergrund.A = PlannungsMode ? (byte)255 : (byte)100;
							ErsteHaelfte(HintergrundContext(false, hintergrund), zelle, diagonale);
							if (factPlanPrim != null)
							{
								Color vordergrund = ColorHelper.ConvertFromString(Planungsschluessel.FarbeVordergrund);
								if (!PlannungsMode)
									vordergrund.A = 100;
								if (mitStunden)
									texte.Add(factPlanPrim.HalfDayTimeSize.BuildGlyphRun(ThemedBrush(vordergrund), CellRect, new Point(Math.Floor(RealRect.Left + Math.Max(1d, (Column.Width / 2d - factPlanPrim.HalfDayTimeSize.Size.Width) / 2d)), Math.Floor(RealRect.Bottom - zeitBoxHoehe - (Row.Height - zeitBoxHoehe) / 2d - ((Row.Height - zeitBoxHoehe) / 2d - factPlanPrim.HalfDayTimeSize.Size.Height) / 2d + AnwesenheitsGrid.ZoomValue) + 0.25)));
								else
									texte.Add(factPlanPrim.HalfDaySize.BuildGlyphRun(ThemedBrush(vordergrund), CellRect, new Point(Math.Floor(RealRect.Left + Math.Max(1d, (Column.Width / 2d - factPlanPrim.HalfDaySize.Size.Width) / 2d)), Math.Floor(RealRect.Bottom - Row.Height / 2d - (Row.Height / 2d - factPlanPrim.HalfDaySize.Size.Height) / 2d) + 0.5)));
							}
							else if (!string.IsNullOrWhiteSpace(Planungsschluessel?.Symbol))
								TextUpdateAnfordern(ref NeedsUpdate);
						}

						Color hintergrund2 = ColorHelper.ConvertFromString(Planungsschluessel2.FarbeHintergrund);
						// In planning mode, the second half and full-day planning fills use alpha
						// 150 rather than the first half's 255.
						hintergrund2.A = PlannungsMode ? (byte)150 : (byte)100;
						StreamGeometryContext zweiteHaelfte = HintergrundContext(true, hintergrund2);
						zweiteHaelfte.BeginFigure(diagonale.BottomLeft, true, false);
						// This outline also passes CellRect.BottomRight, so the right edge runs to
						// the full cell bottom even when zelle was shortened for the time box.
						zweiteHaelfte.PolyLineTo(new[] { diagonale.TopRight, zelle.TopRight, CellRect.BottomRight, zelle.BottomRight, zelle.BottomLeft, diagonale.BottomLeft }, true, true);
						if (factPlanSek != null)
						{
							Color vordergrund2 = ColorHelper.ConvertFromString(Planungsschluessel2.FarbeVordergrund);
							if (!PlannungsMode)
								vordergrund2.A = 100;
							if (mitStunden)
								texte.Add(factPlanSek.HalfDayTimeSize.BuildGlyphRun(ThemedBrush(vordergrund2), CellRect, new Point(Math.Floor(RealRect.Left + Column.Width - factPlanSek.HalfDayTimeSize.Size.Width - Math.Max(1d, (Column.Width / 2d - factPlanSek.HalfDayTimeSize.Size.Width) / 2d)), Math.Floor(RealRect.Bottom - zeitBoxHoehe - ((Row.Height - zeitBoxHoehe) / 2d - factPlanSek.HalfDayTimeSize.Size.Height) / 2d - 3d * AnwesenheitsGrid.ZoomValue) - 0.75)));
							else
								texte.Add(factPlanSek.HalfDaySize.BuildGlyphRun(ThemedBrush(vordergrund2), CellRect, new Point(Math.Floor(RealRect.Left + Column.Width - factPlanSek.HalfDaySize.Size.Width - Math.Max(1d, (Column.Width / 2d - factPlanSek.HalfDaySize.Size.Width) / 2d)), Math.Floor(RealRect.Bottom - (Row.Height / 2d - factPlanSek.HalfDaySize.Size.Height) / 2d - 3d * AnwesenheitsGrid.ZoomValue) - 0.5)));
						}
						else if (!string.IsNullOrWhiteSpace(Planungsschluessel2?.Symbol))
							TextUpdateAnfordern(ref NeedsUpdate);
					}
					else
					{
						// Ganzer Tag
						Color hintergrund = ColorHelper.ConvertFromString(Planungsschluessel.FarbeHintergrund);
						hintergrund.A = PlannungsMode ? (byte)150 : (byte)100;
						// Full-day planning goes into the borderless streams, whereas a full-day
						// attendance key uses the bordered ones.
						FillCell(HintergrundContext(false, hintergrund));
						if (factPlanPrim != null)
						{
							Color vordergrund = ColorHelper.ConvertFromString(Planungsschluessel.FarbeVordergrund);
							if (!PlannungsMode)
								vordergrund.A = 100;
							if (mitStunden)
								texte.Add(factPlanPrim.FullDayTimeSize.BuildGlyphRun(ThemedBrush(vordergrund), CellRect, new Point(Math.Floor(RealRect.Left + Math.Max(1d, (Column.Width - factPlanPrim.FullDayTimeSize.Size.Width) / 2d)), Math.Floor(RealRect.Bottom - zeitBoxHoehe - (Row.Height - zeitBoxHoehe - factPlanPrim.FullDayTimeSize.Size.Height) / 2d) + 0.25)));
							else
								texte.Add(factPlanPrim.FullDaySize.BuildGlyphRun(ThemedBrush(vordergrund), CellRect, new Point(Math.Floor(RealRect.Left + Math.Max(1d, (Column.Width - factPlanPrim.FullDaySize.Size.Width) / 2d)), Math.Floor(RealRect.Bottom - (Row.Height - factPlanPrim.FullDaySize.Size.Height) / 2d - 2d * AnwesenheitsGrid.ZoomValue) + 0.5)));
						}
						else if (!string.IsNullOrWhiteSpace(Planungsschluessel?.Symbol))
							TextUpdateAnfordern(ref NeedsUpdate);
					}

					if (zahlenFactory == null)
					{
						TextUpdateAnfordern(ref NeedsUpdate);
						return;
					}

					// Zeitbox mit Planstunden
					if (HasPlanStunden && (PlannungsMode || Anwesenheitsschluessel is null && Anwesenheitsschluessel2 is null) && RealRect.Bottom - zeitBoxHoehe < CellRect.Bottom)
					{
						// Plan hours get a box only under the same condition that made mitStunden
						// reserve space for them, and only while the box top is above the visible
						// bottom.
						Rect innen = InnenRect();
						double textUnterkante = innen.Bottom + zahlenFactory.Size.Height;
						double yPos = Math.Floor(RealRect.Bottom - AnwesenheitsGrid.ZoomValue) - 0.5;
						double boxOben = Math.Max(Math.Min(RealRect.Bottom - zeitBoxHoehe, CellRect.Bottom), CellRect.Top);
						zeitBoxAw.BeginFigure(new Point(innen.Left, boxOben), true, false);
						zeitBoxAw.LineTo(new Point(innen.Right, boxOben), true, false);
						zeitBoxAw.PolyLineTo(new[] { innen.BottomRight, innen.BottomLeft, new Point(innen.Left, boxOben) }, false, false);
						if (yPos < textUnterkante)
						{
							Brush zeitFarbe;
							if (PlannungsMode)
								zeitFarbe = AwTheme.ZeitBoxPlanZeit;
							else
							{
								// Outside planning mode, the plan time colour is reused at alpha
								// 100. The cast requires ZeitBoxPlanZeit to be a SolidColorBrush.
								Color planFarbe = ((SolidColorBrush)AwTheme.ZeitBoxPlanZeit).Color;
								planFarbe.A = 100;
								zeitFarbe = AwTheme.Freeze<SolidColorBrush>(new SolidColorBrush(planFarbe));
							}
							texte.Add(zahlenFactory.BuildTimeByMinutesGlyphRun(PlanAwMinuten, zeitFarbe, CellRect, groesse => new Point(RealRect.Left + (Column.Width - groesse.Width) / 2d, yPos), false));
						}
					}
				}
				#endregion Planung
			}

			// Appends the whole visible cell rectangle as one filled, closed figure to the given
			// stream.
			void FillCell(StreamGeometryContext context)
			{
				context.BeginFigure(CellRect.TopLeft, true, false);
				context.PolyLineTo(zellenEcken, true, true);
			}

			// Appends the upper-left half: along the top of zelle, down the diagonal from its
			// top-right point to its bottom-left point, then to the bottom-left corner of the full
			// visible cell.
			void ErsteHaelfte(StreamGeometryContext context, Rect zelle, Rect diagonale)
			{
				context.BeginFigure(zelle.TopLeft, true, false);
				context.PolyLineTo(new[] { zelle.TopRight, diagonale.TopRight, diagonale.BottomLeft, CellRect.BottomLeft, zelle.TopLeft }, true, true);
			}

			// Returns the visible cell shrunk by half the border thickness on each side. For
			// example, a thickness of 2 insets every edge by 1.
			Rect InnenRect()
			{
				return new Rect(CellRect.X + AwTheme.AnwesenheitsGridBorder.Thickness / 2d, CellRect.Y + AwTheme.AnwesenheitsGridBorder.Thickness / 2d, CellRect.Width - AwTheme.AnwesenheitsGridBorder.Thickness, CellRect.Height - AwTheme.AnwesenheitsGridBorder.Thickness);
			}

			// Looks up or creates the draw stream for this themed colour. Entries are keyed by the
			// brush's string form, so cells with equal colours share one stream and one brush.
			// mitBorder picks which DrawContext dictionary the figure goes into.
			StreamGeometryContext HintergrundContext(bool mitBorder, Color farbe)
			{
				SolidColorBrush brush = ThemedBrush(farbe);
				var hintergruende = mitBorder ? DrawContext.HintergründeMitBorder : DrawContext.HintergründeOhneBorder;
				string key = brush.ToString();
				if (!hintergruende.ContainsKey(key))
					hintergruende.Add(key, new Tuple<Brush, DrawStream>(brush, new DrawStream()));
				return hintergruende[key].Item2.Context;
			}

			// Adapts the colour to the current light or dark theme and returns a frozen brush.
			// Each call creates a new brush.
			static SolidColorBrush ThemedBrush(Color farbe)
			{
				return AwTheme.Freeze<SolidColorBrush>(new SolidColorBrush(ColorHelper.GetThemedColor(farbe, App.IsInDarkTheme())));
			}

			// Raises the requested update level to TextUpdate and leaves any higher level as it
			// is.
			static void TextUpdateAnfordern(ref AnwesenheitsPanel.UpdateForm needsUpdate)
			{
				if (needsUpdate < AnwesenheitsPanel.UpdateForm.TextUpdate)
					needsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;
			}

			// Diagonale eines halben Tages auf die sichtbare Zelle zuschneiden
			static Rect Diagonale(Rect real, Rect zelle, bool ganzzahlig)
			{
				// The diagonal runs from the bottom-left to the top-right corner of real, and each
				// clipped side moves the matching end point along that line. For example, with
				// real at 0,0 size 40x20 and the visible cell starting at x 10, the cut is 10. The
				// height becomes 20 - 10 * 20 / 40 = 15 and the width 30, so the bottom-left point
				// moves to (10, 15).
				Rect diagonale = real;
				if (diagonale.Left < zelle.Left)
				{
					double abschnitt = zelle.Left - diagonale.Left;
					diagonale.Height = Math.Max(0d, diagonale.Height - abschnitt * real.Height / real.Width);
					diagonale.Width = Math.Max(0d, diagonale.Width - abschnitt);
					diagonale.X = zelle.Left;
				}
				if (diagonale.Right > zelle.Right)
				{
					// A cut on the right moves the top-right point left, and down by the slope, so
					// Y grows by the same amount the height loses.
					double abschnitt = (diagonale.Right - zelle.Right) * real.Height / real.Width;
					diagonale.Height = Math.Max(0d, diagonale.Height - abschnitt);
					diagonale.Y += abschnitt;
					diagonale.Width = zelle.Width;
				}
				if (diagonale.Top < zelle.Top)
				{
					// A cut at the top moves the top-right point down, and left by the inverse
					// slope, so the width shrinks in proportion.
					double abschnitt = zelle.Top - diagonale.Top;
					diagonale.Width = Math.Max(0d, diagonale.Width - abschnitt * real.Width / real.Height);
					diagonale.Height = Math.Max(0d, diagonale.Height - abschnitt);
					diagonale.Y = zelle.Top;
				}
				if (diagonale.Bottom > zelle.Bottom)
				{
					// A cut at the bottom moves the bottom-left point up, and right by the inverse
					// slope, so X grows by the amount the width loses.
					double abschnitt = (diagonale.Bottom - zelle.Bottom) * real.Width / real.Height;
					diagonale.Width = Math.Max(0d, diagonale.Width - abschnitt);
					diagonale.X += abschnitt;
					diagonale.Height = zelle.Height;
				}
				// The origin is always floored; with ganzzahlig set, the size is floored as well.
				diagonale.X = Math.Floor(diagonale.X);
				diagonale.Y = Math.Floor(diagonale.Y);
				if (ganzzahlig)
				{
					diagonale.Width = Math.Floor(diagonale.Width);
					diagonale.Height = Math.Floor(diagonale.Height);
				}
				return diagonale;
			}
		}
	}
}
