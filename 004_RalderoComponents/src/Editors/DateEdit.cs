/*
 * A DevExpress date editor that combines two validation handlers on the same Validate event. The
 * handler attached in the constructor copies an externally bound validity flag and message into
 * the result as a warning. The internal handler is attached only while the control is loaded and
 * reports a missing required value or an out-of-range date as a critical error. ValueConstraint
 * feeds MinValue, MaxValue and AllowNullInput. Loading, a change of IsValidBinding and a change of
 * AllowNullInput each call DoValidate, so the shown error follows the current state.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.Xpf.Editors.Validation.Native;
using DevExpress.XtraEditors.DXErrorProvider;
using Raldero.Components.Interfaces;

namespace Raldero.Components.Editors;

public class DateEdit : DevExpress.Xpf.Editors.DateEdit, ISupportsValidation
{
    #region Constants
    /// <summary>
    /// Lower bound used whenever MinValue is unset, so earlier dates fail even without a
    /// ValueConstraint.
    /// </summary>
    private static readonly DateTime MinSqlDate = new DateTime(1753, 1, 1);
    #endregion

    #region Konstruktor.
    /// <summary>
    /// Initializes a new instance of the DateEdit class.
    /// </summary>
    public DateEdit()
    {

        // This handler stays attached for the control's whole life and is added before
        // ValidateInternal, which is attached later in EditorLoaded.
        this.Validate += XamDateTimeInput_Validate;
        this.Loaded += EditorLoaded;
        this.Unloaded += EditorUnloaded;
        // ValidateInternal treats both null and NullValue as empty, so with this setting a cleared
        // editor counts as empty.
        NullValue = null;
    }
    #endregion

    #region Initialization
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
    }
    #endregion

    #region DependencyProperty's
    #region IsControlValid
    public bool IsControlValid
    {
        // Warnings, such as the one raised for a false IsValidBinding, do not count here; only the
        // bound flag itself or a Critical error make this false.
        get => this.IsValidBinding && (this.ValidationError == null || this.ValidationError.ErrorType != ErrorType.Critical);
    }
    #endregion

    #region DateShort
    /// <summary>
    /// Shows the date in its short form, without the time.
    /// </summary>
    public bool DateShort
    {
        get { return (bool)GetValue(DateShortProperty); }
        set { SetValue(DateShortProperty, value); }
    }

    public static readonly DependencyProperty DateShortProperty =
        DependencyProperty.Register("DateShort", typeof(bool), typeof(DateEdit),
            new PropertyMetadata(false));
    #endregion

    #region AlwaysNotifyIsValid
    public bool AlwaysNotifyIsValid
    {
        get { return (bool)GetValue(AlwaysNotifyIsValidProperty); }
        set { SetValue(AlwaysNotifyIsValidProperty, value); }
    }

    public static readonly DependencyProperty AlwaysNotifyIsValidProperty =
        DependencyProperty.Register("AlwaysNotifyIsValid", typeof(bool), typeof(DateEdit),
            new PropertyMetadata(false));
    #endregion

    #region ValueConstraint
    public ValueConstraint ValueConstraint
    {
        get { return (ValueConstraint)GetValue(ValueConstraintProperty); }
        set { SetValue(ValueConstraintProperty, value); }
    }

    /// <summary>
    /// Binds two-way by default, and every change runs AcceptValueConstraint through
    /// ConstraintHasChanged.
    /// </summary>
    public static readonly DependencyProperty ValueConstraintProperty =
        DependencyProperty.Register("ValueConstraint", typeof(ValueConstraint), typeof(DateEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(ConstraintHasChanged)));


    private static void ConstraintHasChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
    {
        ((DateEdit)d).AcceptValueConstraint();
    }

    public void AcceptValueConstraint()
    {
        // A null constraint leaves the previous MinValue, MaxValue and AllowNullInput in place
        // rather than resetting them.
        if (this.ValueConstraint != null)
        {
            // Exclusive bounds become inclusive by shifting one day: a MinExclusive on the 10th
            // gives MinValue on the 11th. Without MinExclusive, MinInclusive is used, and that may
            // itself be null.
            this.MinValue = this.ValueConstraint.MinExclusive?.AddDays(1) ?? this.ValueConstraint.MinInclusive;
            this.MaxValue = this.ValueConstraint.MaxExclusive?.AddDays(-1) ?? this.ValueConstraint.MaxInclusive;
            // A constraint that leaves Nullable unset allows empty input.
            this.AllowNullInput = this.ValueConstraint.Nullable ?? true;
        }
    }
    #endregion

    #region IsValidBinding
    public bool IsValidBinding
    {
        get { return (bool)GetValue(IsValidBindingProperty); }
        set { SetValue(IsValidBindingProperty, value); }
    }

    /// <summary>
    /// Defaults to true, and each change triggers a new validation so the bound warning appears or
    /// clears at once.
    /// </summary>
    public static readonly DependencyProperty IsValidBindingProperty =
        DependencyProperty.Register("IsValidBinding", typeof(bool), typeof(DateEdit),
            new FrameworkPropertyMetadata(true, IsValidBindingChanged));

    private static void IsValidBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
    {
        ((DateEdit)d).DoValidate();
    }

    #endregion

    #region IsValidTextBinding
    public string IsValidTextBinding
    {
        get { return (string)GetValue(IsValidTextBindingProperty); }
        set { SetValue(IsValidTextBindingProperty, value); }
    }

    public static readonly DependencyProperty IsValidTextBindingProperty =
        DependencyProperty.Register("IsValidTextBinding", typeof(string), typeof(DateEdit), new FrameworkPropertyMetadata(string.Empty));

    #endregion

    #endregion

    #region Eventhandler
    private void XamDateTimeInput_Validate(object sender, ValidationEventArgs e)
    {
        // The == operator on object compares references, so this branch runs when e.Value is the
        // same instance as EditValue, or when both are null.
        if (e.Value == this.EditValue)
        {
            e.IsValid = this.IsValidBinding;
            e.ErrorContent = this.IsValidTextBinding;
            // A bound failure is always a warning. IsControlValid checks IsValidBinding directly
            // to catch it.
            e.ErrorType = ErrorType.Warning;
        }
    }

    private void ValidateInternal(object sender, ValidationEventArgs e)
    {
        // This handler runs after XamDateTimeInput_Validate, so this reset discards the bound flag
        // that handler set. That flag is applied again only after every check below passes.
        e.IsValid = true;

        // When the control is not loaded or not Visible, no check runs and the result stays valid
        // without the bound flag.
        if (this.IsLoaded && this.Visibility == Visibility.Visible)
        {
            if (!this.AllowNullInput)
            {
                if (e.Value == null || Equals(e.Value, this.NullValue))
                {
                    e.IsValid = false;
                    e.ErrorType = ErrorType.Critical;
                    e.ErrorContent = "Dieses Feld darf nicht leer sein.";
                }
            }

            if (e.IsValid)
            {
                if (e.Value is DateTime)
                {
                    DateTime value = (DateTime)e.Value;
                    // The error message uses the same fallback, so it reports 1753-01-01 when no
                    // MinValue is set.
                    if (value < this.MinValue.GetValueOrDefault(MinSqlDate))
                    {
                        e.IsValid = false;
                        e.ErrorType = ErrorType.Critical;
                        e.ErrorContent = $"Der eingegebene Wert ({e.Value}) ist kleiner als der minimale Wert ({this.MinValue.GetValueOrDefault(MinSqlDate)}).";
                    }
                }
            }

            if (e.IsValid)
            {
                if (e.Value is DateTime)
                {
                    DateTime value = (DateTime)e.Value;
                    // No default upper bound exists, and this check runs only if the earlier
                    // checks passed, so only the first failure is reported.
                    if (this.MaxValue != null && value > this.MaxValue.GetValueOrDefault())
                    {
                        e.IsValid = false;
                        e.ErrorType = ErrorType.Critical;
                        e.ErrorContent = $"Der eingegebene Wert ({e.Value}) ist größer als der maximale Wert ({this.MaxValue}).";
                    }
                }
            }

            // Clears any message left over from an earlier failed check, then applies the bound
            // validity flag again.
            if (e.IsValid)
            {
                e.ErrorContent = string.Empty;
                e.ErrorType = ErrorType.None;
                XamDateTimeInput_Validate(sender, e);
            }
        }
    }

    #region EditorLoaded
    /// <summary>
    /// Handles the Loaded event of the control and registers the validation handler. Additionally
    /// forces an initial validation of the control content.
    /// </summary>
    private void EditorLoaded(object sender, RoutedEventArgs e)
    {
        this.Validate += ValidateInternal;
        this.DoValidate();
    }

    private void EditorUnloaded(object sender, RoutedEventArgs e)
    {
        // Detaching here means each Loaded/Unloaded pair adds and removes exactly one copy of
        // ValidateInternal.
        this.Validate -= ValidateInternal;
    }
    #endregion

    protected override void OnAllowNullInputChanged()
    {
        // Validates before the base implementation runs, so a change made through
        // AcceptValueConstraint refreshes the required-field error straight away.
        this.DoValidate();
        base.OnAllowNullInputChanged();
    }

    #endregion
}
