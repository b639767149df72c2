using DevExpress.Mvvm;
using Raldero.Components.Ribbon.Customization;

namespace Priletra.life.Ribbon.Customization;

/// <summary>
/// Template entry for the group picker, showing its category name and the group it copies from.
/// </summary>
public class TemplateGroupViewModel : ViewModelBase
{
    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="TemplateGroupViewModel"/>-Klasse.
    /// </summary>
    /// <param name="Category">Kategorie der Gruppe.</param>
    /// <param name="Group">Auszuwählende Gruppe.</param>
    public TemplateGroupViewModel(RibbonCategory Category, RibbonGroup Group)
    {
        DetermineCategoryName(Category);
        this.Group = Group;
    }

    /// <summary>
    /// Erstellt den Kategorienamen aus Bezeichnung und Vorgabestatus.
    /// </summary>
    /// <param name="Category">Zugrundeliegende Kategorie.</param>
    private void DetermineCategoryName(RibbonCategory Category)
    {
        // Default categories get a suffix, e.g. "Start" becomes "Start (Priletra.life-Vorgabe)".
        CategoryName = Category.Caption + (Category.IsDefault ? " (Priletra.life-Vorgabe)" : string.Empty);
    }

    /// <summary>
    /// Ruft den Namen der Kategorie der vorhandenen Kategorie ab.
    /// </summary>
    public string CategoryName
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft die vorhandene Ribbon-Gruppe ab oder legt sie fest.
    /// </summary>
    public RibbonGroup Group
    {
        get { return GetValue<RibbonGroup>(); }
        set { SetValue(value); }
    }
}
