/*
 * Maps a Geschlecht value to a member of TätigkeitenSystematikPageViewModel.B_SY_Enum for one-way
 * bindings, through a shared instance created on first access.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using System;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(Geschlecht), typeof(TätigkeitenSystematikPageViewModel.B_SY_Enum))]
    public class GeschlechtToB_SYConverter : IValueConverter
    {
        private static GeschlechtToB_SYConverter _Instance;
        
        private GeschlechtToB_SYConverter()
        {

        }

        public static GeschlechtToB_SYConverter Instance => _Instance ?? (_Instance = new GeschlechtToB_SYConverter());

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value or any non-Geschlecht input falls back to lang_neutral instead of
            // failing the cast below.
            if (value == null || !(value is Geschlecht))
                return TätigkeitenSystematikPageViewModel.B_SY_Enum.lang_neutral;

            switch((Geschlecht)value)
            {
				case Geschlecht.männlich:
					return TätigkeitenSystematikPageViewModel.B_SY_Enum.lang_maskulin;
				case Geschlecht.weiblich:
					return TätigkeitenSystematikPageViewModel.B_SY_Enum.lang_feminin;
                // Every Geschlecht member other than männlich and weiblich also maps to
                // lang_neutral.
                default:
                    return TätigkeitenSystematikPageViewModel.B_SY_Enum.lang_neutral;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding.DoNothing leaves the source untouched, so a two-way binding never writes
            // back through this converter.
            return Binding.DoNothing;
        }
    }
}
