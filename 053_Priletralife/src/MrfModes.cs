namespace Priletra.life
{
    /// <summary>
    /// Explicit values run -1 to 9 (NONE = -1: no mode chosen). Träger = 0 is the default, and every other member is a
    /// Bietergemeinschaft variant.
    /// </summary>
    public enum MrfModes
    {
        NONE = -1,
        Träger = 0,
        Bietergemeinschaft = 1,
        BietergemeinschaftHauptbieter = 2,
        BietergemeinschaftNebenbieter = 3,
        BietergemeinschaftHauptbieterEineDb = 4,
        BietergemeinschaftHauptbieterMultiPriletraDb = 5,
        BietergemeinschaftHauptbieterMultiProvider = 6,
        BietergemeinschaftNebenbieterEineDb = 7,
        BietergemeinschaftNebenbieterMultiGallavikDb = 8,
        BietergemeinschaftNebenbieterMultiProvider = 9
    }
}
