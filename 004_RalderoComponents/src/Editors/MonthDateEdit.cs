/*
 * Month-picking popup editor that keeps the base EditValue and a bindable SelectedDate in step: a
 * change to either one is written to the other. The loop ends because a dependency property does
 * not call its change callback when it is set to the value it already holds. A ValueConstraint is
 * turned into inclusive MinDate and MaxDate bounds and a null rule, and IsControlValid checks the
 * current value against them.
 */
using DevExpress.Xpf.Editors;
using Raldero.Components.Interfaces;
using System;
using System.Windows;

namespace Raldero.Components.Editors
{
  public class MonthDateEdit : PopupBaseEdit, ISupportsValidation
  {
    public MonthDateEdit()
    {
      this.EditValueChanged += OnEditValueChanged;
    }

    /// <summary>
    /// Returns false when the value is empty but null input is not allowed, or when the value lies
    /// before MinDate or after MaxDate. Both bounds are inclusive, and a null bound is not checked.
    /// EditValue must hold a DateTime or null, or the cast fails.
    /// </summary>
    public bool IsControlValid
    {
      get
      {
        DateTime? date = (DateTime?)base.EditValue;
        if (!AllowNullInput && !date.HasValue)
          return false;
        if (date.HasValue)
        {
          DateTime? minDate = MinDate;
          DateTime? dateTime = date;
          // Example: with MinDate on day 11, a value on day 10 fails here, while one on day 11
          // goes on to the MaxDate test.
          if (!(minDate.HasValue && minDate.GetValueOrDefault() > dateTime.GetValueOrDefault()))
          {
            minDate = MaxDate;
            dateTime = date;
            return minDate.HasValue & dateTime.HasValue ? minDate.GetValueOrDefault() >= dateTime.GetValueOrDefault() : true;
          }
          else
            return false;
        }
        else
          return true;
      }
    }

    public static readonly DependencyProperty AlwaysNotifyIsValidProperty = DependencyProperty.Register("AlwaysNotifyIsValid", typeof(bool), typeof(MonthDateEdit), new PropertyMetadata(false));

    public bool AlwaysNotifyIsValid
    {
      get { return (bool)GetValue(AlwaysNotifyIsValidProperty); }
      set { SetValue(AlwaysNotifyIsValidProperty, value); }
    }

    /// <summary>
    /// A lower bound of null means there is no lower bound. AcceptValueConstraint overwrites this
    /// whenever a non-null ValueConstraint is applied.
    /// </summary>
    public static readonly DependencyProperty MinDateProperty = DependencyProperty.Register("MinDate", typeof(DateTime?), typeof(MonthDateEdit), new PropertyMetadata(null, MinDateChanged));

    /// <summary>
    /// Hands the change to the instance's OnPropertyChanged with this property and its old and new
    /// values.
    /// </summary>
    private static void MinDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((MonthDateEdit)d).OnPropertyChanged(new DependencyPropertyChangedEventArgs(MinDateProperty, e.OldValue, e.NewValue));
    }

    public DateTime? MinDate
    {
      get { return (DateTime?)GetValue(MinDateProperty); }
      set { SetValue(MinDateProperty, value); }
    }

    public static readonly DependencyProperty MaxDateProperty = DependencyProperty.Register("MaxDate", typeof(DateTime?), typeof(MonthDateEdit), new PropertyMetadata(null, MaxDateChanged));

    private static void MaxDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((MonthDateEdit)d).OnPropertyChanged(new DependencyPropertyChangedEventArgs(MaxDateProperty, e.OldValue, e.NewValue));
    }

    public DateTime? MaxDate
    {
      get { return (DateTime?)GetValue(MaxDateProperty); }
      set { SetValue(MaxDateProperty, value); }
    }

    public static readonly DependencyProperty SelectedDateProperty = DependencyProperty.Register("SelectedDate", typeof(DateTime?), typeof(MonthDateEdit), new PropertyMetadata(null, SelectedDateChanged));

    /// <summary>
    /// Copies a new SelectedDate into EditValue. Together with OnEditValueChanged, this keeps both
    /// values in step in either direction.
    /// </summary>
    private static void SelectedDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      d.SetValue(MonthDateEdit.EditValueProperty, e.NewValue);
    }

    private void OnEditValueChanged(object sender, EditValueChangedEventArgs e)
    {
      SelectedDate = (DateTime?)e.NewValue;
    }

    public DateTime? SelectedDate
    {
      get { return (DateTime?)GetValue(SelectedDateProperty); }
      set { SetValue(SelectedDateProperty, value); }
    }

    public static readonly DependencyProperty ValueConstraintProperty = DependencyProperty.Register("ValueConstraint", typeof(ValueConstraint), typeof(MonthDateEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, ConstraintHasChanged));

    private static void ConstraintHasChanged(DependencyObject d, DependencyPropertyChangedEventArgs baseValue)
    {
      ((MonthDateEdit)d).AcceptValueConstraint();
    }

    /// <summary>
    /// Exclusive limits take precedence over inclusive ones and become inclusive by moving one day
    /// inward: a MinExclusive on day 10 gives MinDate day 11, and a MaxExclusive on day 20 gives
    /// MaxDate day 19. A constraint without a Nullable value allows null input. A null constraint
    /// leaves the bounds and AllowNullInput as they were.
    /// </summary>
    public void AcceptValueConstraint()
    {
      ValueConstraint? constraint = ValueConstraint;
      if (constraint != null)
      {
        DateTime? d = constraint.MinExclusive;
        this.MinDate = d.HasValue ? d.GetValueOrDefault().AddDays(1.0) : constraint.MinInclusive;
        d = constraint.MaxExclusive;
        this.MaxDate = d.HasValue ? d.GetValueOrDefault().AddDays(-1.0) : constraint.MaxInclusive;
        AllowNullInput = constraint.Nullable ?? true;
        return;
      }
    }

    public ValueConstraint ValueConstraint
    {
      get { return (ValueConstraint)GetValue(ValueConstraintProperty); }
      set { SetValue(ValueConstraintProperty, value); }
    }
  }
}
