/*
 * Sets whether a booking line is being added, edited or only viewed.
 */
namespace Priletra.life.Content.Finanzen
{
    public enum BookingLineModes
    {
        Add = 0,
        Edit = 1,
        View = 2
    }
}
