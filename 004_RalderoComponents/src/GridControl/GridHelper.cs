/*
 * Defines an attached GroupIndex property that forwards values set in markup or through bindings
 * to a DevExpress GridColumn's GroupIndex.
 */
using System.Windows;

namespace Raldero.Components.GridControl
{
    public static class GridHelper
    {
        /// <summary>
        /// The registered name is the field name without "Property", giving "GroupIndex". The
        /// default is -1. On other object types the value is only stored. The callback fires only
        /// on a change, so explicitly setting -1 on a fresh column pushes nothing.
        /// </summary>
        public static readonly DependencyProperty GroupIndexProperty =
                DependencyProperty.RegisterAttached(nameof(GroupIndexProperty).Replace("Property", string.Empty),
                typeof(int), typeof(GridHelper), new PropertyMetadata(-1,
                    (d, e) =>
                    {
                        if (d is DevExpress.Xpf.Grid.GridColumn)
                        {
                            ((DevExpress.Xpf.Grid.GridColumn)d).GroupIndex = (int)e.NewValue;
                        }
                    }));

        public static int GetGroupIndex(DependencyObject obj)
        {
            return (int)obj.GetValue(GroupIndexProperty);
        }

        public static void SetGroupIndex(DependencyObject obj, int value)
        {
            obj.SetValue(GroupIndexProperty, value);
        }
    }
}
