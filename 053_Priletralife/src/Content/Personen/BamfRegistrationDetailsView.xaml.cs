/*
 * Code-behind whose constructor only loads the control's XAML layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für BamfRegistrationDetailsView.xaml
/// </summary>
public partial class BamfRegistrationDetailsView : UserControl
{
  public BamfRegistrationDetailsView()
  {
    InitializeComponent();
  }
}
