/*
 * Converts the stored value of an OptionsTool into the display text of its chosen options for a
 * one-way binding. Convert decodes the string as a JSON array, a JSON string or plain text.
 * Depending on the tool's Style, it then looks up each id in OptionsTool.Values by ordinal
 * comparison and returns the matching Text.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Windows.Data;

namespace Priletra.life.Configurator.Tools
{
    public class OptionsToolValueConverter : IValueConverter
    {
        /// <summary>
        /// Read on every conversion, so later changes to the tool's Style or Values affect the next
        /// call.
        /// </summary>
        private OptionsTool OptionsTool;

        public OptionsToolValueConverter(OptionsTool optionsTool)
        {
            OptionsTool = optionsTool;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string str && !string.IsNullOrWhiteSpace(str))
            {
                object val;
                // Checks only the first non-space character; for example, text starting with [ is
                // deserialized as a string array.
                if (IsValidJsonArray(str))
                {
                    val = System.Text.Json.JsonSerializer.Deserialize<string[]>(str, (JsonSerializerOptions)null);
                }
                else if (this.IsValidJsonString(str))
                {
                    val = System.Text.Json.JsonSerializer.Deserialize<string>(str, (JsonSerializerOptions)null);
                }
                else
                {
                    val = str;
                }

                // For CheckBoxList, the array ["a","b"] with options whose Ids a and b carry the
                // Texts Alpha and Beta yields Alpha and Beta joined by Environment.NewLine. An
                // unknown id adds an empty line. RadioList accepts a single string, so an array
                // gives null there. Any other style throws.
                return OptionsTool.Style switch
                {
                    OptionsToolStyles.RadioList => ProcessSelection(val as string),
                    OptionsToolStyles.CheckBoxList => val switch
                    {
                        string[] vals => string.Join(Environment.NewLine,
                            vals?.Select(x => OptionsTool.Values
                                .FirstOrDefault(y => string.CompareOrdinal(x, y.Id) == 0)?.Text)),
                        string t => OptionsTool.Values.FirstOrDefault(y => string.CompareOrdinal(t, y.Id) == 0)?.Text,
                        _ => null
                    },
                    _ => throw new System.NotImplementedException(),
                };
            }
            // Non-string values and empty or whitespace-only text show nothing.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning Binding.DoNothing stops edits from flowing back into the source.
            return Binding.DoNothing;
        }

        private string ProcessSelection(string val)
        {
            return val switch
            {
                string t => OptionsTool.Values.FirstOrDefault(y => string.CompareOrdinal(t, y.Id) == 0)?.Text,
                _ => null
            };
        }

        private bool IsValidJsonArray(string input)
        {
            input = input.Trim();
            if (!input.StartsWith("{") && !input.StartsWith("["))
                return false;

            return true;
        }

        private bool IsValidJsonString(string input)
        {
            input = input.Trim();
            if (!input.StartsWith("\"")) return false;

            return true;
        }
    }
}
