/*
 * Formats numeric byte counts as text with a 1024-based unit and parses such text back, as a WPF
 * value converter reached through one shared instance. Convert either picks the largest unit that
 * keeps the number below 1024 or, given a "UNIT|name" parameter, divides into that fixed unit.
 * ConvertBack finds a unit name in the text and multiplies back up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace Raldero.Update.Converters
{
    [ValueConversion(typeof(long), typeof(String))]
    public class ToByteSizeConverter : IValueConverter
    {
        private static ToByteSizeConverter _Instance;
        public static ToByteSizeConverter Instance
        {
            get
            {
                // Created on first read; the constructor is private, so Instance is the only way
                // to get a converter.
                if (_Instance == null)
                    _Instance = new ToByteSizeConverter();

                return _Instance;
            }
        }

        /// <summary>
        /// A unit's index is its power of 1024, so index 2 (" MB") means value / 1024². The leading
        /// space is part of each entry and is matched that way in both directions.
        /// </summary>
        private readonly List<String> units = new List<string> { " Bytes", " KB", " MB", " GB", " TB", " PB", " EB", " ZB", " YB" };

        private ToByteSizeConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // Only the prefix check ignores case. The text after the bar must match a list entry
            // exactly, so "unit|mb" passes here but then throws below.
            string unit = parameter != null && parameter.ToString().ToUpper().StartsWith("UNIT|") ? parameter.ToString().Split('|')[1] : "";
            bool fixedUnit = unit.Trim() != string.Empty;

            double multiplicator = 1;
            double conVal;
            // Every supported numeric type is widened to double, and any other type yields an
            // empty string.
            if (value is Double)
                conVal = (Double)value;
            else if (value is int)
                conVal = (int)value;
            else if (value is long)
                conVal = (long)value;
            else if (value is UInt64)
                conVal = (UInt64)value;
            else if (value is UInt32)
                conVal = (UInt32)value;
            else if (value is float)
                conVal = (float)value;
            else if (value is decimal)
                conVal = (double)(decimal)value;
            else
                return "";

            if (!fixedUnit)
            {
                if (conVal < 0)
                {
                    conVal = -conVal;
                    multiplicator = -1;
                }
                // An empty-string parameter is not null, so callers passing "" get "0 Bytes" for
                // zero.
                if (conVal == 0)
                    return parameter == null ? "" : "0 Bytes";

                int i = 0;
                // Example: 1536 divides once to 1.5 with i = 1, giving "1.5 KB". 512 stays at i =
                // 0 and prints as "512 Bytes". The loop stops at YB however large the value.
                while (conVal >= 1024 && i < units.Count - 1)
                {
                    i++;
                    conVal /= 1024;
                }

                if (i == 0 | fixedUnit)
                    return (multiplicator * conVal).ToString("0") + units[i];

                return (multiplicator * conVal).ToString("0.0") + units[i];
            }
            else
            {
                int i = units.IndexOf(" " + unit);
                if (i == -1)
                    throw new SetAppException("Unit " + unit + " is not implemented");

                // Rounds up: 1,500,000 with "UNIT|MB" is 1.43 MB and prints "2 MB".
                return Math.Ceiling(conVal / Math.Pow(1024, i)).ToString("#,##0") + units[i];
            }
        }

        private static readonly Regex size = new Regex("[0-9,\\.]*");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            String text = value.ToString().ToUpper();

            int i = units.Count;
            // Scans from YB down to Bytes, counting i down with it. The text is upper-cased while
            // "Bytes" is mixed case, so byte text and text without a unit both leave i at 0.
            // Example: "1.5 KB" stops at KB, i = 1, and 1.5 × 1024 = 1536.
            foreach (String s in units.AsEnumerable().Reverse())
            {
                i--;
                if (text.Contains(s.Trim()))
                    break;
            }

            Double val = MainViewModel.ToDouble(text) * Math.Pow(1024, i);

            if (targetType == typeof(Double))
                return val;
            if (targetType == typeof(long))
                return (long)Math.Round(Math.Floor(val));
            if (targetType == typeof(int))
                return (int)Math.Round(Math.Floor(val));

            return 0;
        }
    }
}
