/*
 * Identity converter that can be used directly as a XAML markup extension: both directions return
 * the value unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Priletra.life.Configurator
{
	public class UiElementConverter : MarkupExtension, IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value;
		}

		/// <summary>
		/// Returning this instance lets the markup extension itself serve as the binding's
		/// converter.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
