// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Editors.Settings), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Editors.Settings
{
    public partial class BaseEditSettings : System.Windows.FrameworkContentElement
    {
        public dynamic HorizontalContentAlignment { get; set; }
    }
    public partial class CheckEditSettings : BaseEditSettings
    {
        public bool AllowNullInput { get; set; }
        public bool IsThreeState { get; set; }
    }
    public partial class ComboBoxEditSettings : PopupBaseEditSettings
    {
        public ComboBoxEditSettings() { }
        // dependency properties, so a style can set them (053's EnumComboBoxEditStyle)
        public static readonly System.Windows.DependencyProperty DisplayMemberProperty = System.Windows.DependencyProperty.Register("DisplayMember", typeof(string), typeof(ComboBoxEditSettings));
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public object ItemTemplate { get; set; }
        public static readonly System.Windows.DependencyProperty ItemsSourceProperty = System.Windows.DependencyProperty.Register("ItemsSource", typeof(object), typeof(ComboBoxEditSettings));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object StyleSettings { get; set; }
        public static readonly System.Windows.DependencyProperty ValueMemberProperty = System.Windows.DependencyProperty.Register("ValueMember", typeof(string), typeof(ComboBoxEditSettings));
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
    }
    public partial class DateEditSettings : PopupBaseEditSettings
    {
        public DateEditSettings() { }
        public dynamic MaxValue { get; set; }
        public dynamic MinValue { get; set; }
        public global::DevExpress.Xpf.Editors.DateEditStyleSettingsBase StyleSettings { get; set; }
    }
    public enum EditSettingsHorizontalAlignment { Center, Default, Left, Right, Stretch }
    public partial class PopupBaseEditSettings : TextEditSettings
    {
        public dynamic Editor { get; set; }
        public global::DevExpress.Xpf.Editors.BaseEditStyleSettings StyleSettings { get; set; }
        public void SetValueFromSettings(object p0, global::System.Action p1) { }
        protected virtual void AssignToEditCore(global::DevExpress.Xpf.Editors.IBaseEdit edit) { }
    }
    public partial class RatingEditSettings : BaseEditSettings
    {
    }
    public partial class SpinEditSettings : TextEditSettings
    {
        public SpinEditSettings() { }
        public bool IsFloatValue { get; set; }
        public dynamic MaxValue { get; set; }
        public dynamic MinValue { get; set; }
    }
    public partial class TextEditSettings : BaseEditSettings
    {
        public TextEditSettings() { }
        public bool AllowNullInput { get; set; }
        public string DisplayFormat { get; set; }
        public string Mask { get; set; }
        public dynamic MaskType { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public int MaxLength { get; set; }
        public string NullText { get; set; }
        public double NullValue { get; set; }
    }
}
