/*
 * Lets a bound double drive a grid column's width: each change of the attached value, which starts
 * as NaN, is copied into that GridColumn's Width.
 */
using System.Windows;
using DevExpress.Xpf.Grid;

namespace Priletra.life
{
    public class GridColumnBinding
    {
        public static readonly DependencyProperty ActualWidthProperty =
            DependencyProperty.RegisterAttached("ActualWidth", typeof(double), typeof(GridColumnBinding),
            new UIPropertyMetadata(double.NaN, ActualWidthChanged));

        public static double GetActualWidth(DependencyObject obj) => (double)obj.GetValue(ActualWidthProperty);

        public static void SetActualWidth(DependencyObject obj, double value) => obj.SetValue(ActualWidthProperty, value);

        /// <summary>
        /// The cast throws if the property is set on anything other than a GridColumn.
        /// </summary>
        static void ActualWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridColumn)d).Width = (double)e.NewValue;
        }
    }
}
