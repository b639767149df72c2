/*
 * DependencyObject has no DataContext of its own, so this class registers one with a default of
 * null. Bindings can then hand a data context to an object that is not a FrameworkElement.
 */
using System.Windows;

namespace Priletra.life;

/// <summary>
/// An generic and nearly empty DependencyObject to access parent context.
/// May be used to connect the Datacontext from rootfrom root to childs.
/// </summary>
public class DependencyDataContextWrapper : DependencyObject
{
    public object DataContext
    {
        get => GetValue(DataContextProperty);
        set => SetValue(DataContextProperty, value);
    }

    public static readonly DependencyProperty DataContextProperty =
        DependencyProperty.Register("DataContext", typeof(object), typeof(DependencyDataContextWrapper),
            new PropertyMetadata(null));
}
