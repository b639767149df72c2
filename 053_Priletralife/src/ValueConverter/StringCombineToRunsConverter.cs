/*
 * Builds a TextBlock from the string values of a multi-binding, one non-blank value per line. The
 * first bound value is shown in black and the rest in gray. Blank and non-string values are left
 * out, and when nothing remains a gray placeholder text is shown.
 */
namespace Priletra.life.ValueConverter;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

public class StringCombineToRunsConverter : IMultiValueConverter
{
    private static StringCombineToRunsConverter _Instance;

    private StringCombineToRunsConverter() {}

    public static StringCombineToRunsConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringCombineToRunsConverter();
            }

            return _Instance;
        }
    }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // With fewer than two values, null is returned even if the single value is text.
        if (values == null || values.Length <= 1)
        {
            return null;
        }
        TextBlock ConvertedTextBlock = new TextBlock();

        IEnumerable<string> SourceStrings = values.Where(a => a is string)?.Select(b => (string)b);
        foreach (string Item in SourceStrings)
        {
            if (string.IsNullOrWhiteSpace(Item) == false)
            {
                if (ConvertedTextBlock.Inlines.Count > 0)
                {
                    // A LineBreak goes before every Run except the first, so no empty line leads
                    // or trails.
                    ConvertedTextBlock.Inlines.Add(new LineBreak());
                }
                // Color is chosen by text equality with the first bound value, so a later value
                // with the same text is also black. The values "A", "B", "A" give black A, gray B,
                // black A.
                ConvertedTextBlock.Inlines.Add(new Run(Item) { Foreground = (Item == (values.First() as string)) ? Brushes.Black : Brushes.Gray });
            }
        }

        if (ConvertedTextBlock.Inlines.Count == 0)
        {
            ConvertedTextBlock.Inlines.Add(new Run("keine Angabe") { Foreground = Brushes.Gray });
        }

        return ConvertedTextBlock;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
