/*
 * Environment with no properties of its own, whose ReturnType is object.
 */
using Priletra.life.Enumerations;
using System;

namespace Priletra.life.FormelEnvironment
{
    public class EmptyEnvironment : EnvironmentBase
    {
        public EmptyEnvironment() { }

        public override Type ReturnType 
        {
            get { return typeof(object); }
        }
    }
}
