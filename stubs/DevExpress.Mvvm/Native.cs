// Stand-in for DevExpress.Mvvm.UI.Native (DependencyPropertyRegistrator), not served here: a fluent
// helper that registers dependency properties on the owner type T through WPF's own registration.
using System.Linq.Expressions;
using System.Windows;
using Expression = System.Linq.Expressions.Expression;

namespace DevExpress.Mvvm.UI.Native
{
    public partial class DependencyPropertyRegistrator<T> where T : DependencyObject
    {
        sealed class StyleKey : FrameworkElement { public static DependencyProperty Property => DefaultStyleKeyProperty; }

        public static DependencyPropertyRegistrator<T> New() => new DependencyPropertyRegistrator<T>();

        static string NameOf<TProperty>(Expression<Func<T, TProperty>> property)
        {
            Expression body = property.Body;
            if (body is UnaryExpression u) body = u.Operand;
            return ((MemberExpression)body).Member.Name;
        }

        static PropertyMetadata Metadata<TProperty>(TProperty defaultValue, Action<T, DependencyPropertyChangedEventArgs> changed, FrameworkPropertyMetadataOptions? options) =>
            new FrameworkPropertyMetadata(defaultValue, options ?? FrameworkPropertyMetadataOptions.None,
                changed == null ? null : (d, e) => changed((T)d, e));

        public DependencyPropertyRegistrator<T> Register<TProperty>(string name, out DependencyProperty property, TProperty defaultValue,
            Action<T, DependencyPropertyChangedEventArgs> changedCallback = null, FrameworkPropertyMetadataOptions? frameworkOptions = null)
        {
            property = DependencyProperty.Register(name, typeof(TProperty), typeof(T), Metadata(defaultValue, changedCallback, frameworkOptions));
            return this;
        }

        public DependencyPropertyRegistrator<T> Register<TProperty>(string name, out DependencyProperty property, TProperty defaultValue,
            Action<T> changedCallback, FrameworkPropertyMetadataOptions? frameworkOptions = null) =>
            Register(name, out property, defaultValue, changedCallback == null ? null : (d, e) => changedCallback(d), frameworkOptions);

        public DependencyPropertyRegistrator<T> Register<TProperty>(string name, out DependencyProperty property, TProperty defaultValue,
            FrameworkPropertyMetadataOptions frameworkOptions) =>
            Register(name, out property, defaultValue, (Action<T, DependencyPropertyChangedEventArgs>)null, frameworkOptions);

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> getter, out DependencyProperty property, TProperty defaultValue,
            Action<T, DependencyPropertyChangedEventArgs> changedCallback = null, FrameworkPropertyMetadataOptions? frameworkOptions = null) =>
            Register(NameOf(getter), out property, defaultValue, changedCallback, frameworkOptions);

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> getter, out DependencyProperty property, TProperty defaultValue,
            Action<T> changedCallback, FrameworkPropertyMetadataOptions? frameworkOptions = null) =>
            Register(NameOf(getter), out property, defaultValue, changedCallback == null ? null : (d, e) => changedCallback(d), frameworkOptions);

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> getter, out DependencyProperty property, TProperty defaultValue,
            Action<T, TProperty, TProperty> changedCallback, FrameworkPropertyMetadataOptions? frameworkOptions = null) =>
            Register(NameOf(getter), out property, defaultValue, changedCallback == null ? null : (d, e) => changedCallback(d, (TProperty)e.OldValue, (TProperty)e.NewValue), frameworkOptions);

        public DependencyPropertyRegistrator<T> Register<TProperty>(Expression<Func<T, TProperty>> getter, out DependencyProperty property, TProperty defaultValue,
            Func<T, TProperty, TProperty> coerceCallback, FrameworkPropertyMetadataOptions? frameworkOptions = null)
        {
            property = DependencyProperty.Register(NameOf(getter), typeof(TProperty), typeof(T),
                new FrameworkPropertyMetadata(defaultValue, frameworkOptions ?? FrameworkPropertyMetadataOptions.None, null, (d, v) => coerceCallback((T)d, (TProperty)v)));
            return this;
        }

        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProperty>(string name, out DependencyPropertyKey propertyKey, out DependencyProperty property, TProperty defaultValue,
            Action<T, DependencyPropertyChangedEventArgs> changedCallback = null, FrameworkPropertyMetadataOptions? frameworkOptions = null)
        {
            propertyKey = DependencyProperty.RegisterReadOnly(name, typeof(TProperty), typeof(T), Metadata(defaultValue, changedCallback, frameworkOptions));
            property = propertyKey.DependencyProperty;
            return this;
        }

        public DependencyPropertyRegistrator<T> RegisterAttached<TOwner, TProperty>(Expression<Func<TOwner, TProperty>> getMethodName, out DependencyProperty property, TProperty defaultValue,
            Action<TOwner, DependencyPropertyChangedEventArgs> changedCallback = null, FrameworkPropertyMetadataOptions? frameworkOptions = null) where TOwner : DependencyObject
        {
            Expression body = getMethodName.Body;
            string name = body is MethodCallExpression call ? call.Method.Name.Replace("Get", "") : ((MemberExpression)(body is UnaryExpression u ? u.Operand : body)).Member.Name;
            property = DependencyProperty.RegisterAttached(name, typeof(TProperty), typeof(T),
                new FrameworkPropertyMetadata(defaultValue, frameworkOptions ?? FrameworkPropertyMetadataOptions.None, changedCallback == null ? null : (d, e) => changedCallback((TOwner)d, e)));
            return this;
        }

        public DependencyPropertyRegistrator<T> OverrideMetadata<TProperty>(DependencyProperty property, TProperty defaultValue)
        {
            property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(defaultValue));
            return this;
        }

        public DependencyPropertyRegistrator<T> OverrideMetadata(DependencyProperty property, Action<T> changedCallback)
        {
            property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata((d, e) => changedCallback((T)d)));
            return this;
        }

        public DependencyPropertyRegistrator<T> OverrideDefaultStyleKey()
        {
            StyleKey.Property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(typeof(T)));
            return this;
        }
    }
}
