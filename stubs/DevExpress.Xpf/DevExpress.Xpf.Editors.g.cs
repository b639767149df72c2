// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Editors), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing unless their comment says what they do.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Editors
{
    public partial class ActualPropertyProvider : System.Windows.DependencyObject
    {
    }
    public partial class BaseEdit
    {
        public bool AllowNullInput { get; set; }
        public static readonly System.Windows.DependencyProperty AllowNullInputProperty = System.Windows.DependencyProperty.Register("AllowNullInput", typeof(object), typeof(BaseEdit));
        public virtual bool DoValidate() {  return default; }
        public event System.EventHandler<global::DevExpress.Xpf.Editors.EditValueChangedEventArgs> EditValueChanged;
        public dynamic HasValidationError { get; set; }
        public static readonly System.Windows.DependencyProperty NullTextProperty = System.Windows.DependencyProperty.Register("NullText", typeof(string), typeof(BaseEdit));
        public static readonly System.Windows.DependencyProperty OwnerEditProperty = System.Windows.DependencyProperty.Register("OwnerEdit", typeof(object), typeof(BaseEdit));
        public static readonly System.Windows.DependencyProperty ShowBorderProperty = System.Windows.DependencyProperty.Register("ShowBorder", typeof(object), typeof(BaseEdit));
        public event System.EventHandler<global::DevExpress.Xpf.Editors.ValidationEventArgs> Validate;
        public global::DevExpress.Xpf.Editors.Validation.BaseValidationError ValidationError { get; set; }
        protected virtual global::DevExpress.Xpf.Editors.BaseEditStyleSettings CreateStyleSettings() { return default; }
        protected virtual global::DevExpress.Xpf.Editors.EditStrategyBase CreateEditStrategy() { return default; }
        protected virtual global::DevExpress.Xpf.Editors.ActualPropertyProvider CreateActualPropertyProvider() { return default; }
    }
    public partial class BaseEditStyleSettings : System.Windows.DependencyObject
    {
        public virtual void ApplyToEdit(global::DevExpress.Xpf.Editors.BaseEdit editor) { }
    }
    public partial class ButtonEdit : TextEdit
    {
        public bool AllowDefaultButton { get; set; }
        public object DisplayTemplate { get; set; }
        public object EditTemplate { get; set; }
    }
    public partial class ButtonEditStrategy : EditStrategyBase
    {
        public ButtonEditStrategy(object p0) { }
        public ButtonEditStrategy() { }
    }
    public partial class ButtonInfo : ButtonInfoBase
    {
        public ButtonInfo() { }
        public global::DevExpress.Xpf.Editors.ButtonKind ButtonKind { get; set; }
        public static readonly System.Windows.DependencyProperty CommandProperty = System.Windows.DependencyProperty.Register("Command", typeof(object), typeof(ButtonInfo));
        public object Command { get => GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get; set; }
        public System.Windows.IInputElement CommandTarget { get; set; }
        public object Content { get; set; }
        public object ContentTemplate { get; set; }
        public static readonly System.Windows.DependencyProperty ContentTemplateProperty = System.Windows.DependencyProperty.Register("ContentTemplate", typeof(object), typeof(ButtonInfo));
        public dynamic GlyphKind { get; set; }
        public static readonly System.Windows.DependencyProperty IsCheckedProperty = System.Windows.DependencyProperty.Register("IsChecked", typeof(object), typeof(ButtonInfo));
        public bool IsDefaultButton { get; set; }
        public object Margin { get; set; }
        public object Visibility { get; set; }
        public global::DevExpress.Xpf.Editors.ButtonInfoBase With(global::System.Action<dynamic> p0) {  return default; }
    }
    public partial class ButtonInfoBase : System.Windows.FrameworkContentElement
    {
        public bool IsLeft { get; set; }
        public static readonly System.Windows.DependencyProperty VisibilityProperty = System.Windows.DependencyProperty.Register("Visibility", typeof(object), typeof(ButtonInfoBase));
    }
    public partial class ButtonInfoCollection : System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Editors.ButtonInfoBase>
    {
        public ButtonInfoCollection() { }
    }
    public enum ButtonKind { Simple, Toggle }
    public partial class CameraControl : System.Windows.Controls.Control
    {
        public CameraControl() { }
        public bool AllowAutoStart { get; set; }
        public DevExpress.Xpf.Editors.CameraDevice Device { get; set; }
        public dynamic DeviceInfo { get; set; }
        public System.Collections.Generic.List<DevExpress.Data.Camera.CameraDeviceInfo> GetAvailableDevices() {  return default; }
        public void Start() { }
        public object TakeSnapshot() {  return default; }
        protected virtual void DeviceChanged(global::DevExpress.Xpf.Editors.CameraDevice oldValue, global::DevExpress.Xpf.Editors.CameraDevice newValue) { }
    }
    public partial class CameraDevice
    {
        public System.Collections.Generic.List<global::System.Drawing.Size> GetAvailableResolutions() {  return default; }
        public global::System.Drawing.Size Resolution { get; set; }
    }
    public partial class CheckEdit : BaseEdit
    {
        public global::System.Windows.Input.ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public System.Windows.IInputElement CommandTarget { get; set; }
        public object Content { get; set; }
        public bool? IsChecked { get; set; }
        public bool IsThreeState { get; set; }
        public bool ReverseCheckOrder { get; set; }
        protected virtual void OnAllowNullInputChanged() { }
    }
    public partial class CheckEditStrategy : EditStrategyBase
    {
        public CheckEditStrategy(object p0) { }
        public CheckEditStrategy() { }
    }
    public enum ClauseType {  }
    public partial class ClosePopupEventArgs : System.Windows.RoutedEventArgs
    {
    }
    public partial class ClosingPopupEventArgs : System.Windows.RoutedEventArgs
    {
        public bool Cancel { get; set; }
        public global::DevExpress.Xpf.Editors.PopupCloseMode CloseMode { get; set; }
    }
    public partial class ColorEdit : BaseEdit
    {
        public dynamic ChipSize { get; set; }
        public DevExpress.Xpf.Editors.PaletteCollection Palettes { get; set; }
        public bool ShowMoreColorsButton { get; set; }
        public bool ShowNoColorButton { get; set; }
    }
    public partial class ColorPalette
    {
        public static dynamic CreateGradientPalette(object p0, object p1) {  return default; }
        public string Name { get; set; }
    }
    public partial class ComboBoxEdit : PopupBaseEdit
    {
        public ComboBoxEdit() { }
        // the buttons the editor shows: its own Buttons
        public System.Collections.Generic.IList<DevExpress.Xpf.Editors.ButtonInfoBase> ActualButtons => Buttons;
        public bool AllowRejectUnknownValues { get; set; }
        public bool AutoComplete { get; set; }
        public string DisplayMember { get; set; }
        // the group styles of the items, as an ItemsControl holds them (TimeSpanComboEdit adds its own)
        public System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.GroupStyle> GroupStyle { get; } = new();
        public bool? IsTextEditable { get; set; }
        public object ItemTemplate { get; set; }
        public static readonly System.Windows.DependencyProperty ItemsSourceProperty = System.Windows.DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(ComboBoxEdit));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object PopupElement { get; set; }
        public event System.Windows.RoutedEventHandler SelectedIndexChanged;
        public static readonly System.Windows.DependencyProperty SelectedItemProperty = System.Windows.DependencyProperty.Register("SelectedItem", typeof(object), typeof(ComboBoxEdit), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public dynamic SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public object ShowPopup() {  return default; }
        public bool ValidateOnTextInput { get; set; }
        protected virtual void ActualButtonsChanged() { }
        protected virtual void OnAllowNullInputChanged() { }
        protected virtual void OnPopupClosed() { }
    }
    public partial class CustomDisplayTextEventArgs : System.Windows.RoutedEventArgs
    {
        public object DisplayText { get; set; }
        public dynamic EditValue { get; set; }
    }
    public partial class CustomPalette : ColorPalette
    {
        public CustomPalette(string p0, object p1) { }
        public CustomPalette(object p0, object p1, bool p2) { }
        public CustomPalette() { }
    }
    public partial class DateEdit : PopupBaseEdit
    {
        public dynamic MaxValue { get; set; }
        public dynamic MinValue { get; set; }
        public object NullValue { get; set; }
        protected virtual void OnAllowNullInputChanged() { }
    }
    public partial class DateEditCalendarStyleSettings : DateEditStyleSettingsBase
    {
        public DateEditCalendarStyleSettings() { }
    }
    public partial class DateEditNavigatorStyleSettings : DateEditStyleSettingsBase
    {
    }
    public partial class DateEditTimePickerStyleSettings : DateEditStyleSettingsBase
    {
    }
    public partial class TrackBarZoomStyleSettings : TrackBarStyleSettings
    {
    }
    public partial class DateEditNavigatorWithTimePickerStyleSettings : DateEditStyleSettingsBase
    {
    }
    public partial class DateEditStyleSettingsBase : PopupBaseEditStyleSettings
    {
    }
    public partial class DateEditPickerStyleSettings : DateEditStyleSettingsBase
    {
    }
    public partial class DateRangeControl : System.Windows.Controls.Control
    {
        public DateRangeControl() { }
    }
    public enum DateRangeControlState { End, Start }
    public enum EditMode { Standalone }
    public partial class EditStrategyBase : object
    {
    }
    public partial class EditStyleSettings : BaseEditStyleSettings
    {
        public void SetBinding(object p0, object p1) { }
        public virtual void ApplyToEdit(global::DevExpress.Xpf.Editors.BaseEdit editor) { }
    }
    public partial class EditValueChangedEventArgs : System.Windows.RoutedEventArgs
    {
        public EditValueChangedEventArgs(object p0, object p1) { OldValue = p0; NewValue = p1; }
        public EditValueChangedEventArgs() { }
        public dynamic NewValue { get; set; }
        public object OldValue { get; set; }
    }
    public partial class EditorControl : System.Windows.Controls.Control
    {
    }
    public enum PopupCloseMode { Normal, Cancel }
    public enum GlyphKind { Apply, Cancel, Regular, User }
    public partial interface IBaseEdit
    {
        object DataContext { get; set; }
    }
    public partial interface IBooleanExportSettings
    {
        bool? BooleanValue { get; }
        string CheckText { get; }
    }
    public partial class ImageButtonInfo : ButtonInfo
    {
        public ImageButtonInfo() { }
    }
    public partial class ImageEdit : BaseEdit
    {
        public object CanLoad(object p0, object p1) {  return default; }
        public object CanSave(object p0, object p1) {  return default; }
        public bool IsReadOnly { get; set; }
        protected virtual void OnIsReadOnlyChanged() { }
        protected System.Windows.Controls.Image Image { get; set; }
    }
    public partial class ImageEditPropertyProvider : ActualPropertyProvider
    {
        public ImageEditPropertyProvider(object p0) { }
        public ImageEditPropertyProvider() { }
    }
    public partial class ImageEditStrategy : EditStrategyBase
    {
        public ImageEditStrategy(object p0) { }
        public ImageEditStrategy() { }
    }
    public partial class InplaceBaseEdit : BaseEdit
    {
        public dynamic Settings { get; set; }
    }
    public partial class ListBoxEdit : BaseEdit
    {
        public static readonly System.Windows.DependencyProperty FilterCriteriaProperty = System.Windows.DependencyProperty.Register("FilterCriteria", typeof(object), typeof(ListBoxEdit));
        public static readonly System.Windows.DependencyProperty SelectionModeProperty = System.Windows.DependencyProperty.Register("SelectionMode", typeof(System.Windows.Controls.SelectionMode), typeof(ListBoxEdit));
        public object FilterCriteria { get => GetValue(FilterCriteriaProperty); set => SetValue(FilterCriteriaProperty, value); }
        public System.Windows.Controls.SelectionMode SelectionMode { get => (System.Windows.Controls.SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public string DisplayMember { get; set; }
        public global::System.Collections.ObjectModel.ObservableCollection<object> Items { get; } = new();
        public object SelectedItem { get; set; }
        public global::System.Collections.ObjectModel.ObservableCollection<object> SelectedItems { get; } = new();
    }
    public partial class LoadingIndicatorButtonInfo : ButtonInfoBase
    {
        public object Padding { get; set; }
    }
    public enum MaskType { DateTimeAdvancingCaret, None, Numeric }
    public partial class PaletteCollection : System.Collections.ObjectModel.ObservableCollection<DevExpress.Xpf.Editors.ColorPalette>
    {
        public PaletteCollection(string p0, global::DevExpress.Xpf.Editors.ColorPalette[] p1) { }
        public PaletteCollection(string p0, global::DevExpress.Xpf.Editors.CustomPalette p1, global::DevExpress.Xpf.Editors.CustomPalette p2, global::DevExpress.Xpf.Editors.CustomPalette p3, object p4, global::DevExpress.Xpf.Editors.CustomPalette p5, global::DevExpress.Xpf.Editors.CustomPalette p6) { }
        public PaletteCollection() { }
    }
    public partial class PasswordBoxEdit : TextEditBase
    {
        public static readonly System.Windows.DependencyProperty PasswordProperty = System.Windows.DependencyProperty.Register("Password", typeof(object), typeof(PasswordBoxEdit));
        public static readonly System.Windows.DependencyProperty ShowCapsLockWarningToolTipProperty = System.Windows.DependencyProperty.Register("ShowCapsLockWarningToolTip", typeof(object), typeof(PasswordBoxEdit));
    }
    public partial class PopupBaseEdit : ButtonEdit
    {
        public void ClosePopup() { }
        public global::DevExpress.Xpf.Editors.EditStrategyBase EditStrategy { get; set; }
        public object FindElementByName(string p0) {  return default; }
        public System.Windows.FrameworkElement PopupElement { get; set; }
        public bool IsPopupOpen { get; set; }
        public event System.EventHandler<global::DevExpress.Xpf.Editors.ClosingPopupEventArgs> PopupClosing;
        public event System.Windows.RoutedEventHandler PopupOpened;
        public event System.EventHandler<global::DevExpress.Xpf.Editors.ClosePopupEventArgs> PopupClosed;
        public object StyleSettings { get; set; }
        protected virtual global::System.Type StyleSettingsType { get; set; }
        protected virtual void OnPopupOpened() { }
        protected virtual global::DevExpress.Xpf.Editors.ButtonInfoBase CreateDefaultButtonInfo() { return default; }
        protected virtual global::DevExpress.Xpf.Editors.ButtonInfoBase CreateNullValueButtonInfo() { return default; }
        protected virtual global::DevExpress.Xpf.Editors.BaseEditStyleSettings CreateStyleSettings() { return default; }
        protected virtual global::DevExpress.Xpf.Editors.EditStrategyBase CreateEditStrategy() { return default; }
    }
    public partial class PopupBaseEditStyleSettings : BaseEditStyleSettings
    {
        public dynamic DateTimeHelper { get; set; }
        public virtual void ApplyToEdit(global::DevExpress.Xpf.Editors.BaseEdit editor) { }
    }
    public partial class PopupColorEdit : PopupBaseEdit
    {
        public dynamic ChipSize { get; set; }
        public DevExpress.Xpf.Editors.PaletteCollection Palettes { get; set; }
        public bool ShowMoreColorsButton { get; set; }
        public bool ShowNoColorButton { get; set; }
    }
    public static partial class PredefinedColorCollections
    {
        public static object Office { get; set; }
        public static object Standard { get; set; }
    }
    public partial class PredefinedDateRange
    {
        public PredefinedDateRange(string p0, global::System.DateTime p1, global::System.DateTime p2) { }
        public PredefinedDateRange() { }
    }
    public partial class PredefinedRangeEventArgs : System.EventArgs
    {
        public dynamic Ranges { get; set; }
    }
    public partial class RatingEdit : BaseEdit
    {
        public global::DevExpress.Xpf.Editors.EditMode EditMode { get; set; }
        public dynamic ItemsCount { get; set; }
        public dynamic StyleSettings { get; set; }
        protected virtual void StyleSettingsChanged(global::DevExpress.Xpf.Editors.BaseEditStyleSettings settings) { }
        protected virtual void OnItemsCountChanged(int oldValue, int newValue) { }
    }
    public enum RatingPrecision { Exact, Full, Half }
    public enum SpellCheckMode {  }
    public partial class SpinEdit : TextEdit
    {
        public string DisplayText { get; set; }
        public dynamic MaxValue { get; set; }
        public dynamic MinValue { get; set; }
        public dynamic NullValue { get; set; }
        protected virtual void OnAllowNullInputChanged() { }
    }
    public partial class TextBlock : System.Windows.Controls.TextBlock
    {
    }
    public partial class TextEdit : TextEditBase
    {
        public TextEdit() { }
        public void Select(int start, int length) { }
        // the editor's buttons, as the editors of 004 add and insert theirs
        public DevExpress.Xpf.Editors.ButtonInfoCollection Buttons { get; } = new DevExpress.Xpf.Editors.ButtonInfoCollection();
        public object ClearButtonVisibility { get; set; }
        public void SelectAll() { }
        public bool SelectAllOnGotFocus { get; set; }
        public int SelectionLength { get; set; }
        public int SelectionStart { get; set; }
        public static readonly System.Windows.DependencyProperty TextProperty = System.Windows.DependencyProperty.Register("Text", typeof(string), typeof(TextEdit));
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }
    public partial class TextEditBase : BaseEdit
    {
        public static readonly System.Windows.DependencyProperty SelectAllOnGotFocusProperty = System.Windows.DependencyProperty.Register("SelectAllOnGotFocus", typeof(object), typeof(TextEditBase));
    }
    public partial class TrackBarEdit : BaseEdit
    {
        public double LargeStep { get; set; }
        public int Maximum { get; set; }
        public int Minimum { get; set; }
        public double SmallStep { get; set; }
        public object StyleSettings { get; set; }
        public object TickPlacement { get; set; }
        protected virtual void StyleSettingsChanged(global::DevExpress.Xpf.Editors.BaseEditStyleSettings settings) { }
    }
    public partial class TrackBarStyleSettings : BaseEditStyleSettings
    {
    }
    public partial class ValidationEventArgs : System.Windows.RoutedEventArgs
    {
        public string ErrorContent { get; set; }
        public global::DevExpress.XtraEditors.DXErrorProvider.ErrorType ErrorType { get; set; }
        public bool IsValid { get; set; }
        public void SetError(string p0, global::DevExpress.XtraEditors.DXErrorProvider.ErrorType p1) { }
        public void SetError(dynamic p0) { }
        public object Value { get; set; }
    }
}

namespace DevExpress.Xpf.Editors
{
    public partial class BaseEdit
    {
        public string NullText { get => (string)GetValue(NullTextProperty); set => SetValue(NullTextProperty, value); }
        public System.Windows.FrameworkElement EditCore { get; set; }
    }
    public partial class TextEdit
    {
        public static readonly System.Windows.DependencyProperty IsReadOnlyProperty = System.Windows.DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextEdit));
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
        public bool AcceptsReturn { get; set; }
        public bool AcceptsTab { get; set; }
        public System.Windows.TextWrapping TextWrapping { get; set; }
    }
    public partial class ComboBoxEdit
    {
        public System.Collections.ObjectModel.ObservableCollection<object> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
        public int SelectedIndex { get; set; }
    }
    public partial class DateEdit
    {
        public global::System.DateTime DateTime { get; set; }
    }
    public partial class PopupBaseEdit
    {
        protected virtual void BeforePopupOpened() { }
        protected virtual void AcceptPopupValue() { }
        public void ShowPopup() { if (CanShowPopupCore()) IsPopupOpen = true; }
        protected virtual bool CanShowPopupCore() => true;
        public void ClosePopup(PopupCloseMode mode) => IsPopupOpen = false;
    }
    /// <summary>A flyout that shows its content next to a target element.</summary>
    public partial class FlyoutControl : System.Windows.Controls.ContentControl
    {
        public System.Windows.UIElement PlacementTarget { get; set; }
        public bool IsOpen { get; set; }
    }
    /// <summary>A search box.</summary>
    public partial class SearchControl : System.Windows.Controls.Control
    {
    }
}
