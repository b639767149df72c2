/*
 * Implements IExplorerEditContexts with one settable Name string, null until assigned.
 */
namespace Priletra.life.Content.Library.Vorlagenverwaltung.ViewModels.EditContexts;
internal class ExplorerAddFolderContext : IExplorerEditContexts
{
    public string Name { get; set; }
}
