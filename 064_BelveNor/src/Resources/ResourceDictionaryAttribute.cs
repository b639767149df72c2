using System;
using System.Linq;
using System.Reflection.Metadata;
using System.Windows;

namespace BelveNor.Resources
{
	/// <summary>
	/// Attribut für die Definition eines <see cref="ResourceDictionary"/>, dieses wird dann im <see cref="ViewModelLocationService"/> geladen.
	/// Relative Pfade werden dabei je nach vorhandensein des Prefixes "/" ab Root, oder vom namespace des Assemblies geladen (Replacement für das Prefix).
	/// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ResourceDictionaryAttribute : Attribute
    {
        public string ResourceDictionary;

        public ResourceDictionaryAttribute(string ResourceDictionary)
        {
            this.ResourceDictionary = ResourceDictionary;
        }
        internal static ResourceDictionary[] GetResourceDictionaries(Type objType)
        {
            return objType.GetCustomAttributes(true)
                .OfType<ResourceDictionaryAttribute>()
                .Select(rd =>
                {
                    if (!rd.ResourceDictionary.Contains(";component/"))
					{
                        // This overwrites the attribute's field, so a later call sees a value
                        // containing ";component/" and does not prefix it again.
                        rd.ResourceDictionary = @"pack://application:,,,/" + objType.Namespace + ";component/" + (rd.ResourceDictionary.StartsWith("/") ? rd.ResourceDictionary.Substring(1) : rd.ResourceDictionary);
                    }
					else if(rd.ResourceDictionary.StartsWith("/"))
					{
                        // A value starting with "/" and naming a component gets only the pack root
                        // prepended; other values with ";component/" must already be absolute.
                        rd.ResourceDictionary = @"pack://application:,,," + rd.ResourceDictionary;
                    }

					return new ResourceDictionary()
					{
						Source = new Uri(rd.ResourceDictionary, UriKind.Absolute)
					};
				})
				.ToArray();
        }
    }
}
