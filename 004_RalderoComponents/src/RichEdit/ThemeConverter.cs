/*
 * Rewrites the colors of DevExpress rich-text documents for a light or dark theme. ApplyTheme
 * works inside one update batch: it remaps the colors of the default properties and of the
 * character and paragraph styles through GetColorOrDefault, then walks every element with
 * ThemeVisitor to clear foreground colors, and returns the result as HTML. The ConvertToTheme
 * overloads run it on a string loaded into a temporary document server or on an existing document,
 * while ConvertToDarkMode and ConvertToWhiteMode recolor text runs directly, the latter on an RTF
 * copy.
 */
using DevExpress.Utils;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit;
using Raldero.Components.Media;
using Raldero.Images.Theming;
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using DevExpress.Office.Services;
using DevExpress.XtraRichEdit.Export.Html;
using Color = System.Drawing.Color;

namespace Raldero.Components.RichEdit
{
    public class ThemeConverter
    {
        /// <summary>
        /// Diese Methode wendet die aktuell gesetzten Farben zur Darstellung des Dokument-Inhalt an.
        /// Achtung diese Methode ist einseitig. Danach ist keine Rückkehr möglich.
        /// </summary>
        public string ApplyTheme(Document doc, bool darkTheme)
        {
            // The update batch lets all changes below take effect together at EndUpdate;
            // ConvertToTheme(bool, Document) wraps this call in a second, outer batch.
            doc.BeginUpdate();

            ApplyThemeStyle(doc.Theme, darkTheme);
            ApplyDefaultCharacterStyles(doc.DefaultCharacterProperties, darkTheme);
            ApplyDefaultParagraphStyles(doc.DefaultParagraphProperties, darkTheme);
            ApplyCharacterStyles(doc.CharacterStyles, darkTheme);
            ApplyParagraphStyles(doc.ParagraphStyles, darkTheme);
            // Runs after the style changes and sets ForeColor to null on each text run and section
            // end.
            ApplyByIterator(doc, darkTheme);
            doc.EndUpdate();
            return doc.HtmlText;
        }

        private static void ApplyByIterator(Document doc, bool darkTheme)
        {
            ThemeVisitor themeVisitor = new ThemeVisitor(doc, darkTheme);
            DocumentIterator iterator = new DocumentIterator(doc, false);
            while (iterator.MoveNext())
            {
                iterator.Current?.Accept(themeVisitor);
            }
        }

        /// <summary>
        /// Overrides only text runs and section ends; for each it opens a character update on the
        /// element's own position and length, sets ForeColor to null and closes the update.
        /// </summary>
        class ThemeVisitor : DocumentVisitorBase
        {
            private readonly Document _document;
            private readonly bool _darkmode;

            public ThemeVisitor(Document document, bool darkmode = false)
            {
                _document = document;
                _darkmode = darkmode;
            }

            DocumentRange CreateRange(DocumentText text)
            {
                return _document.CreateRange(text.Position, text.Length);
            }

            public override void Visit(DocumentText text)
            {
                var range = CreateRange(text);
                var cp = _document.BeginUpdateCharacters(range);
                cp.ForeColor = null;
                _document.EndUpdateCharacters(cp);
            }

            public override void Visit(DocumentSectionEnd sectionEnd)
            {
                var tp = sectionEnd.TextProperties;
                var range = CreateRange(sectionEnd);
                var cp = _document.BeginUpdateCharacters(range);
                cp.ForeColor = null;
                _document.EndUpdateCharacters(cp);
            }
        }

        /// <summary>
        /// Only the foreground color of paragraph styles is remapped; null entries are skipped.
        /// </summary>
        private void ApplyParagraphStyles(ParagraphStyleCollection styles, bool darkTheme)
        {
            foreach (var style in styles)
            {
                if (style is not null)
                    style.ForeColor = GetColorOrDefault(style.ForeColor, darkTheme);
            }
        }

        /// <summary>
        /// Character styles get both background and foreground remapped; the repeated null check
        /// guards each assignment.
        /// </summary>
        private static void ApplyCharacterStyles(CharacterStyleCollection styles, bool darkTheme)
        {
            foreach (var style in styles)
            {
                if (style is not null)
                    style.BackColor = GetColorOrDefault(style.BackColor, darkTheme);
                if (style is not null)
                    style.ForeColor = GetColorOrDefault(style.ForeColor, darkTheme);
            }
        }

        private static void ApplyDefaultCharacterStyles(CharacterPropertiesBase style, bool darkTheme)
        {
            if (style is not null)
                style.BackColor = GetColorOrDefault(style.BackColor, darkTheme);
            if (style is not null)
                style.ForeColor = GetColorOrDefault(style.ForeColor, darkTheme);
        }

        private void ApplyThemeStyle(IDocumentTheme docTheme, bool darkTheme)
        {
        }

        /// <summary>
        /// Only the background of the default paragraph properties is remapped.
        /// </summary>
        private void ApplyDefaultParagraphStyles(ParagraphPropertiesBase style, bool darkTheme)
        {
            if (style is not null)
                style.BackColor = GetColorOrDefault(style.BackColor, darkTheme);
        }


        /// <summary>
        /// Order matters: the exact color 0xFFDADADA becomes black for both themes before any other
        /// check. A null input compares unequal to it and comes back unchanged, as does any color
        /// with alpha 0; every other color goes through ColorHelper.GetThemedColor with the theme
        /// flag.
        /// </summary>
        private static Color? GetColorOrDefault(Color? c, bool darkTheme)
        {
            if (c == Color.FromArgb(0xff, 0xda, 0xda, 0xda))
                return Color.Black;
            if (c is null || c.Value.A == 0)
                return c;
            return darkTheme ? GetDarkColor(c.Value) : GetLightColor(c.Value);
        }

        private static Color GetDarkColor(Color c) => ColorHelper.GetThemedColor(c, true);
        private static Color GetLightColor(Color c) => ColorHelper.GetThemedColor(c, false);

        /// <summary>
        /// Loads content into a temporary server that keeps the document's own fonts, uses Segoe UI
        /// as the default font and embeds images in HTML export. When the global
        /// StaticProperties.IsDarkTheme is true, a dark pass runs first on the still empty
        /// document; the final pass uses the DarkTheme argument and its HTML is returned.
        /// </summary>
        public static string ConvertToTheme(bool DarkTheme, string content, DocumentFormat format)
        {

            using (var server = new RichEditDocumentServer())
            {
                var themeConverter = new ThemeConverter();
                server.Options.Behavior.FontSource = RichEditBaseValueSource.Document;
                server.Document.DefaultCharacterProperties.FontName = "Segoe UI";
                server.Options.Export.Html.EmbedImages = true;
                if (StaticProperties.IsDarkTheme == true)
                {
                    themeConverter.ApplyTheme(server.Document, true);
                }

                // HTML replaces the whole document, while plain text and RTF are appended; any
                // other format throws ArgumentOutOfRangeException before the final pass.
                if (format == DocumentFormat.Html)
                    server.Document.HtmlText = content;
                else if (format == DocumentFormat.PlainText)
                    server.Document.AppendText(content);
                else if (format == DocumentFormat.Rtf)
                    server.Document.AppendRtfText(content);
                else
                    throw new ArgumentOutOfRangeException(nameof(format), "Für das von Ihnen gewählte Format gibt es keinen Converter");

                return themeConverter.ApplyTheme(server.Document, DarkTheme);
            }
        }

        public static void ConvertToTheme(bool darkTheme, Document doc)
        {
            doc.BeginUpdate();

            var converter = new ThemeConverter();
            converter.ApplyTheme(doc, darkTheme);

            doc.EndUpdate();
        }

        /// <summary>
        /// Diese Methode setzt die Textfarben eines Documents zurück.
        /// </summary>
        public static void ApplyThemeToDocument(Document document, bool darkmode)
        {
            // Unlike ApplyTheme, only the default foreground, the per-run foreground and the
            // character styles are touched; paragraph styles and the default background keep their
            // colors.
            document.BeginUpdate();
            document.DefaultCharacterProperties.ForeColor = null;
            ApplyByIterator(document, darkmode);
            ApplyCharacterStyles(document.CharacterStyles, darkmode);
            document.EndUpdate();
        }

        public static void ConvertToDarkMode(Document document)
        {
            // Reads the theme's foreground brush from the application resources; FindResource
            // throws when the key is missing, and the cast throws when the resource is not a
            // SolidColorBrush.
            var test = Application.Current.FindResource(new LWKeyExtension("Theme.Foreground"));
            var color = (SolidColorBrush)test;

            // The brush's alpha is dropped, so the resulting color is always opaque.
            var llColor = Color.FromArgb(color.Color.R, color.Color.G, color.Color.B);

            // Text runs are gathered into a list before any change, so the edits do not run while
            // the iterator is walking the document.
            var iterator = new DocumentIterator(document, false);
            var list = new List<DocumentText>();
            while (iterator.MoveNext())
            {
                if (iterator.Current is DocumentText dt)
                    list.Add(dt);
            }

            document.BeginUpdate();

            try
            {
                document.DefaultCharacterProperties.ForeColor = llColor;

                // Only runs whose own color is opaque black are recolored, compared by ARGB value
                // because System.Drawing.Color equality also compares the named state; runs whose
                // ForeColor is null are not matched here.
                foreach (var text in list.Where(x => x.TextProperties.ForeColor is Color fc && fc.ToArgb() == Color.Black.ToArgb()))
                {
                    var range = document.CreateRange(text.Position, text.Length);
                    var cp = document.BeginUpdateCharacters(range);
                    cp.ForeColor = llColor;
                    document.EndUpdateCharacters(cp);
                }
            }
            finally
            {
                document.EndUpdate();
            }
        }

        /// <summary>
        /// Methode zum Umwandeln von Dokumenten zum hell-weissem Modus.
        /// </summary>
        /// <param name="document">Dokument welches in einen hellen Modus umgewandelt werden soll.</param>
        /// <returns>Ein hell-weisses HTML-String.</returns>
        public static string ConvertToWhiteMode(Document document)
        {
            // Works on a copy made through RTF in a temporary server, so the passed document keeps
            // its colors. Each text run's foreground goes through GetColorOrDefault with the light
            // flag, and its background is cleared.
            using (RichEditDocumentServer server = new RichEditDocumentServer())
            {
                server.RtfText = document.RtfText;
                var doc = server.Document;
                doc.BeginUpdate();
                var iterator = new DocumentIterator(doc, false);
                var list = new List<object>();
                while (iterator.MoveNext())
                {
                    list.Add(iterator.Current);
                }

                try
                {
                    foreach (var text in list.OfType<DocumentText>())
                    {
                        var cp = doc.BeginUpdateCharacters(text.Position, text.Length);
                        cp.ForeColor = GetColorOrDefault(cp.ForeColor, false); // Convert white text to black because most of text unformated comes from dark themes
                        cp.BackColor = null;
                        doc.EndUpdateCharacters(cp);
                    }
                }
                finally
                {
                    doc.EndUpdate();
                }
                // CSS is written as inline style attributes and images are embedded, so the
                // returned HTML holds its formatting and pictures itself.
                var options = new HtmlDocumentExporterOptions
                {
                    CssPropertiesExportType = CssPropertiesExportType.Style,
                    EmbedImages = true
                };
                return server.Document.GetHtmlText(doc.Range, new CustomUriProvider(), options);
            }
        }
    }
}
