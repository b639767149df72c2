/*
 * User control with a bindable IsReadOnly flag, so XAML can pass a read-only state into it; the
 * constructor only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Seltania.Verträge.Views;

public partial class PriletraModuleControl : UserControl
{
    public PriletraModuleControl()
    {
        InitializeComponent();
    }

    public Boolean IsReadOnly
    {
        get => (Boolean)GetValue(IsReadOnlyProperty);
        set => SetValue(IsReadOnlyProperty, value);
    }

    /// <summary>
    /// Registered with a default of false, so the control is editable unless a binding or setter
    /// says otherwise.
    /// </summary>
    public static readonly DependencyProperty IsReadOnlyProperty =
        DependencyProperty.Register(nameof(IsReadOnly), typeof(Boolean), typeof(PriletraModuleControl),
            new PropertyMetadata(false));
}
