/*
 * Converts an HTML string into WPF inlines, either for a TextBlock through an attached property or
 * as plain text. Setting the attached value runs HtmlTextChanged, which rebuilds the TextBlock's
 * inlines from GetFullInlines; GetPlainText reads that same merged paragraph back as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace Raldero.Components.Helpers
{
    public class HtmlHelper
    {
        /// <summary>
        /// The callback runs only when the value changes, so the default string itself is never
        /// rendered.
        /// </summary>
        public static readonly DependencyProperty HtmlTextProperty =
                    DependencyProperty.RegisterAttached("HtmlText", typeof(string), typeof(HtmlHelper),
                      new FrameworkPropertyMetadata("htmltext", new PropertyChangedCallback(HtmlTextChanged)));

        public static void SetHtmlText(UIElement element, string value)
        {
            element.SetValue(HtmlTextProperty, value);
        }
        public static string GetHtmlText(UIElement element)
        {
            return Convert.ToString(element.GetValue(HtmlTextProperty));
        }

        private static void HtmlTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null value leaves the current inlines in place.
            if (e.NewValue != null)
            {
                (d as TextBlock).Inlines.Clear();
                (d as TextBlock).Inlines.AddRange(GetFullInlines(e.NewValue.ToString()).Inlines.ToArray());
            }
        }


        public static string GetPlainText(string HtmlText)
        {
            Paragraph paragraph = GetFullInlines(HtmlText);
            // The range spans the whole merged paragraph.
            TextRange textRange = new TextRange(paragraph.ContentStart, paragraph.ContentEnd);

            return textRange.Text;
        }

        public static Paragraph GetFullInlines(string HtmlText)
        {
            var xamlStr = HtmlToXamlConverter.ConvertHtmlToXaml(Convert.ToString(HtmlText), false);
            Paragraph returnParagraph = new Paragraph();

            // The XAML root is cast to Section, and only its top-level Lists and Paragraphs add
            // inlines.
            foreach (Block block in ((Section)(XamlReader.Parse(xamlStr))).Blocks.ToArray())
            {
                // Exact type test, so a subclass of List, like any other non-Paragraph block, is skipped.
                if (block.GetType() == typeof(List))
                {
                    // Only the first block of each list item is used, and only when it is a
                    // Paragraph.
                    List<Paragraph> ListParagraphs = ((List)block).ListItems.Select(d => d.Blocks.FirstBlock).OfType<Paragraph>().ToList();

                    var lst = ListParagraphs.SelectMany(d => d.Inlines.ToList()).ToList();

                    // This loops over a copy so the inserts don't disturb it. Each inline, not
                    // each item, gets a LineBreak: inlines [a, b] become [a, break, b, break].
                    foreach (var inline in lst.ToArray())
                        lst.Insert(lst.IndexOf(inline) + 1, new LineBreak());

                    returnParagraph.Inlines.AddRange(lst);
                }
                else if (block is Paragraph)
                    returnParagraph.Inlines.AddRange(((Paragraph)block).Inlines.ToList());

            }

            return returnParagraph;
        }

    }

}
