/*
 * Names twenty entries, valued 0 to 19 by declaration order, so inserting or moving a member
 * renumbers every later one wherever the number is stored or compared.
 */
namespace Priletra.life.data.ZottelOrm;

public enum EMAW
{
    AghAbrechnungen,
    AghAbrechnungenEreignisse,
    AghAbrechnungenTn,
    AghBerichte,
    AuftraegeEmawAwAutomatikLog,
    AuftraegeEmawDaten,
    AuftraegeEmawNummern,
    Beendigungsgruende,
    Certificates,
    CertificatesHistory,
    Ereignisse,
    EreignisseAnlagen,
    TeilnehmerEmawDaten,
    Teilnehmerprofil,
    TeilnehmerprofilBerufsorte,
    TeilnehmerprofilBerufswuensche,
    TeilnehmerprofilEigenschaften,
    TeilnehmerprofilKenntnisse,
    Verbleibsgruende,
    Verfahrenszweige
}
