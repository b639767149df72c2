using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(long), typeof(string))]
    public class ToByteSizeConverter : IValueConverter
    {
        private ToByteSizeConverter()
        {
        }

        public static readonly ToByteSizeConverter Instance = new ToByteSizeConverter();
        /// <summary>
        /// Value takes digits, commas and dots, Unit takes spaces and letters, so "1,5 MB" splits
        /// into "1,5" and " MB".
        /// </summary>
        private static readonly Regex size = new Regex("(?<Value>[0-9,.]*)(?<Unit>[\\ A-z]*)", RegexOptions.Compiled);

        /// <summary>
        /// A unit's index is its power of 1024, which ConvertBack relies on.
        /// </summary>
        private readonly List<string> units = new List<string>(
        new[] { " Bytes", " KB", " MB", " GB", " TB", " PB", " EB", " ZB", " YB" });

        /// <summary>
        /// Converts a numeric value into a string that represents the number expressed as a size value in byte, kilobyte, megabyte, gigabyte, etc.
        /// </summary>
        /// <param name="value">The value to convert to byte size.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter is setting new Format.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A string that represents the number expressed as a size value in byte, kilobyte, megabyte, gigabyte, etc.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || string.IsNullOrEmpty(value.ToString()))
                return null;

            string p = (parameter?.ToString()?.ToUpper() ?? "");

            double result;
            try
            {
                result = System.Convert.ToDouble(value);
            }
            catch (FormatException)
            {
                return null;
            }

            int i = 0;
            double dblSByte = 1;

            // The sign is kept apart so the loop divides a positive amount; -2048 shows as "-2.0
            // KB".
            if (result < 0d)
            {
                result = -result;
                dblSByte = -1d;
            }
            else if (result == 0d)
            {
                // Zero shows as an empty string unless any parameter is given.
                if (parameter == null) return "";
                else return "0 Bytes";
            }

            // Divides until below 1024 or the last unit is reached, so 1536 gives 1.5 with i = 1,
            // and values past YB stay in YB.
            for (i = 0; (result >= 1024d) && (i < units.Count - 1); i++)
                result /= 1024d;

            // Plain bytes are whole numbers, so no decimal is shown.
            if (i == 0)
            {
                // ONLYUNIT is checked first and wins when both words are in the parameter.
                if (p.ToUpper().Contains("ONLYUNIT")) return units[i];
                if (p.ToUpper().Contains("ONLYVALUE")) return (dblSByte * result).ToString("0");
                return (dblSByte * result).ToString("0") + units[i];
            }

            if (p.ToUpper().Contains("ONLYUNIT")) return units[i];
            if (p.ToUpper().Contains("ONLYVALUE")) return (dblSByte * result).ToString("0.0");
            return (dblSByte * result).ToString("0.0") + units[i];
        }

        /// <summary>
        /// Converts a string that represents the number expressed as a size value in byte, kilobyte, megabytes, etc. into a numeric value.
        /// </summary>
        /// <param name="value">The value to convert to byte size.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter is setting new Format.</param>
        /// <param name="culture">The culture is not used.</param>
        /// <returns>A numeric value that represents the string that represents the number expressed as a size value in byte, kilobyte, megabytes, etc.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            string p = (parameter?.ToString()?.ToUpper() ?? "");

            var m = size.Match(value?.ToString());
            // An empty number part counts as 0.
            double result = string.IsNullOrWhiteSpace(m.Groups["Value"].Value) ? 0.0 : m.Groups["Value"].Value.ToDoubleInvariant();
            string toUnit = m.Groups["Unit"].Value.Trim();
            int i = units.Count;
            var values = units.ToList();
            values.Reverse();
            // Units are tried from YB downward on their first letter only, so "k", "KB" and "kilo"
            // all mean KB; if nothing matches, i ends at 0.
            foreach (var unit in values)
            {
                i--;
                if (toUnit.ToUpper().StartsWith(unit.Trim().Substring(0, 1)))
                {
                    break;
                }
            }

            // i is 0 either for a "B..." unit or for no match; only the latter falls back to a
            // "UNIT|MB"-style parameter, so "5" with "UNIT|MB" gives 5 * 1024^2.
            if (i == 0 && !toUnit.ToUpper().StartsWith(units[0].Trim().Substring(0, 1)))
            {
                var tmp = (p.StartsWith("UNIT|") ? p.Split('|')[1] : "").Trim();

                i = units.Count;
                foreach (var unit in values)
                {
                    i--;
                    if (tmp == unit.Trim().ToUpper())
                    {
                        break;
                    }
                }
            }

            // For example, 1.5 KB gives 1.5 * 1024 = 1536.
            double now = result * Math.Pow(1024, i);

            // Floor drops partial bytes, and unsigned targets clamp negatives to 0.
            if (targetType == typeof(long) || targetType == typeof(long?)) return (long)Math.Round(Math.Floor(now));
            if (targetType == typeof(ulong) || targetType == typeof(ulong?)) return (ulong)Math.Round(Math.Max(0, Math.Floor(now)));
            if (targetType == typeof(int) || targetType == typeof(int?)) return (int)Math.Round(Math.Floor(now));
            if (targetType == typeof(uint) || targetType == typeof(uint?)) return (uint)Math.Round(Math.Max(0, Math.Floor(now)));
            if (targetType == typeof(Int16) || targetType == typeof(Int16?)) return (short)Math.Round(Math.Floor(now));
            if (targetType == typeof(UInt16) || targetType == typeof(UInt16?)) return (ushort)Math.Round(Math.Max(0, Math.Floor(now)));

            // Any other target type receives a long.
            return (long)Math.Round(Math.Floor(now));
        }
    }
}
