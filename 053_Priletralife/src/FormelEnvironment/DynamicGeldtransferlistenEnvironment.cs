/*
 * Dynamic environment whose ReturnType is object, so it can carry extra named values in the
 * inherited DynamicFields. Its Geldtransferliste and Auftrag objects are preset at construction.
 */
using Priletra.life.Enumerations;
using System;

namespace Priletra.life.FormelEnvironment
{
    public class DynamicGeldtransferlistenEnvironment : DynamicEnvironmentBase
    {
        public DynamicGeldtransferlistenEnvironment() { }

        
        public override Type ReturnType
        {
            get { return typeof(object); }
        }

        public EnvironmentGTListeType Geldtransferliste { get; set; } = new EnvironmentGTListeType();
        public EnvironmentAuftragType Auftrag { get; set; } = new EnvironmentAuftragType();
    }
}
