/*
 * Finds the first element below a DependencyObject in the visual tree whose type equals or derives
 * from the Type given as the converter parameter. getChild first checks all direct children of a
 * node and only then searches each child in turn, depth first. A value that is not a
 * DependencyObject, or a parameter that is not a Type, gives null.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Media;

	[ValueConversion(typeof(DependencyObject), typeof(DependencyObject))]
	public class FindFirstChildOfTypeConverter : IValueConverter
	{
		public static FindFirstChildOfTypeConverter Instance = new FindFirstChildOfTypeConverter();

		private FindFirstChildOfTypeConverter() { }

		public DependencyObject getChild(DependencyObject Parent, Type ChildType) {
			for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(Parent) - 1; i++) {

				DependencyObject child = VisualTreeHelper.GetChild(Parent, i);
				// The single | evaluates both type tests; the outcome is the same as with ||.
				if (child.GetType() == ChildType | child.GetType().IsSubclassOf(ChildType)) {
					//We've found the control we want
					return child;
				}
			}

			//If we didn't find the child on this level, search any child objects it has
			for (int i1 = 0; i1 <= VisualTreeHelper.GetChildrenCount(Parent) - 1; i1++) {
				// The search goes fully into one child before the next, e.g. a match three levels
				// down under the first child wins over a match two levels down under the second.
				DependencyObject child = getChild(VisualTreeHelper.GetChild(Parent, i1), ChildType);
				if (child != null) {
					return child;
				}
			}


			//We haven't found the control we want
			return null;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			DependencyObject employeeSearch = value as DependencyObject;

			if (employeeSearch != null && parameter is Type type) {
				return this.getChild(employeeSearch, type);
			}

			return null;

		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			return null;
		}
	}
}
