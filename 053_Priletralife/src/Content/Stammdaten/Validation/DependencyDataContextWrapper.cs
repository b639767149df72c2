/*
 * Holds any object in a DataContext dependency property. As a plain DependencyObject it inherits
 * no DataContext, so the value must be set or bound explicitly.
 */
using System.Windows;

namespace Priletra.life.Content.Stammdaten.Validation;

public class DependencyDataContextWrapper : DependencyObject
{
    /// <summary>
    /// It is registered without a default value, so reading it returns null until it is set.
    /// </summary>
    public static readonly DependencyProperty DataContextProperty =
        DependencyProperty.Register("DataContext", typeof(object), typeof(DependencyDataContextWrapper), new PropertyMetadata());

    public object DataContext
    {
        get { return GetValue(DataContextProperty); }
        set { SetValue(DataContextProperty, value); }
    }
}
