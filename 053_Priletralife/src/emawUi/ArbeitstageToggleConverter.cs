/*
 * Turns an AGHZusageTraegerTyp value into a list of Arbeitstag entries, one for each WochentagTyp
 * value, and turns such a list back into its carrier type for WPF bindings. The single shared
 * instance is reached through Instance, because the constructor is private.
 */
using Priletra.emaw.Core.emaw218;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.emawUi
{
	[ValueConversion(typeof(AGHZusageTraegerTyp), typeof(IEnumerable<Arbeitstag>))]
	public class ArbeitstageToggleConverter : IValueConverter
	{
		private static ArbeitstageToggleConverter _Instance;

		private ArbeitstageToggleConverter() { }

		/// <summary>
		/// The instance is created on the first read and then returned unchanged on every later
		/// read.
		/// </summary>
		public static ArbeitstageToggleConverter Instance
		{
			get
			{
				// Instanz erstellen wenn noch nicht vorhanden
				if (_Instance == null)
				{
					_Instance = new ArbeitstageToggleConverter();
				}
				// Bestehende Instanz zurückgeben
				return _Instance;
			}
		}
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if ((value == null) || !(value is AGHZusageTraegerTyp)) return null;
			// The list follows the declaration order of WochentagTyp, and every entry carries the
			// same TraegerTyp. For example, a seven-member enum gives seven entries that all hold
			// the incoming value.
			return System.Enum.GetValues(typeof(WochentagTyp)).OfType<WochentagTyp>().Select(tag => new Arbeitstag() { TraegerTyp = (AGHZusageTraegerTyp)value, Wochentag = tag }).ToList();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Only the first entry's TraegerTyp is read. A null value, an empty list or any other
			// type gives null.
			if (value != null && value is IEnumerable<Arbeitstag> && ((IEnumerable<Arbeitstag>)value).Any()) return ((IEnumerable<Arbeitstag>)value).First().TraegerTyp;
			return null;
		}
	}
}
