/*
 * AwCell is one grid cell of a DevExpress grid. It holds the Anwesenheitsschluessel and
 * Planungsschluessel keys for one date, with their hours, remarks and Anhörung text. Datum is
 * derived from either a DatumsColumn or a DayColumn inside a MonthRow, and the holiday lookups and
 * the read-only checks are built on top of Datum. IsReadOnly combines four sources: the page flag,
 * the row's Zeitraum, the monthly freeze day, and the AGH flag. The AW setter parses the typed
 * text into a key and minutes, logs the change, calls EnsureEditBoxChanged, and saves the page
 * when App.Settings.AWKeyboardFastSave is on.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;
using DevExpress.Xpf.RichEdit;
using Priletra.life.Infrastructure;
using DevExpress.Xpf.Grid.HitInfo;
using DevExpress.Xpf.Grid.Native;
using DevExpress.XtraPrinting.Native;
using System.ComponentModel;
using DevExpress.Mvvm.Native;
using DevExpress.XtraRichEdit.Layout;
using DevExpress.Xpf.Editors;
using Priletra.life.Pages.Anwesenheit;
using DevExpress.Xpf.Layout.Native;
using System.Windows.Media.TextFormatting;
using DevExpress.Data.Async;
using System.Windows.Controls;
using DevExpress.Xpf.Grid.Native.Grid.Views;
using Priletra.Resources;
using DevExpress.Xpf.Editors.Internal;
using Priletra.life.Pages;
using DevExpress.Xpf.Navigation;
using DevExpress.Xpf.Core.ReadOnlyStore;
using FastTextRenderer = DevExpress.Xpf.TextFormatting.FastTextRenderer;
using FastFormattedTextPaintContext = DevExpress.Xpf.TextFormatting.FastFormattedTextPaintContext;
using DevExpress.Xpf.Printing;

namespace Priletra.life.Aw
{
    public partial class AwCell : DataCell, INotifyPropertyChanged, IAnwesenheitsCell
    {
        #region Eigenschaften

        /// <summary>
        /// Cache for Feiertag, where null means "not computed". A date with no holiday also yields
        /// null, so for such cells the lookup runs again on every read.
        /// </summary>
        private string _Feiertag;
        public string Feiertag
        {
            get
            {
                if (_Feiertag == null)
                {
                    // In a DayColumn of a MonthRow, the first Bezeichnung in the panel's
                    // _Feiertage whose Tag date equals Datum is used. A DatumsColumn supplies its
                    // own value, and any other combination gives null.
                    _Feiertag = Column is DayColumn
                        ? Row is MonthRow
                            ? (Grid.Panel._Feiertage).Where(x => x.Tag.Date == Datum.Date).Select(x => x.Bezeichnung).FirstOrDefault()
                            : null
                        : Column is DatumsColumn
                            ? ((DatumsColumn) Column).Feiertag
                            : null;
                }

                return _Feiertag;
            }
        }

        /// <summary>
        /// A nullable cache, so a computed false is kept as well and the check runs at most once
        /// per cell.
        /// </summary>
        private bool? _IstFeiertag;
        public bool IstFeiertag
        {
            get
            {
                if (_IstFeiertag == null)
                {
                    // Uses the same column and row cases as Feiertag. For a DayColumn this tests
                    // whether any _Feiertage entry falls on Datum.
                    _IstFeiertag = Column is DayColumn
                        ? Row is MonthRow
                            ? (Grid.Panel._Feiertage).Any(x => x.Tag.Date == Datum.Date)
                            : false
                        : Column is DatumsColumn
                            ? ((DatumsColumn) Column).IstFeiertag
                            : false;
                }

                return _IstFeiertag.Value;
            }
        }


        /// <summary>
        /// Each of these four is null while the corresponding key object is null.
        /// </summary>
        public string AnwesenheitsBezeichnung => Anwesenheitsschluessel?.Bezeichnung;
        public string PlanungsBezeichnung => Planungsschluessel?.Bezeichnung;

        public string AnwesenheitsBezeichnung2 => Anwesenheitsschluessel2?.Bezeichnung;
        public string PlanungsBezeichnung2 => Planungsschluessel2?.Bezeichnung;

        private int? _PlanungsschluesselID;
        private int? _Planungsschluessel2ID;
        private int? _AnwesenheitsschluesselID;
        private int? _Anwesenheitsschluessel2ID;

        private Anwesenheitsschluessel _Planungsschluessel;
        private Anwesenheitsschluessel _Planungsschluessel2;
        private Anwesenheitsschluessel _Anwesenheitsschluessel;
        private Anwesenheitsschluessel _Anwesenheitsschluessel2;

        #endregion

        #region Stunden

        /// <summary>
        /// Setting a value only calls set__AnwesendStunden when the text differs from the current
        /// one, so re-assigning the shown value changes nothing.
        /// </summary>
        public string AnwesendStunden
        {
            get
            {
                return get__AnwesendStunden(true);
            }
            set
            {
                if (get__AnwesendStunden(true) != value)
                {
                    set__AnwesendStunden(true, value);
                }
            }
        }

        /// <summary>
        /// Same pattern as AnwesendStunden: the setter writes through set__FehlStunden only on a
        /// changed value.
        /// </summary>
        public string FehlStunden
        {
            get
            {
                return get__FehlStunden(true);
            }
            set
            {
                if (get__FehlStunden(true) != value)
                {
                    set__FehlStunden(true, value);
                }
            }
        }

        /// <summary>
        /// Same pattern again, via get__PlanStunden and set__PlanStunden.
        /// </summary>
        public string PlanStunden
        {
            get
            {
                return get__PlanStunden(true);
            }
            set
            {
                if (get__PlanStunden(true) != value)
                {
                    set__PlanStunden(true, value);
                }
            }
        }

        private int? _FehlMinuten;
        private int? _AwMinuten;
        private int? _PlanAwMinuten;

        /// <summary>
        /// This is false whenever no Anwesenheitsschluessel is set, even if minutes are stored.
        /// Otherwise the minutes must be above zero.
        /// </summary>
        public bool HasAnwesendStunden
        {
            get
            {
                return AnwesenheitsschluesselID == null
                    ? false
                    : AwMinuten > 0;
            }
        }

        /// <summary>
        /// Gated on the Anwesenheitsschluessel, like HasAnwesendStunden, but tests FehlMinuten.
        /// </summary>
        public bool HasFehlStunden
        {
            get
            {
                return AnwesenheitsschluesselID == null
                    ? false
                    : FehlMinuten > 0;
            }
        }

        /// <summary>
        /// Gated on the Planungsschluessel rather than the Anwesenheitsschluessel.
        /// </summary>
        public bool HasPlanStunden
        {
            get
            {
                return PlanungsschluesselID == null
                    ? false
                    : PlanAwMinuten > 0;
            }
        }

        #endregion

        #region Bemerkungen bzw Anhörungen

        private string _Bemerkungen;

        public string Bemerkungen
        {
            get
            {
                // The stored text is kept untrimmed, and only the getter trims it.
                return _Bemerkungen?.Trim();
            }
            set
            {
                _Bemerkungen = value;
                // PossibleChange is set on every assignment, even when BemerkungSave is off.
                PossibleChange = true;

                // With BemerkungSave on, the page is saved only while no overlay context is open.
                // The statistics redraw happens in both cases.
                if (BemerkungSave)
                {
                    if (!Grid.Panel.Overlay.ContextOpen)
                    {
                        page.SavePage(false, false, null, 0, false, false);
                    }

                    Grid.Panel.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
                }
            }
        }

        /// <summary>
        /// True when either text is non-blank after trimming.
        /// </summary>
        public bool HasBemerkungen => !String.IsNullOrWhiteSpace(Bemerkungen) || !String.IsNullOrWhiteSpace(Anhörung);

        private string _Anhörung;

        public string Anhörung
        {
            get
            {
                return _Anhörung?.Trim();
            }
            set
            {
                _Anhörung = value;
                // Follows the same save-and-redraw rules as Bemerkungen, but is gated by
                // AnhörungSave.
                PossibleChange = true;

                if (AnhörungSave)
                {
                    if (!Grid.Panel.Overlay.ContextOpen)
                    {
                        page.SavePage(false, false, null, 0, false, false);
                    }

                    Grid.Panel.Redraw(AnwesenheitsPanel.UpdateForm.StatisticUpdate);
                }
            }
        }

        #endregion

        #region off und readonly

        /// <summary>
        /// A day counts as off only when the row has a FörderZeitraum and an AuftragID, and Datum
        /// lies before Von or after Bis. For example, Von on the 10th makes the 5th an off day.
        /// Without an AuftragID, no day is off.
        /// </summary>
        bool IAnwesenheitsCell.OffDay
        {
            get
            {
                if (Row is TeilnehmerRow)
                {
                    return ((TeilnehmerRow)Row).FörderZeitraum != null &&
                           ((TeilnehmerRow)Row).AuftragID != null &&
                           ((((TeilnehmerRow) Row).FörderZeitraum.Von != null && ((TeilnehmerRow) Row).FörderZeitraum.Von.Value.Date > Datum) ||
                            (((TeilnehmerRow)Row).FörderZeitraum.Bis != null && ((TeilnehmerRow) Row).FörderZeitraum.Bis.Value.Date < Datum));
                }

                // Outside a TeilnehmerRow, the same test runs against the Teilnehmer of a
                // TeilnehmerDataTable grid.
                if (Grid is TeilnehmerDataTable)
                {
                    return ((TeilnehmerDataTable) Grid).Teilnehmer.AuftragID != null &&
                           ((((TeilnehmerDataTable) Grid).Teilnehmer.FoerderZeitraum.Von != null && ((TeilnehmerDataTable) Grid).Teilnehmer.FoerderZeitraum.Von.Value.Date > Datum) ||
                            (((TeilnehmerDataTable) Grid).Teilnehmer.FoerderZeitraum.Bis != null && ((TeilnehmerDataTable) Grid).Teilnehmer.FoerderZeitraum.Bis.Value.Date < Datum));
                }

                return false;
            }
        }

        /// <summary>
        /// Public access to the explicitly implemented interface member.
        /// </summary>
        public bool offDay
        {
            get
            {
                return ((IAnwesenheitsCell) this).OffDay;
            }
        }

        /// <summary>
        /// Like OffDay, but it uses Zeitraum and does not require an AuftragID. A missing Von or
        /// Bis leaves that side open.
        /// </summary>
        public bool IsReadOnlyTime
        {
            get
            {
                if (Row is TeilnehmerRow)
                {
                    return ((TeilnehmerRow)Row).Zeitraum != null &&
                           ((((TeilnehmerRow)Row).Zeitraum.Von != null && ((TeilnehmerRow)Row).Zeitraum.Von.Value.Date > Datum) ||
                            (((TeilnehmerRow)Row).Zeitraum.Bis != null && ((TeilnehmerRow)Row).Zeitraum.Bis.Value.Date < Datum));
                }

                if (Grid is TeilnehmerDataTable)
                {
                    return (((TeilnehmerDataTable)Grid).Teilnehmer.Zeitraum.Von != null && ((TeilnehmerDataTable) Grid).Teilnehmer.Zeitraum.Von.Value.Date > Datum) ||
                           (((TeilnehmerDataTable)Grid).Teilnehmer.Zeitraum.Bis != null && ((TeilnehmerDataTable) Grid).Teilnehmer.Zeitraum.Bis.Value.Date < Datum);
                }

                return false;
            }
        }

        /// <summary>
        /// The freeze check only runs when the cell is not already read-only by time and a
        /// FreezeDay is found, from the row or else from the grid.
        /// </summary>
        public bool IsReadOnlyFreeze
        {
            get
            {
                if (!IsReadOnlyTime)
                {
                    int? freezeDay = null;
                    // This is the last day of the previous month. For example, when today falls in
                    // a month whose previous month has 31 days, lastMonth is day 31 of that month.
                    var lastMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
                    var row = Row as TeilnehmerRow;

                    if (row != null)
                    {
                        freezeDay = row.FreezeDay;
                    }
                    else
                    {
                        if (Grid is TeilnehmerDataTable grid)
                        {
                            freezeDay = grid.FreezeDay;
                        }
                    }

                    if (freezeDay != null)
                    {
                        // Once today reaches lastMonth plus freezeDay, every date up to lastMonth
                        // is locked. With freezeDay 10 this happens from the 10th of the current
                        // month onward, so on the 12th the whole previous month is frozen.
                        if (DateTime.Now.Date >= lastMonth.AddDays(freezeDay.Value) && Datum.Date <= lastMonth)
                        {
                            return true;
                        }
                        else if (Datum.Date <= lastMonth.AddDays(-lastMonth.Day))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// The setter always stores the value, but the getter ignores the field for a TeilnehmerRow
        /// and returns the row's own flag instead.
        /// </summary>
        private bool _IsReadOnlyAGH = false;

        public bool IsReadOnlyAGH
        {
            get
            {
                if (Row is TeilnehmerRow)
                {
                    return ((TeilnehmerRow)Row).IsReadOnlyAGH;
                }
                else
                {
                    return _IsReadOnlyAGH;
                }
            }
            set
            {
                _IsReadOnlyAGH = value;
            }
        }

        public bool IsReadOnlyPage => page.IsReadOnly;

        /// <summary>
        /// The margin is scaled by zoom. At ZoomValue 1.5 it is -24, -12, -24, -12.
        /// </summary>
        public Thickness ZoomedMargin => new Thickness(-16 * ZoomValue, -8 * ZoomValue, -16 * ZoomValue, -8 * ZoomValue);

        /// <summary>
        /// Any one of the four sources makes the cell read-only.
        /// </summary>
        public bool IsReadOnly => IsReadOnlyPage || IsReadOnlyTime || IsReadOnlyFreeze || IsReadOnlyAGH;

        #endregion

        /// <summary>
        /// For a DayColumn in a MonthRow, Day is added to Month minus one, so Day 3 gives Month
        /// plus two days. Other combinations return default(DateTime).
        /// </summary>
        public DateTime Datum
        {
            get
            {
                if (Column is DatumsColumn)
                {
                    return ((DatumsColumn) Column).ColumnDate;
                }
                else if (Column is DayColumn && Row is MonthRow)
                {
                    return ((MonthRow)Row).Month.AddDays(((DayColumn) Column).Day - 1);
                }

                return new DateTime();
            }
        }

        public string ToolTip { get; set; }
        public string ToolTip2 { get; set; }

        /// <summary>
        /// The setter discards its value, so ColumnDate always reflects Datum.
        /// </summary>
        public DateTime? ColumnDate
        {
            get
            {
                return Datum;
            }
            set
            {
            }
        }
        
        /// <summary>
        /// These four are null unless the row is a TeilnehmerRow.
        /// </summary>
        public string Name => (Row as TeilnehmerRow)?.Name;
        public string Auftrag => (Row as TeilnehmerRow)?.Auftrag;
        public string Status => (Row as TeilnehmerRow)?.Status;
        public ZeitraumType Zeitraum => (Row as TeilnehmerRow)?.Zeitraum;

        public string MonthYear { get; set; }
        public string DayString { get; set; }

        internal bool GoBack;

        private AnwesenheitTn AutoAw;
        private bool AutoAWID, AutoAW2ID, AutoPLID,
            AutoPL2ID,
            AutoAWM,
            AutoFZM,
            AutoPLM,
            AutoBM,
            AutoAH;

        internal DataTemplate AddTemplate;

        public double ZoomValue => lastzoom;

        internal Brush GreenBrush;
        public BasePage page;

        private readonly QlDataContext db;

        private bool PossibleChange = false;

        private const bool UseFastTextRenderer = true;

        private KeyFactoryDictionary FactAwPrim;
        private KeyFactoryDictionary FactAwSek;
        private KeyFactoryDictionary FactPlanPrim;
        private KeyFactoryDictionary FactPlanSek;

        private NumberToGlyphFactory NumberGlyphFactory;

        /// <summary>
        /// Shows "__" when no key is set, followed by a space and the AnwesendStunden text.
        /// </summary>
        public string AW
        {
            get
            {
                var key = Anwesenheitsschluessel == null ? "__" : Anwesenheitsschluessel.Symbol;
                return key + " " + AnwesendStunden;
            }
            set
            {
                // Without an AuftragID, only AnwesenheitsschluesselMandanten keys are candidates.
                // With an AuftragID, only AnwesenheitsschluesselMassnahmen keys with that same
                // AuftragID qualify.
                var available = Grid.Panel._Keys.Where(k => (AuftragID == null && k is AnwesenheitsschluesselMandanten)
                    ||
                    (AuftragID != null && k is AnwesenheitsschluesselMassnahmen && ((AnwesenheitsschluesselMassnahmen) k).AuftragID == AuftragID.Value)
                    ).ToArray();
                
                // A "__" prefix means no symbol was typed. If the rest contains nothing but _ . :
                // , 0 or whitespace, the key is cleared. Otherwise a default key is chosen.
                if (value.StartsWith("__"))
                {
                    if (String.IsNullOrWhiteSpace(value.Replace("_", "").Replace(".", "").Replace(":", "").Replace(",", "").Replace("0", "")))
                    {
                        AnwesenheitsschluesselID = default;
                    }
                    else
                    {
                        // Keys whose emawName is null or "Anwesenheit" are preferred. The
                        // descending sort puts "Anwesenheit" ahead of null, and ties are broken by
                        // Reihenfolge and then ID.
                        var standardsp = available.Where(k => k.emawName == null || k.emawName == "Anwesenheit").OrderByDescending(k => k.emawName).ThenBy(k => k.Reihenfolge).ThenBy(k => k.ID).Select(k => k.ID).Cast<int?>().FirstOrDefault();
                        
                        if(standardsp == null)
                        {
                            // Falls back to the first available key in Reihenfolge and ID order.
                            standardsp = available.OrderBy(k => k.Reihenfolge).ThenBy(k => k.ID).Select(k => k.ID).Cast<int?>().FirstOrDefault();
                        }
                            
                        if (standardsp == null)
                        {
                            // This is reached only when the candidate list is empty.
                            throw new Exception("Der Standard-Anwesenheitsschlüssel konnte nicht gefunden werden. Entweder sind keine verwendbaren Schlüssel konfiguriert oder es liegt ein anderer Fehler vor.");
                        }

                        AnwesenheitsschluesselID = standardsp;
                    }
                }
                else if (Anwesenheitsschluessel==null || 
                    Anwesenheitsschluessel.Symbol.Replace("_", " ").Trim() != value.Substring(0, 2).Replace("_", " ").Trim())
                {
                    // The key is re-resolved only when the first two characters differ from the
                    // current symbol, comparing with underscores read as spaces and both sides
                    // trimmed.
                    var InputKey = value.Substring(0, 2);

                    var keyid = available.Where(k => k.Symbol == InputKey).Select(k => k.ID).Cast<int?>().FirstOrDefault();
                    
                    // Matching is tried in four stages: exact match, then case-insensitive, then
                    // trimmed with underscores as spaces, then both combined. For example, typed
                    // "k_" only matches symbol "K" at the last stage.
                    if (keyid == null)
                        keyid = available.Where(k => k.Symbol.ToLower() == InputKey.ToLower()).Select(k => k.ID).Cast<int?>().FirstOrDefault();

                    if (keyid == null)
                        keyid = available.Where(k => k.Symbol.Trim() == InputKey.Replace("_", " ").Trim()).Select(k => k.ID).Cast<int?>().FirstOrDefault();

                    if (keyid == null)
                        keyid = available.Where(k => k.Symbol.ToLower().Trim() == InputKey.Replace("_", " ").ToLower().Trim()).Select(k => k.ID).Cast<int?>().FirstOrDefault();

                    // An exception is raised when none of the four stages found a key.
                    if (keyid == null)
                    {
                        throw new Exception("Der eingegebene Anwesenheitsschlüssel \"" + InputKey +
                                            "\" konnte nicht gefunden werden. Prüfen Sie, ob der Schlüssel wirklich existiert und wiederholen Sie Ihre Eingabe.");
                    }

                    AnwesenheitsschluesselID = keyid;
                }

                // When the text has the full mask length, it holds two times. The first starts two
                // characters before the first colon, and the second is the last five characters.
                // Blanks become zeros.
                if (value.Length == AwTextBox.TimeSpanMask.Length) // 10:30 | 10:30
                {
                    var Aw = value.Substring(value.IndexOf(":")-2, 5).Replace("_", "0").Split(':');
                    var Fehl = value.Substring(value.Length - 5, 5).Replace("_", "0").Split(':');

                    // Magie: Zerteile-Konvertier-Validiere
                    var awh = String.IsNullOrWhiteSpace(Aw[0]) ? 0 : Int32.Parse(Aw[0]);
                    var awm = String.IsNullOrWhiteSpace(Aw[1]) ? 0 : Int32.Parse(Aw[1]);

                    // Hours of 24 or more are clamped to exactly 24:00, which is 1440 minutes.
                    if (awh >= 24)
                    {
                        awh = 24;
                        awm = 0;
                    }

                    var awzm = (awh * 60 + awm);

                    var fehh = String.IsNullOrWhiteSpace(Fehl[0]) ? 0 : Int32.Parse(Fehl[0]);
                    var fehm = String.IsNullOrWhiteSpace(Fehl[1]) ? 0 : Int32.Parse(Fehl[1]);

                    if (fehh >= 24)
                    {
                        fehh = 24;
                        fehm = 0;
                    }

                    var fehlzm = (fehh * 60 + fehm);

                    // The second time minus the first gives the minutes. For example, 08:00 and
                    // 16:30 give 990 − 480 = 510.
                    if (awzm < fehlzm)
                    {
                        AwMinuten = fehlzm - awzm;
                    }
                    else
                    {
                        // Ranges crossing midnight wrap around. For example, 22:00 to 06:00 gives
                        // 1440 + 360 − 1320 = 480. Two equal times give 1440.
                        AwMinuten = 1440 + fehlzm - awzm;
                    }
                }
                else
                {
                    // A shorter text carries only one time. Its last five characters, with
                    // underscores turned into zeros, go to set__AnwesendStunden with false.
                    set__AnwesendStunden(false, value.Substring(value.Length - 5, 5).Replace("_", "0"));
                }


                // Logging happens only on writable pages. The TvID comes from a TeilnehmerRow, or
                // else from the grid's Teilnehmer ID.
                if (!page.IsReadOnly)
                {
                    if (AnwesenheitsschluesselID == null)
                    {
                        Log.Info($"AW: Lösche Anwesenheit TVID,{(Row is TeilnehmerRow ? ((TeilnehmerRow)Row).TvID : ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID)}, vom: {Datum.ToShortDateString()}");
                    }
                    else
                    {
                        Log.Info($"AW: Setze Anwesenheit TVID,{(Row is TeilnehmerRow ? ((TeilnehmerRow)Row).TvID : ((TeilnehmerDataTable)Row.Grid).Teilnehmer.ID)}, vom: {Datum.ToShortDateString()} " +
                                       $"Schlüssel:{Anwesenheitsschluessel.Symbol}({AnwesenheitsschluesselID}) AWMinuten:{AwMinuten} FehlMinuten:{FehlMinuten}");
                    }
                }

                // EnsureEditBoxChanged runs before the optional immediate save controlled by
                // AWKeyboardFastSave.
                EnsureEditBoxChanged();

                if (App.Settings.AWKeyboardFastSave)
                    page.SavePage(false, false, null, 0, false, false);
            }
        }
    }
}
