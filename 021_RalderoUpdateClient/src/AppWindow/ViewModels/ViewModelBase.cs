/*
 * Gives view models a property store keyed by property name, where getters read from a shared
 * dictionary and setters notify listeners only when the stored value actually changes.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Raldero.Update.Client.AppWindow.ViewModels
{
    /// <summary>
    /// Property values are kept by name; setting a changed value raises PropertyChanged.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object?> Values = new();

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The lambda body must be a plain member access such as () =&gt; Title; any other
        /// expression makes the cast throw.
        /// </summary>
        protected T GetValue<T>(Expression<Func<T>> property) => GetValue<T>(((MemberExpression)property.Body).Member.Name);

        /// <summary>
        /// A name never set yields default(T), for example 0 for int or null for a reference type.
        /// </summary>
        protected T GetValue<T>([CallerMemberName] string name = "") => Values.TryGetValue(name, out var value) ? (T)value! : default!;

        protected void SetValue<T>(Expression<Func<T>> property, T value) => SetValue(value, null, ((MemberExpression)property.Body).Member.Name);

        protected void SetValue<T>(T value, Action? changedCallback = null, [CallerMemberName] string name = "")
        {
            // The first set of a name always stores and notifies, even for a default value,
            // because TryGetValue fails; later sets compare by object.Equals.
            if (Values.TryGetValue(name, out var old) && Equals(old, value))
                return;
            Values[name] = value;
            Changed(name);
            // The callback runs only after listeners have seen the change, and never when the
            // value was unchanged.
            changedCallback?.Invoke();
        }

        protected void Changed(params string[] names)
        {
            foreach (var name in names)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
