/*
 * Environment whose ReturnType is double, holding an EnvironmentAuftragType and an
 * EnvironmentIntervallTNType that are both created when the object is constructed.
 */
using System;

namespace Priletra.life.FormelEnvironment
{
    public class AnzahlEnvironmentFest : EnvironmentBase
    {
        public AnzahlEnvironmentFest() { }


        public override System.Type ReturnType
        {
            get { return typeof(double); }
        }

        public EnvironmentAuftragType Auftrag { get; set; } = new EnvironmentAuftragType();
        public EnvironmentIntervallTNType Intervall { get; set; } = new EnvironmentIntervallTNType();


    }
}
