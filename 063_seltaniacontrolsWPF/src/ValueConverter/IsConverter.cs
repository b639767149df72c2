/*
 * Compares the bound value with the converter parameter. Values of the same type are compared with
 * Equals. An enum or int value is compared as an integer against an enum, int or numeric-string
 * parameter. ConvertBack returns the parameter only for a true value, converted to int when the
 * target is int or int?, and null otherwise.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.ComponentModel;
	using System.Windows.Data;

	[ValueConversion(typeof(object), typeof(object))]
	[Description("Konvertiert zwischen den Wert und dem IsChecked des umgebenden Elements.")]
	public class IsConverter : IValueConverter
	{
		public static readonly IsConverter Instance = new IsConverter();

		private IsConverter() { }


		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

			if (value == null && parameter == null) {
				return true;
			}

			else if (value == null || parameter == null) {
				return false;
			}

			// A same-type pair uses Equals, so a string value against a string parameter is
			// compared as text.
			if (value.GetType() == parameter.GetType()) {
				return Equals(value, parameter);
			}

			else {
				// checkValue stays 0 when the parameter has another type or is a non-numeric
				// string, so such a parameter matches a value whose integer is 0.
				var checkValue = 0;

				// For example, an enum member numbered 2 against the XAML parameter "2" becomes 2
				// on both sides and gives true. A value of any other type, such as a string
				// against an int parameter, throws ArgumentException.
				int? trueValue = value switch
				{
					Enum e => System.Convert.ToInt32(e),
					int i => i,
					_ => throw new ArgumentException("Value must be from type Enum or Integer."),
				};

				switch (parameter) {
				case Enum e2:
					checkValue = System.Convert.ToInt32(e2);
					break;
				case int i:
					checkValue = i;
					break;
				case string s:
					if (int.TryParse(s, out int result)) {
						checkValue = result;
					}
					break;
				}

				return checkValue == trueValue;
			}
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			// A false or non-bool value gives null.
			if (value is bool && (bool)value) {
				if (targetTypes == typeof(int) || targetTypes == typeof(Nullable<int>)) {
					if (parameter is int) {
						int result = (int)parameter;
						return result;
					}
					else if (parameter != null && int.TryParse(parameter.ToString(), out int result)) {
						return result;
					}
				}
				return parameter;
			}
			return null;
		}
	}
}
