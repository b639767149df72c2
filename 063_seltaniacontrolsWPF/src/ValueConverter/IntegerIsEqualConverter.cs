/*
 * Checks whether all multibinding values are the same int. It returns true when each value equals
 * the first, false at the first differing int, and null as soon as a value is not an int, such as
 * an unset or null binding.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Windows.Data;

	[ValueConversion(typeof(string), typeof(bool))]
	public class IntegerIsEqualConverter : IMultiValueConverter
	{
		public static readonly IntegerIsEqualConverter Instance = new IntegerIsEqualConverter();

		private IntegerIsEqualConverter() { }

		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			try {
				int? original = null;

				// An empty values array never enters the loop and gives true.
				foreach (var item in values) {
					if (item is int i) {
						// The first int becomes the reference, and order decides the outcome: 4,
						// 5, null gives false, while 4, null, 5 gives null.
						if (original == null) {
							original = i;
						}

						else {
							if (original == i) {
								continue;
							}

							else {
								return false;
							}
						}
					}

					else {
						return null;
					}
				}

				return true;
			}
			catch (Exception) {
				return false;
			}
		}



		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}

	}
}
