/*
 * A grid that shows each source entry's time ranges across one column per day of Period, grouped
 * into month bands after an optional fixed band of info columns. Entries become rows of a private
 * DataTable, and overlapping ranges of one entry are spread over several rows. InitializeBands
 * must run before the rows are built, because it creates the day columns and RowInfoFieldNames
 * that BuildDataTable and BuildRowInfoData use. A change of Period, or a collection Reset,
 * rebuilds columns and rows. Add, Remove and Replace rebuild rows only. A hidden RowData column
 * carries each source entry back out through SelectedRow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.XtraScheduler;
using Raldero.Components.VacancyControl.Data;
using Raldero.Components.VacancyControl.Enums;
using Raldero.Components.VacancyControl.Interfaces;
namespace Raldero.Components.VacancyControl;

[ContentProperty(nameof(PredefinedColumns))]
public class VacancyControl : DevExpress.Xpf.Grid.GridControl
{
    #region Constants
    /// <summary>
    /// Column holding the source entry itself. It is added to the table but given no grid column,
    /// so it stays hidden. It is also always RowInfoFieldNames[0].
    /// </summary>
    private const string InternalDataRowFieldName = "RowData";
    #endregion
    #region Fields
    /// <summary>
    /// The table actually bound to the base grid's ItemsSource. Its day columns must stay in step
    /// with the bands.
    /// </summary>
    private readonly DataTable Data = new DataTable();
    private readonly List<VacancyRowDataSet> RowDataSets = new List<VacancyRowDataSet>();
    /// <summary>
    /// Null until InitializeBands first runs; from then on it holds RowData followed by each
    /// predefined column's field name, in order.
    /// </summary>
    private string[] RowInfoFieldNames;
    #endregion
    #region Public Properties & Fields

    /// <summary>
    /// The XAML content property. These columns go into a fixed left band, and their field names
    /// are read from the source entries by reflection.
    /// </summary>
    public List<VacancyInfoColumn> PredefinedColumns { get; } = new List<VacancyInfoColumn>();

    #region Period property

    public static readonly DependencyProperty PeriodProperty =
        DependencyProperty.Register(nameof(Period), typeof(TimeInterval), typeof(VacancyControl),
            new PropertyMetadata(TimeInterval.Empty, OnPeriodChanged));

    public TimeInterval Period
    {
        get => (TimeInterval)GetValue(PeriodProperty);
        set => SetValue(PeriodProperty, value);
    }

    /// <summary>
    /// An Empty period is ignored. Any other value rebuilds bands and rows, but only when
    /// ItemsSource is already set.
    /// </summary>
    private static void OnPeriodChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var panel = (VacancyControl) d;

        if (e.NewValue == null || ((TimeInterval) e.NewValue).Equals(TimeInterval.Empty))
            return;

        panel.ReinitialzeData();
    }

    #endregion

    #region ItemsSource property

    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(VacancyControl),
            new PropertyMetadata(null, OnItemsSourceChanged));

    /// <summary>
    /// Hides the grid's own ItemsSource. Callers bind source entries here, and the base property
    /// only ever receives the DataTable.
    /// </summary>
    public new object ItemsSource
    {
        get => GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>
    /// The old collection is unsubscribed in both branches, so a replaced or cleared source no
    /// longer triggers rebuilds.
    /// </summary>
    private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var panel = (VacancyControl) d;
        if (e.NewValue != null)
        {
            panel.RemoveCollectionChangedHandler(e.OldValue);
            panel.InitialzeData(e.NewValue);
            panel.AddCollectionChangedHandler(e.NewValue);
        }
        else
        {
            panel.RemoveCollectionChangedHandler(e.OldValue);
            panel.ClearData();
        }
    }

    #endregion

    #region Selected row

    public static readonly DependencyProperty SelectedRowProperty =
        DependencyProperty.Register(nameof(SelectedRow), typeof(object), typeof(VacancyControl),
            new PropertyMetadata(null));

    public object SelectedRow
    {
        get => GetValue(SelectedRowProperty);
        set => SetValue(SelectedRowProperty, value);
    }

    /// <summary>
    /// Turns the grid's DataRowView selection into the original source entry from the RowData
    /// column. Anything else gives null.
    /// </summary>
    protected override void RaiseSelectedItemChanged(object oldItem)
    {
        base.RaiseSelectedItemChanged(oldItem);

        if (SelectedItem is DataRowView rowView)
            SelectedRow = rowView[InternalDataRowFieldName];
        else
            SelectedRow = null;
    }

    protected override Type ColumnType => typeof(VacancyColumn);
    protected override Type BandType => typeof(VacancyControlBand);

    #endregion
    #endregion

    #region Methods

    protected override BandBase CreateBand() => new VacancyControlBand();

    protected override BandsLayoutBase CreateBandsLayout() => new VacancyControlBandsLayout();

    protected override DataViewBase CreateDefaultView() => new VacancyView();

    /// <summary>
    /// Also drops all columns. It returns early when nothing is bound to the base grid, which is
    /// the case before the first build.
    /// </summary>
    private void ClearData()
    {
        if (base.ItemsSource == null)
            return;

        base.ItemsSource = null;
        Data.Columns.Clear();
        Data.Clear();
        RowDataSets.Clear();
    }

    /// <summary>
    /// Keeps the columns, so it only suits rebuilds where Period and PredefinedColumns are
    /// unchanged.
    /// </summary>
    private void ClearRowData()
    {
        if (base.ItemsSource == null)
            return;

        base.ItemsSource = null;
        Data.Clear();
        RowDataSets.Clear();
    }

    private void ReinitialzeData()
    {
        if (ItemsSource == null)
            return;

        InitialzeData(ItemsSource);
    }

    private void ReinitialzeItemsSource()
    {
        if (ItemsSource == null)
            return;

        ClearRowData();
        InitializeItemsSource(ItemsSource);
    }

    /// <summary>
    /// The order matters: the table is cleared, then the columns and bands are created, then the
    /// rows are filled, and only then is scrolling queued.
    /// </summary>
    private void InitialzeData(object newValue)
    {
        ClearData();
        InitializeBands();
        InitializeItemsSource(newValue);
        ScrollIntoView();
    }

    private void InitializeItemsSource(object source)
    {
        // Items that are not IVacancyTimeRanges are skipped. A source that is not IEnumerable
        // makes the cast throw.
        var items = ((IEnumerable)source).OfType<IVacancyTimeRanges>();
        foreach (var item in items)
        {
            var dataSet = CreateRowDataSet(item);
            BuildDataTable(dataSet);

            RowDataSets.Add(dataSet);
        }
        base.ItemsSource = Data;
    }

    private VacancyRowDataSet CreateRowDataSet(IVacancyTimeRanges timeRangesEntry)
    {
        var rowInfoData = BuildRowInfoData(timeRangesEntry);
        var rowSets = PrepareRowSets(timeRangesEntry);
        return new VacancyRowDataSet(rowInfoData, rowSets);
    }

    /// <summary>
    /// Each row set becomes one DataRow, with the entry's info values copied into every one of
    /// them. Each range is walked day by day. A range from 3 Mar 10:00 to 5 Mar 08:00 marks 3 Mar
    /// as Start, 4 Mar as Middle and 5 Mar as End. A one-day range is Start, because isFirst wins.
    /// </summary>
    private void BuildDataTable(VacancyRowDataSet dataSet)
    {
        foreach (var rowSet in dataSet.RowSets)
        {
            var row = Data.NewRow();
            VacancyCellData previous = null;

            if (dataSet.RowInfoData != null)
                foreach (var pair in dataSet.RowInfoData)
                    row[pair.Key] = pair.Value;

            foreach (var timeRange in rowSet)
            {
                var startDate = timeRange.StartDate.Date;
                var endDate = timeRange.EndDate.Date;

                bool isFirst = true;
                for (var date = startDate; date <= endDate; date = date.AddDays(1))
                {
                    // Days outside Period have no column and are skipped. isFirst is still cleared
                    // for them, so a range that begins before Period shows its first visible day
                    // as Middle.
                    var fieldName = DateToFieldName(date);
                    if (Data.Columns.Contains(fieldName))
                    {
                        var state = isFirst ? CellState.Start :
                            date == endDate ? CellState.End :
                            CellState.Middle;
                        // previous carries across ranges within the row, so two ranges meeting on
                        // one day get an EndStart cell. The later range overwrites that day's
                        // cell.
                        previous = new VacancyCellData(date, timeRange, state, previous);
                        row[fieldName] = previous;
                    }
                    isFirst = false;
                }
            }
            FillEmptyCells(row);
            Data.Rows.Add(row);
        }
    }

    /// <summary>
    /// Only VacancyCellData columns still holding DBNull are filled. The date is parsed back from
    /// the column name, so info columns are never touched.
    /// </summary>
    private void FillEmptyCells(DataRow row)
    {
        foreach (DataColumn column in Data.Columns)
        {
            var isEmpty = column.DataType == typeof(VacancyCellData) && row[column] == DBNull.Value;
            if (isEmpty)
            {
                row[column] = VacancyCellData.Empty(FieldNameToDate(column.ColumnName));
            }
        }

    }
    /// <summary>
    /// Greedy first fit. Ranges are sorted by start and then Id, and each goes into the first row
    /// set where it overlaps nothing. Touching ends do not count as overlap. For A 1–5, B 3–7 and C
    /// 5–9, A goes to row 0, B to row 1, and C back to row 0.
    /// </summary>
    private List<List<IVacancyTimeRange>> PrepareRowSets(IVacancyTimeRanges timeRangesEntry)
    {
        var ranges = timeRangesEntry.Ranges
            .OrderBy(x => x.StartDate)
            .ThenBy(x => x.Id)
            .ToArray();
        var rowSets = new List<List<IVacancyTimeRange>>();

        foreach (var timeRangeEntry in ranges)
        {
            var rowSet = rowSets.FirstOrDefault(y => y.All(x =>
                x.StartDate >= timeRangeEntry.EndDate || timeRangeEntry.StartDate >= x.EndDate));

            if (rowSet == null)
            {
                rowSet = new List<IVacancyTimeRange>();
                rowSets.Add(rowSet);
            }

            rowSet.Add(timeRangeEntry);
        }
        // An entry with no ranges still gets one empty row set, so it shows as a row of empty
        // cells.
        if (!ranges.Any())
            rowSets.Add(new List<IVacancyTimeRange>());

        return rowSets;
    }

    /// <summary>
    /// RowData maps to the entry itself. Every other name is read from the entry's public property
    /// of that name, and a missing property gives null.
    /// </summary>
    private Dictionary<string, object> BuildRowInfoData(IVacancyTimeRanges timeRangesEntry)
    {
        if (RowInfoFieldNames == null)
            return null;

        var result = new Dictionary<string, object>();

        var customEntryType = timeRangesEntry.GetType();

        foreach (var fieldName in RowInfoFieldNames)
        {
            var value = string.CompareOrdinal(fieldName, InternalDataRowFieldName) == 0
                ? timeRangesEntry
                : customEntryType.GetProperty(fieldName)?.GetValue(timeRangesEntry);
            result.Add(fieldName, value);
        }

        return result;
    }

    private void InitializeBands()
    {
        // Batches all band and column changes so the grid updates once, at EndUpdate.
        Bands.BeginUpdate();

        if (Bands.Any())
        {
            foreach (GridControlBand band in Bands)
                band.Columns.Clear();
            Bands.Clear();
        }

        var infoColumns = (PredefinedColumns).ToArray();
        RowInfoFieldNames = new string[infoColumns.Length + 1];
        RowInfoFieldNames[0] = InternalDataRowFieldName;

        Data.Columns.Add(InternalDataRowFieldName, typeof(IVacancyTimeRanges));

        if (infoColumns.Any())
        {
            var band = new VacancyControlBand
            {
                OverlayHeaderByChildren = true,
                Fixed = FixedStyle.Left
            };


            // Info columns are added as untyped, string-typed DataColumns. A field name repeated,
            // or equal to RowData, makes the Add into Data.Columns throw.
            foreach (VacancyInfoColumn column in infoColumns)
            {
                var fieldName = column.FieldName;
                RowInfoFieldNames[Array.IndexOf(infoColumns, column) + 1] = fieldName;
                band.Columns.Add(column);
                Data.Columns.Add(fieldName);
            }

            Bands.Add(band);
        }

        // Days are grouped by month and year, and each group becomes one band headed with the
        // month and year in the current culture.
        var monthGroups = GetDateTimeSeriesInDays().GroupBy(x => new {month = x.Month, year = x.Year}).ToArray();
        foreach (var monthGroup in monthGroups)
        {
            var band = new VacancyControlBand(monthGroup.First().ToString("MMMM yyyy"));

            foreach (var date in monthGroup)
            {
                var name = DateToFieldName(date);

                // Typing these columns as VacancyCellData is what lets FillEmptyCells tell day
                // columns from info columns.
                Data.Columns.Add(name, typeof(VacancyCellData));
                band.Columns.Add(new VacancyColumn(date, name));
            }

            Bands.Add(band);
        }

        Bands.EndUpdate();
    }

    /// <summary>
    /// Add, Remove and Replace rebuild the rows with the existing columns; Reset rebuilds columns
    /// too; any other action throws.
    /// </summary>
    private void ItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
            case NotifyCollectionChangedAction.Remove:
            case NotifyCollectionChangedAction.Replace:
                ReinitialzeItemsSource();
                break;
            case NotifyCollectionChangedAction.Reset:
                ReinitialzeData();
                break;
            default:
                throw new ArgumentException($"Action '{e.Action}' is not allowed!");
        }
    }

    private void AddCollectionChangedHandler(object itemsSource)
    {
        if (itemsSource is INotifyCollectionChanged collection)
            collection.CollectionChanged += ItemsSourceCollectionChanged;
    }

    private void RemoveCollectionChangedHandler(object itemsSource)
    {
        if (itemsSource is INotifyCollectionChanged collection)
            collection.CollectionChanged -= ItemsSourceCollectionChanged;
    }

    private void ScrollIntoView()
    {
        // Background priority defers this until the rebuilt bands are in place. It selects today's
        // column, or the last column of the last band when today lies outside Period.
        this.Dispatcher.BeginInvoke(new Action(() =>
        {
            var searchFieldName = DateToFieldName(DateTime.Now);
            var column = Bands.SelectMany(x => x.Columns).SingleOrDefault(x => x.FieldName == searchFieldName) ??
                         Bands.Last().Columns.Last();
            base.CurrentColumn = column;
        }), DispatcherPriority.Background);
    }

    /// <summary>
    /// TimeSpan.Days counts only whole days. A start of 1 Mar 10:00 and an end of 2 Mar 09:00 gives
    /// 0, so one day column.
    /// </summary>
    private int GetPeriodInDays()
    {
        var endDate = Period.End;
        var startDate = Period.Start;
        return (endDate - startDate).Days;
    }

    private DateTime[] GetDateTimeSeriesInDays()
    {
        var periodCountDays = GetPeriodInDays();
        var startDate = this.Period.Start;
        // Inclusive of both ends: 1 Mar to 3 Mar gives 0, 1 and 2 added days, so three columns.
        return Enumerable.Range(0, periodCountDays + 1).Select(day => startDate.AddDays(day)).ToArray();
    }

    /// <summary>
    /// The same format names the table columns, the grid columns and the today lookup, and
    /// FieldNameToDate parses it back. All of them must stay in step.
    /// </summary>
    private string DateToFieldName(DateTime date)
    {
        return date.ToString("yyyyMMdd");
    }

    private DateTime FieldNameToDate(string fieldName)
    {
        return DateTime.ParseExact(fieldName, "yyyyMMdd", null);
    }

    protected override void OnLoaded(object sender, RoutedEventArgs e)
    {
        base.OnLoaded(sender, e);
        // Replaces the bands layout with a fresh VacancyControlBandsLayout each time the control
        // loads.
        SetBandsLayout(this.CreateBandsLayout());
    }
    #endregion
}

/// <summary>
/// The view that CreateDefaultView supplies to the grid.
/// </summary>
public class VacancyView : TableView
{

}
