/*
 * Turns a boxed int into display text for the enum Type given as the parameter. The text is the
 * Name of the member's XmlEnumAttribute, or the member name when there is none, with ASCII umlaut
 * spellings rewritten as umlaut letters. An undefined value gives null, while a non-int value or a
 * null parameter comes back unchanged.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using System;
	using System.Xml.Serialization;
	using System.Windows.Data;

	[ValueConversion(typeof(int), typeof(string))]
	public class IntToEnumXmlDiscriptionConverter : IValueConverter
	{
		public static IntToEnumXmlDiscriptionConverter Instance = new IntToEnumXmlDiscriptionConverter();

		private IntToEnumXmlDiscriptionConverter() { }

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if (value != null && value != DBNull.Value && value is int i && parameter != null) {
				// The cast throws InvalidCastException if the parameter is not a Type.
				var type = (Type)parameter;
				// A value that is not a defined member gives a null name, and then no attributes
				// are read.
				var attributes = Enum.GetName(type, i) is string name ? type.GetField(name).GetCustomAttributes(typeof(XmlEnumAttribute), false) : new object[0];
				if (attributes.Length > default(int)) {
					// The replacements run in order. First ae, oe, ue and their capital forms
					// become umlauts; then the last six undo cases where ue followed a vowel. For
					// example, "Neue" becomes "Neü" and is then restored to "Neue".
					return ((XmlEnumAttribute)attributes[default(int)]).Name.Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
				}
				// The same rewriting applies to the member name, e.g. "Groesse" becomes "Grösse".
				return Enum.GetName(type, i)?.Replace("ae", "ä").Replace("oe", "ö").Replace("ue", "ü").Replace("Ae", "Ä").Replace("Oe", "Ö").Replace("Ue", "Ü").Replace("AE", "Ä").Replace("OE", "Ö").Replace("UE", "Ü").Replace("AÜ", "AUE").Replace("Aü", "Aue").Replace("aü", "aue").Replace("EÜ", "EUE").Replace("Eü", "Eue").Replace("eü", "eue");
			}
			return value;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return (int)value;
		}
	}
}
