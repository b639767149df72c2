/*
 * Turns grid row data into a one-based row number for display. The converter is shared through
 * Instance, because the private constructor blocks direct creation.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using DevExpress.Xpf.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace Raldero.Components.GridControl
{
    [ValueConversion(typeof(object), typeof(string))]
    public class GridColumnRowIndexIncConverter : IValueConverter
    {
        private GridColumnRowIndexIncConverter()
        {

        }

        private static GridColumnRowIndexIncConverter _Instance = null;
        /// <summary>
        /// Built on first access and reused by every later caller.
        /// </summary>
        public static GridColumnRowIndexIncConverter Instance { get { return (_Instance != null) ? _Instance : (_Instance = new GridColumnRowIndexIncConverter()); } }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A RowHandle, or the handle inside a RowData, yields handle + 1 as an int, so handle
            // 0 shows 1. Tree-list rows yield their indent count as a string, or "-1" when Indents
            // is null. Any other value yields "!!".
            if (value is RowHandle)
            {
                return GetNumberFromRowHandle((RowHandle)value);
            }
            else if (value is TreeListRowData)
            {
                return $"{(value as TreeListRowData).Indents?.Count ?? -1}";
            }
            else if (value is RowData)
            {
                return GetNumberFromRowHandle((value as RowData).RowHandle);
            }
            return "!!";
        }

        static object GetNumberFromRowHandle(RowHandle Data)
        {
            if (Data is null) return null;

            // -2147483647 is int.MinValue + 1. A handle with that value maps to null, so no number
            // is shown for it.
            if (-2147483647 == Data.Value) return null;

            return Data.Value + 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way, and binding back throws.
            throw new System.NotSupportedException();
        }
    }
}
