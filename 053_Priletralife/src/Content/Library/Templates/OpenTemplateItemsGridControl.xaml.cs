using Raldero.Components.GridControl;
namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Interaktionslogik für OpenTemplateItemsGridControl.xaml
/// </summary>
public partial class OpenTemplateItemsGridControl : GridControl
{
    /// <summary>
    /// Loads OpenTemplateItemsGridControl.xaml, which declares no columns or bindings of its own.
    /// </summary>
    public OpenTemplateItemsGridControl()
    {
        InitializeComponent();
    }
}
