/*
 * Merges bound values into one GridLength for a multi-binding: star lengths beat absolute ones,
 * and the largest of the winning kind is returned.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BelveNor.Converter
{
	public class MaxValueConverter : System.Windows.Data.IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Values that are not GridLength are ignored; 1*, 3* and 200 pixels give 3*.
			if (values.OfType<GridLength>().Any(l => l.IsStar))
			{
				return values.OfType<GridLength>().OrderByDescending(l => l.Value).First(l => l.IsStar);
			}

			if (values.OfType<GridLength>().Any(l => l.IsAbsolute))
			{
				return values.OfType<GridLength>().OrderByDescending(l => l.Value).First(l => l.IsAbsolute);
			}

			if(values.OfType<GridLength>().Any())
			{
				// Only Auto lengths were bound.
				return GridLength.Auto;
			}

			// Without any GridLength the target stays unset.
			return DependencyProperty.UnsetValue;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new Exception("Aus dem Maximum können nicht die originalen Zahlen zurück impliziert werden.");
		}
	}
}
