/*
 * Read-only description of a module: its name, its namespace and the names of the modules it
 * depends on.
 */
using System.Collections.Generic;

namespace Raldero.Infrastructure.BaseClasses.Models
{
    public class QlModuleInfo
    {
        /// <summary>
        /// The properties are get-only, so this constructor leaves all three null; the two-argument
        /// constructor leaves DependsOn null.
        /// </summary>
        public QlModuleInfo() { }

        public QlModuleInfo(string ModuleName, string Namespace)
        {
            this.ModuleName = ModuleName;
            this.Namespace = Namespace;
        }

        public QlModuleInfo(string ModuleName, string Namespace, List<string> DependsOn) : this(ModuleName, Namespace)
        {
            this.DependsOn = DependsOn;
        }


        public string ModuleName { get; }
        public string Namespace { get; }

        public List<string> DependsOn { get; }
    }
}
