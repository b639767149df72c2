/*
 * Holds a nullable from/to date pair as WPF dependency properties, so both ends of a date range
 * can be bound and changed like any dependency property.
 */
using System;
using System.Windows;

namespace Priletra.life;

/// <summary>
/// Klasse zur Darstellung von Datumsbereichsfiltern in GridControl usw.
/// </summary>
public class DependencyObjectWrapper : DependencyObject
{
    /// <summary>
    /// Registered without metadata, so ToDate and FromDate both start out null and raise no
    /// callbacks of their own.
    /// </summary>
    public static readonly DependencyProperty ToDateProperty =
        DependencyProperty.Register(
          "ToDate", typeof(DateTime?), typeof(DependencyObjectWrapper));

    public DateTime? ToDate
    {
        get { return (DateTime?)GetValue(ToDateProperty); }
        set { SetValue(ToDateProperty, value); }
    }

    public static readonly DependencyProperty FromDateProperty =
        DependencyProperty.Register(
          "FromDate", typeof(DateTime?), typeof(DependencyObjectWrapper));

    public DateTime? FromDate
    {
        get { return (DateTime?)GetValue(FromDateProperty); }
        set { SetValue(FromDateProperty, value); }
    }
}
