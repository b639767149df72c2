/*
 * Contract for a configuration tool with read-only names, creation time and description, and an
 * untyped current and default value.
 */
using Priletra.life.Configurator.Tools.Editors;
using System;

namespace Priletra.life.Configurator.Tools
{
    public interface IPageConfigurationTool
    {
        public string Name { get; }

        public string TypeName { get; }

        DateTime CreationTime { get; }

        string Description { get; }

        object Value { get; set; }

        object DefaultValue { get; set; }
    }
}
