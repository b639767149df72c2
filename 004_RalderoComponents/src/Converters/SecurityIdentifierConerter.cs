/*
 * Converts Windows security identifiers from their binary form, or from a SecurityIdentifier
 * object, to the S-1-... string form, and from that string back to bytes.
 */
using System.Globalization;
using System.Security.Principal;
using System.Windows.Data;

namespace Raldero.Components.Converters
{
    public class SecurityIdentifierConerter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is byte[])
            {
                // The byte array is read from offset 0. Types other than byte[],
                // SecurityIdentifier or null throw ArgumentException.
                return new SecurityIdentifier((byte[]) value, 0).ToString();
            }
            else if (value is SecurityIdentifier)
            {
                return ((SecurityIdentifier) value).ToString();
            }
            else if (value == null)
            {
                return null;
            }
            else
            {
                throw new ArgumentException("Value must be from type byte[] or SecurityIdentifier.");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through in both directions.
            if (value == null)
            {
                return null;
            }
            else if (value is string)
            {
                var sid = new SecurityIdentifier((string) value);
                // The buffer is sized from BinaryLength so that GetBinaryForm writes the whole
                // identifier.
                var bytes = new byte[sid.BinaryLength];
                sid.GetBinaryForm(bytes, 0);
                return bytes;
            }
            else
            {
                throw new ArgumentException("Value must be from type string.");
            }
        }
    }
}
