/*
 * An immutable date span with a required start and an optional open end. The shared Empty sentinel
 * has no start, so reading its Start throws NotSupportedException. ToString recognises Empty by
 * reference.
 */
using System;

namespace Raldero.Components.Editors;

internal class DateRange
{
    /// <summary>
    /// Used only to build Empty, which is why start is nullable.
    /// </summary>
    private DateRange() { }

    public DateRange(DateTime start, DateTime? end)
    {
        this.start = start;
        this.End = end;
    }

    public static readonly DateRange Empty = new DateRange();

    public override string ToString()
    {
        if (this == Empty)
        {
            return "empty";
        }
        else
        {
            string from = Start.ToShortDateString();
            DateTime? end = End;
            string to = end.HasValue ? end.GetValueOrDefault().ToShortDateString() : null;
            // An open end prints as the start followed by " - " and nothing after it.
            return from + " - " + to;
        }
    }

    public DateTime Start
    {
        get
        {
            if (!start.HasValue)
            {
                throw new NotSupportedException();
            }

            return start.Value;
        }
    }

    public DateTime? End { get; }

    private DateTime? start;
}
