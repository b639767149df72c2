/*
 * Code-behind that passes the bound order to the location list's view model, which is declared as
 * a XAML resource. Each non-null order set on the Auftrag property rebuilds the list from that
 * order's underlying entity. Setting null leaves the current list as it is.
 */
using System.Windows;
using System.Windows.Controls;

using Priletra.life.Content.Auftrag.Stammdaten;

namespace Priletra.life
{
  public partial class AuftraegeStandortView : UserControl
  {
    #region DependencyProperty Definitionen
    public static readonly DependencyProperty AuftragProperty =
      DependencyProperty.Register("Auftrag", typeof(AuftragViewModel), typeof(AuftraegeStandortView),
      new PropertyMetadata(null, AuftragChanged));
    #endregion

    #region Membervariablen

    private readonly AuftraegeStandortViewModel ViewModel;
    #endregion

    #region Konstruktor

    public AuftraegeStandortView()
    {
      InitializeComponent();
      // Must follow InitializeComponent, since the resource exists only after the XAML has loaded.
      ViewModel = (AuftraegeStandortViewModel)FindResource("ViewModel");
    }
    #endregion

    #region Änderungsbehandlung der internen Eigenschaften

    public AuftragViewModel Auftrag
    {
      get => (AuftragViewModel)GetValue(AuftragProperty);
      set => SetValue(AuftragProperty, value);
    }

    private static void AuftragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (e.NewValue != null)
      {
        var View = (AuftraegeStandortView)d;
        var Auftrag = (AuftragViewModel)e.NewValue;
        View.ViewModel.ApplyAuftrag(Auftrag.OriginalItem);
      }
    }
    #endregion
  }
}
