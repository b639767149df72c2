/*
 * Decides whether an element is visible based on a bound value. Null, DBNull, blank strings and
 * empty collections count as no data and hide the element. For a non-empty collection whose item
 * type has a TechDaten property, the element stays hidden while any item is not marked Geloescht,
 * and it shows only when every item is marked deleted. Any other non-empty value shows the
 * element.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
	[ValueConversion(typeof(object), typeof(Visibility))]
	public class DbNullToVisibilityWithTechDatenConverter : IValueConverter
	{
		private static DbNullToVisibilityWithTechDatenConverter _Instance;
		public static DbNullToVisibilityWithTechDatenConverter Instance
		{
			get
			{
				if (_Instance == null) _Instance = new DbNullToVisibilityWithTechDatenConverter();
				return _Instance;
			}
		}

		private DbNullToVisibilityWithTechDatenConverter()
		{

		}
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The string test comes first, so whitespace-only text such as "  " counts as empty.
			// An empty collection is detected when MoveNext returns false on a fresh enumerator.
			if (value == null ||
				value == DBNull.Value ||
				(value.GetType() == typeof(string) && value.ToString().Trim() == String.Empty) ||
				(value is IEnumerable && (((IEnumerable)value).GetEnumerator().MoveNext()) == false)) //IEnumerable Check für List
			{
				return Visibility.Hidden;
			}
			else
			{
				if (value.GetType() != typeof(String) && value is IEnumerable)
				{
					// The item type is taken from the first generic argument of the collection's
					// runtime type (for example T in List<T>), and TechDaten is then read by
					// reflection from each item.
					var TechDatenColumn = value.GetType().GetGenericArguments()[0].GetProperty("TechDaten");
					if (TechDatenColumn != null)
					{
						foreach (var item in (IEnumerable)value)
						{
							// The first item that is not deleted ends the check with Hidden.
							if (((TechDatenType)TechDatenColumn.GetValue(item, null)).Geloescht == false)
							{
								return Visibility.Hidden;
							}
						}
					}
					return Visibility.Visible;
				}
				// Non-collection values, and non-blank strings, are shown.
				return Visibility.Visible;

			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return Binding.DoNothing;
		}
	}
}
