/*
 * Value converter that splits a string at its first dot into a grey prefix, which keeps the dot,
 * and a blue remainder, returned as a SplitedTitle for two-colour display. ConvertBack is not
 * supported and returns null.
 */
namespace Raldero.Update
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    [ValueConversion(typeof(string), typeof(SplitTitleConverter.SplitedTitle))]
    public class SplitTitleConverter : IValueConverter
    {
        private static SplitTitleConverter _Instance;

        private SplitTitleConverter()
        {
        }

        public static SplitTitleConverter Instance => _Instance ?? (_Instance = new SplitTitleConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SplitedTitle Result = new SplitedTitle();
            // A null, non-string, empty or whitespace value yields a SplitedTitle whose Grey and
            // Blue are both null.
            if (value != null && value is string)
            {
                if (!string.IsNullOrWhiteSpace($"{value}"))
                {
                    // For "Alpha.Beta.Gamma", Grey becomes "Alpha." and Blue becomes "Beta.Gamma",
                    // because the remainder is cut from the original string after the prefix. A
                    // string with no dot goes entirely to Blue.
                    string[] Title = $"{value}".Split('.');
                    if (Title.Count() == 1)
                    {
                        Result.Blue = $"{value}";
                    }
                    else
                    {
                        Result.Grey = Title[0] + ".";
                        Result.Blue = $"{value}".Substring(Result.Grey.Length);
                    }
                }
            }
            return Result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public class SplitedTitle
        {
            public String Grey { get; set; }
            public String Blue { get; set; }
        }
    }
}
