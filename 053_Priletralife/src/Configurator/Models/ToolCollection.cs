/*
 * Observable list of a page's tools that can be looked up by internal field name.
 */
using Raldero.Infrastructure;
using Priletra.life.Configurator.Tools;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Raldero.Infrastructure.Extensions;
using static Priletra.common.MainClass;

namespace Priletra.life.Configurator.Models
{
    public class ToolCollection : ObservableCollection<ToolBase>
    {
        /// <summary>
        /// Single throws when no tool, or more than one tool, has the name; ContainsTool can be
        /// used to check first.
        /// </summary>
        [ProvidedMemberCalledByXaml]
        public ToolBase this[string internalFieldName] => this.Single(x => x.InternalFieldName == internalFieldName);

        public bool ContainsTool(string internalFieldName) => this.Any(x => x.InternalFieldName == internalFieldName);

        public override string ToString()
        {
            return Count.SelectCase("Keine Elemente", "Ein Element", "{} Elemente");
        }
    }
}
