using System.Windows.Controls;
namespace Priletra.life.Content.Library.Templates;

/// <summary>
/// Interaction logic for TemplateEditView.xaml
/// </summary>
public partial class TemplateEditView : UserControl
{
    /// <summary>
    /// Loads TemplateEditView.xaml, which holds no child elements or bindings of its own.
    /// </summary>
    public TemplateEditView()
    {
        InitializeComponent();
    }
}
