/*
 * Contact field kinds: Undefined 0 as the default, then Telefon1 1 through Fax 5.
 */
namespace Raldero.Enums
{
    public enum KommunikationFeldType
    {
        Undefined = 0,
        Telefon1,
        Telefon2,
        Mobil1,
        Mobil2,
        Fax
    }
}
