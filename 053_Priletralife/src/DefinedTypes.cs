/*
 * Named type codes with explicit values, from none = 0 through AMP = 8.
 */
namespace Priletra.life
{
    public enum DefinedTypes
    {
        none = 0,
        BvB = 1,
        BvBReha = 2,
        BaE = 3,
        abH = 4,
        AGH = 5,
        ÜH = 6,
        REHA = 7,
        AMP = 8
    }
}
