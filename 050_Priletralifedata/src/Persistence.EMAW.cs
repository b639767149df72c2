/*
 * Lists twenty names for the EMAW group, covering billing, reports, orders, certificates, events
 * and participant profiles.
 */
namespace Priletra.life.data
{
    /// <summary>
    /// Members are numbered implicitly from zero in declaration order, so inserting one shifts the
    /// number of every member after it.
    /// </summary>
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
        Verfahrenszweige,
    }
}
