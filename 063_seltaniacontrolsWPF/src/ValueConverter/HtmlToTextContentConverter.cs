/*
 * Extracts plain text from HTML through a DevExpress RichEditDocumentServer and trims the result.
 * In reverse, it turns plain text into HTML the same way. Null or empty strings give null in both
 * directions.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using DevExpress.XtraRichEdit;
	using System;
	using System.Globalization;
	using System.Windows.Data;

	[ValueConversion(typeof(string), typeof(string))]
	public class HtmlToTextContentConverter : IValueConverter
	{
		public static readonly HtmlToTextContentConverter Instance = new HtmlToTextContentConverter();

		private HtmlToTextContentConverter() { }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			if (value == null || string.IsNullOrEmpty(value?.ToString())) {
				return null;
			}

			using (var rde = new RichEditDocumentServer()) {
				rde.HtmlText = value.ToString();
				// Trim removes leading and trailing whitespace and line breaks. ConvertBack cannot
				// restore them, so a round trip loses them.
				return rde.Text?.Trim();
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {

			if (value == null || string.IsNullOrEmpty(value?.ToString())) {
				return null;
			}

			using (var rde = new RichEditDocumentServer()) {
				rde.Text = value.ToString();
				return rde.HtmlText;
			}
		}
	}
}
