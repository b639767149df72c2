/*
 * Records where a repeating participant block sits in a spreadsheet template. HeadRange is the
 * area of one record, ContentRanges are the areas that rows can be filled into, and BreakRanges
 * the areas between them. ContentItems maps template content items to their cells. A table counts
 * as complete once it has both a begin item, from the constructor, and an end item, from Complete.
 * TnTableCollection.CreateIndexRowMappings then fills IndexArray from these ranges.
 */
using DevExpress.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Library.Templates
{
    /// <summary>
    /// Speichert Verarbeitungsinformationen zu Vorlagentabellen (vorwiegend Tn-Tabellen)
    /// </summary>
    public class TnTable
    {
        #region Felder
        /// <summary>
        /// Der Bereich, der sich unter der Kopfzeile befindet, der frei verfügbar ist.
        /// </summary>
        public CellRange HeadRange;
        /// <summary>
        /// Backing field for LastBreakRange, written only through AddBreakRange.
        /// </summary>
        private CellRange _LastBreakRange;

        /// <summary>
        /// Declared as IEnumerable but holding Lists; AddRange and AddBreakRange cast back to List,
        /// so assigning another collection type makes those casts yield null and the adds throw.
        /// </summary>
        public IEnumerable<CellRange> ContentRanges = new List<CellRange>();
        public IEnumerable<CellRange> BreakRanges = new List<CellRange>();
        /// <summary>
        /// One entry per tokenizer ID, pairing the row offset inside a content range with that
        /// range.
        /// </summary>
        internal (int rowIndex, CellRange range)[] IndexArray;
        #endregion

        #region Props
        /// <summary>
        /// Inhaltsobjekte, denen die Bereiche zugewiesen sind
        /// </summary>
        public Dictionary<TemplateContentViewModel, List<CellRange>> ContentItems { get; set; } = new Dictionary<TemplateContentViewModel, List<CellRange>>();
        #endregion

        #region Konstruktoren
        public TnTable(TemplateContentViewModel BeginContentItem, CellRange InitialRange, string Name)
        {
            this.BeginContentItem = BeginContentItem;
            this.HeadRange = InitialRange;
            this.Name = Name;

            
        }
        #endregion

        #region Eigenschaften

        public string Name
        {
            get;
            private set;
        }

        public TemplateContentViewModel BeginContentItem
        {
            get;
            set;
        }
        public TemplateContentViewModel EndContentItem
        {
            get;
            set;
        }

        #endregion

        #region Methoden
        /// <summary>
        /// Fügt einem Inhaltsobjekt einen Bereich zu. (Der Bereich wird beim od. nach dem Löschen bzw. zum Ausfüllen der vorhandenen Zeilen im EinzelTn-Bereich genutzt.)
        /// </summary>
        public void AddOrUpdateContent(TemplateContentViewModel ContentItem, DevExpress.Spreadsheet.CellRange[] Range)
        {
            // Creates an empty list for an item on first use; later calls append, and duplicate
            // ranges are kept.
            if(!ContentItems.ContainsKey(ContentItem))
            {
                ContentItems.Add(ContentItem, new List<CellRange>());
            }
            ContentItems[ContentItem].AddRange(Range);

        }

        public void AddRange(DevExpress.Spreadsheet.CellRange Range)
        {
            (ContentRanges as List<CellRange>).Add(Range);
        }
        public void AddBreakRange(DevExpress.Spreadsheet.CellRange Range)
        {
            (BreakRanges as List<CellRange>).Add(Range);
            LastBreakRange = Range;
        }

        public bool HasRange
        {
            get
            {
                return ContentRanges.Count() > 0;
            }
        }
        public bool HasContent
        {
            get
            {
                return ContentItems.Count > 0;
            }
        }


        public bool IsCompleted
        {
            get
            {
                // Both ends must be set; a table only begun is still open.
                return EndContentItem is not null && BeginContentItem is not null;
            }
        }
        public int MaxContentRows
        {
            get
            {
                // Total content rows divided by the rows of one record and rounded; for example,
                // ranges of 10 and 5 rows with a 3-row head give 15 / 3 = 5 records. Math.Round
                // rounds halves to even, so 5 / 2 = 2.5 becomes 2.
                return (int)Math.Round((double)ContentRanges.Sum(x => x.RowCount) / (double)HeadRange.RowCount);
            }
        }
        #endregion

        public CellRange LastBreakRange
        {
            get
            {
                return _LastBreakRange;
            }
            private set 
            {
                _LastBreakRange = value;
            }
        }
        /// <summary>
        /// Sets the end item, which makes IsCompleted true as long as a begin item is set.
        /// </summary>
        internal void Complete(TemplateContentViewModel EndContentItem)
        {
            this.EndContentItem = EndContentItem;
        }
    }
}
