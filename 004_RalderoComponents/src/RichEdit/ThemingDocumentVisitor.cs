/*
 * Walks document elements and hands the color-relevant ones to a ThemingProcessor built from the
 * editor and the invert flag. Text runs and the marks treated like text pass their position,
 * length and text properties, paragraph starts pass paragraph properties, and table cell borders
 * pass border properties. Footnote and endnote references, empty references and check boxes pass a
 * length of 0. Every other element type overridden here has an empty body, so it is ignored.
 */
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace Raldero.Components.RichEdit
{
    public class ThemingDocumentVisitor : DocumentVisitorBase
    {
        /// <summary>
        /// Created once in the constructor and exposed to callers of the visitor.
        /// </summary>
        public readonly ThemingProcessor Processor;

        public ThemingDocumentVisitor(RichEditControl editor, bool invert)
        {
            Processor = new ThemingProcessor(editor, invert);
        }

        public override void Visit(DocumentTextBox item)
        {
        }

        public override void Visit(DocumentPicture item)
        {
        }

        public override void Visit(DocumentHyperlinkStart item)
        {
        }

        public override void Visit(DocumentHyperlinkEnd item)
        {
        }

        public override void Visit(DocumentRangePermissionStart item)
        {
        }

        public override void Visit(DocumentRangePermissionEnd item)
        {
        }

        public override void Visit(DocumentSectionStart item)
        {
        }

        public override void Visit(DocumentCommentEnd item)
        {
        }

        public override void Visit(DocumentFieldCodeStart item)
        {
        }

        public override void Visit(DocumentFieldCodeEnd item)
        {
        }

        public override void Visit(DocumentFieldResultEnd item)
        {
        }

        public override void Visit(DocumentBookmarkStart item)
        {
        }

        public override void Visit(DocumentBookmarkEnd item)
        {
        }

        public override void Visit(DocumentCommentStart item)
        {
        }

        public override void Visit(DocumentInlinePicture item)
        {
        }

        public override void Visit(DocumentText item)
        {
            Processor.Process(item.Position, item.Length, item.TextProperties);
        }

        public override void Visit(DocumentParagraphStart item)
        {
            Processor.Process(item.Position, item.ParagraphProperties);
        }
        /// <summary>
        /// The cast selects the Visit(DocumentText) overload, so the paragraph end is handled as a
        /// text run; calling Visit(item) without it would select this method again and recurse
        /// endlessly.
        /// </summary>
        public override void Visit(DocumentParagraphEnd item)
        {
            Visit((DocumentText)item);
        }

        public override void Visit(DocumentSectionEnd item)
        {
            Visit((DocumentText)item);
        }

        public override void Visit(DocumentTableCellBorder item)
        {
            Processor.Process(item.Position, item.TableCellBorderProperties);
        }

        /// <summary>
        /// Custom endnote and footnote marks, like section ends, go through the same cast and are
        /// handled as text runs.
        /// </summary>
        public override void Visit(DocumentEndnoteCustomMark item)
        {
            Visit((DocumentText)item);
        }

        public override void Visit(DocumentEndnoteEmptyReference item)
        {
            // A length of 0 is passed here, unlike text runs, which pass their own length.
            Processor.Process(item.Position, 0, item.TextProperties);
        }

        public override void Visit(DocumentFootnoteCustomMark item)
        {
            Visit((DocumentText)item);
        }

        public override void Visit(DocumentCheckBox item)
        {
            Processor.Process(item.Position, 0, item.TextProperties);
        }

        public override void Visit(DocumentFootnoteReference item)
        {
            Processor.Process(item.Position, 0, item.TextProperties);
        }

        public override void Visit(DocumentEndnoteReference item)
        {
            Processor.Process(item.Position, 0, item.TextProperties);
        }

        public override void Visit(DocumentFootnoteEmptyReference item)
        {
            Processor.Process(item.Position, 0, item.TextProperties);
        }
    }
}
