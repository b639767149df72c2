using System;

namespace Raldero.Components.VacancyControl.Interfaces
{
    // Written from their callers (VacancyControl, VacancyCellData and Priletra.life's vacancy view
    // models that implement them): no part holds these types.

    /// <summary>
    /// One booked period shown in the vacancy timeline.
    /// </summary>
    public interface IVacancyTimeRange
    {
        int Id { get; }

        DateTime StartDate { get; }

        DateTime EndDate { get; }
    }

    /// <summary>
    /// A timeline row: the periods of one entry.
    /// </summary>
    public interface IVacancyTimeRanges
    {
        IVacancyTimeRange[] Ranges { get; }
    }
}
