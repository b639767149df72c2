using DevExpress.Mvvm;
using Raldero.Components.Ribbon.Customization;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Ribbon.Customization;

/// <summary>
/// Carries the default categories for the ribbon preview; it only holds data.
/// </summary>
public class RibbonPreviewViewModel : ViewModelBase
{
    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="DefaultPageCategories">Vorgabekategorien für Ansichten, die dargestellt werden sollen.</param>
    /// <param name="DefaultCustomPageCategories">Vorgabekategorien für Seiten, die dargestellt werden sollen.</param>
    public RibbonPreviewViewModel(List<RibbonCategory> DefaultPageCategories, List<CustomPageRibbonCategory> DefaultCustomPageCategories)
    {
        this.DefaultPageCategories = DefaultPageCategories;
        this.DefaultCustomPageCategories = DefaultCustomPageCategories;

        // Evaluated once here; later changes to the list or property leave HasCustomPages
        // unchanged. A null list throws.
        HasCustomPages = DefaultCustomPageCategories.Any();
    }

    /// <summary>
    /// Vorgabe-Seitenkategorien.
    /// </summary>
    public List<RibbonCategory> DefaultPageCategories { get; set; }

    /// <summary>
    /// Vorgabe-Seitenkategorien.
    /// </summary>
    public List<CustomPageRibbonCategory> DefaultCustomPageCategories { get; set; }

    /// <summary>
    /// Ruft ab, ob die Vorschau benutzerdefinierte Seiten anzeigen muss.
    /// </summary>
    public bool HasCustomPages { get; set; }
}
