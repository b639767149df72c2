/*
 * Lists seventeen names, each joining two names with an underscore, such as
 * PersonenBase_Teilnehmer. PersonenBase appears on the left more often than any other name.
 */
namespace Priletra.life.data
{
    /// <summary>
    /// Members are numbered implicitly in declaration order, so adding new pairs at the end keeps
    /// the numbers of existing ones unchanged.
    /// </summary>
    public enum STDJOIN
    {
        PersonenBase_Teilnehmer,
        PersonenBase_PersonenInfos,
        Teilnehmer_TeilnehmerInfos,
        Teilnahmeverlauf_Auftraege,
        Auftraege_AuftraegeTypen,
        Auftraege_AuftraegeKonfig,
        ZustaendigkeitenBase_PersonenBase,
        TeilnehmerZustaendigkeiten_ZustaendigkeitenBase,
        ZustaendigkeitenBase_Zustaendigkeiten,
        Teilnahmeverlauf_AuftraegeDebitoren,
        AuftraegeDebitoren_FirmenBase,
        PersonenBase_Teilnahmeverlauf,
        PersonenBase_Fälle,
        PersonenBase_Mitglieder,
        PersonenBase_MandantenMitarbeiter,
        FilterCategoriesBase_Teilnehmerfilter,
        FilterCategoriesBase_TeilnehmerFilterzuordnung,
    }
}
