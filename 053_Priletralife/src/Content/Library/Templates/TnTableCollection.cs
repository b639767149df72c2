using DevExpress.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Library.Templates
{
    /// <summary>
    /// Speichert Verarbeitungsinformationen zu Vorlagentabellen (vorwiegend Tn-Tabellen)
    /// </summary>
    public class TnTableCollection
    :List<TnTable>
    {

        #region Felder
        #endregion
        #region Props
        #endregion


        /// <summary>
        /// Objekte, die vor der Tabelle liegen (z.B. jeweils die des erstens Datensatzes, 
        /// welche dann nach unten kopiert werden müssen
        /// </summary>
        public List<TemplateContentViewModel> MetaDataContentItems = new List<TemplateContentViewModel>();
        public int ColumnCellCount;

        #region Methoden

        internal TnTable Create(TemplateContentViewModel BeginContentItem, DevExpress.Spreadsheet.CellRange InitialRange, string Name)
        {
            TnTable oTnTable = new TnTable(BeginContentItem, InitialRange, Name);
            Add(oTnTable);
            return oTnTable;
        }

        public TnTable this[string Name]
        {
            get
            {
                // Names are compared without case. SingleOrDefault throws if two tables differ
                // only in case.
                return this.SingleOrDefault(x => string.Compare(x.Name,Name,true) == 0);
            }
        }

        public bool Contains(string Name)
        {
            return this.Any(x => string.Compare(x.Name, Name, true) == 0);
        }


        public bool HasTnTable
        {
            get
            {
                return this.Count > 0;
            }
        }
        public bool HasContent
        {
            get
            {
                return this.Any(x => x.HasContent);
            }
        }

        public IEnumerable<TemplateContentViewModel> GetContent()
        {
            // Tables sharing the same content item yield it more than once.
            return this.SelectMany(x => x.ContentItems).Select(x => x.Key).ToArray();
        }

        internal void AddMetaDataContent(TemplateContentViewModel contentItem)
        {
            MetaDataContentItems.Add(contentItem);
        }

        #endregion

        /// <summary>
        /// N::1-Zuordnung pro TN-Tabelle.
        /// Wird benötigt, wenn es nicht garantiert ist, dass alle Zeilenbereiche die gleichen Zeilenanzahlen haben
        /// oder z.B. die Index-Zeile nicht bei allen Inhaltseinheiten verwendet wird.
        /// </summary>
        public void CreateIndexRowMappings(int[] TokenizerIDs)
        {
            // Each tokenizer ID is mapped to the content range holding its record and to its row
            // offset within that range.
            foreach (TnTable oTnTable in this)
            {
                var rangeCollectionBuffer = oTnTable.ContentRanges.ToList();
                oTnTable.IndexArray = new (int rowIndex, CellRange range)[TokenizerIDs.Length];

                int tableIndex = 0;
                // A table without content ranges has no first range; mapping any ID into it
                // throws.
                var thisrange = rangeCollectionBuffer.ElementAtOrDefault(tableIndex);
                int cellIndex = 0;
                // Counting starts at the head's top row, so the first range is taken to begin
                // where the head does.
                int thisCellStart = oTnTable.HeadRange.TopRowIndex;

                for(int i = 0; i < TokenizerIDs.Length; i++)
                {


                    // When the next record would start below the current range, it moves to the
                    // next range and restarts the offset. For example, with 2-row records in a
                    // range covering rows 0 to 3, records land at offsets 0 and 2, and the third
                    // moves on. More IDs than the ranges can hold throws.
                    if (thisrange.BottomRowIndex < thisCellStart)
                    {
                        tableIndex += 1;
                        thisrange = rangeCollectionBuffer[tableIndex];
                        cellIndex = 0;
                        thisCellStart = thisrange.TopRowIndex;
                    }
                    oTnTable.IndexArray[i] = (cellIndex, thisrange);
                    cellIndex += oTnTable.HeadRange.RowCount;
                    thisCellStart += oTnTable.HeadRange.RowCount;

                }



            }


        }

    }
}
