/*
 * Turns a byte count given as a long into short text with a binary unit; any other value passes
 * through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.clip.Common.XamlHelpers
{
    public class SizeFormatConverter : IValueConverter
    {
        private static SizeFormatConverter? _Instance;
        public static SizeFormatConverter Instance { 
            get {
                return _Instance ?? (_Instance = new SizeFormatConverter());
            }
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is long size)
            {
                string unitText;
                double length = size;
                if (size == 1)
                {
                    unitText = "byte";
                }
                else
                {
                    string[] units = { "bytes", "KB", "MB", "GB", "TB" };
                    int unitIndex = 0;


                    // Divides by 1024 until the value is under 1024 or the unit is TB. Example:
                    // 1536 gives 1.5 KB, 1024 gives 1 KB and 0 gives 0 bytes; negative counts stay
                    // in bytes because the loop never starts.
                    while (length >= 1024 && unitIndex < units.Length - 1)
                    {
                        unitIndex++;
                        length = length / 1024;
                    }
                    unitText = units[unitIndex];
                }

                // Shows at most two decimals and drops trailing zeros.
                return $"{length:0.##} {unitText}";
            }
            return value;

        }



        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
