/*
 * Draws a scrollable attendance grid (a header strip, a row-label strip and a body of cells taken
 * from a DataTable) and does most of the layout work on a worker task. Property changes, size
 * changes, zoom and scrolling call Redraw with an UpdateForm level. Redraw raises the shared
 * WaitingUpdate to at least that level and, if no drawing is running, dispatches BeginReDraw to
 * the UI thread. BeginReDraw consumes the pending level, rebuilds statistics or cell text when
 * needed, copies the current settings into the underscore fields under SyncDaten, and starts
 * RenderNewImage on a task. RenderNewImage turns the visible rows and columns into a DrawList,
 * which OnRender later replays, and then schedules any update that arrived in the meantime. Glyph
 * factories are shared through GlyphCache and evicted by ClearCache once they have gone unused for
 * 30 minutes.
 */
using Raldero.Components.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Raises PropertyChanged for the computed scroll values (maxPosX, maxPosY, SmallChange and
    /// LargeChange), which are plain properties and not dependency properties, so bound controls
    /// re-read them after data, size or zoom changes.
    /// </summary>
    public class AnwesenheitsPanel : FrameworkElement, INotifyPropertyChanged
    {
        /// <summary>
        /// Copy of Keys, written only by KeysChanged, so the keys can be read without going through
        /// the dependency property.
        /// </summary>
        public IEnumerable<Anwesenheitsschluessel> _Keys;
        /// <summary>
        /// Copy of Feiertage; after FeiertageChanged runs it is never null, because a null value is
        /// replaced by an empty array.
        /// </summary>
        public IEnumerable<Feiertage> _Feiertage;
        /// <summary>
        /// Copy of Data. Redraw checks it from a worker task, where GetValue on the dependency
        /// property would fail because it may only be called on the dispatcher thread.
        /// </summary>
        private DataTable _Data;
        /// <summary>
        /// Scroll position copied from PosX and PosY in BeginReDraw under SyncDaten, so
        /// RenderNewImage reads one consistent pair.
        /// </summary>
        private int _PosX;
        private int _PosY;
        /// <summary>
        /// Sum of all column widths plus BezeichnungWidth, recomputed in DataChanged and
        /// ZoomChanged; maxPosX derives the horizontal scroll range from it.
        /// </summary>
        public double _DataWidth;
        /// <summary>
        /// Result of the previous maxPosX call. maxPosX compares PosX against it to tell whether
        /// the view was scrolled to the right end, so the view can stay pinned there when the range
        /// changes.
        /// </summary>
        private double lastmaxX;
        /// <summary>
        /// Sum of all row heights plus HeaderHeight; maxPosY derives the vertical scroll range from
        /// it.
        /// </summary>
        public double _DataHeight;
        private double lastmaxY;
        /// <summary>
        /// Started after every RenderNewImage; its callback removes glyph factories that have not
        /// been used for 30 minutes.
        /// </summary>
        readonly DelayedSubProcess ClearCache;

        /// <summary>
        /// Time at which BeginReDraw was last dispatched. Redraw uses it to decide whether a
        /// drawing that still counts as running has been stuck for more than a second.
        /// </summary>
        private DateTime IsDrawingStart;
        /// <summary>
        /// Guarded by SyncDaten. It is set when Redraw dispatches BeginReDraw and cleared by
        /// RenderNewImage's finally block or by BeginReDraw's early exit or failure path; while it
        /// is set, further Redraw calls only raise WaitingUpdate.
        /// </summary>
        private bool IsDrawing;
        /// <summary>
        /// Most recent RenderNewImage task. Redraw checks whether it has finished before
        /// re-dispatching a drawing that has gone past one second.
        /// </summary>
        private Task DrawingTask;
        /// <summary>
        /// Value of indexRight published together with DrawList, so the two always describe the
        /// same frame.
        /// </summary>
        private double IndexRight;

        /// <summary>
        /// Copy of TimeMode; the true initializer matches the dependency property's default.
        /// </summary>
        public bool _TimeMode = true;
        /// <summary>
        /// These three flags are snapshots of ShowPlanningMode, PlanningMode and ShowFullDate,
        /// taken in BeginReDraw for use by the render task.
        /// </summary>
        private bool _ShowPlanningMode;
        private bool _PlanningMode;
        private bool _ShowFullDate;
        /// <summary>
        /// IndexWidth as of the last snapshot. BeginReDraw compares it with the freshly computed
        /// IndexWidth; a difference forces every column, cell and row to refresh.
        /// </summary>
        public double _IndexWidth;
        private double _IndexRight;
        /// <summary>
        /// Glyph factories chosen in BeginReDraw and handed to RenderNewImage through the snapshot.
        /// </summary>
        private NumberToGlyphFactory _NumberGlyphFactory;
        private TextToGlyphFactory _TitelGlyphFactory;
        /// <summary>
        /// Draw stages built on the worker by RenderNewImage and replayed by OnRender. The whole
        /// list is swapped at once, so OnRender never sees a partly built frame.
        /// </summary>
        private IEnumerable<IDrawStage> DrawList = [];

        /// <summary>
        /// Keyed by the identifier each factory is created with. The UI thread, the render task and
        /// the ClearCache callback all use it, and every add or remove locks the dictionary.
        /// </summary>
        private readonly Dictionary<string, TextToGlyphFactory> GlyphCache = [];

        /// <summary>
        /// Guards IsDrawing and every snapshot field that BeginReDraw writes and RenderNewImage
        /// reads.
        /// </summary>
        private readonly Lock SyncDaten = new Lock();
        /// <summary>
        /// Highest pending UpdateForm stored as an int and changed through Interlocked. Because the
        /// enum's order is its priority, requests are merged with Math.Max; for example Display (1)
        /// and StatisticUpdate (3) merge to 3.
        /// </summary>
        private int WaitingUpdate;
        /// <summary>
        /// Width of the row-number column plus padding. BeginReDraw computes it for every table
        /// that is not a TeilnehmerDataTable.
        /// </summary>
        internal double IndexWidth;

        public delegate void RenderEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised at the end of every OnRender that actually draws, with null event arguments.
        /// </summary>
        public event RenderEventHandler Render;

        public AnwesenheitsPanel()
        {
            // The callback copies the cache values to an array first, so removing entries does not
            // change the collection being enumerated.
            ClearCache = new DelayedSubProcess(ProcessExecutionMode.OnlyDrawing, () =>
            {
                TextToGlyphFactory[] list = GlyphCache.Values.ToArray();
                Log.Debug($"GlyphFactoriesInCache: {list.Length}");
                foreach (TextToGlyphFactory factory in list)
                {
                    // A factory last used 31 minutes ago is removed; one used 29 minutes ago
                    // stays.
                    if (factory.LastUsed.AddMinutes(30) < DateTime.Now)
                    {
                        lock (GlyphCache)
                        {
                            GlyphCache.Remove(factory.Identifier);
                        }
                    }
                }
            }, 5000, 20000);
            // Size changes alter the scroll ranges and the visible area, so both the bindings and
            // the drawing are refreshed.
            SizeChanged += SizeChange;
        }

        #region OverlayProperty
        /// <summary>
        /// Scrolling calls Overlay.Render.Start, so this must be set before PosX or PosY change, or
        /// that call meets a null overlay.
        /// </summary>
        public static readonly DependencyProperty OverlayProperty = DependencyProperty.Register("Overlay", typeof(OverlayPanel),
            typeof(AnwesenheitsPanel), new PropertyMetadata());

        public OverlayPanel Overlay 
        { 
            get => (OverlayPanel)GetValue(OverlayProperty); 
            set => SetValue(OverlayProperty, value);
        }

        #endregion


        #region KeysProperty
        public static readonly DependencyProperty KeysProperty = DependencyProperty.Register("Keys", typeof(IEnumerable<Anwesenheitsschluessel>),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(null, KeysChanged));

        public IEnumerable<Anwesenheitsschluessel> Keys
        {
            get => (IEnumerable<Anwesenheitsschluessel>)GetValue(KeysProperty);
            set => SetValue(KeysProperty, value);
        }


        /// <summary>
        /// Only mirrors the value into _Keys; no redraw is requested.
        /// </summary>
        private static void KeysChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnwesenheitsPanel)d)._Keys = (IEnumerable<Anwesenheitsschluessel>)e.NewValue;
        }
        #endregion

        #region FeiertageProperty
        public static readonly DependencyProperty FeiertageProperty = DependencyProperty.Register("Feiertage", typeof(IEnumerable<Feiertage>),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(null, FeiertageChanged));

        public IEnumerable<Feiertage> Feiertage
        {
            get => (IEnumerable<Feiertage>)GetValue(FeiertageProperty);
            set => SetValue(FeiertageProperty, value);
        }


        /// <summary>
        /// Instead of redrawing, calls OnZoomChanged only on the cells that fall on a holiday of
        /// the new list. TeilnehmerDataTable has one MonthRow per month with DayColumn columns and
        /// is matched by month and day; other tables carry DatumsColumn columns and are matched by
        /// the exact DateTime.
        /// </summary>
        private static void FeiertageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AnwesenheitsPanel panel = (AnwesenheitsPanel)d;
            panel._Feiertage = (IEnumerable<Feiertage>)e.NewValue ?? [];
            // The dates are copied into an array once, so the lookups below do not enumerate the
            // holiday source again.
            DateTime[] aufeiertaginvalidate = [.. panel._Feiertage.Select(x => x.Tag)];
            if (panel.Data is TeilnehmerDataTable)
            {
                // Groups the day numbers by month; holidays on 3 October and 25 December give
                // groups 10:{3} and 12:{25}. The year is not compared in this branch.
                var gb = aufeiertaginvalidate.GroupBy(x => x.Month, x => x.Day).ToArray();
                foreach (MonthRow row in panel.Data.Rows.OfType<MonthRow>())
                {
                    // A month without holidays yields null, and that row is skipped.
                    var values = gb.FirstOrDefault(x => x.Key == row.Month.Month);
                    if (values is not null)
                    {
                        foreach (DayColumn column in panel.Data.Columns.OfType<DayColumn>())
                            if (values.Contains(column.Day))
                                row.Cells[column].OnZoomChanged();
                    }
                }
            }
            else if (panel.Data != null)
            {
                // Each DatumsColumn whose ColumnDate equals a holiday has its cell refreshed in
                // every row.
                foreach (DatumsColumn column in panel.Data.Columns.OfType<DatumsColumn>())
                    if (aufeiertaginvalidate.Contains(column.ColumnDate))
                    {
                        foreach (DataRow row in panel.Data.Rows)
                            row.Cells[column].OnZoomChanged();
                    }
            }
        }
        #endregion
        #region DataProperty
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(DataTable),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(null, DataChanged));

        public DataTable Data 
        { 
            get => (DataTable)GetValue(DataProperty); 
            set => SetValue(DataProperty, value); 
        }


        /// <summary>
        /// Sets the table's Panel back-reference and computes its extents. _Data is assigned before
        /// DataHasChanged, so the Redraw that follows sees the new table; a null table leaves the
        /// old extents in place, and Redraw then does nothing.
        /// </summary>
        private static void DataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AnwesenheitsPanel panel = (AnwesenheitsPanel)d;
            DataTable data = (DataTable)e.NewValue;
            if (data != null)
            {
                data.Panel = panel;
                // For example, columns 30, 30 and 40 wide with a BezeichnungWidth of 200 give 300.
                panel._DataWidth = data.Columns.Select(c => c.Width).Sum() + data.BezeichnungWidth;
                panel._DataHeight = data.Rows.Select(r => r.Height).Sum() + data.HeaderHeight;
            }
            // A static setting, so the current app setting applies to every TextToGlyphFactory
            // from this point on.
            TextToGlyphFactory.FastTextRender = App.Settings.AWFastTextRender;
            panel._Data = data;
            panel.DataHasChanged();
        }

        /// <summary>
        /// Tells bindings to re-read the scroll values, then requests StatisticUpdate, the highest
        /// level, so summary cells are recalculated for the new table.
        /// </summary>
        private void DataHasChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("maxPosX"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("maxPosY"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SmallChangeX"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SmallChangeY"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LargeChangeX"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LargeChangeY"));
            Redraw(UpdateForm.StatisticUpdate);
        }
        #endregion

        #region TimeModeProperty
        public static readonly DependencyProperty TimeModeProperty = DependencyProperty.Register("TimeMode", typeof(bool),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(true, TimeModeChanged));

        public bool TimeMode { get => (bool)GetValue(TimeModeProperty); set => SetValue(TimeModeProperty, value); }

        /// <summary>
        /// Updates the copy and requests a display-only redraw.
        /// </summary>
        private static void TimeModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnwesenheitsPanel)d)._TimeMode = (bool)e.NewValue;
            ((AnwesenheitsPanel)d).Redraw(UpdateForm.Display);
        }
        #endregion

        #region PlanningModeProperty
        /// <summary>
        /// A change requests StatisticUpdate, because summary cells compute their statistics with
        /// the planning mode passed in.
        /// </summary>
        public static readonly DependencyProperty PlanningModeProperty = DependencyProperty.Register("PlanningMode", typeof(bool),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(false, ReDrawWithStatisticUpdateNeeded));

        public bool PlanningMode { get => (bool)GetValue(PlanningModeProperty); set => SetValue(PlanningModeProperty, value); }
        #endregion
        #region ShowFullDateProperty
        /// <summary>
        /// Display-only redraw; the flag reaches the render task through the BeginReDraw snapshot.
        /// </summary>
        public static readonly DependencyProperty ShowFullDateProperty = DependencyProperty.Register("ShowFullDate", typeof(bool),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(false, ReDrawNeeded));

        public bool ShowFullDate { get => (bool)GetValue(ShowFullDateProperty); set => SetValue(ShowFullDateProperty, value); }
        #endregion

        #region ShowPlanningModeProperty
        public static readonly DependencyProperty ShowPlanningModeProperty = DependencyProperty.Register("ShowPlanningMode", typeof(bool),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(false, ReDrawNeeded));

        public bool ShowPlanningMode { get => (bool)GetValue(ShowPlanningModeProperty); set => SetValue(ShowPlanningModeProperty, value); }
        #endregion
        #region PosXProperty
        /// <summary>
        /// PosX and PosY both use Scrolling as their change callback.
        /// </summary>
        public static readonly DependencyProperty PosXProperty = DependencyProperty.Register("PosX", typeof(int),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(0, Scrolling));

        public int PosX { get => (int)GetValue(PosXProperty); set => SetValue(PosXProperty, value); }

        #endregion

        #region PosYProperty
        public static readonly DependencyProperty PosYProperty = DependencyProperty.Register("PosY", typeof(int),
            typeof(AnwesenheitsPanel), new FrameworkPropertyMetadata(0, Scrolling));

        public int PosY { get => (int)GetValue(PosYProperty); set => SetValue(PosYProperty, value); }
        #endregion

        /// <summary>
        /// Requests a display-level redraw and restarts the overlay's render process; Overlay must
        /// not be null here.
        /// </summary>
        public static void Scrolling(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnwesenheitsPanel)d).Redraw(UpdateForm.Display);
            ((AnwesenheitsPanel)d).Overlay.Render.Start();
        }





        /// <summary>
        /// RealRect is the cell's full position on screen and may extend outside the body area;
        /// CellRect is the part that is actually visible after clipping.
        /// </summary>
        private struct ToDrawCell
        {
            public DataCell Cell;
            public Rect RealRect;
            public Rect CellRect;
        }

        /// <summary>
        /// Index is one-based, because it is read after the row counter has been incremented.
        /// </summary>
        private struct ToDrawRow
        {
            public DataRow Row;
            public int Index;
            public Rect RealRect;
            public Rect CellRect;
        }

        /// <summary>
        /// Besides returning the scroll maximum, the getter clamps PosX. Example: _DataWidth 1000
        /// and ActualWidth 600 give m = ceil(401) = 401. If PosX was 401 (the old maximum) and the
        /// content grows so that m becomes 450, PosX follows to 450 and stays at the right edge.
        /// </summary>
        public double maxPosX
        {
            get
            {
                int m = (int)Math.Round(Math.Max(0, Math.Ceiling(_DataWidth - ActualWidth + 1)));
                if (PosX > m || (PosX > 0 && PosX >= lastmaxX))
                {
                    PosX = m;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PosX"));
                }
                lastmaxX = m;
                return m;
            }
        }

        /// <summary>
        /// Vertical counterpart of maxPosX, with the same clamping and following of the bottom
        /// edge, using _DataHeight and lastmaxY.
        /// </summary>
        public double maxPosY
        {
            get
            {
                int m = (int)Math.Round(Math.Max(0, Math.Ceiling(_DataHeight - ActualHeight + 1)));
                if (PosY > m || (PosY > 0 && PosY >= lastmaxY))
                {
                    PosY = m;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PosY"));
                }
                lastmaxY = m;
                return m;
            }
        }

        /// <summary>
        /// These fixed step sizes match the multiples that LargeChangeX and LargeChangeY round to.
        /// </summary>
        public int SmallChangeX => 50;
        public int SmallChangeY => 30;
        /// <summary>
        /// The visible width beyond the label strip, rounded down to a multiple of SmallChangeX.
        /// Example: ActualWidth 633.7 and BezeichnungWidth 200 give floor(433 / 50) * 50 = 400.
        /// </summary>
        public int LargeChangeX => (int)Math.Round(Math.Floor((Math.Floor(ActualWidth) - (Data?.BezeichnungWidth ?? 0)) / SmallChangeX)) * SmallChangeX;
        public int LargeChangeY => (int)Math.Round(Math.Floor((Math.Floor(ActualHeight) - (Data?.HeaderHeight ?? 0)) / SmallChangeY)) * SmallChangeY;


        /// <summary>
        /// Looks up or creates the factory under the cache lock. The cast works because identifiers
        /// from NumberIdentifier are only ever added with a NumberToGlyphFactory here.
        /// </summary>
        public NumberToGlyphFactory GetNumberGlyphFactory(double Size, Boolean Bold = false)
        {
            string identifier = NumberToGlyphFactory.NumberIdentifier(Size, Bold);
            lock (GlyphCache)
            {
                if (!GlyphCache.ContainsKey(identifier))
                {
                    GlyphCache.Add(identifier, new NumberToGlyphFactory(Size, Bold));
                }
                return (NumberToGlyphFactory)GlyphCache[identifier];
            }
        }

        /// <summary>
        /// The cache key covers text, size, bold and trim width but not UseFastTextRender, so the
        /// first caller for a key decides that option for everyone who later gets the same factory.
        /// </summary>
        public TextToGlyphFactory GetGlyphFactory(string text, double Size, Boolean Bold = false, double TrimToWidth = double.NaN, bool? UseFastTextRender = null)
        {
            string identifier = TextToGlyphFactory.CalcIdentifier(text, Size, Bold, TrimToWidth);
            lock (GlyphCache)
            {
                if (!GlyphCache.ContainsKey(identifier))
                {
                    GlyphCache.Add(identifier, new TextToGlyphFactory(text, Size, Bold, TrimToWidth, UseFastTextRender));
                }
                return GlyphCache[identifier];
            }
        }
        /// <summary>
        /// Uses the untrimmed factory for the text and returns its Split for the requested parts;
        /// the split runs while the cache lock is held.
        /// </summary>
        internal TextToGlyphFactory[] GetGlyphFactories(string text, double Size, Boolean Bold, Glyphpart[] Parts, bool? UseFastTextRender = null)
        {
            string identifier = TextToGlyphFactory.CalcIdentifier(text, Size, Bold, double.NaN);
            lock (GlyphCache)
            {
                if (!GlyphCache.ContainsKey(identifier))
                {
                    GlyphCache.Add(identifier, new TextToGlyphFactory(text, Size, Bold, double.NaN, UseFastTextRender));
                }
                TextToGlyphFactory cacheResult = GlyphCache[identifier];
                return cacheResult.Split(Parts);
            }
        }

        /// <summary>
        /// Only the axes that changed have their scroll values re-announced, but a display redraw
        /// is requested in either case.
        /// </summary>
        private void SizeChange(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("maxPosX"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SmallChangeX"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LargeChangeX"));
            }
            if (e.HeightChanged)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("maxPosY"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SmallChangeY"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LargeChangeY"));
            }
            Redraw(UpdateForm.Display);
        }

        /// <summary>
        /// Zoom changes the column widths and row heights, so the extents are recomputed and a
        /// TextUpdate makes every cell rebuild its content; column positions are refreshed in
        /// RenderNewImage through its LastZoom check. Nothing happens while Data is null.
        /// </summary>
        public void ZoomChanged()
        {
            //Zoom
            if (!(Data is null))
            {
                _DataWidth = Data.Columns.Select(c => c.Width).Sum() + Data.BezeichnungWidth;
                _DataHeight = Data.Rows.Select(r => r.Height).Sum() + Data.HeaderHeight;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("maxPosX"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("maxPosY"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SmallChangeX"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SmallChangeY"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LargeChangeX"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LargeChangeY"));
                Redraw(UpdateForm.TextUpdate);
            }
        }

        /// <summary>
        /// Runs on a worker task started by BeginReDraw and reads only the snapshot taken under
        /// SyncDaten. Any higher update level requested by the Render calls is collected in
        /// Überzeichnen.
        /// </summary>
        private void RenderNewImage()
        {
            // Stays None unless a column, row or cell Render raises it. When it is raised, the
            // frame is not invalidated; the finally block schedules a redraw at that level
            // instead.
            UpdateForm Überzeichnen = UpdateForm.None;
            try
            {
                DataTable data;
                double posX;
                double posY;
                bool showPlanningMode;
                bool planningMode;
                bool showFullDate;
                double indexWidth;
                double indexRight;
                NumberToGlyphFactory numberGlyphFactory;
                TextToGlyphFactory titelGlyphFactory;
                // One lock for all the fields, so a concurrent BeginReDraw cannot mix values from
                // two different snapshots.
                lock (SyncDaten)
                {
                    data = _Data;
                    posX = _PosX;
                    posY = _PosY;
                    showPlanningMode = _ShowPlanningMode;
                    planningMode = _PlanningMode;
                    showFullDate = _ShowFullDate;
                    indexWidth = _IndexWidth;
                    indexRight = _IndexRight;
                    numberGlyphFactory = _NumberGlyphFactory;
                    titelGlyphFactory = _TitelGlyphFactory;
                }

                DrawContext context = new DrawContext();


                // plain is the floored control size. headerrect is the top-left corner, clipped to
                // plain; rightheaderrect is the column-header strip; cellsrect is the body.
                Rect plain = new Rect(new Point(0, 0), new Point(Math.Floor(ActualWidth), Math.Floor(ActualHeight)));
                Rect headerrect = new Rect(0, 0, Math.Min(data.BezeichnungWidth, plain.Width), Math.Min(data.HeaderHeight, plain.Height));
                Rect rightheaderrect = new Rect(headerrect.Width, 0, plain.Width - headerrect.Width, headerrect.Height);
                Rect cellsrect = new Rect(headerrect.Width, headerrect.Height, plain.Width - headerrect.Width, plain.Height - headerrect.Height);

                double d = 0;
                // Cumulative column positions are rebuilt only when the zoom has changed since the
                // last layout. Widths 30 and 40 give column 0 spanning 0 to 30 and column 1
                // spanning 30 to 70.
                if (Math.Abs(data.LastZoom - AnwesenheitsGrid.ZoomValue) > 0.0001d)
                {
                    data.LastZoom = AnwesenheitsGrid.ZoomValue;
                    foreach (DataColumn column in data.Columns)
                    {
                        double left = d;
                        d += column.Width;
                        column.Left = left;
                        column.Right = d;
                    }
                }

                // Binary search for any column that overlaps the header strip. It expects at least
                // one column.
                int from = 0, to = data.Columns.Length - 1;

                // Converts column coordinates to screen coordinates. With BezeichnungWidth 200 and
                // posX 100, a column with Left 150 is drawn at 250.
                double offsetleft = data.BezeichnungWidth - posX;
                while (true)
                {
                    int i = (int)(from + (to - from) / 2d);
                    // If column i ends left of the strip, the search moves right, and it stops
                    // once the next column reaches into the strip.
                    if (data.Columns[i].Right + offsetleft < rightheaderrect.Left)
                    {
                        from = i + 1;
                        if (data.Columns[from].Right + offsetleft >= rightheaderrect.Left)
                            break;
                        continue;
                    }

                    // Otherwise column i ends inside or past the strip; if it also starts before
                    // the strip's right edge, it is visible.
                    if (data.Columns[i].Left + offsetleft < rightheaderrect.Right)
                        break;

                    // Column i lies wholly to the right of the strip, so the upper bound moves
                    // down to it.
                    to = i;
                    if (data.Columns[to].Left + offsetleft < rightheaderrect.Right)
                        break;
                }

                // The search stops at some visible column, so both bounds are widened to the first
                // and last columns that intersect the strip.
                while (from > 0 && data.Columns[from - 1].Right + offsetleft >= rightheaderrect.Left)
                    from--;

                while (to < data.Columns.Length - 1 && data.Columns[to + 1].Left + offsetleft < rightheaderrect.Right)
                    to++;
                // Each header cell receives its unclipped rectangle and the part of it clipped to
                // the header strip.
                for (int i = from; i <= to; i++)
                {
                    DataColumn column = data.Columns[i];
                    Rect realrect = new Rect(column.Left + offsetleft, 0, column.Width, data.HeaderHeight);
                    double displayleft = Math.Max(realrect.Left, rightheaderrect.Left);
                    double displaywidth = Math.Min(realrect.Right, rightheaderrect.Right) - displayleft;
                    column.Render(realrect, new Rect(displayleft, realrect.Top, displaywidth, realrect.Height), context, planningMode, showFullDate, ref Überzeichnen);
                }
                // Reused for every row and cell as the clipped visible rectangle; since Rect is a
                // struct, each assignment stores a copy.
                Rect vertical = new Rect();

                // All rows are assumed to share the height of the first row. Example: posY 95 and
                // rowheight 30 give starti 3 and rowtop 90.
                if (data.Rows.Any())
                {
                    double rowheight = data.Rows.First().Height;
                    int starti = (int)(posY / rowheight);
                    double rowtop = starti * rowheight;

                    double headerleft = data.BezeichnungWidth;
                    double headerright = Math.Min(headerleft, plain.Right);

                    // The number of rows to draw is limited by the rows remaining. With a body
                    // height of 400 in the example, ceil((400 + 95 - 90) / 30) = 14.
                    int endi = (int)Math.Round(Math.Min(data.Rows.Length - starti, Math.Ceiling((cellsrect.Height + posY - rowtop) / rowheight)));
                    ToDrawRow[] allrowsTodraw = new ToDrawRow[endi];
                    ToDrawCell[] allcellsTodraw = new ToDrawCell[endi * (to - from + 1)];
                    int indexrow = 0;
                    int indexcell = 0;
                    int endj = starti + endi;

                    // Starts one row above the first row, because the loop adds rowheight before
                    // its first use. With HeaderHeight 40 the first row lands at 40 + 90 - 95 =
                    // 35.
                    vertical.Y = data.HeaderHeight + rowtop - posY - rowheight;
                    while (starti < endj)
                    {
                        DataRow row = data.Rows[starti++];

                        double top = rowtop;
                        rowtop += rowheight;

                        vertical.X = 0;
                        vertical.Width = headerright;
                        vertical.Y += rowheight;
                        // Cuts the height off at the bottom of the control.
                        vertical.Height = Math.Min(vertical.Y + rowheight, plain.Bottom) - vertical.Y;
                        // A row that is partly scrolled under the top is shortened and moved to 0.
                        if (vertical.Y < 0)
                        {
                            vertical.Height += vertical.Y;
                            vertical.Y = 0;
                        }

                        // Unclipped top edge of the row; RealRect uses it, while CellRect uses the
                        // clipped copy.
                        double realtop = data.HeaderHeight + top - posY;

                        allrowsTodraw[indexrow].Row = row;
                        allrowsTodraw[indexrow].Index = starti;
                        allrowsTodraw[indexrow].RealRect = new Rect(0, realtop, headerleft, rowheight);
                        allrowsTodraw[indexrow].CellRect = vertical;
                        indexrow++;

                        // Only cells that exist and are not EmptyCell are queued. The array is
                        // sized for every cell, so unused trailing entries keep a null Cell and
                        // the ?. below skips them.
                        for (int j = from; j <= to; j++)
                        {
                            DataColumn column = data.Columns[j];
                            if (row.Cells.ContainsKey(column))
                            {
                                DataCell cell = row.Cells[column];
                                if (!(cell is EmptyCell))
                                {
                                    // The visible part starts no further left than the label
                                    // strip's right edge and ends no further right than the
                                    // control.
                                    vertical.X = headerleft + Math.Max(column.Left - posX, 0);
                                    vertical.Width = Math.Min(headerleft + column.Right - posX, plain.Right) - vertical.X;
                                    double realleft = headerleft + column.Left - posX;
                                    allcellsTodraw[indexcell].Cell = cell;
                                    allcellsTodraw[indexcell].RealRect = new Rect(realleft, realtop, column.Right - column.Left, rowheight);
                                    allcellsTodraw[indexcell].CellRect = vertical;
                                    indexcell++;
                                }
                            }
                        }
                    }

                    // Row headers are rendered before the cells, each into its own part of the
                    // DrawContext.
                    foreach (ToDrawRow row in allrowsTodraw)
                        row.Row?.Render(row.Index, row.RealRect, row.CellRect, context.HudRowHeader.Context, context.HudTexte, ref Überzeichnen);

                    foreach (ToDrawCell cell in allcellsTodraw)
                        cell.Cell?.Render(cell.RealRect, cell.CellRect, context, planningMode, showPlanningMode, ref Überzeichnen);

                }

                //create Titel
                StreamGeometryContext scontext = context.Titel.Context;
                // Outlines the title corner as a closed figure.
                scontext.BeginFigure(headerrect.TopLeft, true, true);
                scontext.PolyLineTo([headerrect.TopRight, headerrect.BottomRight, headerrect.BottomLeft], true, true);

                // Centres the title vertically. A header of height 40 and a glyph height of 16
                // give floor(40 - 12 - 0.5) = 27.
                double titely = Math.Floor(headerrect.Height - ((headerrect.Height - titelGlyphFactory.Size.Height) / 2) - 0.5);
                double indexleft = indexRight;

                context.TitelText = titelGlyphFactory.BuildGlyphRun(planningMode ? AwTheme.ColumnHeaderPlanForeground : AwTheme.ColumnHeaderForeground, headerrect, new Point(indexleft, titely));


                // DrawList and IndexRight are replaced together, so they always describe the same
                // frame.
                lock (DrawList)
                {
                    DrawList = context.ToDrawList(planningMode);
                    IndexRight = indexRight;
                }
                // The invalidation is marshalled to the UI thread, because this code runs on a
                // worker.
                if (Überzeichnen == UpdateForm.None)
                    Dispatcher.BeginInvoke(InvalidateVisual);

            }
            finally
            {
                // Also runs after a failure, so IsDrawing never stays set. Requests pending since
                // the snapshot are merged with this frame's own request, and Redraw ignores the
                // result if it is None.
                lock (SyncDaten)
                {
                    IsDrawing = false;
                    Überzeichnen = (UpdateForm)Math.Max((int)Überzeichnen, Interlocked.Exchange(ref WaitingUpdate, 0));
                    Redraw(Überzeichnen);
                }
                // Each completed or failed frame starts a new cache-eviction cycle.
                ClearCache.Start();
            }
        }

        /// <summary>
        /// Replays the DrawList prepared by RenderNewImage on the UI thread. A table without rows
        /// draws nothing and does not raise Render.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Data?.Rows?.FirstOrDefault() == null)
                return;

            // Guidelines at the control edges, the column lefts and the row tops, shifted by half
            // the border pen width, make WPF snap those lines to device pixels.
            GuidelineSet GuideLines = new GuidelineSet();
            double halfPenWidth = AwTheme.AnwesenheitsGridBorder.Thickness / 2;
            double rowheight = Data.Rows.First().Height;

            AddGuidLines(GuideLines, new Rect(new Point(0, 0), RenderSize), halfPenWidth);

            foreach (var column in Data.Columns)
            {
                GuideLines.GuidelinesX.Add(column.Left + halfPenWidth);
            }
            // Row guidelines start below the column header and step by the first row's height.
            double top = AwTheme.ColumnHeaderHeight;
            foreach (var row in Data.Rows)
            {
                GuideLines.GuidelinesY.Add(top + halfPenWidth);
                top += rowheight;
            }

            // Clip and guidelines are pushed here and popped in the finally block, so both are
            // removed even if a stage throws.
            drawingContext.PushClip(new RectangleGeometry(new Rect(RenderSize)));
            drawingContext.PushGuidelineSet(GuideLines);
            try
            {
                foreach (var stage in DrawList)
                {
                    stage.Draw(drawingContext);
                }
            }
            finally
            {
                drawingContext.Pop();
                drawingContext.Pop();
            }

            Render?.Invoke(this, null);
        }

        /// <summary>
        /// Adds a guideline on each of the rectangle's four edges, offset by half the pen width.
        /// </summary>
        private void AddGuidLines(GuidelineSet GuideLines, Rect Rect, double halfPenWidth)
        {
            GuideLines.GuidelinesX.Add(Rect.Left + halfPenWidth);
            GuideLines.GuidelinesX.Add(Rect.Right + halfPenWidth);
            GuideLines.GuidelinesY.Add(Rect.Top + halfPenWidth);
            GuideLines.GuidelinesY.Add(Rect.Bottom + halfPenWidth);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs on the UI thread after Redraw dispatched it. It consumes the pending level,
        /// prepares the glyph factories, performs statistic or text updates when they are needed,
        /// copies the current settings into the snapshot and starts the render task.
        /// </summary>
        private void BeginReDraw()
        {
            UpdateForm Update = (UpdateForm)Interlocked.Exchange(ref WaitingUpdate, 0);
            try
            {
                DataTable data = Data;
                // When there is nothing to do, it clears IsDrawing and re-checks WaitingUpdate, so
                // a request that arrived meanwhile is not lost.
                if (Update == UpdateForm.None || data == null)
                {
                    lock (SyncDaten)
                    {
                        IsDrawing = false;
                        Update = (UpdateForm)Math.Max((int)Update, Interlocked.Exchange(ref WaitingUpdate, 0));
                        Redraw(Update);
                    }
                    return;
                }
                #region RenderTitelIndex
                // The row-number font size is rounded after zooming, so nearby zoom values share a
                // cache entry; 12 at zoom 1.25 gives 15.
                NumberToGlyphFactory numberGlyphFactory = GetNumberGlyphFactory(Math.Round(AwTheme.RowHeaderFontSize * AnwesenheitsGrid.ZoomValue), false);

                double indexright;
                // TeilnehmerDataTable has no row-number column and only gets a fixed indent. Other
                // tables reserve the width of the widest number plus padding.
                if (data is TeilnehmerDataTable)
                {
                    indexright = Math.Floor(9 * AnwesenheitsGrid.ZoomValue);
                }
                else
                {
                    IndexWidth = numberGlyphFactory.WidthOfNumberWithDot(data.Rows.Length) + 9 * AnwesenheitsGrid.ZoomValue;
                    indexright = Math.Floor(IndexWidth + 4 * AnwesenheitsGrid.ZoomValue);
                }
                // Space left for the title. With BezeichnungWidth 200, ActualWidth 800, indexright
                // 40 and zoom 1, this gives 200 - 40 - 10 = 150.
                double trimTo = Math.Min(data.BezeichnungWidth, ActualWidth) - indexright - Math.Floor(10 * AnwesenheitsGrid.ZoomValue);
                TextToGlyphFactory titelGlyphFactory = GetGlyphFactory(data.Titel, Math.Round(AwTheme.TitelFontSize * AnwesenheitsGrid.ZoomValue), false, trimTo);
                #endregion

                // Picks up any request that arrived while the glyph factories were being prepared.
                Update = (UpdateForm)Math.Max((int)Update, Interlocked.Exchange(ref WaitingUpdate, 0));
                // Cell content must be rebuilt above Display level, or when the index column's
                // width changed.
                if (Update > UpdateForm.Display || Math.Abs(_IndexWidth - IndexWidth) > 0.0001d)
                {
                    // Statistics are computed off the UI thread. The loop repeats while another
                    // StatisticUpdate arrived during the calculation, and it leaves TextUpdate
                    // pending, so the BeginReDraw dispatched afterwards refreshes the text.
                    // IsDrawing stays set throughout, so other Redraw calls in the meantime only
                    // raise the pending level.
                    if (Update == UpdateForm.StatisticUpdate)
                    {
                        SummaryCell[] SummaryCells = data.GetSummaryCells();
                        Task.Run(() =>
                        {
                            try
                            {
                                do
                                {
                                    foreach (SummaryCell cell in SummaryCells)
                                        cell.CalcStatistic(_PlanningMode);
                                } while (Interlocked.Exchange(ref WaitingUpdate, (int)UpdateForm.TextUpdate) >= (int)UpdateForm.StatisticUpdate);

                                Dispatcher.BeginInvoke(BeginReDraw);
                            }
                            catch (TaskCanceledException)
                            {

                            }
                        });
                        return;
                    }
                    else
                    {
                        // Clears the pending level only if it is still TextUpdate, since that work
                        // is done right here; a higher request that arrived meanwhile stays
                        // pending.
                        Interlocked.CompareExchange(ref WaitingUpdate, 0, (int)UpdateForm.TextUpdate);
                        foreach (DataColumn HeadColumn in data.Columns)
                            HeadColumn.OnZoomChanged();
                        foreach (DataRow row in data.Rows)
                        {
                            foreach (DataColumn HeadColumn in data.Columns)
                                if (row.Cells.ContainsKey(HeadColumn))
                                    row.Cells[HeadColumn].OnZoomChanged();
                            row.OnZoomChanged();
                        }
                    }
                }

                // Same idea at Display level: that request is served by the render started below.
                Interlocked.CompareExchange(ref WaitingUpdate, 0, (int)UpdateForm.Display);

                // Copies everything the render task needs, so later changes on the UI thread
                // cannot affect the frame in progress.
                lock (SyncDaten)
                {
                    _ShowPlanningMode = ShowPlanningMode;
                    _ShowFullDate = ShowFullDate;
                    _PlanningMode = PlanningMode;
                    _PosX = PosX;
                    _PosY = PosY;
                    _IndexWidth = IndexWidth;
                    _IndexRight = indexright;
                    _NumberGlyphFactory = numberGlyphFactory;
                    _TitelGlyphFactory = titelGlyphFactory;
                }

                // Layout and cell rendering run on the thread pool; the task is kept so that
                // Redraw can check whether it has finished.
                DrawingTask = Task.Run(() =>
                {
                    try
                    {
                        RenderNewImage();
                    }
                    catch (TaskCanceledException)
                    {

                    }
                });
            }
            catch (Exception ex)
            {
                //redrawing
                lock (SyncDaten)
                {
                    // Releases the drawing flag and reschedules before rethrowing, so later
                    // redraws are not blocked by this failure.
                    IsDrawing = false;
                    Update = (UpdateForm)Math.Max((int)Update, Interlocked.Exchange(ref WaitingUpdate, 0));
                    Redraw(Update);
                }
                throw new Exception("Fehler beim Zeichnen der Anwesenheitsliste.", ex);
            }
        }

        public static void ReDrawNeeded(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnwesenheitsPanel)d).Redraw(UpdateForm.Display);
        }

        public static void ReDrawWithStatisticUpdateNeeded(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnwesenheitsPanel)d).Redraw(UpdateForm.StatisticUpdate);
        }

        /// <summary>
        /// May be called from any thread and only schedules work. Nothing happens for None or while
        /// no table is set.
        /// </summary>
        public void Redraw(UpdateForm Update = UpdateForm.Display)
        {
            if (Update > UpdateForm.None && _Data != null)
                Task.Run(() =>
                {
                    try
                    {
                        // Raises the pending level to at least Update without lowering a higher
                        // request.
                        int wu = WaitingUpdate;
                        while (wu < (int)Update)
                        {
                            wu = Interlocked.CompareExchange(ref WaitingUpdate, (int)Update, WaitingUpdate);
                        }
                        if (_Data == null)
                            return;
                        lock (SyncDaten)
                        {
                            // The first request dispatches BeginReDraw. While a drawing runs,
                            // later requests only stay recorded in WaitingUpdate.
                            if (!IsDrawing)
                            {
                                IsDrawing = true;
                                IsDrawingStart = DateTime.Now;
                                Dispatcher.BeginInvoke(new Action(BeginReDraw));
                            }
                            else if ((DateTime.Now - IsDrawingStart).TotalSeconds > 1)
                            {
                                // If the flag has stayed set for more than a second although the
                                // last render task is no longer running, BeginReDraw is dispatched
                                // again.
                                if (DrawingTask == null || DrawingTask.IsCompleted || DrawingTask.IsCanceled || DrawingTask.IsFaulted)
                                {
                                    IsDrawingStart = DateTime.Now;
                                    Dispatcher.BeginInvoke(new Action(BeginReDraw));
                                }
                            }
                        }
                    }
                    catch (TaskCanceledException)
                    {

                    }
                });
        }


        /// <summary>
        /// The order is the priority, stored as the ints 0 to 3 in WaitingUpdate. StatisticUpdate
        /// leads on to a TextUpdate, and TextUpdate also redraws the display.
        /// </summary>
        public enum UpdateForm
        {
            None,
            Display,
            TextUpdate,
            StatisticUpdate
        }

    }
}
