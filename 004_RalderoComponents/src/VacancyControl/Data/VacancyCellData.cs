/*
 * Holds the per-day cell model and the row grouping used to build the vacancy table. Each
 * VacancyCellData links to the previous cell in its row. When a different range ends and starts on
 * the same calendar day, the cell's state becomes EndStart. For Start and End cells, the fill
 * width is worked out from the time of day once the hosting control knows its width.
 * VacancyRowDataSet pairs an entry's info-column values with its rows of ranges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DevExpress.Xpf.Grid;
using Raldero.Components.VacancyControl.Enums;
using Raldero.Components.VacancyControl.Interfaces;
namespace Raldero.Components.VacancyControl.Data;

public class VacancyCellInfoData
{
    public VacancyCellInfoData()
    { }
    public VacancyCellInfoData(IVacancyTimeRange data) : this()
    {
        Data = data;
    }

    public IVacancyTimeRange Data { get; set; }
}

public class VacancyCellData : VacancyCellInfoData, INotifyPropertyChanged
{
    private double cellFillWidth = double.NaN;

    /// <summary>
    /// State is read-only, so the EndStart override can only happen here. It applies when the
    /// previous cell wraps another range and falls on the same date, whatever state the caller
    /// passed in.
    /// </summary>
    public VacancyCellData(DateTime date, IVacancyTimeRange data, CellState state, VacancyCellData previous) : base(data)
    {
        this.Date = date;
        this.State = state;
        this.Previous = previous;

        if (previous != null && previous.Data != data)
        {
            if (previous.Date.Date == this.Date.Date)
            {
                State = CellState.EndStart;
            }
        }
    }

    public VacancyCellData(DateTime date)
    {
        this.Date = date;
        State = CellState.Empty;
    }

    public DateTime Date { get; set; }
    public string LongDateDisplayText => $"{Date:D}";
    public CellState State { get; }
    /// <summary>
    /// Starts as NaN, and stays NaN for Middle, Empty and EndStart cells. Setting it raises
    /// PropertyChanged with the name CellFillWidth, which templates can bind to.
    /// </summary>
    public double CellFillWidth
    {
        get => cellFillWidth;
        set
        {
            cellFillWidth = value;
            Changed();
        }
    }

    public VacancyCellData Previous
    {
        get;
        set;
    }

    /// <summary>
    /// Start cells are sized from the range's start time and End cells from its end time. Any other
    /// known state keeps its current width, and an undefined enum value throws.
    /// </summary>
    internal void ApplyRelativeCellFillWidth(double parentWidth)
    {
        switch (this.State)
        {
            case CellState.Start:
                {
                    CalculateCellFillWidth(this.Data.StartDate, parentWidth);
                    break;
                }

            case CellState.End:
                {
                    CalculateCellFillWidth(this.Data.EndDate, parentWidth);
                    break;
                }

            case CellState.Middle:
                break;

            case CellState.Empty:
                break;
            case CellState.EndStart:
                break;
            default:
                throw new ArgumentOutOfRangeException("State");
        }
    }

    /// <summary>
    /// Start fills the remainder of the day after the start time. With a width of 100 and a start
    /// at 18:00, ticks become 0.25 day, giving 25. End fills up to the end time, so 06:00 gives 25.
    /// An end at exactly midnight fills the full width.
    /// </summary>
    private void CalculateCellFillWidth(DateTime referenceDate, double parentWidth)
    {
        var ticks = referenceDate.TimeOfDay.Ticks;
        if (State == CellState.Start)
            ticks = TimeSpan.TicksPerDay - ticks;
        else if (State == CellState.End && ticks == 0)
        {
            CellFillWidth = parentWidth;
            return;
        }

        double relativeDateTime = ticks / ((double)TimeSpan.TicksPerDay);
        this.CellFillWidth = parentWidth * relativeDateTime;
    }

    internal static VacancyCellData Empty(DateTime date)
    {
        return new VacancyCellData(date);
    }

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void Changed([CallerMemberName] string PropertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
    }
}

/// <summary>
/// Built once per source entry. Each inner list is one table row of ranges that do not overlap, and
/// RowInfoData maps info-column field names to values. RowInfoData is null when bands have not been
/// built.
/// </summary>
internal class VacancyRowDataSet
{
    public VacancyRowDataSet(Dictionary<string, object> rowInfoData, List<List<IVacancyTimeRange>> rowSets)
    {
        RowInfoData = rowInfoData;
        RowSets = rowSets;
    }

    public List<List<IVacancyTimeRange>> RowSets
    {
        get;
    }

    public Dictionary<string, object> RowInfoData
    {
        get;
    }
}
