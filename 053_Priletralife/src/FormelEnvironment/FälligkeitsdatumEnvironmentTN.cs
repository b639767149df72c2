/*
 * Adds an EnvironmentIntervallTNType Intervall on top of EinmalTN's Teilnehmer and inherited
 * Auftrag.
 */
namespace Priletra.life.FormelEnvironment
{
    public class FälligkeitsdatumEnvironmentTN : FälligkeitsdatumEnvironmentEinmalTN
    {
        public FälligkeitsdatumEnvironmentTN() { }

        public EnvironmentIntervallTNType Intervall { get; set; } = new EnvironmentIntervallTNType();

    }
}
