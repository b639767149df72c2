using System.Text.RegularExpressions;
using System.Windows.Data;

namespace Raldero.Update.Converters;

[ValueConversion(typeof(long), typeof(string))]
public class ToByteSizeConverter : IValueConverter
{
    /// <summary>
    /// Gets the single instance of this value converter.
    /// </summary>
    public static ToByteSizeConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new ToByteSizeConverter();
            }
            return _Instance;
        }
    }

    private ToByteSizeConverter()
    {
    }

    /// <summary>
    /// Converts a byte count into a readable size. The unit can be set with Unit|GB.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value == null) return null;

        // The parameter "Unit|GB" fixes the unit to " GB". Any other parameter leaves the unit to
        // be chosen automatically.
        string unit = parameter != null && parameter.ToString().ToUpper().StartsWith("UNIT|")
            ? parameter.ToString().Split('|')[1]
            : "";
        string ut= unit;
        bool finalUnit = unit.Trim() != string.Empty;
        double mod = 1.0;
        double fileSize;
        switch (value)
        {
            case double d:
                fileSize = d;
                break;
            case int i:
                fileSize = i;
                break;
            case long l:
                fileSize = l;
                break;
            case ulong b:
                fileSize = b;
                break;
            case uint u:
                fileSize = u;
                break;
            case float f:
                fileSize = f;
                break;
            case decimal d:
                fileSize = (double)d;
                break;
            default:
                return "";
        }

        int order;
        double temp;

        //If finalUnit we do not want to determine the unit so we will jump passed all that since we already have it.
        if (!finalUnit)
        {
            // The sign is kept in mod so the scaling loop works on the magnitude. For example,
            // -2048 gives "-2.0 KB".
            if (fileSize < 0)
            {
                fileSize = -fileSize;
                mod = -1.0;
            }
            else if (fileSize == 0)
            {
                // With no parameter, zero is shown as an empty string rather than "0 Bytes".
                return parameter == null ? "" : "0 Bytes";
            }

            order = 0;
            // The loop divides while the value is at least 1024 and stops at the largest unit. For
            // example, 1536 becomes "1.5 KB", while 500 stays "500 Bytes" with no decimal place.
            while (fileSize >= 1024d && order < this.units.Count - 1)
            {
                order++;
                fileSize /= 1024d;
            }
            if (order == 0 || finalUnit)
            {
                temp = mod * fileSize;
                return temp.ToString("0") + this.units[order];
            }
            else
            {
                temp = mod * fileSize;
                return temp.ToString("0.0") + this.units[order];
            }
        }

        //Start of finalUnit logic. ut is the value in the units list and we find the index to get the power of Math.Pow
        int index = this.units.IndexOf(" " + ut);
        if (index == -1) throw new InvalidOperationException("Unit " + ut + " is not implemented");
        // The result is rounded up, so a fixed-unit value is never shown below its true size. For
        // example, 3221225473 bytes with Unit|GB gives "4 GB", and 1 byte with Unit|KB gives "1
        // KB".
        return Math.Ceiling((fileSize / Math.Pow(1024, index))).ToString("#,##0" + this.units[index]);
    }

    /// <summary>
    /// Converts the string value back to the target type.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value == null) return null;
        string val = value.ToString().ToUpper();

        int order;
        // If no unit name matches, order ends at 0 and the number is taken as bytes.
        order = this.units.Count;
        //Get a reversed list of the units. We do this to start from the end to apply the correct power. 
        //normal list it would find the first unit then never find the next result.
        var reversedList = this.units.ToList();
        reversedList.Reverse();
        foreach (var unit in reversedList)
        {
            order--;
            //Get unit of measurement only and we get the power of what unit we are using.
            if (val.Contains(unit.Trim()))
                break;
        }

        // For example, "1,5 MB" parses to 1.5 and is multiplied by 1024², giving 1572864.
        double convertedValue = ToDouble(val) * Math.Pow(1024, order);


        //Convert the value to what the target is if possible.
        if (targetType == typeof(double))
            return convertedValue;
        // Fractions of a byte are dropped for integer targets. Any other target type yields 0.
        if (targetType == typeof(long))
            return (long)Math.Round(Math.Floor(convertedValue));
        if (targetType == typeof(int))
            return (int)Math.Round(Math.Floor(convertedValue));
        return 0;
    }

    private readonly List<string> units = new List<string>() { " Bytes", " KB", " MB", " GB", " TB", " PB", " EB", " ZB", " YB" };
    private double ToDouble(string value)
    {
        if (string.IsNullOrWhiteSpace(value)) return 0;
        var num = DoubleRegEx.Match(value).Value;
        var match = DeCultureRegEx.Match(num);
        // The "int" group may hold either ',' or '.' as a thousands separator. Both are normalised
        // to ',' before the invariant parse, and "dez" is padded with "0" so an empty fraction
        // still parses.
        string intStr = match.Groups["int"].Value.Replace('.', ',');
        string decStr = match.Groups["dez"].Value + "0";
        return double.Parse(intStr + "." + decStr, System.Globalization.CultureInfo.InvariantCulture);
    }

    static Regex DoubleRegEx = new Regex(@"[0-9,\.]*", RegexOptions.Compiled | RegexOptions.ExplicitCapture);
    /// <summary>
    /// The patterns accept "1,234.5", "1.234,5" and plain digits, and also grouped integers with
    /// one or more separator groups, such as "1.234" or "1.234.567", which are tried first.
    /// </summary>
    static Regex DeCultureRegEx = new Regex(@"^((?<int>[0-9]*(\,[0-9]{3})+)|(?<int>[0-9]*(\.[0-9]{3})+)|((?<int>[0-9]*(\,[0-9]{3})*)\.(?<dez>[0-9]*))|((?<int>[0-9]*(\.[0-9]{3})*)\,(?<dez>[0-9]*))|(?<int>[0-9]*))$", RegexOptions.Compiled | RegexOptions.ExplicitCapture);

    private static ToByteSizeConverter _Instance;
}
