/*
 * Adds a Teilnehmer object to the Geldtransferlisten environment. ReturnType stays object and
 * DynamicFields stays inherited.
 */
namespace Priletra.life.FormelEnvironment
{
    public class DynamicGeldtransferlistenEnvironmentTN : DynamicGeldtransferlistenEnvironment
    {
        public DynamicGeldtransferlistenEnvironmentTN() { }

        public EnvironmentTeilnehmerType Teilnehmer { get; set; } = new EnvironmentTeilnehmerType();
    }
}
