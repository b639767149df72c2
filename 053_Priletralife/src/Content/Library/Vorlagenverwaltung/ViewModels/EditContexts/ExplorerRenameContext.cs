/*
 * Holds the name being edited in a rename, starting from the current name passed to the
 * constructor.
 */
using Priletra.life.Content.Library.Templates;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.ViewModels.EditContexts;
internal class ExplorerRenameContext: IExplorerEditContexts
{
    public ExplorerRenameContext(string currentName) => Name = currentName;

    public string Name { get; set; }

}
