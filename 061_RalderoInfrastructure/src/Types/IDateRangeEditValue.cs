namespace Raldero.Types;

/// <summary>
/// A date range as edited by the date range editor; either end may be open (null).
/// </summary>
public interface IDateRangeEditValue
{
    DateTime? Start { get; set; }
    DateTime? End { get; set; }
}
