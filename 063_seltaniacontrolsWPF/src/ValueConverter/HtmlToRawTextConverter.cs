/*
 * Converts HTML to plain text by loading it into a DevExpress RichEditDocumentServer as HtmlText
 * and reading Text. In reverse, it loads plain text and reads back HtmlText. Null or empty input
 * gives null in both directions.
 */
namespace seltania.controlsWPF.ValueConverter
{
	using DevExpress.XtraRichEdit;
	using System;
	using System.Globalization;
	using System.Windows.Data;

	[ValueConversion(typeof(string), typeof(string))]
	public class HtmlToRawTextConverter : IValueConverter
	{
		public static readonly HtmlToRawTextConverter Instance = new HtmlToRawTextConverter();

		private HtmlToRawTextConverter() { }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

			if (value == null || string.IsNullOrEmpty(value?.ToString())) {
				return null;
			}

			// Each call creates its own document server, which the using block disposes. The text
			// is returned without trimming.
			using (var rde = new RichEditDocumentServer()) {
				rde.HtmlText = value.ToString();
				return rde.Text;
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
