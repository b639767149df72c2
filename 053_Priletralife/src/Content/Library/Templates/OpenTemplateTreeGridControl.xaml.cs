using Raldero.Components.GridControl;
namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Interaktionslogik für OpenTemplateTreeGridControl.xaml
/// </summary>
public partial class OpenTemplateTreeGridControl : GridControl
{
    /// <summary>
    /// Loads OpenTemplateTreeGridControl.xaml, which declares no columns or bindings of its own.
    /// </summary>
    public OpenTemplateTreeGridControl()
    {
        InitializeComponent();
    }
}
