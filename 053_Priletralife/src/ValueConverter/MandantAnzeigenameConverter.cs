/*
 * Shows a client ID as "#" plus the four-digit zero-padded ID, a colon and the display name read
 * from the FirmenBase table, e.g. 7 becomes "#0007: " followed by the name. Null or non-int input
 * yields an empty string. An unknown ID keeps the prefix with an empty name. The conversion is
 * one-way and opens a fresh data context on every call.
 */
using Priletra.life.data;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{

    [ValueConversion(typeof(int), typeof(string))]
    public class MandantAnzeigenameConverter : IValueConverter
    {
        private static MandantAnzeigenameConverter _Instance;
        private MandantAnzeigenameConverter() { }

        /// <summary>
        /// Created on first read and reused; the private constructor blocks other instances.
        /// </summary>
        public static MandantAnzeigenameConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new MandantAnzeigenameConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || value is not int)
            {
                return string.Empty;
            }
            int MandantID = (int)value;
            using (QlDataContext dataContext = ConnectionManager.NewDataContext())
            {
                string MandantNamemitID = dataContext.FirmenBase.Where(x => x.ID == MandantID).Select(x => x.Anzeigename).DefaultIfEmpty("").FirstOrDefaultSafe();
                return "#" + MandantID.ToString("D4") + ": " + MandantNamemitID;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
