/*
 * Resolves assemblies the runtime cannot find by their simple name alone. It looks for
 * "<name>.dll" first in the folder of the executing assembly and then in its "Microsoft.Graph"
 * subfolder, and returns null when neither exists.
 */
using System;
using System.IO;
using System.Reflection;

namespace evrilix.MailExtensions
{
    public class ReferenceResolver
    {
        public Assembly ResolveAssemblyHandler(object sender, ResolveEventArgs requiredAssemblyArgs)
        {
            AssemblyName requiredAssembly = new AssemblyName(requiredAssemblyArgs.Name);
            requiredAssembly.Version = null; // Nur den Namen vergleichen
            return TryFindAssemblyInDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), requiredAssembly);
        }

        private Assembly TryFindAssemblyInDirectory(string directoryPath, AssemblyName requiredAssembly)
        {
            // Pfad für benötigte Assembly direkt in Assembly-Verzeichnis
            string filePath = Path.Combine(directoryPath, requiredAssembly.Name + ".dll");
            if( File.Exists(filePath))
            {
                // The reflection-only load result is discarded. The returned assembly comes from
                // LoadFile at the exact path found.
                Assembly.ReflectionOnlyLoadFrom(filePath);

                return Assembly.LoadFile(filePath);
            }

            // Pfad für benötigte Assembly in "Microsoft.Graph"-Unterordner des Assembly-Verzeichnisses
            filePath = Path.Combine(directoryPath + @"\Microsoft.Graph\", requiredAssembly.Name + ".dll");
            if (File.Exists(filePath))
            {
                Assembly.ReflectionOnlyLoadFrom(filePath);

                return Assembly.LoadFile(filePath);
            }

            // Returning null lets the runtime carry on and report its usual load failure.
            return null;
        }
    }
}
