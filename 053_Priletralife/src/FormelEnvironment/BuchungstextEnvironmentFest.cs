/*
 * Environment whose ReturnType is string, holding Auftrag and EnvironmentIntervallTNType objects
 * created at construction. It is the base of BuchungstextEnvironmentTN.
 */
using System;

namespace Priletra.life.FormelEnvironment
{
    public class BuchungstextEnvironmentFest : EnvironmentBase
    {
        public BuchungstextEnvironmentFest() { }

        public EnvironmentAuftragType Auftrag { get; set; } = new EnvironmentAuftragType();
        public EnvironmentIntervallTNType Intervall { get; set; } = new EnvironmentIntervallTNType();

        public override System.Type ReturnType
        {
            get { return typeof(string); }
        }

    }
}
