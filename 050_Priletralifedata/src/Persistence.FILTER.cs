/*
 * Lists twenty-five filter-related names: Filterfelder field groups per subject, the filters
 * themselves, and their Reg or assignment variants.
 */
namespace Priletra.life.data
{
    /// <summary>
    /// Implicit numbering follows declaration order, so adding new members at the end keeps the
    /// numbers of the existing ones unchanged.
    /// </summary>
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
        VorgangsfilterReg,        
    }
}
