/*
 * Tests, for a multi-binding, whether the first bound value has every bit of the second bound
 * value set as a BankverbindungNutzungsart flag, and returns a Boolean for the view. One shared
 * instance is handed out, and only the source-to-target direction does any work.
 */
using Raldero.Types.Enums;
using System;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
	[ValueConversion(typeof(Enum), typeof(Boolean))]
	public class BankverbindungNutzungsartHasFlagConverter : IMultiValueConverter
	{
		private static BankverbindungNutzungsartHasFlagConverter _Instance;
		public static BankverbindungNutzungsartHasFlagConverter Instance
		{
			get
			{
				if (_Instance == null) _Instance = new BankverbindungNutzungsartHasFlagConverter();
				return _Instance;
			}
		}

		private BankverbindungNutzungsartHasFlagConverter()
		{

		}
		
		public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			// When both values are the enum, HasFlag is true only if all bits of values[1] are set
			// in values[0]. For example, bits 1|4 tested against 4 give true, and a zero flag
			// always gives true.
			if (values[0] is BankverbindungNutzungsart && values[1] is BankverbindungNutzungsart)
			{
				return ((Raldero.Types.Enums.BankverbindungNutzungsart)values[0]).HasFlag((BankverbindungNutzungsart)values[1]);
			}
			else
			{
				if (values[0] != null && values[0] is Int32)
				{
					// When values[0] arrives as a plain int, both values are cast to the enum
					// before the same bit test, so values[1] must then be an int as well.
					return ((BankverbindungNutzungsart)(int)values[0]).HasFlag((BankverbindungNutzungsart)(int)values[1]);
				}
				else
				{
					// Null or any other type yields false, so the view shows an unset state.
					return false;
				}
			}
		}

		public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
