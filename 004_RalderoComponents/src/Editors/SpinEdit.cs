/*
 * Numeric spin editor that adds a clear button, maps a ValueConstraint onto inclusive MinValue and
 * MaxValue, and checks values in two Validate handlers. OnValidate is attached in the constructor
 * and turns IsValidBinding and IsValidTextBinding into a warning. ValidateInternal is attached
 * only while the control is loaded and reports empty or out-of-range values as critical errors.
 * IsControlValid treats only critical errors as invalid.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.XtraEditors.DXErrorProvider;
using Raldero.Components.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Raldero.Components.Editors
{
  /// <summary>
  /// Adds nothing to SpinEdit; it inherits the clear button and validation unchanged.
  /// </summary>
  public class CurrencySpinEdit : SpinEdit
  {

  }

  public class SpinEdit : DevExpress.Xpf.Editors.SpinEdit, ISupportsValidation
  {
    /// <summary>
    /// One command is shared by every instance. Each instance's own CommandBinding lets a click
    /// reach the editor that owns the button.
    /// </summary>
    public static RoutedCommand ClearButtonCommand = new RoutedCommand();
    public static readonly DependencyProperty IsValidBindingProperty = DependencyProperty.Register("IsValidBinding", typeof(bool), typeof(SpinEdit), new FrameworkPropertyMetadata(true, IsValidBindingChanged));
    public static readonly DependencyProperty IsValidTextBindingProperty = DependencyProperty.Register("IsValidTextBinding", typeof(string), typeof(SpinEdit), new FrameworkPropertyMetadata(string.Empty));
    /// <summary>
    /// Registered with the base DevExpress SpinEdit as owner type. It defaults to Collapsed, which
    /// keeps the clear button hidden until it is set.
    /// </summary>
    public static readonly DependencyProperty ClearButtonVisibilityProperty = DependencyProperty.Register("ClearButtonVisibility", typeof(Visibility), typeof(DevExpress.Xpf.Editors.SpinEdit), new FrameworkPropertyMetadata(Visibility.Collapsed));
    public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format", typeof(string), typeof(SpinEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

    public static readonly DependencyProperty ValueConstraintProperty = DependencyProperty.Register("ValueConstraint", typeof(ValueConstraint), typeof(SpinEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, ConstraintHasChanged));

    public static readonly DependencyProperty AlwaysNotifyIsValidProperty = DependencyProperty.Register("AlwaysNotifyIsValid", typeof(bool), typeof(SpinEdit), new PropertyMetadata(false));

    public delegate void ClearCommandExecutedEventHandler(object sender, EventArgs e);
    public event ClearCommandExecutedEventHandler? ClearCommandExecuted;

    public SpinEdit()
    {
      this.Validate += OnValidate;

      this.GotFocus += OnGotFocus;
      this.Loaded += OnLoaded;
      this.Unloaded += OnUnloaded;

      this.CommandBindings.Add(new CommandBinding(ClearButtonCommand, ClearButtonCommand_Executed, ClearButtonCommand_CanExecute));
      ButtonInfo button = new ButtonInfo {
        GlyphKind = DevExpress.Xpf.Editors.GlyphKind.Cancel,
        ButtonKind = ButtonKind.Simple,
        Command = ClearButtonCommand,
        // Binding manuell zuweisen, indem command zugewiesen wurde
      };

      Binding Binding1 = new Binding {
        Path = new PropertyPath("ClearButtonVisibility"),
        Source = this,
        Mode = BindingMode.TwoWay
      };

      // The two-way binding makes the button's visibility follow ClearButtonVisibility.
      BindingOperations.SetBinding(button, DevExpress.Xpf.Editors.ButtonInfoBase.VisibilityProperty, Binding1);

      this.Buttons.Add(button);

      // set null value to minimum int. Otherwise clearing the value will keep 0 as value
      NullValue = int.MinValue;
    }

    /// <summary>
    /// The value is cleared first, so ClearCommandExecuted listeners already see the cleared value.
    /// </summary>
    protected virtual void ClearButtonCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      EditValue = null;
      this.ClearCommandExecuted?.Invoke(this, EventArgs.Empty);
    }

    void ClearButtonCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }

    public bool IsValidBinding
    {
      get { return (bool)GetValue(IsValidBindingProperty); }
      set { SetValue(IsValidBindingProperty, value); }
    }

    private static void IsValidBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
    {
      ((SpinEdit)d).DoValidate();
    }

    public string IsValidTextBinding
    {
      get { return (string)GetValue(IsValidTextBindingProperty); }
      set { SetValue(IsValidTextBindingProperty, value); }
    }

    /// <summary>
    /// Applies only to the object currently held by EditValue. IsValidBinding then decides
    /// validity, and IsValidTextBinding supplies the warning text.
    /// </summary>
    void OnValidate(object sender, ValidationEventArgs e)
    {
      // Do validation only when binding is set
      if (base.ReadLocalValue(IsValidBindingProperty) != DependencyProperty.UnsetValue && e.Value == base.EditValue)
      {
        e.IsValid = this.IsValidBinding;
        e.ErrorContent = this.IsValidTextBinding;
        e.ErrorType = ErrorType.Warning;
      }
    }

    public Visibility ClearButtonVisibility
    {
      get { return (Visibility)GetValue(ClearButtonVisibilityProperty); }
      set { SetValue(ClearButtonVisibilityProperty, value); }
    }

    public string Format
    {
      get { return (string)GetValue(FormatProperty); }
      set { SetValue(FormatProperty, value); }
    }

    private static void ConstraintHasChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
    {
      ((SpinEdit)d).AcceptValueConstraint();
    }

    /// <summary>
    /// Exclusive limits override inclusive ones: MinExclusive 5 gives MinValue 6, and MaxExclusive
    /// 10 gives MaxValue 9. A constraint without Nullable allows null input. A null constraint
    /// leaves the limits and AllowNullInput unchanged.
    /// </summary>
    public void AcceptValueConstraint()
    {
      //value needed for resolving strictly min- and max-values to inclusive ones:
      decimal number = (decimal)1;

      var vc = this.ValueConstraint;

      if (vc != null)
      {
        if (vc.MinExclusive == null)
          this.MinValue = vc.MinInclusive;
        else this.MinValue = vc.MinExclusive + number;

        if (vc.MaxExclusive == null)
          this.MaxValue = vc.MaxInclusive;
        else this.MaxValue = vc.MaxExclusive - number;

        this.AllowNullInput = vc.Nullable ?? true;
      }
    }

    /// <summary>
    /// Deferred through the dispatcher so the caret is placed after focus handling has finished.
    /// Empty text puts the caret at 0. Otherwise, a caret past the last character moves in front of
    /// it; for example, DisplayText "12,5" with the caret at 4 moves to 3.
    /// </summary>
    private void OnGotFocus(object sender, RoutedEventArgs e)
    {
      ((FrameworkElement)sender).Dispatcher.BeginInvoke(new Action(() =>
      {
        SpinEdit textEdit = this;
        if ((textEdit.Text ?? "") == (string.Empty ?? ""))
        {
          textEdit.Select(0, 0);
        }
        else if ((textEdit.DisplayText ?? "") != (string.Empty ?? "") && textEdit.SelectionStart > textEdit.DisplayText.Length - 1)
        {
          textEdit.Select(textEdit.DisplayText.Length - 1, 0);
        }
      }));
    }

    public ValueConstraint? ValueConstraint
    {
      get { return (ValueConstraint)GetValue(ValueConstraintProperty); }
      set { SetValue(ValueConstraintProperty, value); }
    }

    /// <summary>
    /// Runs validation first so the result reflects the current value. A warning and no error at
    /// all both count as valid.
    /// </summary>
    public bool IsControlValid
    {
      get
      {
        DoValidate();
        return ValidationError?.ErrorType != ErrorType.Critical;
      }
    }

    public bool AlwaysNotifyIsValid
    {
      get { return (bool)GetValue(AlwaysNotifyIsValidProperty); }
      set { SetValue(AlwaysNotifyIsValidProperty, value); }
    }

    /// <summary>
    /// Does nothing while the control is unloaded or not Visible. The checks stop at the first
    /// failure: empty while null input is disallowed, then below MinValue, then above MaxValue. A
    /// value equal to NullValue, set to int.MinValue in the constructor, skips the minimum test,
    /// which it would otherwise fail. Example: MinValue 6 with value 5 fails with the below-minimum
    /// message.
    /// </summary>
    private void ValidateInternal(object? sender, ValidationEventArgs e)
    {
      if (IsLoaded && Visibility == Visibility.Visible)
      {
        if (!AllowNullInput)
        {
          if (e.Value == null || Convert.ToDouble(e.Value) == Convert.ToDouble(NullValue))
          {
            e.IsValid = false;
            e.ErrorType = ErrorType.Critical;
            e.ErrorContent = $"Dieses Feld darf nicht leer sein.";
          }
        }
        if (e.IsValid && e.Value != null)
        {
          if (MinValue != null && !(NullValue != null && Convert.ToDouble(e.Value) == Convert.ToDouble(NullValue)) && Convert.ToDouble(e.Value) < (double)MinValue)
          {
            e.IsValid = false;
            e.ErrorType = ErrorType.Critical;
            e.ErrorContent = $"Der eingegebene Wert ({e.Value}) ist kleiner als der minimale Wert ({this.MinValue}).";
          }
        }
        if (e.IsValid && e.Value != null)
        {
          if (MaxValue != null && Convert.ToDouble(e.Value) > (double)MaxValue)
          {
            e.IsValid = false;
            e.ErrorType = ErrorType.Critical;
            e.ErrorContent = $"Der eingegebene Wert ({e.Value}) ist größer als der maximale Wert ({this.MaxValue}).";
          }
        }
        if (e.IsValid)
        {
          // Reached only when every check passed, including IsValidBinding as set by OnValidate.
          // It removes the warning OnValidate left behind.
          e.ErrorContent = string.Empty;
          e.ErrorType = ErrorType.None;
        }
      }
    }

    /// <summary>
    /// Attaching here and detaching on Unloaded ties the built-in checks to the loaded state. The
    /// immediate DoValidate checks the value present at load.
    /// </summary>
    private void OnLoaded(object? sender, RoutedEventArgs e)
    {
      this.Validate += ValidateInternal;
      DoValidate();
    }

    private void OnUnloaded(object? sender, RoutedEventArgs e)
    {
      this.Validate -= ValidateInternal;
    }

    /// <summary>
    /// Revalidates so a changed null rule, such as one set by AcceptValueConstraint, takes effect
    /// at once.
    /// </summary>
    protected override void OnAllowNullInputChanged()
    {
      DoValidate();
      base.OnAllowNullInputChanged();
    }

  }
}
