/*
 * Adds a Teilnehmer object to BuchungstextEnvironmentFest and keeps its string ReturnType, Auftrag
 * and Intervall.
 */
namespace Priletra.life.FormelEnvironment
{
    public class BuchungstextEnvironmentTN : BuchungstextEnvironmentFest
    {
        public BuchungstextEnvironmentTN() { }

        public EnvironmentTeilnehmerType Teilnehmer { get; set; } = new EnvironmentTeilnehmerType();


    }
}
