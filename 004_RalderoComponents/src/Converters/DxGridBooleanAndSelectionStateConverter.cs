/*
 * Combines a bool and a DevExpress grid SelectionState into one bool for a multi-binding. The
 * result is true only when the bool is true and the state equals the SelectionState passed as the
 * converter parameter.
 */
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Grid;

namespace Raldero.Components.Converters
{
    public class DxGridBooleanAndSelectionStateConverter : IMultiValueConverter
    {
        public static DxGridBooleanAndSelectionStateConverter _Instance;

        public static DxGridBooleanAndSelectionStateConverter Instance =>
            _Instance ?? (_Instance = new DxGridBooleanAndSelectionStateConverter());

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any of these gives false: fewer than two values, a non-bool first value, a second
            // value that is not a SelectionState, or a parameter of another type.
            if (values.Length < 2)
            {
                return false;
            }

            var values0 = values[0];
            if (values0 is bool boolValue0)
            {
                var values1 = values[1];
                if (values1 is SelectionState state1)
                {
                    if (parameter is SelectionState param)
                    {
                        var param1 = param;
                        return boolValue0 && state1 == param1;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// ConvertBack throws, so the multi-binding must be one-way.
        /// </summary>
        public object[]
            ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
