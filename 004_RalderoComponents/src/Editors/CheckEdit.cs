/*
 * Wraps an inner check editor, found in the control template as PART_Editor, and layers its own
 * properties and validation on top of it. IsChecked, IsThreeState and ReverseCheckOrder reach the
 * inner editor in two ways: property-changed callbacks forward them once the template is applied,
 * and OnApplyTemplate copies them over afterwards. Validation runs from the base Validate event
 * and is triggered again when the edit value changes, when the data context changes, when
 * IsOnlyValidIfTrue changes and whenever IsControlValid is read. The export and command members
 * read straight from the inner editor, so they depend on the template having been applied.
 */
namespace Raldero.Components.Editors {
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Editors.Validation;
    using DevExpress.Xpf.Printing;
    using DevExpress.XtraEditors.DXErrorProvider;
    using Raldero.Components.Interfaces;
    using System.Windows;
    using System.Windows.Input;
    using ValidationEventArgs = DevExpress.Xpf.Editors.ValidationEventArgs;

    /// <summary>
    /// Child content written inside the element in XAML is assigned to the Content property.
    /// </summary>
    [System.Windows.Markup.ContentProperty(nameof(Content))]
    public sealed class CheckEdit : BaseEdit, IBooleanExportSettings, ICommandSource, ISupportsValidation {
        /// <summary>
        /// Stays null until OnApplyTemplate finds the template part, so every member that uses it
        /// has to run after the template is applied.
        /// </summary>
        internal DevExpress.Xpf.Editors.CheckEdit InternalEditor;
        /// <summary>
        /// Holds the strategy that the base editor obtains through CreateEditStrategy.
        /// </summary>
        CheckEditStrategy EditStrategy;
        /// <summary>
        /// The three handlers make validation run again after value edits and data context changes,
        /// and on explicit Validate requests.
        /// </summary>
        public CheckEdit() {
            EditValueChanged += this.ThisEditValueChanged;
            this.DataContextChanged += this.ThisDataContextChanged;
            this.Validate += this.ThisValidate;
            }
        /// <summary>
        /// Supplies CheckEditStyleSettings as this editor's style settings object.
        /// </summary>
        protected override BaseEditStyleSettings CreateStyleSettings() {
            return new CheckEditStyleSettings();
            }
        /// <summary>
        /// Returns the new strategy to the base class and also keeps a reference to it in
        /// EditStrategy.
        /// </summary>
        protected override EditStrategyBase CreateEditStrategy() {
            return this.EditStrategy = new CheckEditStrategy(this);
            }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Fails with an exception if the template has no PART_Editor, or if that part is not a
            // check editor, so a wrong template is caught at load time.
            this.InternalEditor = this.GetTemplateChild("PART_Editor") as DevExpress.Xpf.Editors.CheckEdit ??
                                  throw new System.InvalidOperationException("Template part \"PART_Editor\" not found.");
            // Values set before the template was applied were not passed on by the callbacks.
            if (DependencyPropertyHelper.GetValueSource(this, IsCheckedProperty).BaseValueSource != BaseValueSource.Default)
                this.InternalEditor.IsChecked = this.IsChecked;
            // These two are copied whatever their value source, so the defaults of false also
            // overwrite the inner editor's settings. IsChecked is copied only when it was set,
            // which leaves the inner editor's own state alone when IsChecked is still at its
            // default.
            this.InternalEditor.IsThreeState = this.IsThreeState;
            this.InternalEditor.ReverseCheckOrder = this.ReverseCheckOrder;
            }
        /// <summary>
        /// The default value is null, which is the indeterminate state of the three-state check.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(nameof(IsChecked),
                                        typeof(bool?),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(null, OnIsCheckedChanged));
        /// <summary>
        /// Forwards the new value to the inner editor. If the template has not been applied yet it
        /// does nothing, and OnApplyTemplate copies the value later.
        /// </summary>
        static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CheckEdit target = (CheckEdit)d;
            DevExpress.Xpf.Editors.CheckEdit editor = target.InternalEditor;
            if (editor == null) return;
            editor.IsChecked = target.IsChecked;
            }
        public bool? IsChecked {
            get => (bool?)this.GetValue(IsCheckedProperty);
            set => this.SetValue(IsCheckedProperty, value);
            }
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(nameof(CheckEdit.Content),
                                        typeof(object),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(null, OnContentChanged));
        static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            }
        public object Content {
            get => this.GetValue(ContentProperty);
            set => this.SetValue(ContentProperty, value);
            }
        public static readonly DependencyProperty IsThreeStateProperty =
            DependencyProperty.Register(nameof(IsThreeState),
                                        typeof(bool),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(false, OnIsThreeStateChanged));
        /// <summary>
        /// Works the same way as the IsChecked callback: it skips while there is no inner editor
        /// and otherwise forwards the value.
        /// </summary>
        static void OnIsThreeStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CheckEdit target = (CheckEdit)d;
            DevExpress.Xpf.Editors.CheckEdit editor = target.InternalEditor;
            if (editor == null) return;
            editor.IsThreeState = target.IsThreeState;
            }
        public bool IsThreeState {
            get => (bool)this.GetValue(IsThreeStateProperty);
            set => this.SetValue(IsThreeStateProperty, value);
            }
        public static readonly DependencyProperty ReverseCheckOrderProperty =
            DependencyProperty.Register(nameof(ReverseCheckOrder),
                                        typeof(bool),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(false, OnReverseCheckOrderChanged));
        /// <summary>
        /// Works the same way as the IsChecked callback: it skips while there is no inner editor
        /// and otherwise forwards the value.
        /// </summary>
        static void OnReverseCheckOrderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CheckEdit target = (CheckEdit)d;
            DevExpress.Xpf.Editors.CheckEdit editor = target.InternalEditor;
            if (editor == null) return;
            editor.ReverseCheckOrder = target.ReverseCheckOrder;
            }
        public bool ReverseCheckOrder {
            get => (bool)this.GetValue(ReverseCheckOrderProperty);
            set => this.SetValue(ReverseCheckOrderProperty, value);
            }
        public static readonly DependencyProperty DescriptionContentProperty =
            DependencyProperty.Register(nameof(DescriptionContent),
                                        typeof(object),
                                        typeof(CheckEdit),
                                        new PropertyMetadata());
        public object DescriptionContent {
            get => this.GetValue(DescriptionContentProperty);
            set => this.SetValue(DescriptionContentProperty, value);
            }
        public static readonly DependencyProperty DescriptionContentTemplateProperty =
            DependencyProperty.Register(nameof(DescriptionContentTemplate),
                                        typeof(DataTemplate),
                                        typeof(CheckEdit),
                                        new PropertyMetadata());
        public DataTemplate DescriptionContentTemplate {
            get => this.GetValue(DescriptionContentTemplateProperty) as DataTemplate;
            set => this.SetValue(DescriptionContentTemplateProperty, value);
            }
        public static readonly DependencyProperty ContentTrueProperty =
            DependencyProperty.Register(nameof(ContentTrue),
                                        typeof(object),
                                        typeof(CheckEdit),
                                        new PropertyMetadata());
        public object ContentTrue {
            get => this.GetValue(ContentTrueProperty);
            set => this.SetValue(ContentTrueProperty, value);
            }
        public static readonly DependencyProperty ContentFalseProperty =
            DependencyProperty.Register(nameof(ContentFalse),
                                        typeof(object),
                                        typeof(CheckEdit),
                                        new PropertyMetadata());
        public object ContentFalse {
            get => this.GetValue(ContentFalseProperty);
            set => this.SetValue(ContentFalseProperty, value);
            }
        public static readonly DependencyProperty ContentNullProperty =
            DependencyProperty.Register(nameof(ContentNull),
                                        typeof(object),
                                        typeof(CheckEdit),
                                        new PropertyMetadata());
        public object ContentNull {
            get => this.GetValue(ContentNullProperty);
            set => this.SetValue(ContentNullProperty, value);
            }
        public static readonly DependencyProperty ContentDependsOnValueProperty =
            DependencyProperty.Register(nameof(ContentDependsOnValue),
                                        typeof(bool),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(false));
        public bool ContentDependsOnValue {
            get => (bool)this.GetValue(ContentDependsOnValueProperty);
            set => this.SetValue(ContentDependsOnValueProperty, value);
            }
        /// <summary>
        /// The default is true, unlike most of the boolean options here, which default to false.
        /// </summary>
        public static readonly DependencyProperty IsContentvisibilityDependOnIsCheckedProperty =
            DependencyProperty.Register(nameof(IsContentvisibilityDependOnIsChecked),
                                        typeof(bool),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(true));
        public bool IsContentvisibilityDependOnIsChecked {
            get => (bool)this.GetValue(IsContentvisibilityDependOnIsCheckedProperty);
            set => this.SetValue(IsContentvisibilityDependOnIsCheckedProperty, value);
            }
        public static readonly DependencyProperty IsContentvisibilityReversedProperty =
            DependencyProperty.Register(nameof(IsContentvisibilityReversed),
                                        typeof(bool),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(false));
        public bool IsContentvisibilityReversed {
            get => (bool)this.GetValue(IsContentvisibilityReversedProperty);
            set => this.SetValue(IsContentvisibilityReversedProperty, value);
            }
        /// <summary>
        /// The default is true.
        /// </summary>
        public static readonly DependencyProperty IsContentIndentedProperty =
            DependencyProperty.Register(nameof(IsContentIndented),
                                        typeof(bool),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(true));
        public bool IsContentIndented {
            get => (bool)this.GetValue(IsContentIndentedProperty);
            set => this.SetValue(IsContentIndentedProperty, value);
            }
        public static readonly DependencyProperty IsOnlyValidIfTrueProperty =
            DependencyProperty.Register(nameof(IsOnlyValidIfTrue),
                                        typeof(bool),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(false, OnIsOnlyValidIfTrueChanged));
        public bool IsOnlyValidIfTrue {
            get => (bool)this.GetValue(IsOnlyValidIfTrueProperty);
            set => this.SetValue(IsOnlyValidIfTrueProperty, value);
            }
        /// <summary>
        /// Revalidates right away, so switching the option on or off shows or clears the error
        /// without any edit to the value.
        /// </summary>
        static void OnIsOnlyValidIfTrueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            CheckEdit target = (CheckEdit)d;
            target.DoValidate();
            }
        /// <summary>
        /// The default is Auto.
        /// </summary>
        public static readonly DependencyProperty DisplayFalseGlyphProperty =
            DependencyProperty.Register(nameof(DisplayFalseGlyph),
                                        typeof(DisplayGlyphOptions),
                                        typeof(CheckEdit),
                                        new PropertyMetadata(DisplayGlyphOptions.Auto));
        public DisplayGlyphOptions DisplayFalseGlyph {
            get => (DisplayGlyphOptions)this.GetValue(DisplayFalseGlyphProperty);
            set => this.SetValue(DisplayFalseGlyphProperty, value);
            }
        /// <summary>
        /// Reading this property has a side effect: it first runs validation, then inspects the
        /// resulting error. Only a Critical error makes it false. Both checks in ThisValidate
        /// report Critical, so either failure gives false here, and a control that is not visible
        /// always gives true.
        /// </summary>
        public bool IsControlValid {
            get {
                this.DoValidate();
                // Reads the error through base so the value is the one left behind by the
                // DoValidate call just before.
                BaseValidationError err = base.ValidationError;
                return err == null || err.ErrorType != ErrorType.Critical;
                }
            }
        /// <summary>
        /// This is a plain stored flag with a default of false.
        /// </summary>
        public static readonly DependencyProperty AlwaysNotifyIsValidProperty =
            DependencyProperty.Register(nameof(AlwaysNotifyIsValid),
                typeof(bool),
                typeof(CheckEdit),
                new PropertyMetadata(false));
        public bool AlwaysNotifyIsValid {
            get => (bool)this.GetValue(AlwaysNotifyIsValidProperty);
            set => this.SetValue(AlwaysNotifyIsValidProperty, value);
            }
        /// <summary>
        /// Starts from valid and sets the result to invalid only on a failed check. Controls that
        /// are Hidden or Collapsed therefore always pass, whatever their value.
        /// </summary>
        void ThisValidate(object sender, ValidationEventArgs e) {
            e.IsValid = true;
            if (this.Visibility == Visibility.Visible) {
                // The first check applies only when null input is not allowed. In that case a null
                // value, the indeterminate state, is a critical error.
                if (!AllowNullInput && e.Value == null) {
                    e.IsValid = false;
                    e.ErrorType = ErrorType.Critical;
                    e.ErrorContent = "In diesem Feld darf nicht \"?\" stehen. Wählen Sie Ja oder Nein.";
                    }

                // A value passes only when it is a bool that is true: null, false and anything
                // that is not a bool all fail. The check runs after the null check, so its message
                // replaces the earlier one. For example, with AllowNullInput false and
                // IsOnlyValidIfTrue true, a null value ends with this second message.
                if (this.IsOnlyValidIfTrue && (e.Value is not bool val || !val)) {
                    e.IsValid = false;
                    e.ErrorType = ErrorType.Critical;
                    e.ErrorContent = "In diesem Feld darf nur \"Ja\" stehen. Wählen Sie das Häkchen-Symbol.";
                    }
                }
            }
        /// <summary>
        /// Validates again on every value change, so the error state follows the checkbox as the
        /// user clicks.
        /// </summary>
        void ThisEditValueChanged(object sender, EditValueChangedEventArgs e) {
            this.DoValidate();
            }
        /// <summary>
        /// Validates again when the data context changes, because a new context can bring in a
        /// different bound value.
        /// </summary>
        void ThisDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            this.DoValidate();
            }
        #region IBooleanExportSettings Members
        /// <summary>
        /// Both export values are taken from the inner editor through its IBooleanExportSettings
        /// implementation. They depend on InternalEditor, which is null before the template is
        /// applied.
        /// </summary>
        public bool? BooleanValue {
            get { return ((IBooleanExportSettings)InternalEditor).BooleanValue; }
            }
        public string CheckText {
            get { return ((IBooleanExportSettings)InternalEditor).CheckText; }
            }
        #endregion
        #region ICommandSource Members
        /// <summary>
        /// The command members can only be read and pass through the inner editor's values. Like
        /// the export members, they need the template to have been applied first.
        /// </summary>
        public ICommand Command {
            get { return InternalEditor.Command; }
            }
        public object CommandParameter {
            get { return InternalEditor.CommandParameter; }
            }
        public IInputElement CommandTarget {
            get { return InternalEditor.CommandTarget; }
            }
        #endregion
        }
    }
