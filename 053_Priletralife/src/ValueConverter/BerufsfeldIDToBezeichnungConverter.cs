/*
 * Shows the Bezeichnung of the Berufsfeld whose ID matches the bound value, looked up in
 * Listings.Berufsfelder. The conversion works one way only.
 */
using Priletra.life.Enumerations;
using System;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(string))]
    public class BerufsfeldIDToBezeichnungConverter : IValueConverter
	{
		private static BerufsfeldIDToBezeichnungConverter _Instance;
		public static BerufsfeldIDToBezeichnungConverter Instance
		{
			get
			{
				if (_Instance == null) _Instance = new BerufsfeldIDToBezeichnungConverter();
				return _Instance;
			}
		}

		private BerufsfeldIDToBezeichnungConverter()
		{

		}
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			int id;
			// Accepts a boxed int, or a string that parses as Int32 (for example "12" becomes 12).
			// Any other value, including null or "abc", yields null.
			if (value is int)
			{
				id = (int)value;
			}
			else if (value is string && Int32.TryParse((string)value, out id))
			{
				//do nothing extra, success will be handled in return statement
			}
			else
			{
				return null;
			}
			// An ID with no matching entry also yields null, through the null-conditional access.
			return Listings.Berufsfelder.FirstOrDefault(x => x.ID == id)?.Bezeichnung;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return Binding.DoNothing;
		}
	}
}
