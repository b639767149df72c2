/*
 * Internal contract giving a custom page id, a read-only target flag, a table flag, one import
 * tool and a map from tool to string.
 */
using System.Collections.Generic;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Import;
interface ISupportsCustomPageImport
{
   string CustomPageId { get; set; }
   bool TargetIsCustomPage { get; }
   ISupportsImportTool CustomTool { get; set; }
   bool CustomPageIsTable { get; set; }
   Dictionary<ISupportsImportTool, string> CustomTools { get; set; }
}
