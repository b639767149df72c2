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
        /// Date range editor with a from and a to date; every change to either date raises
        /// SelectedValueChanged.
        /// </summary>
        public delegate void SelectedValueChangedEventHandler(object sender, EventArgs e);

        public event SelectedValueChangedEventHandler SelectedValueChanged;

        public event PropertyChangedEventHandler PropertyChanged;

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
        /// Without an explicit value the style follows Mask: "t" gives a picker, any other mask a
        /// calendar.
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
        /// Passes the read-only flag straight to the from editor, so it works independently of
        /// IsReadOnly.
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
        /// Reads and writes the editor's own AllowNullInput instead of a property of this control,
        /// so FromDateEdit must already exist, that is after InitializeComponent.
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
        /// Property-changed callback that validates both dates, because a change that affects one
        /// side can make the other valid or invalid.
        /// </summary>
        private static void DoValidate(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ZeitraumEdit control = d as ZeitraumEdit;
            control.FromDateEdit.DoValidate();
            control.ToDateEdit.DoValidate();
        }

        private void DoValidate()
        {
            FromDateEdit.DoValidate();
            ToDateEdit.DoValidate();
        }

        public ZeitraumEdit()
        {
            InitializeComponent();
            
            // Both editors share one handler, so listeners cannot tell which date changed.
            this.FromDateEdit.EditValueChanged += new EditValueChangedEventHandler(this.DateChanged);
            this.ToDateEdit.EditValueChanged += new EditValueChangedEventHandler(this.DateChanged);
            this.Loaded += EditorLoaded;
        }

        /// <summary>
        /// Validates once after loading so initial values show their state before the user edits
        /// anything.
        /// </summary>
        private void EditorLoaded(object sender, RoutedEventArgs e)
        {
            this.DoValidate();
        }

        private static void MaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ZeitraumEdit).MaskChanged();
        }

        /// <summary>
        /// StyleSettings depends on Mask, so bindings on StyleSettings are told to read it again.
        /// </summary>
        private void MaskChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("StyleSettings"));
        }

        private static void BisIsReadOnlyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            (o as ZeitraumEdit).ToDateEdit.IsReadOnly = (bool)e.NewValue;
        }

        private void DateChanged(object sender, EventArgs e)
        {
            SelectedValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
