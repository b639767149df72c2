/*
 * Selects Min (0) or Max (1).
 */
namespace Priletra.life
{
    public enum MinMaxEnum
    {
        Min,
        Max
    }
}
