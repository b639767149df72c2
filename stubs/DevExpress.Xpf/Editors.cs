// Stand-in for DevExpress WPF 23.2, namespace DevExpress.Xpf.Editors (not served here). Plain,
// compile-only: editors derive from the WPF class they stand for and keep the values set on them.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public partial class BaseEdit : Control, IBaseEdit
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((BaseEdit)d).EditValueChanged?.Invoke(d, new EditValueChangedEventArgs(e.OldValue, e.NewValue))));

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        /// <summary>The editor that is the element itself or holds it among its ancestors, else null.</summary>
        public static BaseEdit GetOwnerEdit(DependencyObject d)
        {
            for (DependencyObject current = d; current != null;
                 current = (current is Visual ? VisualTreeHelper.GetParent(current) : null) ?? LogicalTreeHelper.GetParent(current))
                if (current is BaseEdit edit)
                    return edit;
            return null;
        }
    }
}

namespace DevExpress.Xpf.Editors
{
    using DevExpress.Xpf.Editors.Settings;

}

namespace DevExpress.Xpf.Editors.Helpers
{
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Editors.Settings;
    /// <summary>Keeps the editor and settings factories registered for each editor type.</summary>
    public partial class EditorSettingsProvider
    {
        readonly Dictionary<Type, (Type SettingsType, Func<bool, BaseEdit> CreateEdit, Func<BaseEditSettings> CreateSettings)> editors =
            new Dictionary<Type, (Type, Func<bool, BaseEdit>, Func<BaseEditSettings>)>();

        public static EditorSettingsProvider Default { get; } = new EditorSettingsProvider();

        public void RegisterUserEditor(Type editType, Type editSettingsType, Func<BaseEdit> createEditMethod, Func<BaseEditSettings> createEditSettingsMethod) =>
            editors[editType] = (editSettingsType, _ => createEditMethod(), createEditSettingsMethod);

        public void RegisterUserEditor2(Type editType, Type editSettingsType, Func<bool, BaseEdit> createEditMethod, Func<BaseEditSettings> createEditSettingsMethod) =>
            editors[editType] = (editSettingsType, createEditMethod, createEditSettingsMethod);

        public BaseEdit CreateEditor(Type editType, bool optimized) => editors.TryGetValue(editType, out var e) ? e.CreateEdit(optimized) : null;
        public BaseEditSettings CreateEditorSettings(Type editType) => editors.TryGetValue(editType, out var e) ? e.CreateSettings() : null;
    }

}
