/*
 * Code-behind whose constructor only loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Personen.WeitereInfos.Views;

/// <summary>
/// Interaktionslogik für PersonenInfosView.xaml
/// </summary>
public partial class PersonenInfosView : UserControl
{
  public PersonenInfosView()
  {
    InitializeComponent();
  }
}
