/*
 * Two converters for record audit data. One splits a flat string on the U+001E record-separator
 * character into a TechDatenType. The other formats a TechDatenType as a multi-line German summary
 * of creation, change, deletion and archiving. Each exposes a lazily created shared Instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(string), typeof(TechDatenType))]
    public class TechDatenFlatToTechDatenConverter : IValueConverter
    {
        private TechDatenFlatToTechDatenConverter() { }

        private static TechDatenFlatToTechDatenConverter _Instance;

        public static TechDatenFlatToTechDatenConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new TechDatenFlatToTechDatenConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns null only when value is null; a non-null value that is not a string fails at
            // the cast below.
            if ((value == null) && !(value is string)) { return (null); }

            // Field layout by index: 0 created date, 1 creator, 2 changed date, 3 changer, 4
            // deleted flag, 5 and 6 deleted date and user, 7 archived flag, 8 and 9 archived date
            // and user. Fewer than ten fields throws IndexOutOfRangeException.
            string[] inhalt = ((string)value).Split('\u001E');

            // Empty optional fields become null, and each flag is true only for the exact text
            // "1". DateTime.Parse uses the current culture. The creation date is required, so an
            // empty field 0 throws FormatException.
            TechDatenType result = new TechDatenType
            {
                ErstelltDatum = DateTime.Parse(inhalt[0]),
                ErstelltUser = inhalt[1],
                GeaendertDatum = (string.IsNullOrEmpty(inhalt[2]) ? (DateTime?)null : DateTime.Parse(inhalt[2])),
                GeaendertUser = (string.IsNullOrEmpty(inhalt[3]) ? null : inhalt[3]),
                Geloescht = (inhalt[4] == "1"),
                GeloeschtDatum = (string.IsNullOrEmpty(inhalt[5]) ? (DateTime?)null : DateTime.Parse(inhalt[5])),
                GeloeschtUser = (string.IsNullOrEmpty(inhalt[6]) ? null : inhalt[6]),
                Archiviert = (inhalt[7] == "1"),
                ArchiviertDatum = (string.IsNullOrEmpty(inhalt[8]) ? (DateTime?)null : DateTime.Parse(inhalt[8])),
                ArchiviertUser = (string.IsNullOrEmpty(inhalt[9]) ? null : inhalt[9])
            };

            return (result);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Cannot convert back.");
        }
    }

    [ValueConversion(typeof(TechDatenType), typeof(string))]
    public class TechDatenInfoConverter : IValueConverter
    {
        /// <summary>
        /// Backing field for Instance, created on the first read.
        /// </summary>
        public static TechDatenInfoConverter _Instance;
        public static TechDatenInfoConverter Instance
        {
            get
            {
                return (_Instance == null ? _Instance = new TechDatenInfoConverter() : _Instance);
            }
        }

        private TechDatenInfoConverter() { }

        /// <summary>
        /// Each line has the form "&lt;label&gt;: dd.MM.yy HH:mm durch &lt;USER&gt;", with user
        /// names upper-cased.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TechDatenType v)
            {
                StringBuilder tt = new StringBuilder();
                tt.Append("Erstellt: " + v.ErstelltDatum.ToString("dd.MM.yy HH:mm") + " durch " + v.ErstelltUser?.ToUpper());

                // The change line appears only when both a change date and a non-empty user exist.
                // The deletion and archive lines depend only on their flags, so a missing date or
                // user there just leaves that part blank.
                if (v.GeaendertDatum.HasValue && !string.IsNullOrEmpty(v.GeaendertUser))
                    tt.Append(Environment.NewLine + "Geändert: " + v.GeaendertDatum?.ToString("dd.MM.yy HH:mm") + " durch " + v.GeaendertUser?.ToUpper());

                if (v.Geloescht)
                    tt.Append(Environment.NewLine + "Gelöscht: " + v.GeloeschtDatum?.ToString("dd.MM.yy HH:mm") + " durch " + v.GeloeschtUser?.ToUpper());

                if (v.Archiviert)
                    tt.Append(Environment.NewLine + "Archiviert: " + v.ArchiviertDatum?.ToString("dd.MM.yy HH:mm") + " durch " + v.ArchiviertUser?.ToUpper());

                return (tt.ToString());
            }

            // Any value that is not a TechDatenType, null included, gives the fixed "no technical
            // information" text.
            return ("Es liegen keine technischen Informationen vor.");
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return (null);
        }
    }
}
