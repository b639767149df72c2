using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Raldero.Components.Windows
{
	public class ZoomDpiScalingConverter : IValueConverter
	{
		private static ZoomDpiScalingConverter _Instance;
		/// <summary>
		/// Created on first access and shared afterwards.
		/// </summary>
		public static ZoomDpiScalingConverter Instance
		{
			get 
			{
				if (_Instance == null)
				{
					_Instance = new ZoomDpiScalingConverter();
				}
				return _Instance;
			}
		}

		/// <summary>
		/// Stored statically; neither conversion method reads it.
		/// </summary>
		public static DpiScale? DpiScalingInfo { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return System.Convert.ToDouble(value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return System.Convert.ToDouble(value);
		}
	}
}
