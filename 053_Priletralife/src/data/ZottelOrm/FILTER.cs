/*
 * Names twenty-five entries valued 0 to 24 by declaration order; several names contain umlauts,
 * which ToString and Enum.Parse keep exactly as written.
 */
namespace Priletra.life.data.ZottelOrm;

public enum FILTER
{
    Bausteinfilter,
    FilterCategoriesBase,
    Filterfelder,
    FilterfelderAufträge,
    FilterfelderEintraege,
    FilterfelderGruppen,
    FilterfelderKontakte,
    FilterfelderMitgliedschaften,
    FilterfelderRessourcenarten,
    FilterfelderRessourcenEinträge,
    FilterfelderVorgänge,
    FilterfelderVorgängeArbeitsschritte,
    /// <summary>
    /// FilterfelderTn, FilterfelderUnterrichte and FilterfelderAdressen stand outside alphabetical
    /// order, and sorting them would change their numbers.
    /// </summary>
    FilterfelderTn,
    FilterfelderUnterrichte,
    FilterfelderAdressen,
    Kontaktefilter,
    KontaktefilterReg,
    Teilnehmerfilter,
    TeilnehmerfilterReg,
    TeilnehmerFilterzuordnung,
    TeilnehmerfilterZuständigkeiten,
    Textbausteinfilter,
    TextbausteinfilterReg,
    Vorgangsfilter,
    VorgangsfilterReg
}
