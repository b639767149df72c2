using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace Priletra.clip.Common.XamlHelpers
{
    /// <summary>
    /// Shortens a path to its first two segments followed by an ellipsis.
    /// </summary>
    public class PathConverter : IValueConverter
    {
        private static PathConverter? _Instance;
        public static PathConverter Instance { 
            get => _Instance ?? (_Instance = new PathConverter());
        }

        private static readonly char[] Seperator = [Path.DirectorySeparatorChar];

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns <see langword="null"/>, the valid null value is used.
        /// </returns>
        public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string path)
            {
                string? rootDir;
                var splittet = path.Split(Seperator, StringSplitOptions.RemoveEmptyEntries);
                if (splittet.Length == 0)
                {
                    // A path made only of separators comes back unchanged.
                    return path;
                }
                if (splittet.Length > 1)
                {
                    rootDir = $"{splittet[0]}{Path.DirectorySeparatorChar}{splittet[1]}";
                }
                else
                {
                    // A path with one segment still gets an ellipsis: "C:" becomes C:\....
                    rootDir = splittet[0];
                }
                return $"{rootDir}{Path.DirectorySeparatorChar}...";
            }

            // Values that are not strings give null.
            return default;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns <see langword="null"/>, the valid null value is used.
        /// </returns>
        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
