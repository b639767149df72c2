namespace Raldero.Components.VacancyControl.Enums
{
    // Written from its callers (VacancyControl, VacancyCellData, VacancyCellControl): no part holds
    // this type.

    /// <summary>
    /// Where a day cell lies in a period: none, its first, a middle or its last day, or the day one
    /// period ends and the next starts.
    /// </summary>
    public enum CellState
    {
        Empty,
        Start,
        Middle,
        End,
        EndStart
    }
}
