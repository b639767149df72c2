// Stand-in for Aspose.Words.Tables: tables, rows and cells of a .docx.
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Tables
{
    public class Table : CompositeNode
    {
        internal Table(Document doc, W.Table element) : base(doc, element) { }

        public override NodeType NodeType => NodeType.Table;

        /// <summary>
        /// In Aspose.Words this property is a RowCollection with Count and an indexer; in this stub
        /// it is a plain enumeration of the table's direct child rows, which is read again on each
        /// use.
        /// </summary>
        public IEnumerable<Row> Rows => GetChildNodes(NodeType.Row, false).OfType<Row>();

        public Row FirstRow => Rows.FirstOrDefault();

        public Row LastRow => Rows.LastOrDefault();
    }

    public class Row : CompositeNode
    {
        internal Row(Document doc, W.TableRow element) : base(doc, element) { }

        public override NodeType NodeType => NodeType.Row;

        public IEnumerable<Cell> Cells => GetChildNodes(NodeType.Cell, false).OfType<Cell>();

        public Table ParentTable => (Table)ParentNode;
    }

    public class Cell : CompositeNode
    {
        public Cell(Document doc) : this(doc, new W.TableCell()) { }

        internal Cell(Document doc, W.TableCell element) : base(doc, element) { }

        public override NodeType NodeType => NodeType.Cell;

        public CellParagraphs Paragraphs => new(this);

        public Row ParentRow => (Row)ParentNode;
    }

    public class CellParagraphs : IEnumerable<Paragraph>
    {
        private readonly Cell _cell;

        internal CellParagraphs(Cell cell) { _cell = cell; }

        private IEnumerable<Paragraph> Items => _cell.GetChildNodes(NodeType.Paragraph, false).OfType<Paragraph>();

        public int Count => Items.Count();

        public Paragraph this[int index] => Items.ElementAt(index);

        public void Add(Paragraph paragraph) => _cell.AppendChild(paragraph);

        public IEnumerator<Paragraph> GetEnumerator() => Items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
