using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for GroupEditView.xaml
/// </summary>
public partial class GroupEditView : UserControl
{
    /// <summary>
    /// Code-behind only loads the XAML; editing behaviour comes from the bound view model.
    /// </summary>
    public GroupEditView()
    {
        InitializeComponent();
    }
}
