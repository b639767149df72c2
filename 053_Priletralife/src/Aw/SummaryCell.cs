/*
 * Builds and draws one summary cell of an attendance grid row, totalling days, minutes and remarks
 * for the keys of its column. The constructor folds earlier records into fixed "old" totals,
 * keeping only the latest record per date. CalcStatistic adds the row's current AwCell values to
 * those totals and stores counters and display strings. Render only reads those stored values, so
 * CalcStatistic has to run first for the figures to be current. OnZoomChanged must have built the
 * glyph factories, else Render skips the text and raises NeedsUpdate. Planning mode and attendance
 * mode use separate key fields and separate totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Aw {
    public class SummaryCell : DataCell {
        /// <summary>
        /// Day total last computed by CalcStatistic, including earlier records; values under 0.01
        /// are stored as 0.
        /// </summary>
        public double Value;
        /// <summary>
        /// Display text of the day total, such as "3.5 (35%)" when ShowProcent is set.
        /// </summary>
        public string Days;
        /// <summary>
        /// Counters filled by CalcStatistic and read by Render; the minute values already include
        /// the earlier totals from the constructor.
        /// </summary>
        int _BemerkungCount, _AnhörungCount, _PlanAWMinuten, _AWMinuten, _FehlMinuten;
        /// <summary>
        /// Copy of Value that Render draws as the main number.
        /// </summary>
        double _DaysValue;
        /// <summary>
        /// Share of the row's total days in percent, 0 when that total isn't positive.
        /// </summary>
        int _DaysPercent;
        /// <summary>
        /// Glyph builders for the four font sizes; null until OnZoomChanged finds a panel, and
        /// Render then requests an update instead of drawing text.
        /// </summary>
        NumberToGlyphFactory SmallNumberGlyphFactory, NumberGlyphFactory, SmallGlyphFactory, FullGlyphFactory;

        /// <summary>
        /// Totals from earlier records, set once in the constructor; the Stunden fields hold
        /// minutes summed from the records, not hours.
        /// </summary>
        public double oldDays;
        public int oldFehlStunden;
        public int oldAnwesendStunden;
        /// <summary>
        /// Counts of earlier records with text of Art 1 or Art 2, kept apart for attendance and
        /// planning.
        /// </summary>
        readonly int oldBemerkung;
        readonly int oldAnhörung;
        public double oldPlanDays;
        public int oldPlanStunden;
        readonly int oldPlanBemerkung;
        readonly int oldPlanAnhörung;
        /// <summary>
        /// Set to true by the column constructor; the parameterless constructor leaves it false, so
        /// Days then shows only the number.
        /// </summary>
        public bool ShowProcent;
        /// <summary>
        /// Denominators for the percentage: earlier records with any key of the mode, whatever
        /// their column.
        /// </summary>
        readonly double oldGesamt;
        readonly double oldPlanGesamt;

        public string Name { get; set; }
        public string Auftrag { get; set; }
        public string MonthYear { get; set; }
        public string DayString { get; set; }
        public DateTime? ColumnDate { get; set; }
        public string Datum { get; set; }
        public string Feiertag { get; set; }
        /// <summary>
        /// Zoom factor for all scaled sizes; stays 1 until OnZoomChanged copies the grid's value.
        /// </summary>
        double lastzoom = 1;

        public string AnwesenheitsBezeichnung { get; set; }
        public string PlanungsBezeichnung { get; set; }
        public string AnwesenheitsBezeichnung2 { get; set; }
        public string PlanungsBezeichnung2 { get; set; }
        public string Anhörung { get; set; }

        public bool offDay { get; set; }
        public bool IsReadOnlyTime { get; set; }
        public bool IsReadOnlyFreeze { get; set; }

        /// <summary>
        /// Always null for this cell type.
        /// </summary>
        public string Status => null;

        public ZeitraumType Zeitraum => null;

        public bool IsReadOnlyAGH { get; set; }
        /// <summary>
        /// Forwards the read-only state of the owning grid.
        /// </summary>
        public bool IsReadOnlyPage => Grid.IsReadOnly;

        public double ZoomValue => lastzoom;
        public string ToolTip {
            get {
                // Null when the cell has no column or the column is not a SummaryColumn.
                if (Column != null && Column is SummaryColumn) {
                    return ((SummaryColumn)Column).ToolTip;
                } else return null;
            }
        }

        /// <summary>
        /// Leaves all totals at zero and ShowProcent false.
        /// </summary>
        public SummaryCell() {
        }

        /// <summary>
        /// Precomputes the totals of earlier records for one column; a null array is treated as
        /// empty, so every total comes out 0.
        /// </summary>
        public SummaryCell(SummaryColumn Column, AnwesenheitTn[] anwesenheiten) {
            ShowProcent = true;
            if (anwesenheiten == null) anwesenheiten = Array.Empty<AnwesenheitTn>();

            // Records matching the column by primary or secondary attendance key; when a date
            // holds several records only the one with the newest LetzteAenderung is kept, so
            // repeated edits of a day aren't counted twice.
            AnwesenheitTn[] awItems = anwesenheiten.Where(aw =>
                    (aw.AnwesenheitsschluesselID.HasValue && Column.Keys.Contains(aw.AnwesenheitsschluesselID.Value)) ||
                    (aw.AnwesenheitsschluesselSekundärID.HasValue && Column.Keys.Contains(aw.AnwesenheitsschluesselSekundärID.Value)))
                .GroupBy(aw => aw.Datum)
                .Select(Group => Group.OrderByDescending(x => x.LetzteAenderung).FirstOrDefault()).ToArray();
            // Same selection for planning keys; one record can fall into both arrays.
            AnwesenheitTn[] planItems = anwesenheiten.Where(aw =>
                    (aw.PlanungsschluesselID.HasValue && Column.Keys.Contains(aw.PlanungsschluesselID.Value)) ||
                    (aw.PlanungsschluesselSekundärID.HasValue && Column.Keys.Contains(aw.PlanungsschluesselSekundärID.Value)))
                .GroupBy(aw => aw.Datum)
                .Select(Group => Group.OrderByDescending(x => x.LetzteAenderung).FirstOrDefault()).ToArray();

            // This is the total over all earlier records, whatever column they belong to. It is
            // the denominator for the percentage. A record with a primary key counts 1 and one
            // with only a secondary key counts 0.5. Like the items above, only the latest record
            // per date counts.
            oldGesamt = anwesenheiten.Where(aw => aw.AnwesenheitsschluesselID.HasValue || aw.AnwesenheitsschluesselSekundärID.HasValue)
                                     .GroupBy(aw => aw.Datum).Select(Group => Group.OrderByDescending(x => x.LetzteAenderung).First())
                                     .Select(aw => aw.AnwesenheitsschluesselID.HasValue ? 1d : 0.5).Sum();
            oldPlanGesamt = anwesenheiten.Where(aw => aw.PlanungsschluesselID.HasValue || aw.PlanungsschluesselSekundärID.HasValue)
                                         .GroupBy(aw => aw.Datum).Select(Group => Group.OrderByDescending(x => x.LetzteAenderung).First())
                                         .Select(aw => aw.PlanungsschluesselID.HasValue ? 1d : 0.5).Sum();

            // Each record adds up to one day in two halves. The second half counts when the
            // primary key matches. The first half counts when the secondary key matches, or when
            // there is no secondary key and the primary matches. Primary in keys with no secondary
            // gives 0.5 + 0.5 = 1; primary in keys with a non-matching secondary gives 0.5; only
            // the secondary matching gives 0.5.
            oldDays = awItems.Select(x => (((!x.AnwesenheitsschluesselSekundärID.HasValue && x.AnwesenheitsschluesselID.HasValue && Column.Keys.Contains(x.AnwesenheitsschluesselID.Value)) || Column.Keys.Contains(x.AnwesenheitsschluesselSekundärID.GetValueOrDefault())) ? 0.5 : 0)
                                        + ((x.AnwesenheitsschluesselID.HasValue && Column.Keys.Contains(x.AnwesenheitsschluesselID.Value)) ? 0.5 : 0)).Sum();
            // Same half-day rule with the planning keys.
            oldPlanDays = planItems.Select(x => (((!x.PlanungsschluesselSekundärID.HasValue && x.PlanungsschluesselID.HasValue && Column.Keys.Contains(x.PlanungsschluesselID.Value)) || Column.Keys.Contains(x.PlanungsschluesselSekundärID.GetValueOrDefault())) ? 0.5 : 0)
                                        + ((x.PlanungsschluesselID.HasValue && Column.Keys.Contains(x.PlanungsschluesselID.Value)) ? 0.5 : 0)).Sum();

            // Minutes count only for records whose primary key matches; a match by secondary key
            // alone adds no minutes, and missing minute values are skipped.
            oldPlanStunden = planItems.Where(aw => aw.PlanungsschluesselID.HasValue && Column.Keys.Contains(aw.PlanungsschluesselID.Value) && aw.PlanAwMinuten.HasValue)
                                      .Select(aw => aw.PlanAwMinuten.Value).Sum();
            oldFehlStunden = awItems.Where(aw => aw.AnwesenheitsschluesselID.HasValue && Column.Keys.Contains(aw.AnwesenheitsschluesselID.Value) && aw.FehlMinuten.HasValue)
                                    .Select(aw => aw.FehlMinuten.Value).Sum();
            oldAnwesendStunden = awItems.Where(aw => aw.AnwesenheitsschluesselID.HasValue && Column.Keys.Contains(aw.AnwesenheitsschluesselID.Value) && aw.AwMinuten.HasValue)
                                        .Select(aw => aw.AwMinuten.Value).Sum();

            // Counts records, not texts: a record with several Art 1 texts adds 1.
            oldBemerkung = awItems.Where(aw => aw.Texte.Where(b => b.Art == 1).Any()).Count();
            oldAnhörung = awItems.Where(aw => aw.Texte.Where(b => b.Art == 2).Any()).Count();
            oldPlanBemerkung = planItems.Where(aw => aw.Texte.Where(b => b.Art == 1).Any()).Count();
            oldPlanAnhörung = planItems.Where(aw => aw.Texte.Where(b => b.Art == 2).Any()).Count();
        }

        /// <summary>
        /// Earlier planned days plus 1 for each current AwCell of the row that has either planning
        /// key, whatever column that key belongs to.
        /// </summary>
        public double GesamtPlanDaysToEnd => oldPlanGesamt + Row.Cells.Values.OfType<AwCell>().Where(aw => aw.PlanungsschluesselID.HasValue || aw.Planungsschluessel2ID.HasValue).Count();
        /// <summary>
        /// Same for attendance keys; CalcStatistic uses it as the percentage base in attendance
        /// mode.
        /// </summary>
        public double GesamtAwDaysToEnd => oldGesamt + Row.Cells.Values.OfType<AwCell>().Where(aw => aw.AnwesenheitsschluesselID.HasValue || aw.Anwesenheitsschluessel2ID.HasValue).Count();

        /// <summary>
        /// Returns the column's day total for the chosen mode; when aws is null it takes the row's
        /// AwCells whose primary or second key of that mode is in the column's keys. OnlyThisMonth
        /// leaves out the earlier records' days.
        /// </summary>
        public double CalcDays(bool PlanungsMode, bool OnlyThisMonth, IEnumerable<AwCell> aws = null) {
            if (aws == null) {
                if (PlanungsMode) {
                    aws = Row.Cells.Values.OfType<AwCell>().Where(aw =>
                        (aw.PlanungsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.PlanungsschluesselID.Value)) ||
                        (aw.Planungsschluessel2ID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.Planungsschluessel2ID.Value))).ToArray();
                } else {
                    aws = Row.Cells.Values.OfType<AwCell>().Where(aw =>
                        (aw.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.AnwesenheitsschluesselID.Value)) ||
                        (aw.Anwesenheitsschluessel2ID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.Anwesenheitsschluessel2ID.Value))).ToArray();
                }
            }

            // Same half-day rule as in the constructor, applied to the cells' current keys; two
            // fully matching cells and one half-matching cell give 2.5.
            double Days = 0;
            if (PlanungsMode) {
                Days = aws.Select(x => (((!x.Planungsschluessel2ID.HasValue && x.PlanungsschluesselID.HasValue && ((SummaryColumn)Column).Keys.Contains(x.PlanungsschluesselID.Value)) || ((SummaryColumn)Column).Keys.Contains(x.Planungsschluessel2ID.GetValueOrDefault())) ? 0.5 : 0)
                                                + ((x.PlanungsschluesselID.HasValue && ((SummaryColumn)Column).Keys.Contains(x.PlanungsschluesselID.Value)) ? 0.5 : 0)).Sum();
            } else Days = aws.Select(x => (((!x.Anwesenheitsschluessel2ID.HasValue && x.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys.Contains(x.AnwesenheitsschluesselID.Value)) || ((SummaryColumn)Column).Keys.Contains(x.Anwesenheitsschluessel2ID.GetValueOrDefault())) ? 0.5 : 0)
             + ((x.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys.Contains(x.AnwesenheitsschluesselID.Value)) ? 0.5 : 0)).Sum();

            // Earlier days are added only for the running total.
            if (!OnlyThisMonth) {
                if (PlanungsMode) {
                    Days += oldPlanDays;
                } else Days += oldDays;
            }

            return Days;
        }

        /// <summary>
        /// Sums minutes of cells whose primary key of the mode matches; cells picked only through
        /// the second key add nothing. Planning mode sums PlanAwMinuten, attendance mode AwMinuten,
        /// each plus the earlier total unless OnlyThisMonth.
        /// </summary>
        public int CalcAwMinutes(bool PlanungsMode, bool OnlyThisMonth, IEnumerable<AwCell> aws = null) {
            if (aws == null) {
                if (PlanungsMode) {
                    aws = Row.Cells.Values.OfType<AwCell>().Where(aw =>
                    (aw.PlanungsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.PlanungsschluesselID.Value)) ||
                    (aw.Planungsschluessel2ID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.Planungsschluessel2ID.Value))).ToArray();
                } else {
                    aws = Row.Cells.Values.OfType<AwCell>().Where(aw =>
                    (aw.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.AnwesenheitsschluesselID.Value)) ||
                    (aw.Anwesenheitsschluessel2ID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.Anwesenheitsschluessel2ID.Value))).ToArray();
                }
            }

            if (PlanungsMode) {
                return (OnlyThisMonth ? 0 : oldPlanStunden) + aws.Where(aw => aw.PlanungsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.PlanungsschluesselID.Value))
                               .Select(aw => aw.PlanAwMinuten).Sum();
            } else return (OnlyThisMonth ? 0 : oldAnwesendStunden) + aws.Where(aw => aw.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.AnwesenheitsschluesselID.Value)).Select(aw => aw.AwMinuten).Sum();


        }
        /// <summary>
        /// Absence minutes exist only in attendance mode, so planning mode returns 0 without
        /// looking at the cells.
        /// </summary>
        public int CalcFzMinutes(bool PlanungsMode, bool OnlyThisMonth, IEnumerable<AwCell> aws = null) {
            if (PlanungsMode) return 0;
            if (aws == null) {
                aws = Row.Cells.Values.OfType<AwCell>().Where(aw =>
                    (aw.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.AnwesenheitsschluesselID.Value)) ||
                    (aw.Anwesenheitsschluessel2ID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.Anwesenheitsschluessel2ID.Value))).ToArray();
            }

            return (OnlyThisMonth ? 0 : oldFehlStunden) + aws.Where(aw => aw.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.AnwesenheitsschluesselID.Value)).Select(aw => aw.FehlMinuten).Sum();
        }

        /// <summary>
        /// Built from the Days text, so it shows the percentage too when ShowProcent is set.
        /// </summary>
        public string ToolTip2 => Days + " Tage";
        public bool HasFehlStunden => FehlStunden != null;
        public bool HasAnwesendStunden => AnwesendStunden != null;
        public bool HasPlanStunden => PlanStunden != null;
        public bool HasBemerkungen => _BemerkungCount + _AnhörungCount > 0;
        /// <summary>
        /// Builds text such as "3 Bemerkungen und keine Angaben zur Sachverhaltsaufklärung"; a
        /// count of 1 keeps the singular.
        /// </summary>
        public string Bemerkungen => $"{(_BemerkungCount == 0 ? "keine" : _BemerkungCount.ToString())} Bemerkung{((_BemerkungCount > 1) ? "en" : "")} und {(_AnhörungCount == 0 ? "keine" : _AnhörungCount.ToString())} Angaben zur Sachverhaltsaufklärung";
        public string FehlStunden { get; set; }
        public string AnwesendStunden { get; set; }
        public string PlanStunden { get; set; }

        /// <summary>
        /// Copies the grid zoom and rebuilds the four glyph factories at the theme font sizes times
        /// the zoom, rounded to whole sizes; without a panel the previous factories stay in place.
        /// </summary>
        public override void OnZoomChanged() {
            lastzoom = AnwesenheitsGrid.ZoomValue;
            if (Grid?.Panel != null) {
                SmallNumberGlyphFactory = Grid.Panel.GetNumberGlyphFactory(Math.Round(AwTheme.SummaryBemerkungenFontSize * ZoomValue));
                NumberGlyphFactory = Grid.Panel.GetNumberGlyphFactory(Math.Round(AwTheme.SummaryZeitFontSize * ZoomValue));
                SmallGlyphFactory = Grid.Panel.GetNumberGlyphFactory(Math.Round(AwTheme.SummaryWithTimeFontSize * ZoomValue));
                FullGlyphFactory = Grid.Panel.GetNumberGlyphFactory(Math.Round(AwTheme.SummaryFontSize * ZoomValue));
            }
        }

        /// <summary>
        /// Recomputes all counters and display strings for the mode from the row's current AwCells
        /// plus the earlier totals.
        /// </summary>
        public void CalcStatistic(bool PlanungsMode) {
            FehlStunden = null;
            AnwesendStunden = null;
            PlanStunden = null;

            // Cells picked by either key of the mode, the same set CalcDays would select itself.
            AwCell[] aws;
            if (PlanungsMode) {
                aws = Row.Cells.Values.OfType<AwCell>().Where(aw =>
                    (aw.PlanungsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.PlanungsschluesselID.Value)) ||
                    (aw.Planungsschluessel2ID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.Planungsschluessel2ID.Value))).ToArray();
            } else {
                aws = Row.Cells.Values.OfType<AwCell>().Where(aw =>
                    (aw.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.AnwesenheitsschluesselID.Value)) ||
                    (aw.Anwesenheitsschluessel2ID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.Anwesenheitsschluessel2ID.Value))).ToArray();
            }

            // Plan minutes are summed in both modes; in attendance mode aws holds cells chosen by
            // attendance keys, so only those that also have a matching primary planning key add to
            // it.
            _PlanAWMinuten = oldPlanStunden + aws.Where(aw => aw.PlanungsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.PlanungsschluesselID.Value))
                                                  .Select(aw => aw.PlanAwMinuten).Sum();
            // Attendance and absence minutes count only cells whose primary attendance key
            // matches.
            AwCell[] rwaws = aws.Where(aw => aw.AnwesenheitsschluesselID.HasValue && ((SummaryColumn)Column).Keys != null && ((SummaryColumn)Column).Keys.Contains(aw.AnwesenheitsschluesselID.Value)).ToArray();
            _AWMinuten = oldAnwesendStunden + rwaws.Select(aw => aw.AwMinuten).Sum();
            _FehlMinuten = oldFehlStunden + rwaws.Select(aw => aw.FehlMinuten).Sum();

            // Formats minutes as hours:minutes; 125 minutes gives "2:05".
            AnwesendStunden = ((int)Math.Round(Math.Floor(_AWMinuten / 60d))) + ":" + (_AWMinuten % 60).ToString("00");
            PlanStunden = ((int)Math.Round(Math.Floor(_PlanAWMinuten / 60d))) + ":" + (_PlanAWMinuten % 60).ToString("00");
            FehlStunden = ((int)Math.Round(Math.Floor(_FehlMinuten / 60d))) + ":" + (_FehlMinuten % 60).ToString("00");


            // Running total including earlier records, reusing aws so the cells aren't selected
            // again.
            Value = CalcDays(PlanungsMode, false, aws);
            // Anything below 0.01 is shown as 0.
            if (Value < 0.01) {
                Value = 0;
            }

            _DaysPercent = 0;
            _DaysValue = Value;

            if (ShowProcent) {
                double Days;
                // The percentage base is the row's whole day total for the mode, not just this
                // column.
                if (PlanungsMode) Days = GesamtPlanDaysToEnd; else Days = GesamtAwDaysToEnd;
                if (Days > 0) {
                    // Value 3.5 of 10 total days gives 35, and Days becomes "3.5 (35%)"; a base of
                    // 0 or less skips the division and shows "(0%)".
                    _DaysPercent = (int)Math.Round(Math.Round(100d * Value / Days));
                    Days = _DaysValue;
                    this.Days = Days + " (" + _DaysPercent + "%)";
                } else this.Days = _DaysValue + " (0%)";
            } else this.Days = _DaysValue.ToString(System.Globalization.CultureInfo.CurrentCulture);

            // Only cells flagged with remarks are looked at; each counts once per non-blank text
            // type, added to the earlier counts of the same mode.
            AwCell[] awList = aws.Where(aw => aw.HasBemerkungen).ToArray();
            if (PlanungsMode) {
                _BemerkungCount = oldPlanBemerkung + awList.Where(b => !string.IsNullOrWhiteSpace(b.Bemerkungen)).Count();
                _AnhörungCount = oldPlanAnhörung + awList.Where(b => !string.IsNullOrWhiteSpace(b.Anhörung)).Count();
            } else {
                _BemerkungCount = oldBemerkung + awList.Where(b => !string.IsNullOrWhiteSpace(b.Bemerkungen)).Count();
                _AnhörungCount = oldAnhörung + awList.Where(b => !string.IsNullOrWhiteSpace(b.Anhörung)).Count();
            }
        }

        /// <summary>
        /// Draws the cell frame, an optional time box at the bottom, the day value and a remark
        /// marker, adding texts to the shared lists of DrawContext. When a glyph factory is missing
        /// the text is skipped and NeedsUpdate is set so the panel can redraw later.
        /// </summary>
        public override void Render(Rect RealRect, Rect CellRect, DrawContext DrawContext, bool PlanungsMode, bool ShowPlanningMode, ref AnwesenheitsPanel.UpdateForm NeedsUpdate) {
            StreamGeometryContext g = DrawContext.Summary.Context;
            List<IGlyphtext> txts = DrawContext.ContentTexte;

            var smallGlyphs = SmallNumberGlyphFactory;
            var numberGlyphs = NumberGlyphFactory;
            var smallGlyphs2 = SmallGlyphFactory;
            var bigGlyphs = FullGlyphFactory;

            // Spalten farben            
            g.BeginFigure(CellRect.TopLeft, true, false);
            // Closed outline of the cell added to the summary geometry.
            g.PolyLineTo(new[] { CellRect.TopRight, CellRect.BottomRight, CellRect.BottomLeft, CellRect.TopLeft }, true, true);

            // Local copies of the counters left by the last CalcStatistic.
            int PlanAWMinuten = _PlanAWMinuten, AWMinuten = _AWMinuten, FehlMinuten = _FehlMinuten;

            // True when a time box is shown; the day value then uses the smaller font and sits
            // above the box.
            bool small = false;
            if (PlanungsMode) {
                if (PlanAWMinuten > 0) {
                    small = true;
                    if (numberGlyphs != null) {
                        // Centred horizontally in the column and placed just above the bottom
                        // edge; the half-pixel offsets align the text to pixels.
                        txts.Add(numberGlyphs.BuildTimeByMinutesGlyphRun(PlanAWMinuten, AwTheme.ZeitBoxPlanZeit, CellRect, Size => new Point(Math.Floor(RealRect.Left + (Column.Width - Size.Width) / 2) - 0.5, Math.Floor(RealRect.Bottom - ZoomValue) - 0.5)));
                    } else NeedsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;
                }
            } else {
                if (AWMinuten > 0) {
                    small = true;
                    if (numberGlyphs != null) {
                        // With both values the width is split: absence minutes go in the left
                        // half, attendance minutes in the right.
                        if (FehlMinuten > 0) {
                            double CellHalfWidth = RealRect.Width / 2;
                            txts.Add(numberGlyphs.BuildTimeByMinutesGlyphRun(AWMinuten, AwTheme.ZeitBoxAwZeit, CellRect, Size => new Point(Math.Floor(RealRect.Left + CellHalfWidth + (CellHalfWidth - Size.Width) / 2) - 0.5, Math.Floor(RealRect.Bottom - ZoomValue) - 0.5)));
                            txts.Add(numberGlyphs.BuildTimeByMinutesGlyphRun(FehlMinuten, AwTheme.ZeitBoxFehlZeit, CellRect, Size => new Point(Math.Floor(RealRect.Left + (CellHalfWidth - Size.Width) / 2) - 0.5, Math.Floor(RealRect.Bottom - ZoomValue) - 0.5)));
                        } else {
                            txts.Add(numberGlyphs.BuildTimeByMinutesGlyphRun(AWMinuten, AwTheme.ZeitBoxAwZeit, CellRect, Size => new Point(Math.Floor(RealRect.Left + (Column.Width - Size.Width) / 2) - 0.5, Math.Floor(RealRect.Bottom - ZoomValue) - 0.5)));
                        }
                    } else NeedsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;

                } else if (FehlMinuten > 0) {
                    small = true;
                    if (numberGlyphs != null) {
                        txts.Add(numberGlyphs.BuildTimeByMinutesGlyphRun(FehlMinuten, AwTheme.ZeitBoxFehlZeit, CellRect, Size => new Point(Math.Floor(RealRect.Left + (Column.Width - Size.Width) / 2) - 0.5, Math.Floor(RealRect.Bottom - ZoomValue) - 0.5)));
                    } else NeedsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;
                }
            }

            // Height of the time box at the current zoom.
            double CellInfoHeight = AwTheme.SummaryZeitBoxHeight * lastzoom;
            if (small) {
                // Inset by half the border thickness so the separator doesn't overlap the border;
                // width and height never drop below 0.
                Rect InnerCellRect = new Rect(CellRect.X + AwTheme.AnwesenheitsGridBorder.Thickness / 2, CellRect.Y + AwTheme.AnwesenheitsGridBorder.Thickness / 2, Math.Max(0, (CellRect.Width - AwTheme.AnwesenheitsGridBorder.Thickness)), Math.Max(0, (CellRect.Height - AwTheme.AnwesenheitsGridBorder.Thickness)));
                // The separator sits at the top of the time box, clamped into CellRect so it stays
                // within the drawn cell.
                double sy = Math.Floor(Math.Max(Math.Min(RealRect.Bottom - CellInfoHeight, CellRect.Bottom), CellRect.Top));
                g.BeginFigure(new Point(InnerCellRect.Left, sy), true, false);
                g.LineTo(new Point(InnerCellRect.Right, sy), true, false);
            }

            {
                // Small font when the time box takes space, the full font otherwise.
                var nums = small ? smallGlyphs2 : bigGlyphs;
                // When the factory is missing, NeedsUpdate becomes StatisticUpdate, replacing
                // whatever value it held.
                if (nums != null) {
                    // Anwesend bzw Planungs Value
                    if (ShowProcent) {
                        // When small, the value is centred in the space above the time box;
                        // otherwise it is centred in the whole row height.
                        txts.Add(nums.BuildNumberWithPercentGlyphRun(_DaysValue, 0, 1, _DaysPercent, 0, 0, AwTheme.SummaryForeground, CellRect,
                            Size => new Point(Math.Floor(RealRect.Left + (RealRect.Width - Size.Width) / 2) - 0.5,
                                            small ? Math.Floor(RealRect.Bottom - CellInfoHeight - ((Row.Height - CellInfoHeight - Size.Height) / 2) - ZoomValue) + 0.5 :
                                                   Math.Floor(RealRect.Bottom - ((Row.Height - Size.Height) / 2) - 2 * ZoomValue) - 0.5)));
                    } else {
                        txts.Add(nums.BuildDoubleGlyphRun(_DaysValue, 0, 1, AwTheme.SummaryForeground, CellRect,
                           Size => new Point(Math.Floor(RealRect.Left + (RealRect.Width - Size.Width) / 2) - 0.5,
                                           small ? Math.Floor(RealRect.Bottom - CellInfoHeight - ((Row.Height - CellInfoHeight - Size.Height) / 2) - ZoomValue) + 0.5 :
                                                  Math.Floor(RealRect.Bottom - ((Row.Height - Size.Height) / 2) - 2 * ZoomValue) - 0.5)));
                    }

                } else NeedsUpdate = AnwesenheitsPanel.UpdateForm.StatisticUpdate;
            }



            // Cells with remarks get a triangle in the top right corner showing the combined count
            // of both text types.
            if (_BemerkungCount + _AnhörungCount > 0) {
                StreamGeometryContext g2 = DrawContext.SummaryOverlay.Context;

                double BemerkungSizeX = Math.Round(AwTheme.SummaryBemerkungenWidth * ZoomValue);
                double BemerkungSizeY = Math.Round(AwTheme.SummaryBemerkungenHeight * ZoomValue);

                // The marker is drawn only when the corner reaches into CellRect both horizontally
                // and vertically.
                if (RealRect.Right - BemerkungSizeX < CellRect.Right && RealRect.Top + BemerkungSizeY > CellRect.Top) {
                    g2.BeginFigure(new Point(RealRect.Right - BemerkungSizeX, RealRect.Top + 1), true, false);
                    g2.PolyLineTo(new Point[] { new Point(RealRect.Right - 1, RealRect.Top + 1), new Point(RealRect.Right - 1, RealRect.Top + BemerkungSizeY), new Point(RealRect.Right - BemerkungSizeX, RealRect.Top + 1) }, false, false);

                    // Without a factory NeedsUpdate is raised to TextUpdate, but a higher value
                    // already set is kept.
                    if (smallGlyphs != null) {
                        DrawContext.OverlayTexte.Add(smallGlyphs.BuildIntegerGlyphRun(_BemerkungCount + _AnhörungCount, AwTheme.SummaryBemerkungenForeground, CellRect,
                                                        Size => new Point(Math.Floor(RealRect.Right - BemerkungSizeX + (BemerkungSizeX - Size.Width) / 2 + 4 * ZoomValue) + 0.5,
                                                        Math.Floor(RealRect.Top + Size.Height) + 0.5)));
                    } else if (NeedsUpdate < AnwesenheitsPanel.UpdateForm.TextUpdate) NeedsUpdate = AnwesenheitsPanel.UpdateForm.TextUpdate;
                }
            } else {
                // Both counts are sums of counts and can't be negative, so this branch is reached
                // only when both are already 0.
                _BemerkungCount = 0;
                _AnhörungCount = 0;
            }
        }

        /// <summary>
        /// The summary cell offers no context menu entries.
        /// </summary>
        public override IEnumerable<FrameworkElement> RightContextMenuItems => new FrameworkElement[] { };
    }
}
