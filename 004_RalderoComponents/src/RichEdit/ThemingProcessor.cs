/*
 * Collects deferred color fixes for a rich-edit document. Each Process overload checks the colors
 * of a paragraph or text run at a position, and for each color that
 * ColorReplacementList.IsColorToProceed accepts, registers a callback in the editor's
 * ColorReplacements under that color. The callbacks do nothing here; when the list invokes one, it
 * reopens the same position and swaps the color for Editor.GetColorPendant, using the invert flag
 * given at construction.
 */
using System;
using System.Drawing;

using DevExpress.XtraRichEdit.API.Native;

using Raldero.Components.SpreadsheetControl;

namespace Raldero.Components.RichEdit
{
    /// <summary>
    /// DevExpress.Xpf.Office doesn't allow dynamic theming
    /// So we'll do it by ourself
    /// This is only addressing colormanaged properties
    /// Not considering named styles
    /// </summary>
    public class ThemingProcessor
    {
        /// <summary>
        /// Color replacements of pending document
        /// </summary>
        private readonly ColorReplacementList ColorReplacements;

        /// <summary>
        /// Pending document
        /// </summary>
        private readonly Document Document;

        /// <summary>
        /// Assigned editor
        /// </summary>
        private readonly RichEditControl Editor;

        /// <summary>
        /// Theme inverted?
        /// </summary>
        private readonly bool invert;

        /// <summary>
        /// Document and replacement list are taken from the control once, so every callback
        /// registered later edits that document and is stored in that list.
        /// </summary>
        public ThemingProcessor(RichEditControl control, bool invert)
        {
            Editor = control;
            Document = control.Document;
            ColorReplacements = control.ColorReplacements;
            this.invert = invert;
        }

        #region Paragraphs

        /// <summary>
        /// Registers at most one callback, for the paragraph back color; the paragraph is looked up
        /// again from position when the callback runs, not now.
        /// </summary>
        public void Process(int position, ReadOnlyParagraphProperties item)
        {
            if (ColorReplacementList.IsColorToProceed(item.BackColor))
                ColorReplacements.Add(item.BackColor, c =>
                {
                    ParagraphProperties range = Document.BeginUpdateParagraphs(
                        Document.Paragraphs.Get(Document.CreatePosition(position)).Range);
                    // Replaced only while the paragraph still carries the color c handed to the
                    // callback, so a paragraph with another color is left alone;
                    // EndUpdateParagraphs runs either way and closes the update opened above.
                    if (c == range.BackColor)
                        range.BackColor = Editor.GetColorPendant(c, invert);
                    Document.EndUpdateParagraphs(range);
                });
        }

        #endregion

        #region CharacterProperties

        /// <summary>
        /// Registers up to four independent callbacks for one text run, one per color kind (back,
        /// fore, highlight, underline); each captures position and length and rebuilds the range
        /// from them when invoked.
        /// </summary>
        public void Process(int position, int length, ReadOnlyTextProperties item)
        {
            if (ColorReplacementList.IsColorToProceed(item.BackColor))
                ColorReplacements.Add(item.BackColor, c =>
                {
                    CharacterProperties range = Document.BeginUpdateCharacters(
                        Document.CreateRange(position, length));
                    // Same guard as for paragraphs: only a range whose current back color equals c
                    // is swapped, and the Begin/EndUpdateCharacters pair is always closed.
                    if (c == range.BackColor)
                        range.BackColor = Editor.GetColorPendant(c, invert);
                    Document.EndUpdateCharacters(range);
                });

            if (ColorReplacementList.IsColorToProceed(item.ForeColor))
                ColorReplacements.Add(item.ForeColor, c =>
                {
                    CharacterProperties range = Document.BeginUpdateCharacters(
                        Document.CreateRange(position, length));
                    // Each block compares and assigns one property, so a further color kind needs
                    // its own block, with that property in both places.
                    if (c == range.ForeColor)
                        range.ForeColor = Editor.GetColorPendant(c, invert);
                    Document.EndUpdateCharacters(range);
                });

            if (ColorReplacementList.IsColorToProceed(item.HighlightColor))
                ColorReplacements.Add(item.HighlightColor, c =>
                {
                    CharacterProperties range = Document.BeginUpdateCharacters(
                        Document.CreateRange(position, length));
                    if (c == range.HighlightColor)
                        range.HighlightColor = Editor.GetColorPendant(c, invert);
                    Document.EndUpdateCharacters(range);
                });

            if (ColorReplacementList.IsColorToProceed(item.UnderlineColor))
                ColorReplacements.Add(item.UnderlineColor, c =>
                {
                    CharacterProperties range = Document.BeginUpdateCharacters(
                        Document.CreateRange(position, length));
                    if (c == range.UnderlineColor)
                        range.UnderlineColor = Editor.GetColorPendant(c, invert);
                    Document.EndUpdateCharacters(range);
                });
        }

        #endregion

        #region CellBorders

        public void Process(int position, ReadOnlyTableCellBorderProperties item)
        {
        }

        #endregion
    }
}
