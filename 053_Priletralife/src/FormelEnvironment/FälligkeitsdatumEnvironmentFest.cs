/*
 * Adds an EnvironmentIntervallFestType Intervall to EinmalFest, keeping its DateTime ReturnType
 * and Auftrag.
 */
namespace Priletra.life.FormelEnvironment
{
    public class FälligkeitsdatumEnvironmentFest : FälligkeitsdatumEnvironmentEinmalFest
    {
        public FälligkeitsdatumEnvironmentFest() { }

        public EnvironmentIntervallFestType Intervall { get; set; } = new EnvironmentIntervallFestType();

    }
}
