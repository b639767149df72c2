/*
 * Lists travel cost kinds as fixed integer codes 0 to 6, with no display attributes.
 */
namespace Raldero.Types.Enums
{
    public enum Reisekostenarten
    {
        Fahrtkosten = 0,
        Verpflegungskosten = 1,
        Übernachtungskosten = 2,
        Reisenebenkosten = 3,
        Fahrkosten = 4,
        Parkkosten = 5,
        Verpflegung = 6
    }
}
