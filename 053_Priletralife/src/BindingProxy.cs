/*
 * Wraps any object in a Freezable dependency property, Data, so it can sit in resources and serve
 * as a binding source; CreateInstanceCore supplies clones.
 */
using System.Windows;

namespace Priletra.life;

public class BindingProxy : System.Windows.Freezable
{
    protected override Freezable CreateInstanceCore() => new BindingProxy();

    public object Data
    {
        get { return GetValue(DataProperty); }
        set { SetValue(DataProperty, value); }
    }

    public static readonly DependencyProperty DataProperty =
        DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new PropertyMetadata(default( System.Windows.PropertyChangedCallback )));

}
