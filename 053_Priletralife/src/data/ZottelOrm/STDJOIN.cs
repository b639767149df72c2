/*
 * Names seventeen entries valued 0 to 16, each written as two names joined by an underscore; a
 * name such as PersonenBase stands on the left in some members and on the right in others, as in
 * ZustaendigkeitenBase_PersonenBase.
 */
namespace Priletra.life.data.ZottelOrm;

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
    FilterCategoriesBase_TeilnehmerFilterzuordnung
}
