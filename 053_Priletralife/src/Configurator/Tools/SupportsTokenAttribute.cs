/*
 * Marks a property as allowing placeholder tokens and names the one property that caches its
 * unresolved text.
 */
using System;

namespace Priletra.life.Configurator.Tools
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class SupportsTokenAttribute : Attribute
    {
        public SupportsTokenAttribute(string CachePropertyName)
        {
            this.CachePropertyName = CachePropertyName;
        }

        public string CachePropertyName { get; private set; }
    }
}
