/*
 * Gathers the types of several assemblies into one list, keeping whichever types did load when an
 * assembly fails partway.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

internal static class AssemblyTypeLoader
{
    public static List<System.Type> GetTypesFromAssemblies(IEnumerable<Assembly> assemblies)
    {
        var allTypes = new List<System.Type>();
        foreach (var assembly in assemblies)
        {
            try
            {
                allTypes.AddRange(assembly.GetTypes().ToList());
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types that could not load come back as null entries, so they are dropped.
                allTypes.AddRange(e.Types.Where(t => t != null).ToList());
            }
        }

        return allTypes;
    }
}
