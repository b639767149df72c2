/*
 * Shows an element only when the bound BibliothekFileStatus is OK, and hides it for every other
 * status as well as for null or DBNull. A single read-only instance is created when the class is
 * first used.
 */
using Raldero.Types.Enums;
using System;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
	[ValueConversion(typeof(BibliothekFileStatus), typeof(System.Windows.Visibility))]
	public class DocumentStatusToVisibilityConverter : IValueConverter
	{
		public static readonly DocumentStatusToVisibilityConverter
		Instance = new DocumentStatusToVisibilityConverter();

		private DocumentStatusToVisibilityConverter()
		{
		}

		public object Convert(object value, Type targetType, object
		parameter, System.Globalization.CultureInfo culture)
		{
			//parent object null?
			if ((value == null) || (value == DBNull.Value))
			{
				// Hidden keeps the element's layout space, unlike Collapsed, so the surrounding
				// layout does not shift.
				return System.Windows.Visibility.Hidden;
			}
			else
			{
				// The status is compared by its numeric value against OK.
				if ((int)value == (int)BibliothekFileStatus.OK)
				{
					return System.Windows.Visibility.Visible;
				}
				else
				{
					return System.Windows.Visibility.Hidden;
				}
			}

		}
		public object ConvertBack(object value, Type targetType, object
		parameter, System.Globalization.CultureInfo culture)
		{
			//parent object null?
			if ((value == null) || (value == DBNull.Value))
			{
				// Null or DBNull coming back from the target is turned into Error.
				return BibliothekFileStatus.Error;
			}
			else
			{
				if ((byte)value == (int)BibliothekFileStatus.Error)
				{
					return BibliothekFileStatus.OK;
				}
				else
				{
					return BibliothekFileStatus.Error;
				}
			}
		}
	}
}
