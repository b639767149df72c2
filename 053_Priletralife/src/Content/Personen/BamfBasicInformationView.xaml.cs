/*
 * Code-behind whose constructor only loads the control's XAML layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Interaktionslogik für BamfBasicInformationView.xaml
/// </summary>
public partial class BamfBasicInformationView : UserControl
{
  public BamfBasicInformationView()
  {
    InitializeComponent();
  }
}
