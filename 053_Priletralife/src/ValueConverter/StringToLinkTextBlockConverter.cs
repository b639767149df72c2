/*
 * Turns text into a wrapping TextBlock in which embedded links become clickable Hyperlink elements
 * and the rest stays plain Run text. LinkRegEx cuts the text into pieces of leading text plus one
 * link, and each link's label is derived from its form. Clicking a link runs the ICommand passed
 * as the converter parameter, with the link text as command parameter.
 */
namespace Priletra.life.ValueConverter;

using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

[ValueConversion(typeof(string), typeof(TextBlock))]
public class StringToLinkTextBlockConverter : IValueConverter
{
    private static StringToLinkTextBlockConverter _Instance;
    private StringToLinkTextBlockConverter() {}

    public static StringToLinkTextBlockConverter Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StringToLinkTextBlockConverter();
            }

            return _Instance;
        }
    }

    /// <summary>
    /// Matches a whole app link. Because ExplicitCapture is set, only the named groups capture: the
    /// first path segment as Page and a titel query value as Titel. It is used only to derive a
    /// label.
    /// </summary>
    private static readonly Regex newLinkRegEx = new Regex(@"^priletra:\/\/app\.priletra\.life(\/(?<Page>[^\/? ]+)(\/[^\/ ]+)?(\/b[0-9A-z-_]+\/m[0-9]+)?(\/[pva][0-9]*)?)?(\?(titel=(?<Titel>[^& ]+)|param[0-9]+([ielbt]=[^& ]+|_))(&(titel=(?<Titel>[^& ]+)|param[0-9]+([ielbt]=[^& ]+|_)))*)?$", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.Singleline);
    /// <summary>
    /// Each match is optional lazy leading Text followed by a Link. The Link is an app link, a
    /// plain web address with an optional http or https scheme, one of two other priletra link
    /// forms, or the end of the string. The end alternative lets the last match pick up any text
    /// after the final link.
    /// </summary>
    private static readonly Regex LinkRegEx = new Regex(@"(?<Text>.+?)?(?<Link>(?:priletra:\/\/app\.priletra\.life(?:\/[\/\w_\.-]*)*(?:\?\S*)?)|(?:(?:https?:\/\/)?[\da-z\.-]+\.[a-z\.]{2,6}(?:\/[\/\w_\.-]*)*(?:\?\S*)?)|(?:priletra:\/\/life\.[12](?:\/[\/\w_\.-]*)*(?:\?\S*)?)|(?:priletra:\/\/v[0-9\.]+\.priletra\.de(?:\/[\/\w_\.-]*)*(?:\?\S*)?)|$)", RegexOptions.Compiled | RegexOptions.Singleline);

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return null;
        }

        MatchCollection LinkMatches = StringToLinkTextBlockConverter.LinkRegEx.Matches(value.ToString());


        TextBlock Result = new TextBlock()
        {
            TextWrapping        = TextWrapping.Wrap,
            HorizontalAlignment = HorizontalAlignment.Stretch,
            VerticalAlignment   = VerticalAlignment.Stretch,
        };

        foreach (Match Block in LinkMatches.OfType<Match>())
        {
            // Either group may be unsuccessful or empty, as in the final match at the end of the
            // string, so both are checked before use.
            Group TextGroup = Block.Groups["Text"];
            Group LinkGroup = Block.Groups["Link"];

            if (TextGroup != null && TextGroup.Success && !string.IsNullOrEmpty(TextGroup.Value))
            {
                Result.Inlines.Add(new Run(TextGroup.Value));
            }

            if (LinkGroup != null && LinkGroup.Success && !string.IsNullOrEmpty(LinkGroup.Value))
            {
                string Hyperlink        = LinkGroup.Value;
                string DisplayText      = Hyperlink;

                if (Hyperlink.StartsWith("priletra://app"))
                {
                    // If newLinkRegEx does not match, the groups report an empty value, so the
                    // label falls back to Page and then to the full link.
                    DisplayText = newLinkRegEx.Match(Hyperlink)?.Groups["Titel"]?.Value;
                    if (string.IsNullOrWhiteSpace(DisplayText))
                    {
                        DisplayText = newLinkRegEx.Match(Hyperlink)?.Groups["Page"]?.Value;
                        if (string.IsNullOrWhiteSpace(DisplayText))
                        {
                            DisplayText = Hyperlink;
                        }
                        else if (DisplayText.EndsWith("Page"))
                        {
                            // A Page segment ending in "Page" loses that suffix, so "StartPage"
                            // shows as "Start".
                            DisplayText = DisplayText.Substring(0, DisplayText.Length - 4);
                        }
                    }
                    else
                    {
                        // Titel is URL-decoded, so "a%20b" shows as "a b".
                        DisplayText = HttpUtility.UrlDecode(DisplayText);
                    }
                }
                else if (Hyperlink.StartsWith("priletra") && Hyperlink.Contains("?"))
                {
                    // Other priletra links show the query text as label, decoding only %20, and
                    // the command gets the link without its query.
                    DisplayText     = Hyperlink.Split('?')[1].Replace("%20", " ");
                    Hyperlink       = Hyperlink.Split('?')[0];
                }

                Result.Inlines.Add(new Hyperlink(new Run(DisplayText))
                {
                    Command = (ICommand)parameter,
                    CommandParameter = Hyperlink,
                    ToolTip = Hyperlink
                });
            }
        }

        return Result;
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
