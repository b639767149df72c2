/*
 * Records how a booking arose; values start at 1, so default 0 names none.
 */
namespace Priletra.life.Content.Finanzen
{
    public enum BookingSource
    {
        Manual = 1,
        Auto = 2,
        Import = 3
    }
}
