/*
 * A recurrence editing control with two dependency properties, Mode and NoEndRangeText. Each
 * change is pushed into the recurrence view model found in DataContext, either a
 * RecurrenceEditViewModel itself or the RecurrenceEdit of an AwBlockViewModel. Values flow one way
 * and only on change, so a DataContext set after the properties does not receive them.
 */
using System.Windows;
using System.Windows.Controls;
using Priletra.life.Aw;

namespace Priletra.life;

public partial class RecurrenceEditControl : UserControl
{
    public RecurrenceEditControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The change callback does not run for the default Normal, so the view model only sees Mode
    /// once it is set to a different value.
    /// </summary>
    public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode", typeof(RecurrenceControlModes), typeof(RecurrenceEditControl),
        new PropertyMetadata(RecurrenceControlModes.Normal, OnModeChanged));

    public static readonly DependencyProperty NoEndRangeTextProperty = DependencyProperty.Register("NoEndRangeText", typeof(string), typeof(RecurrenceEditControl),
        new PropertyMetadata(null, OnChangedNoEndRangeText));

    public RecurrenceControlModes Mode
    {
        get { return (RecurrenceControlModes)GetValue(ModeProperty); }
        set { SetValue(ModeProperty, value); }
    }

    static void OnModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        RecurrenceEditControl control = (RecurrenceEditControl)d;
        // Any other DataContext, including null, leaves the new mode on the control only.
        if (control.DataContext is AwBlockViewModel data)
            data.RecurrenceEdit.Mode = (RecurrenceControlModes)e.NewValue;
        else if (control.DataContext is RecurrenceEditViewModel edit) 
            edit.Mode = (RecurrenceControlModes)e.NewValue;
    }

    public string NoEndRangeText
    {
        // ToString keeps the getter working even if a non-string value was stored.
        get { return GetValue(NoEndRangeTextProperty)?.ToString(); }
        set { SetValue(NoEndRangeTextProperty, value); }
    }

    static void OnChangedNoEndRangeText(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // A null new value is not forwarded, so clearing the property leaves the view model's
        // previous text in place.
        if (e.NewValue is not null)
        {
            RecurrenceEditControl control = (RecurrenceEditControl)d;
            if (control.DataContext is AwBlockViewModel data)
                data.RecurrenceEdit.NoEndRangeText = e.NewValue?.ToString();
            else if (control.DataContext is RecurrenceEditViewModel edit)
                edit.NoEndRangeText = e.NewValue?.ToString();
        }
    }
}
