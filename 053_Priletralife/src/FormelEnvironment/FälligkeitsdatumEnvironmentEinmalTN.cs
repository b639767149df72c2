/*
 * Adds a Teilnehmer object to EinmalFest. ReturnType stays DateTime and Auftrag is inherited.
 */
namespace Priletra.life.FormelEnvironment
{
    public class FälligkeitsdatumEnvironmentEinmalTN : FälligkeitsdatumEnvironmentEinmalFest
    {
        public FälligkeitsdatumEnvironmentEinmalTN() { }

        public EnvironmentTeilnehmerType Teilnehmer { get; set; } = new EnvironmentTeilnehmerType();

    }
}
