/*
 * The inverse of DbNullToVisibilityWithTechDatenConverter. Null, DBNull, blank strings and empty
 * collections make the element visible. A collection whose items carry TechDaten shows the element
 * as soon as one item is not marked Geloescht, and hides it when all items are marked deleted.
 * Every other non-empty value hides the element.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
	[ValueConversion(typeof(object), typeof(Visibility))]
	public class DbNullToVisibilityWithTechDatenReverseConverter : IValueConverter
	{
		private static DbNullToVisibilityWithTechDatenReverseConverter _Instance;
		public static DbNullToVisibilityWithTechDatenReverseConverter Instance
		{
			get
			{
				if (_Instance == null) _Instance = new DbNullToVisibilityWithTechDatenReverseConverter();
				return _Instance;
			}
		}

		private DbNullToVisibilityWithTechDatenReverseConverter()
		{

		}
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Blank means null, DBNull, whitespace-only text, or a collection whose fresh
			// enumerator yields nothing on the first MoveNext.
			if (value == null ||
				value == DBNull.Value ||
				(value.GetType() == typeof(string) && value.ToString().Trim() == String.Empty) ||
				(value is IEnumerable && (((IEnumerable)value).GetEnumerator().MoveNext()) == false)) //IEnumerable Check für List
			{
				return Visibility.Visible;
			}
			else
			{
				if (value.GetType() != typeof(String) && value is IEnumerable)
				{
					// The item type comes from the first generic argument of the collection's
					// runtime type, and TechDaten is read by reflection from each item in turn.
					var TechDatenColumn = value.GetType().GetGenericArguments()[0].GetProperty("TechDaten");
					if (TechDatenColumn != null)
					{
						foreach (var item in (IEnumerable)value)
						{
							if (((TechDatenType)TechDatenColumn.GetValue(item, null)).Geloescht == false)
							{
								// A single live item is enough to show the element.
								return Visibility.Visible;
							}
						}
					}
					return Visibility.Hidden;
				}
				// Non-collection values and non-blank strings are hidden.
				return Visibility.Hidden;

			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{ 
			return Binding.DoNothing;
		}
	}
}
