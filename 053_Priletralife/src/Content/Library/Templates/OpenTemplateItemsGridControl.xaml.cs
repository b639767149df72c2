using Raldero.Components.GridControl;
namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Interaktionslogik für OpenTemplateItemsGridControl.xaml
/// </summary>
public partial class OpenTemplateItemsGridControl : GridControl
{
    /// <summary>
    /// Loads OpenTemplateItemsGridControl.xaml: the columns of a folder's entries; the host binds the rows.
    /// </summary>
    public OpenTemplateItemsGridControl()
    {
        InitializeComponent();
    }
}
