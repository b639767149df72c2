/*
 * Describes one table for the generic AtomicDBTable base. The table name and key column go to the
 * base constructor. The overrides return SQL text for three things: finding one row, the insert
 * column list and the matching insert values. A row is found by its ID when that is known,
 * otherwise by the four other fields together.
 */
namespace Priletra.life.data.Extensions.AtomicDBValues
{
    public class AtomicDBTableZielvereinbarungenAufgaben : AtomicDBTable<AtomicDBTableZielvereinbarungenAufgaben.AufgabenID>
    {
        public class AufgabenID
        {
            /// <summary>
            /// When set, ID alone identifies the row. The other fields are used only while it is
            /// null.
            /// </summary>
            public int? ID;
            public int ZielVereinbarungsID;
            public int? BasiskompetenzID;
            public int Ausfuehrender;
            public int? AlternativeID;
        }

        // REM : Konstruktor
        public AtomicDBTableZielvereinbarungenAufgaben()
            : base("[ZALLELIO].[ZielvereinbarungenAufgaben]", "[ID]") { }

        // REM : Generierung von WHERE-Statements - muss auf jeden Fall implementiert werden
        protected override string WhereUnique(AufgabenID UniqueValue)
        {
            // Null nullable fields become IS NULL, because = NULL never matches in SQL. Example:
            // no ID, agreement 5, no competence, executor 3 and alternative 7 give
            // [ZielvereinbarungID] = 5 AND [BasiskompetenzID] IS NULL AND [Ausfuehrender] = 3 AND
            // [AlternativeID] = 7.
            return UniqueValue.ID.HasValue
                       ? "[ID] = " + UniqueValue.ID
                       : "[ZielvereinbarungID] = " + UniqueValue.ZielVereinbarungsID + " AND [BasiskompetenzID] " + (UniqueValue.BasiskompetenzID.HasValue ? ("= " + UniqueValue.BasiskompetenzID) : "IS NULL") +
                         " AND [Ausfuehrender] = " + UniqueValue.Ausfuehrender + " AND [AlternativeID] " + (UniqueValue.AlternativeID.HasValue ? ("= " + UniqueValue.AlternativeID) : "IS NULL");
        }

        // REM : Override-Properties
        public override bool HasTechdaten { get { return true; } }

        protected override string NewEntrySelect
        {
            get
            {
                return "[ZielvereinbarungID] "
                       + ",[BasiskompetenzID]"
                       + ", [Ausfuehrender]"
                       + ", [AlternativeID] "
                       + ",[TechDatenErstelltDatum] "
                       + ",[TechDatenErstelltUser] "
                       + ",[TechDatenGeloescht] "
                       + ",[TechDatenArchiviert]";
            }
        }

        protected override string NewEntryValues(string DateParameter, string UserParameter, AufgabenID UniqueValue)
        {
            // Values follow the column order of NewEntrySelect. Missing IDs become the literal
            // NULL, and the last two columns, TechDatenGeloescht and TechDatenArchiviert, start at
            // 0.
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, 0, 0",
                                 UniqueValue.ZielVereinbarungsID,
                                 UniqueValue.BasiskompetenzID?.ToString() ?? "NULL",
                                 UniqueValue.Ausfuehrender,
                                 UniqueValue.AlternativeID?.ToString() ?? "NULL",
                                 DateParameter,
                                 UserParameter);
        }
    }
}
