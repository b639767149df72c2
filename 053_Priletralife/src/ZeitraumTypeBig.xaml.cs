/*
 * Hosts two DevExpress date editors, FromDateEdit and ToDateEdit, that together edit a
 * ZeitraumType range, and exposes their settings as dependency properties. Focus on either editor
 * raises EditModeStarted, and every edit-value change raises SelectedValueChanged, both with the
 * control itself as sender. Validation of both editors runs once the control is loaded, when the
 * registered nullable properties change, and inside UpdateValues, which also pushes SelectedValue
 * back to its binding source. PropertyChanged is raised only for StyleSettings when Mask changes,
 * so bound consumers re-read the style chosen from the mask.
 */
using DevExpress.Xpf.Editors;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Raldero.Components.Interfaces;

namespace Priletra.life;

/// <summary>
/// Interaction logic for ZeitraumTypeBig.xaml
/// </summary>
public partial class ZeitraumTypeBig : UserControl, INotifyPropertyChanged, ISupportsValidation
{
    /// <summary>
    /// Both editors share PickerstartedStarted and DateChanged, and those raise the control's own
    /// events with the control as sender, so a subscriber cannot tell which editor triggered them.
    /// </summary>
    public ZeitraumTypeBig ()
    {
        InitializeComponent ();

        FromDateEdit.GotFocus += PickerstartedStarted;
        FromDateEdit.EditValueChanged += DateChanged;
        ToDateEdit.GotFocus += PickerstartedStarted;
        ToDateEdit.EditValueChanged += DateChanged;

        // Validation waits for Loaded so that it sees the editors' bound values rather than their
        // state right after InitializeComponent.
        this.Loaded += EditorLoaded;
    }

    #region Event Edit

    /// <summary>
    /// Carries no old or new value in its EventArgs, so handlers read SelectedValue or the editors
    /// themselves to learn what changed.
    /// </summary>
    public event SelectedValueChangedEventHandler SelectedValueChanged;
    public delegate void SelectedValueChangedEventHandler (object sender, EventArgs e);

    /// <summary>
    /// Raised each time either editor receives focus, not only when a picker popup opens.
    /// </summary>
    public event EditModeStartedEventHandler EditModeStarted;
    public delegate void EditModeStartedEventHandler (object sender, EventArgs e);

    #endregion

    #region DependencyProperty

    public bool IsFromVisible
    {
        get { return (bool)base.GetValue (IsFromVisibleProperty); }
        set { base.SetValue (IsFromVisibleProperty, value); }
    }

    public static readonly DependencyProperty IsFromVisibleProperty =
        DependencyProperty.Register ("IsFromVisible", typeof (bool), typeof (ZeitraumTypeBig), new PropertyMetadata (true));

    public bool IsToVisible
    {
        get { return (bool)base.GetValue (IsToVisibleProperty); }
        set { base.SetValue (IsToVisibleProperty, value); }
    }

    public static readonly DependencyProperty IsToVisibleProperty =
        DependencyProperty.Register ("IsToVisible", typeof (bool), typeof (ZeitraumTypeBig), new PropertyMetadata (true));

    public string Mask
    {
        get { return (string)base.GetValue (MaskProperty); }
        set { base.SetValue (MaskProperty, value); }
    }

    /// <summary>
    /// Defaults to the day.month.year pattern dd.MM.yyyy. Changing it raises PropertyChanged for
    /// StyleSettings so that bindings re-read the picker style derived from the mask.
    /// </summary>
    public static readonly DependencyProperty MaskProperty =
        DependencyProperty.Register ("Mask", typeof (string), typeof (ZeitraumTypeBig), new PropertyMetadata ("dd.MM.yyyy", MaskChanged));


    /// <summary>
    /// Static change callback that forwards to the instance, so that the notification carries this
    /// control as sender.
    /// </summary>
    private static void MaskChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((ZeitraumTypeBig)d).MaskChanged ();
    }

    private void MaskChanged ()
    {
        PropertyChanged?.Invoke (this, new PropertyChangedEventArgs ("StyleSettings"));
    }

    public static readonly DependencyProperty StyleSettingsProperty =
        DependencyProperty.Register ("StyleSettings", typeof (DateEditStyleSettingsBase), typeof (ZeitraumTypeBig), new FrameworkPropertyMetadata (null ));

    /// <summary>
    /// An explicitly set style wins and Mask is then ignored. Otherwise each read builds a new
    /// instance from Mask, and the fallback is not stored. "t" or "T", the standard short and long
    /// time patterns, give a time picker; any other mask, such as the default dd.MM.yyyy, gives a
    /// calendar.
    /// </summary>
    public DateEditStyleSettingsBase StyleSettings
    {
        get
        {

            if (GetValue (StyleSettingsProperty) is not DateEditStyleSettingsBase style)
            {
                string mask = Mask;

                if (mask == "t" || mask == "T")
                    style = new DateEditTimePickerStyleSettings ();
                else
                    style = new DateEditCalendarStyleSettings ();
            }

            return style;
        }
        set
        {
            SetValue (StyleSettingsProperty, value);
        }

    }

    public static readonly DependencyProperty FormatProperty =
    DependencyProperty.Register ("Format", typeof (string), typeof (ZeitraumTypeBig), new PropertyMetadata (null ));

    public string Format
    {
        get { return (string)base.GetValue (FormatProperty); }
        set { base.SetValue (FormatProperty, value); }
    }

    /// <summary>
    /// Holds the edited range; UpdateValues pushes it to its binding source explicitly.
    /// </summary>
    public static readonly DependencyProperty SelectedValueProperty =
        DependencyProperty.Register ("SelectedValue", typeof (ZeitraumType), typeof (ZeitraumTypeBig), new PropertyMetadata ());

    public ZeitraumType SelectedValue
    {
        get { return (ZeitraumType)base.GetValue (SelectedValueProperty); }
        set { base.SetValue (SelectedValueProperty, value); }
    }

    public static readonly DependencyProperty IsVonValidProperty =
        DependencyProperty.Register ("IsVonValid", typeof (bool), typeof (ZeitraumTypeBig), new FrameworkPropertyMetadata (true));

    public bool IsVonValid
    {
        get { return (bool)base.GetValue (IsVonValidProperty); }
        set { base.SetValue (IsVonValidProperty, value); }
    }

    public static readonly DependencyProperty IsBisValidProperty =
        DependencyProperty.Register ("IsBisValid", typeof (bool), typeof (ZeitraumTypeBig), new FrameworkPropertyMetadata (true));

    public bool IsBisValid
    {
        get { return (bool)base.GetValue (IsBisValidProperty); }
        set { base.SetValue (IsBisValidProperty, value); }
    }

    public static readonly DependencyProperty IsValidTextBindingProperty =
        DependencyProperty.Register ("IsValidTextBinding", typeof (string), typeof (ZeitraumTypeBig), new FrameworkPropertyMetadata (string.Empty));

    public string IsValidTextBinding
    {
        get { return (string)base.GetValue (IsValidTextBindingProperty); }
        set { base.SetValue (IsValidTextBindingProperty, value); }
    }

    public static readonly DependencyProperty VonMaxValueProperty =
        DependencyProperty.Register ("VonMaxValue", typeof (DateTime?), typeof (ZeitraumTypeBig),
        new FrameworkPropertyMetadata (null));

    public DateTime? VonMaxValue
    {
        get { return (DateTime?)base.GetValue (VonMaxValueProperty); }
        set { base.SetValue (VonMaxValueProperty, value); }
    }

    public static readonly DependencyProperty VonMinValueProperty =
        DependencyProperty.Register ("VonMinValue", typeof (DateTime?), typeof (ZeitraumTypeBig),
            new FrameworkPropertyMetadata (null));

    public DateTime? VonMinValue
    {
        get { return (DateTime?)base.GetValue (VonMinValueProperty); }
        set { base.SetValue (VonMinValueProperty, value); }
    }

    public static readonly DependencyProperty BisMaxValueProperty =
        DependencyProperty.Register ("BisMaxValue", typeof (DateTime?), typeof (ZeitraumTypeBig),
            new FrameworkPropertyMetadata (null));

    public DateTime? BisMaxValue
    {
        get { return (DateTime?)base.GetValue (BisMaxValueProperty); }
        set { base.SetValue (BisMaxValueProperty, value); }
    }

    public static readonly DependencyProperty BisMinValueProperty =
        DependencyProperty.Register ("BisMinValue", typeof (DateTime?), typeof (ZeitraumTypeBig),
            new FrameworkPropertyMetadata (null));

    public DateTime? BisMinValue
    {
        get { return (DateTime?)base.GetValue (BisMinValueProperty); }
        set { base.SetValue (BisMinValueProperty, value); }
    }

    /// <summary>
    /// A change here is copied straight into FromDateEdit.IsReadOnly by the callback, so only the
    /// start editor is locked.
    /// </summary>
    public static readonly DependencyProperty VonIsReadOnlyProperty =
        DependencyProperty.Register ("VonIsReadOnly", typeof (bool), typeof (ZeitraumTypeBig),
            new PropertyMetadata (false, VonIsReadOnlyChanged));

    public bool VonIsReadOnly
    {
        get { return (bool)base.GetValue (VonIsReadOnlyProperty); }
        set { base.SetValue (VonIsReadOnlyProperty, value); }
    }

    private static void VonIsReadOnlyChanged (DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
        ZeitraumTypeBig sender = (ZeitraumTypeBig)o;
        sender.FromDateEdit.IsReadOnly = (bool)e.NewValue;
    }

    /// <summary>
    /// Mirrors VonIsReadOnly, but for ToDateEdit.
    /// </summary>
    public static readonly DependencyProperty BisIsReadOnlyProperty =
        DependencyProperty.Register ("BisIsReadOnly", typeof (bool), typeof (ZeitraumTypeBig),
            new PropertyMetadata (false, BisIsReadOnlyChanged));

    public bool BisIsReadOnly
    {
        get { return (bool)base.GetValue (BisIsReadOnlyProperty); }
        set { base.SetValue (BisIsReadOnlyProperty, value); }
    }

    private static void BisIsReadOnlyChanged (DependencyObject o, DependencyPropertyChangedEventArgs e)
    {
        ZeitraumTypeBig sender = (ZeitraumTypeBig)o;
        sender.ToDateEdit.IsReadOnly = (bool)e.NewValue;
    }

    /// <summary>
    /// Has no change callback, so setting it does not change either editor's IsReadOnly by itself.
    /// </summary>
    public static readonly DependencyProperty IsReadOnlyProperty =
        DependencyProperty.Register ("IsReadOnly", typeof (bool), typeof (ZeitraumTypeBig),
            new PropertyMetadata (false));

    public bool IsReadOnly
    {
        get { return (bool)base.GetValue (IsReadOnlyProperty); }
        set { base.SetValue (IsReadOnlyProperty, value); }
    }

    public static readonly DependencyProperty ParseMonthTimespanProperty =
        DependencyProperty.Register ("ParseMonthTimespan", typeof (ZeitraumType), typeof (ZeitraumTypeBig), new PropertyMetadata ());

    public ZeitraumType ParseMonthTimespan
    {
        get { return (ZeitraumType)base.GetValue (ParseMonthTimespanProperty); }
        set { base.SetValue (ParseMonthTimespanProperty, value); }
    }

    public static readonly DependencyProperty NullTextFromProperty =
        DependencyProperty.Register ("NullTextFrom", typeof (string), typeof (ZeitraumTypeBig),
            new UIPropertyMetadata ("keine Angabe"));

    public string NullTextFrom
    {
        get { return (string)GetValue (NullTextFromProperty); }
        set { SetValue (NullTextFromProperty, value); }
    }

    public static readonly DependencyProperty NullTextToProperty =
        DependencyProperty.Register ("NullTextTo", typeof (string), typeof (ZeitraumTypeBig),
            new UIPropertyMetadata ("keine Angabe"));

    public string NullTextTo
    {
        get { return (string)GetValue (NullTextToProperty); }
        set { SetValue (NullTextToProperty, value); }
    }

    /// <summary>
    /// Default Thickness(4, 2, 4, 2) means 4 on the left and right and 2 on the top and bottom;
    /// BisMargin uses the same default.
    /// </summary>
    public static readonly DependencyProperty VonMarginProperty =
        DependencyProperty.Register ("VonMargin", typeof (Thickness), typeof (ZeitraumTypeBig),
            new FrameworkPropertyMetadata (new Thickness (4, 2, 4, 2)));
    public Thickness VonMargin
    {
        get { return (Thickness)base.GetValue (VonMarginProperty); }
        set { base.SetValue (VonMarginProperty, value); }
    }

    public static readonly DependencyProperty BisMarginProperty =
        DependencyProperty.Register ("BisMargin", typeof (Thickness), typeof (ZeitraumTypeBig),
            new FrameworkPropertyMetadata (new Thickness (4, 2, 4, 2)));
    public Thickness BisMargin
    {
        get { return (Thickness)base.GetValue (BisMarginProperty); }
        set { base.SetValue (BisMarginProperty, value); }
    }


    #endregion

    #region Event Editor

    /// <summary>
    /// Fires on every GotFocus of either editor, including a move from one editor to the other, so
    /// EditModeStarted is raised once per focus change rather than once per edit.
    /// </summary>
    private void PickerstartedStarted (object sender, RoutedEventArgs e)
    {
        if (EditModeStarted != null)
            EditModeStarted (this, new EventArgs ());
    }

    /// <summary>
    /// Subscribed in the constructor to both editors' EditValueChanged. Unlike UpdateValues, it
    /// neither validates nor updates the binding source.
    /// </summary>
    private void DateChanged (object sender, EventArgs e)
    {
        if (SelectedValueChanged != null)
            SelectedValueChanged (this, new EventArgs ());
    }


    /// <summary>
    /// This CLR wrapper reads and writes the editor's own AllowNullInput, not
    /// IsFromNullableProperty, so setting it here does not run the DoValidate callback registered
    /// below. AllowNullInput is the flag TimeSpanValidationRule reads when it rejects a missing
    /// date.
    /// </summary>
    public bool IsFromNullable
    {
        get { return (bool)FromDateEdit.GetValue (BaseEdit.AllowNullInputProperty); }
        set { FromDateEdit.SetValue (BaseEdit.AllowNullInputProperty, value); }
    }

    /// <summary>
    /// Same pattern as IsFromNullable, but on ToDateEdit's AllowNullInput.
    /// </summary>
    public bool IsToNullable
    {
        get { return (bool)ToDateEdit.GetValue (BaseEdit.AllowNullInputProperty); }
        set { ToDateEdit.SetValue (BaseEdit.AllowNullInputProperty, value); }
    }

    /// <summary>
    /// Defaults to true. A change stored on this registered property revalidates both editors, but
    /// the callback does not copy the value into FromDateEdit's AllowNullInput.
    /// </summary>
    public static readonly DependencyProperty IsFromNullableProperty =
        DependencyProperty.Register ("IsFromNullable", typeof (bool), typeof (ZeitraumTypeBig),
            new UIPropertyMetadata (true, DoValidate));

    public static readonly DependencyProperty IsToNullableProperty =
        DependencyProperty.Register ("IsToNullable", typeof (bool), typeof (ZeitraumTypeBig),
            new UIPropertyMetadata (true, DoValidate));

    /// <summary>
    /// True only when neither editor reports a validation error. It is computed on each read and is
    /// not a dependency property, so bindings are not told when it changes.
    /// </summary>
    public bool IsControlValid
    {
        get
        {
            return !FromDateEdit.HasValidationError && !ToDateEdit.HasValidationError;
        }
    }

    public static readonly DependencyProperty AlwaysNotifyIsValidProperty =
        DependencyProperty.Register ("AlwaysNotifyIsValid", typeof (bool), typeof (ZeitraumTypeBig),
            new PropertyMetadata (false ));

    public bool AlwaysNotifyIsValid
    {
        get { return (bool)base.GetValue (AlwaysNotifyIsValidProperty); }
        set { base.SetValue (AlwaysNotifyIsValidProperty, value); }
    }

    public static readonly DependencyProperty EditorsBackgroundProperty =
        DependencyProperty.Register ("EditorsBackground", typeof (Brush), typeof (ZeitraumTypeBig),
            new PropertyMetadata (null));

    public Brush EditorsBackground
    {
        get { return (Brush)base.GetValue (EditorsBackgroundProperty); }
        set { base.SetValue (EditorsBackgroundProperty, value); }
    }

    public static readonly DependencyProperty EditorsForegroundProperty =
        DependencyProperty.Register ("EditorsForeground", typeof (Brush), typeof (ZeitraumTypeBig),
            new PropertyMetadata (null));

    public Brush EditorsForeground
    {
        get { return (Brush)base.GetValue (EditorsForegroundProperty); }
        set { base.SetValue (EditorsForegroundProperty, value); }
    }

    public static readonly DependencyProperty EditorsBorderBrushProperty =
        DependencyProperty.Register ("EditorsBorderBrush", typeof (Brush), typeof (ZeitraumTypeBig),
            new PropertyMetadata (null));

    public Brush EditorsBorderBrush
    {
        get { return (Brush)base.GetValue (EditorsBorderBrushProperty); }
        set { base.SetValue (EditorsBorderBrushProperty, value); }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Validation
    /// <summary>
    /// Static change callback for the two nullable properties. It repeats the instance DoValidate
    /// body, validating the start editor first and then the end editor.
    /// </summary>
    private static void DoValidate (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ZeitraumTypeBig sender = (ZeitraumTypeBig)d;
        sender.FromDateEdit.DoValidate ();
        sender.ToDateEdit.DoValidate ();
    }

    private void DoValidate ()
    {
        FromDateEdit.DoValidate ();
        ToDateEdit.DoValidate ();
    }

    /// <summary>
    /// Validates both editors once the control is loaded, so an empty date that does not allow null
    /// is flagged before the user edits anything.
    /// </summary>
    private void EditorLoaded (object sender, RoutedEventArgs e)
    {
        DoValidate ();
    }
    #endregion

    /// <summary>
    /// Validation runs first so that a SelectedValueChanged handler reading IsControlValid sees the
    /// result for the current values. Next the event is raised, then SelectedValue is pushed
    /// explicitly to its source. When SelectedValue has no binding, GetBindingExpression returns
    /// null and only the first two steps run.
    /// </summary>
    private void UpdateValues ()
    {
        DoValidate ();

        SelectedValueChanged?.Invoke (this, new EventArgs ());

        var expr = GetBindingExpression (SelectedValueProperty);
        if (expr != null)
            expr.UpdateSource ();
    }

    /// <summary>
    /// Delegates to UpdateValues, so a change to the end date is followed by validation,
    /// notification and a source update, in that order.
    /// </summary>
    private void ToDateEdit_EditValueChanged (object sender, EditValueChangedEventArgs e)
    {
        UpdateValues ();
    }

    /// <summary>
    /// Same as the end-date handler, for the start editor.
    /// </summary>
    private void FromDateEdit_EditValueChanged (object sender, EditValueChangedEventArgs e)
    {
        UpdateValues ();
    }
}
