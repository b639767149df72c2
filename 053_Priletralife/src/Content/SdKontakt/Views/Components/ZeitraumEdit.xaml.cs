/*
 * A WPF control for editing a from/to period with two DevExpress date editors, FromDateEdit and
 * ToDateEdit. Its dependency properties expose the period, limits, null texts, margins, mask and
 * read-only flags for XAML, and a few change callbacks push values straight onto the inner
 * editors. An edit in either editor raises SelectedValueChanged. Both editors are revalidated on
 * Loaded and whenever IsValidTextBinding changes. A Mask change raises PropertyChanged for
 * StyleSettings so the style is read again.
 */
using Priletra.life.Content.ViewModels;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace Priletra.life.Content.SdKontakt.Views.Components
{
    public partial class ZeitraumEdit : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The event args are always empty and the new dates are not passed along.
        /// </summary>
        public delegate void SelectedValueChangedEventHandler(object sender, EventArgs e);

        public event SelectedValueChangedEventHandler SelectedValueChanged;

        /// <summary>
        /// Raised only for StyleSettings, whose fallback value depends on Mask and gets no
        /// dependency-property notification of its own.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // The dependency properties of the properties above; Mask, the read-only flags and the
        // validation text call their handlers below.
        public static readonly DependencyProperty IsFromVisibleProperty = DependencyProperty.Register(nameof(IsFromVisible), typeof(bool), typeof(ZeitraumEdit), new PropertyMetadata(true));
        public static readonly DependencyProperty IsToVisibleProperty = DependencyProperty.Register(nameof(IsToVisible), typeof(bool), typeof(ZeitraumEdit), new PropertyMetadata(true));
        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register(nameof(Mask), typeof(string), typeof(ZeitraumEdit), new PropertyMetadata(null, MaskChanged));
        /// <summary>
        /// The default is null so the getter can pick a style from Mask.
        /// </summary>
        public static readonly DependencyProperty StyleSettingsProperty = DependencyProperty.Register(nameof(StyleSettings), typeof(DateEditStyleSettingsBase), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(nameof(Format), typeof(string), typeof(ZeitraumEdit), new PropertyMetadata(null));
        /// <summary>
        /// Changes to SelectedValue trigger nothing in this class; SelectedValueChanged comes only
        /// from the editors.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(nameof(SelectedValue), typeof(ZeitraumTypeViewModel), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty IsVonValidProperty = DependencyProperty.Register(nameof(IsVonValid), typeof(bool), typeof(ZeitraumEdit), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowEditorButtonsProperty = DependencyProperty.Register(nameof(ShowEditorButtons), typeof(bool), typeof(ZeitraumEdit), new PropertyMetadata(true));
        public static readonly DependencyProperty IsBisValidProperty = DependencyProperty.Register(nameof(IsBisValid), typeof(bool), typeof(ZeitraumEdit), new PropertyMetadata(true));
        /// <summary>
        /// Works as a trigger: the string itself is never read here, and any change revalidates
        /// both editors.
        /// </summary>
        public static readonly DependencyProperty IsValidTextBindingProperty = DependencyProperty.Register(nameof(IsValidTextBinding), typeof(string), typeof(ZeitraumEdit), new PropertyMetadata(null, DoValidate));
        public static readonly DependencyProperty VonMaxValueProperty = DependencyProperty.Register(nameof(VonMaxValue), typeof(DateTime?), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty VonMinValueProperty = DependencyProperty.Register(nameof(VonMinValue), typeof(DateTime?), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty BisMaxValueProperty = DependencyProperty.Register(nameof(BisMaxValue), typeof(DateTime?), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty BisMinValueProperty = DependencyProperty.Register(nameof(BisMinValue), typeof(DateTime?), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty VonIsReadOnlyProperty = DependencyProperty.Register(nameof(VonIsReadOnly), typeof(bool), typeof(ZeitraumEdit), new PropertyMetadata(false, VonIsReadOnlyChanged));
        public static readonly DependencyProperty BisIsReadOnlyProperty = DependencyProperty.Register(nameof(BisIsReadOnly), typeof(bool), typeof(ZeitraumEdit), new PropertyMetadata(false, BisIsReadOnlyChanged));
        /// <summary>
        /// Unlike VonIsReadOnly and BisIsReadOnly it has no callback, so this class does not
        /// forward it to the editors.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(ZeitraumEdit), new PropertyMetadata(false));
        public static readonly DependencyProperty ParseMonthTimespanProperty = DependencyProperty.Register(nameof(ParseMonthTimespan), typeof(ZeitraumType), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty NullTextFromProperty = DependencyProperty.Register(nameof(NullTextFrom), typeof(string), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty NullTextToProperty = DependencyProperty.Register(nameof(NullTextTo), typeof(string), typeof(ZeitraumEdit), new PropertyMetadata(null));
        public static readonly DependencyProperty VonMarginProperty = DependencyProperty.Register(nameof(VonMargin), typeof(Thickness), typeof(ZeitraumEdit), new PropertyMetadata(new Thickness()));
        public static readonly DependencyProperty BisMarginProperty = DependencyProperty.Register(nameof(BisMargin), typeof(Thickness), typeof(ZeitraumEdit), new PropertyMetadata(new Thickness()));

        public bool IsFromVisible
        {
            get { return (bool)GetValue(IsFromVisibleProperty); }
            set { SetValue(IsFromVisibleProperty, value); }
        }

        public bool IsToVisible
        {
            get { return (bool)GetValue(IsToVisibleProperty); }
            set { SetValue(IsToVisibleProperty, value); }
        }

        public string Mask
        {
            get { return GetValue(MaskProperty)?.ToString(); }
            set { SetValue(MaskProperty, value); }
        }

        /// <summary>
        /// A value that was set wins. Otherwise a new object is built on every read: mask "t" gives
        /// a picker style, and any other mask, null included, gives a calendar style. The fallback
        /// is never stored, so two reads return different instances.
        /// </summary>
        public DevExpress.Xpf.Editors.DateEditStyleSettingsBase StyleSettings
        {
            get
            {
                var result = (DateEditStyleSettingsBase)GetValue(StyleSettingsProperty);
                if (result == null)
                {
                    if (Mask == "t")
                        result = new DateEditPickerStyleSettings();
                    else
                        result = new DateEditCalendarStyleSettings();
                }
                return result;
            }
            set { SetValue(StyleSettingsProperty, value); }
        }

        public string Format
        {
            get { return GetValue(FormatProperty)?.ToString(); }
            set { SetValue(FormatProperty, value); }
        }

        public ZeitraumTypeViewModel SelectedValue
        {
            get { return (ZeitraumTypeViewModel)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        public bool IsVonValid
        {
            get { return (bool)GetValue(IsVonValidProperty); }
            set { SetValue(IsVonValidProperty, value); }
        }

        public bool ShowEditorButtons
        {
            get { return (bool)GetValue(ShowEditorButtonsProperty); }
            set { SetValue(ShowEditorButtonsProperty, value); }
        }

        public bool IsBisValid
        {
            get { return (bool)GetValue(IsBisValidProperty); }
            set { SetValue(IsBisValidProperty, value); }
        }

        public string IsValidTextBinding
        {
            get { return GetValue(IsValidTextBindingProperty)?.ToString(); }
            set { SetValue(IsValidTextBindingProperty, value); }
        }

        public DateTime? VonMaxValue
        {
            get { return (DateTime?)GetValue(VonMaxValueProperty); }
            set { SetValue(VonMaxValueProperty, value); }
        }

        public DateTime? VonMinValue
        {
            get { return (DateTime?)GetValue(VonMinValueProperty); }
            set { SetValue(VonMinValueProperty, value); }
        }

        public DateTime? BisMaxValue
        {
            get { return (DateTime?)GetValue(BisMaxValueProperty); }
            set { SetValue(BisMaxValueProperty, value); }
        }

        public DateTime? BisMinValue
        {
            get { return (DateTime?)GetValue(BisMinValueProperty); }
            set { SetValue(BisMinValueProperty, value); }
        }

        public bool VonIsReadOnly
        {
            get { return (bool)GetValue(VonIsReadOnlyProperty); }
            set { SetValue(VonIsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Sets only the from editor's read-only state, so the to date stays editable unless
        /// BisIsReadOnly is set as well.
        /// </summary>
        private static void VonIsReadOnlyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            (o as ZeitraumEdit).FromDateEdit.IsReadOnly = (bool)e.NewValue;
        }

        public bool BisIsReadOnly
        {
            get { return (bool)GetValue(BisIsReadOnlyProperty); }
            set { SetValue(BisIsReadOnlyProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public ZeitraumType ParseMonthTimespan
        {
            get { return (ZeitraumType)GetValue(ParseMonthTimespanProperty); }
            set { SetValue(ParseMonthTimespanProperty, value); }
        }

        public string NullTextFrom
        {
            get { return GetValue(NullTextFromProperty)?.ToString(); }
            set { SetValue(NullTextFromProperty, value); }
        }

        public string NullTextTo
        {
            get { return GetValue(NullTextToProperty)?.ToString(); }
            set { SetValue(NullTextToProperty, value); }
        }

        public Thickness VonMargin
        {
            get { return (Thickness)GetValue(VonMarginProperty); }
            set { SetValue(VonMarginProperty, value); }
        }

        public Thickness BisMargin
        {
            get { return (Thickness)GetValue(BisMarginProperty); }
            set { SetValue(BisMarginProperty, value); }
        }

        /// <summary>
        /// This is not a dependency property: it reads and writes AllowNullInput on the from editor
        /// itself. It therefore cannot be a binding target, and it needs the editor that
        /// InitializeComponent creates.
        /// </summary>
        public bool IsFromNullable
        {
            get { return (bool)FromDateEdit.GetValue(BaseEdit.AllowNullInputProperty); }
            set { FromDateEdit.SetValue(BaseEdit.AllowNullInputProperty, value); }
        }        

        public bool IsToNullable
        {
            get { return (bool)ToDateEdit.GetValue(BaseEdit.AllowNullInputProperty); }
            set { ToDateEdit.SetValue(BaseEdit.AllowNullInputProperty, value); }
        }
        
        /// <summary>
        /// The new value is ignored; the from editor is validated first, then the to editor.
        /// </summary>
        private static void DoValidate(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZeitraumEdit control = d as ZeitraumEdit;
            control.FromDateEdit.DoValidate();
            control.ToDateEdit.DoValidate();
        }

        /// <summary>
        /// Instance version used when the control has loaded.
        /// </summary>
        private void DoValidate()
        {
            FromDateEdit.DoValidate();
            ToDateEdit.DoValidate();
        }

        /// <summary>
        /// Handlers are attached after InitializeComponent because the two editors exist only then.
        /// Validating on Loaded checks values bound before the control was shown.
        /// </summary>
        public ZeitraumEdit()
        {
            InitializeComponent();
            
            this.FromDateEdit.EditValueChanged += this.DateChanged;
            this.ToDateEdit.EditValueChanged += this.DateChanged;
            this.Loaded += EditorLoaded;
        }

        private void EditorLoaded(object sender, RoutedEventArgs e)
        {
            this.DoValidate();
        }

        private static void MaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ZeitraumEdit).MaskChanged();
        }

        /// <summary>
        /// Tells bindings to read StyleSettings again. For example, Mask changing to "t" makes the
        /// next read return a picker style when none was set.
        /// </summary>
        private void MaskChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("StyleSettings"));
        }

        /// <summary>
        /// Mirrors VonIsReadOnlyChanged for the to editor only.
        /// </summary>
        private static void BisIsReadOnlyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            (o as ZeitraumEdit).ToDateEdit.IsReadOnly = (bool)e.NewValue;
        }

        /// <summary>
        /// Both editors share this handler, so a change in either raises one SelectedValueChanged
        /// with the control, not the editor, as sender.
        /// </summary>
        private void DateChanged(object sender, EventArgs e)
        {
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
