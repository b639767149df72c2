/*
 * Two holders for one bindable value: a content element carrying an object Data dependency
 * property, and a generic view model whose typed Value notifies on change.
 */
using System.Windows;

namespace BelveNor.HelperClasses
{
    public class BindingBridge : FrameworkContentElement
    {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            "Data", typeof(object), typeof(BindingBridge), new PropertyMetadata(null));

        public object Data { get => GetValue(DataProperty); set => SetValue(DataProperty, value); }
    }

    public class BindingHelper<TData> : BelveNor.Mvvm.ViewModelBase
    {
        public TData Value { get => GetValue<TData>(); set => SetValue(value); }
    }
}
