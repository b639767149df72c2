// Gap: the common face of the explorer's edit contexts (rename, new folder, new category), which
// the template explorer hands to its name dialog; written from the three contexts.
namespace Priletra.life.Content.Library.Vorlagenverwaltung.ViewModels.EditContexts;

internal interface IExplorerEditContexts
{
    string Name { get; set; }
}
