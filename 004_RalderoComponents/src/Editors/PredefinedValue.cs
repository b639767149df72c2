/*
 * Describes a named date range offered as a preset. Begin, End and DisplayText are bindable
 * dependency properties, and their change callbacks raise PropertyChanged for the derived
 * HeaderText; a Visibility change raises it for IsVisible instead. Subclasses fill in these
 * values, and the collection type holds a list of presets that reports additions and removals.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Editors
{
  public class PredefinedValue : DependencyObject, INotifyPropertyChanged
  {
    public static readonly DependencyProperty BeginProperty = DependencyProperty.Register("Begin", typeof(DateTime?), typeof(PredefinedValue), new PropertyMetadata(null, OnValuePropertyChanged));

    public DateTime? Begin
    {
      get { return (DateTime?)GetValue(BeginProperty); }
      set { SetValue(BeginProperty, value); }
    }

    public static readonly DependencyProperty EndProperty = DependencyProperty.Register("End", typeof(DateTime?), typeof(PredefinedValue), new PropertyMetadata(null, OnValuePropertyChanged));

    public DateTime? End
    {
      get { return (DateTime?)GetValue(EndProperty); }
      set { SetValue(EndProperty, value); }
    }

    public static readonly DependencyProperty DisplayTextProperty = DependencyProperty.Register("DisplayText", typeof(string), typeof(PredefinedValue), new PropertyMetadata(null, OnValuePropertyChanged));

    public string DisplayText
    {
      get { return (string)GetValue(DisplayTextProperty); }
      set { SetValue(DisplayTextProperty, value); }
    }

    public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(PredefinedValue), new PropertyMetadata(Visibility.Visible, OnVisibilityPropertyChanged));

    public Visibility Visibility
    {
      get { return (Visibility)GetValue(VisibilityProperty); }
      set { SetValue(VisibilityProperty, value); }
    }

    public bool IsVisible => Visibility == Visibility.Visible;

    /// <summary>
    /// Uses the first available of three labels: a DisplayText that is not blank, else the range in
    /// general date/time format with a dash for a missing end, else the type name. Example: with
    /// only Begin set, the result is the formatted Begin followed by " - -".
    /// </summary>
    public string HeaderText
    {
      get
      {
        if (!string.IsNullOrWhiteSpace(this.DisplayText))
        {
          return this.DisplayText;
        }
        else if (this.Begin != null || this.End != null)
        {
          string begin = this.Begin?.ToString("g") ?? "-";
          string end = this.End?.ToString("g") ?? "-";
          return $"{begin} - {end}";
        }
        return GetType().Name;
      }
    }

    /// <summary>
    /// Shared by Begin, End and DisplayText, since all three feed HeaderText. PropertyChanged is
    /// not raised for the changed property itself.
    /// </summary>
    private static void OnValuePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
      var predef = (PredefinedValue)dependencyObject;
      predef.OnPropertyChanged(nameof(PredefinedValue.HeaderText));
    }

    private static void OnVisibilityPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
    {
      var predef = (PredefinedValue)dependencyObject;
      predef.OnPropertyChanged(nameof(PredefinedValue.IsVisible));
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Without an argument, the caller's member name is used as the property name.
    /// </summary>
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }

  public class PredefinedValueCollection : System.Collections.ObjectModel.ObservableCollection<PredefinedValue>
  {
  }

  public class PredefinedValueHeaderItem : PredefinedValue
  {
  }
}
