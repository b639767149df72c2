/*
 * Base of the Fälligkeitsdatum environments: ReturnType is DateTime and an Auftrag object is
 * created at construction, while subclasses add Teilnehmer or Intervall.
 */
using System;

namespace Priletra.life.FormelEnvironment
{
    public class FälligkeitsdatumEnvironmentEinmalFest : EnvironmentBase
    {
        public FälligkeitsdatumEnvironmentEinmalFest() { }

        public override System.Type ReturnType
        {
            get { return typeof(DateTime); }
        }

        public EnvironmentAuftragType Auftrag { get; set; } = new EnvironmentAuftragType();

    }
}
