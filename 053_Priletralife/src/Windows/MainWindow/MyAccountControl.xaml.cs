/*
 * Exposes the main window's session view model as a bindable Session property for the account
 * control's XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Windows.MainWindow;

/// <summary>
/// Interaction logic for MyAccountControl.xaml
/// </summary>
public partial class MyAccountControl : StackPanel
{
    /// <summary>
    /// The default value is null, so bindings in the XAML see no session until one is set.
    /// </summary>
    public static readonly DependencyProperty SessionProperty = DependencyProperty.Register(nameof(Session), typeof(MainWindowSessionViewModel), typeof(MyAccountControl), new PropertyMetadata(null));
    public MainWindowSessionViewModel Session
    {
        get => (MainWindowSessionViewModel)GetValue(SessionProperty);
        set => SetValue(SessionProperty, value);
    }
    
    
    public MyAccountControl()
    {
        InitializeComponent();
    }
}
