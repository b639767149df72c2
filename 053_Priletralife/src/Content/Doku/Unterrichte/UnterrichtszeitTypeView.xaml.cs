/*
 * Code-behind for the control that edits a lesson time entry. It adds a bindable read-only flag
 * and a settable callback for UE changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.UI.Xaml.Export.IRM;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpo.Helpers;
using DevExpress.XtraSpreadsheet.Formulas;

namespace Priletra.life.Content.Doku.Unterrichte
{
  /// <summary>
  /// Interaktionslogik für UnterrichtszeitTypeView.xaml
  /// </summary>
  public partial class UnterrichtszeitTypeView : UserControl
  {
    public UnterrichtszeitTypeView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Registered as a dependency property with a default of false, so XAML can bind or style it.
    /// </summary>
    public static readonly DependencyProperty IsReadOnlyProperty = 
      DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(UnterrichtszeitTypeView), new PropertyMetadata(false));

    public bool IsReadOnly
    {
      get => (bool)GetValue(IsReadOnlyProperty);
      set => SetValue(IsReadOnlyProperty, value);
    }

    /// <summary>
    /// A plain CLR property, not a dependency property, so it can only be assigned from code and
    /// cannot be a binding target.
    /// </summary>
    public Action OnUeChanged { get; set; }
  }
}
