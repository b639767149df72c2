/*
 * Container that exposes IsLegacyMode and IsReadOnly as dependency properties for binding.
 * IsLegacyMode is set from the client database setting IsClassicZielZuordnung at construction, and
 * a binding or later assignment can still replace it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Doku.Zielzuordnung.Views
{
  /// <summary>
  /// Interaction logic for ZielZuordnungEdit.xaml
  /// </summary>
  public partial class ZielZuordnungEdit : ContentControl
  {
    /// <summary>
    /// Registered without metadata, so both properties default to false.
    /// </summary>
    public static readonly DependencyProperty IsLegacyModeProperty = DependencyProperty.Register(nameof(IsLegacyMode), typeof(bool), typeof(ZielZuordnungEdit));
    public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(ZielZuordnungEdit));

    public ZielZuordnungEdit()
    {
      InitializeComponent();
      IsLegacyMode = App.ClientDbSettings.IsClassicZielZuordnung;
    }

    public bool IsLegacyMode
    {
      get => (bool)GetValue(IsLegacyModeProperty);
      set => SetValue(IsLegacyModeProperty, value);
    }

    public bool IsReadOnly
    {
      get => (bool)GetValue(IsReadOnlyProperty);
      set => SetValue(IsReadOnlyProperty, value);
    }

  }
}
