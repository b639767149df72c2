using System.Windows.Controls;

namespace Priletra.life.Content.Gruppenzuordnung;

/// <summary>
/// Interaction logic for AddGruppenzuweisungEditView.xaml
/// </summary>
public partial class AddGruppenzuweisungEditView : UserControl
{
    public AddGruppenzuweisungEditView()
    {
        InitializeComponent();
    }

}
