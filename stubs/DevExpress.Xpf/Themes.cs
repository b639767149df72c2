// Stand-in for DevExpress WPF 23.2, namespace DevExpress.Xpf.Utils.Themes (not served here): typed
// theme resource keys. A key equals another of the same type with the same ResourceKey and
// ThemeName, so resources stored under one are found by the other.
using System.Reflection;
using System.Windows;

namespace DevExpress.Xpf.Utils.Themes
{
    public abstract partial class ThemeKeyExtensionBase<T> : ResourceKey
    {
        public T ResourceKey { get; set; }
        public string ThemeName { get; set; }
        public bool IsThemeIndependent { get; set; }

        public override Assembly Assembly => LWGetAssembly();

        protected virtual Assembly LWGetAssembly() => typeof(T).Assembly;

        public override object ProvideValue(IServiceProvider serviceProvider) => this;

        public override bool Equals(object obj) =>
            obj is ThemeKeyExtensionBase<T> other && other.GetType() == GetType()
            && EqualityComparer<T>.Default.Equals(ResourceKey, other.ResourceKey)
            && (IsThemeIndependent || other.IsThemeIndependent || ThemeName == other.ThemeName);

        public override int GetHashCode() => HashCode.Combine(GetType(), ResourceKey);

        public override string ToString() => ResourceKey?.ToString() ?? string.Empty;
    }

    /// <summary>Key of the lightweight themes, named by a string.</summary>
    public abstract partial class LWKeyBaseExtension : ThemeKeyExtensionBase<string>
    {
        protected LWKeyBaseExtension(string key) { ResourceKey = key; }
    }
}
