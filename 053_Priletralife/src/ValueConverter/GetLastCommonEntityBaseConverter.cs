/*
 * Returns the last entity of a bound collection that is not flagged as deleted, through a shared
 * instance created on first access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Reflection;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.ValueConverter
{
	[ValueConversion(typeof(IEnumerable<CommonEntityBase>), typeof(CommonEntityBase))]
	public class GetLastCommonEntityBaseConverter : IValueConverter
	{
		private static GetLastCommonEntityBaseConverter _Instance;

		private GetLastCommonEntityBaseConverter()
		{

		}

		public static GetLastCommonEntityBaseConverter Instance => _Instance ?? (_Instance = new GetLastCommonEntityBaseConverter());

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Each entity's TechDaten property is read by reflection. Types without that property
			// always pass, and the rest pass only when Geloescht is false. Example: [A, B with
			// Geloescht true] yields A. An empty or fully deleted list, or a value of another
			// type, yields null.
			return value != null && value is IEnumerable<CommonEntityBase> ? ((IEnumerable<CommonEntityBase>)value).Where(v => v.GetType().GetProperty("TechDaten") == null || !((Priletra.life.data.ValueTypeClasses.TechDatenType)v.GetType().GetProperty("TechDaten").GetValue(v)).Geloescht).LastOrDefault() : null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return Binding.DoNothing;
		}
	}
}
