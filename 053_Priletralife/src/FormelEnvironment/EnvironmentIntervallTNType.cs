/*
 * Adds a separately assigned TageRegistriert count to the fixed interval.
 */
namespace Priletra.life.FormelEnvironment
{
    public class EnvironmentIntervallTNType : EnvironmentIntervallFestType
    {

        public int TageRegistriert { get; set; }

    }
}
