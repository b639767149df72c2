/*
 * Environment whose ReturnType is double, with Auftrag, EnvironmentIntervallTNType and Teilnehmer
 * objects created at construction. The Auftrag and Teilnehmer constructors declare their dynamic
 * fields from Listings.ReferenzNrArten.
 */
using System;

namespace Priletra.life.FormelEnvironment
{
    public class BetragEnvironmentTN : EnvironmentBase
    {
        public BetragEnvironmentTN() { }

        public override System.Type ReturnType
        {
            get { return typeof(double); }
        }

        public EnvironmentAuftragType Auftrag { get; set; } = new EnvironmentAuftragType();
        public EnvironmentIntervallTNType Intervall { get; set; } = new EnvironmentIntervallTNType();
        public EnvironmentTeilnehmerType Teilnehmer { get; set; }  = new EnvironmentTeilnehmerType();

    }
}
