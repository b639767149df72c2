/*
 * Builds a participation's status text by mapping its numeric Status onto the Teilnahmestatus
 * enum. Participants who are in, or have left, participation and have an end date get an aftercare
 * note. The length of the aftercare period, or whether it has no end, comes from App.DbSettings.
 */
using Priletra.life.data.EntityClasses;

using System;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(Teilnahmeverlauf), typeof(string))]
    public class TvToStatusConverter : IValueConverter
    {
        private TvToStatusConverter() { }

        private static TvToStatusConverter _Instance;
        public static TvToStatusConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new TvToStatusConverter();
                }
                return (_Instance);
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is a direct cast: any value that is not a Teilnahmeverlauf throws
            // InvalidCastException, while null passes through and returns null.
            Teilnahmeverlauf tv = (Teilnahmeverlauf)value;
            if (tv == null) { return null; }

            // Only these two statuses combined with a set end date can get the note; all other
            // cases fall through to the plain enum name.
            if ((tv.Status == (int)Raldero.Types.Enums.Teilnahmestatus.in_Teilnahme)
                || (tv.Status == (int)Raldero.Types.Enums.Teilnahmestatus.ist_ausgestiegen))
            {
                if (tv.Zeitraum.Bis.HasValue)
                {
                    // With TimeLessNachbetreuung the note is shown without an end date, whatever
                    // time has passed.
                    if (App.DbSettings.TimeLessNachbetreuung)
                    {
                        return $"{(Raldero.Types.Enums.Teilnahmestatus)tv.Status} (Nachbearbeitungszeit)";
                    }

                    // The aftercare end is the end date plus the configured months, then the
                    // configured days. AddMonths clamps to the month's length, so the 31st plus
                    // one month lands on the last day of a shorter month.
                    var aust = tv.Zeitraum.Bis.Value.AddMonths(App.DbSettings.NachbetreuungMonth).AddDays(App.DbSettings.NachbetreuungDays);
                    // The comparison uses the local time of day. Once the aftercare end has
                    // passed, only the status name is returned.
                    if (aust > DateTime.Now)
                    {
                        return $"{(Raldero.Types.Enums.Teilnahmestatus)tv.Status} (Nachbearbeitungszeit bis zum {aust.ToShortDateString()})";
                    }
                    else
                    {
                        return $"{(Raldero.Types.Enums.Teilnahmestatus)tv.Status}";
                    }
                }
            }

            // A Status with no matching enum member prints as its number.
            return ((Raldero.Types.Enums.Teilnahmestatus)tv.Status).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
