/*
 * Two page modes for resource booking, with Person as the default 0.
 */
namespace Raldero.Types.Enums
{
    public enum ResourceBookingPageMode
    {
        Person = 0,
        MassnahmenCalendar = 1
    }
}
