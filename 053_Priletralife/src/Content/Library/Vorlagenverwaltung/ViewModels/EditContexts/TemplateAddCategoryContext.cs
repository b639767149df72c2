/*
 * Carries the input for adding a category under Parent, along with the Navigation list given to
 * the constructor. Name is not set by the constructor and stays null until assigned.
 */
using Priletra.life.Content.Library.Templates;
using System.Collections.Generic;

namespace Priletra.life.Content.Library.Vorlagenverwaltung.ViewModels.EditContexts;
internal class TemplateAddCategoryContext: IExplorerEditContexts
{
    public TemplateAddCategoryContext(List<FolderFolderEntry> navigation, FolderFolderEntry parent)
    {
        Navigation = navigation;
        Parent = parent;
    }

    public List<FolderFolderEntry> Navigation { get; set; }

    public string Name { get; set; }

    public FolderFolderEntry Parent { get; set; }
}
