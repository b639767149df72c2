/*
 * Kursbuch view ranges with fixed values: calendar week 0, day 1, all 2, user-defined 3.
 */
namespace Priletra.life
{
    public enum KursbuchViewModes
    {
        CalendarWeek = 0,
        Day = 1,
        All = 2,
        Userdefined = 3
    }
}
