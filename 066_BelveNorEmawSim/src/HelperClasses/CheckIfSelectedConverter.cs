/*
 * Tells a grid cell whether its value counts as selected: the multi-binding must supply the
 * wizard, the cell value and the grid column, in that order, and the matching column model decides
 * through CheckIfSelected. Any other input, including a null cell value, gives false.
 */
using DevExpress.Xpf.Grid;
using BelveNor.EmawSim.Wizards;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BelveNor.EmawSim.HelperClasses
{
    public class CheckIfSelectedConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length > 2 && values[0] is CreateEmawWizard model && values[1] is object cellValue && values[2] is GridColumn column)
            {
                // The column's own DataContext wins. Otherwise the wizard's ChildColumns are
                // searched by FieldName, and if neither yields a column the result is false.
                var c = ((FrameworkContentElement)column).DataContext as IColumn ?? model.ChildColumns?.FirstOrDefault(c => c.FieldName == column.FieldName);
                return c is not null && c.CheckIfSelected(cellValue);
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new Exception();
        }
    }
}
