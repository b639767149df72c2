/*
 * Environment whose ReturnType is double, holding an Auftrag object and a fixed
 * EnvironmentIntervallFestType interval, both created when the object is constructed.
 */
using System;

namespace Priletra.life.FormelEnvironment
{
    public class BetragEnvironmentFest : EnvironmentBase
    {
        public BetragEnvironmentFest() { }

        public override System.Type ReturnType
        {
            get { return typeof(double); }
        }

        public EnvironmentAuftragType Auftrag { get; set; } = new EnvironmentAuftragType();
        public EnvironmentIntervallFestType Intervall { get; set; } = new EnvironmentIntervallFestType();

    }
}
