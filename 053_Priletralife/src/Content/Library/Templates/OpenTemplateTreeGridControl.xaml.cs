using Raldero.Components.GridControl;
namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Interaktionslogik für OpenTemplateTreeGridControl.xaml
/// </summary>
public partial class OpenTemplateTreeGridControl : GridControl
{
    /// <summary>
    /// Loads OpenTemplateTreeGridControl.xaml: the folder tree's column and its cell templates; the host binds the rows.
    /// </summary>
    public OpenTemplateTreeGridControl()
    {
        InitializeComponent();
    }
}
