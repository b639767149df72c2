/*
 * Describes database tables for reading and writing single values. Each AtomicDBTable<T> carries a
 * table name and an ID column. From a key of type T it produces the WHERE clause that finds the
 * row, plus the column and value lists used to insert it. Derived types override the protected
 * virtual parts per table, and AtomicDBValue reaches them through the internal Get wrappers. The
 * non-generic class holds shared instances.
 */
namespace Priletra.life.data.Extensions.AtomicDBValues
{
    public class AtomicDBTable<T>
    {
        private string _Tablename;
        private string _IDName;

        public virtual string Tablename { get { return _Tablename; } }
        public virtual string IDName { get { return _IDName; } }
        public virtual string IDType { get { return "int"; } }
        public virtual bool HasTechdaten { get { return false; } }

        protected virtual string NewEntrySelect { get { return IDName; } }
        /// <summary>
        /// Without tech columns a new row holds only the key, so the date and user arguments are
        /// ignored here.
        /// </summary>
        protected virtual string NewEntryValues(string DateParameter, string UserParameter, T UniqueValue)
        {
            return string.Format("{0}", UniqueValue);
        }
        /// <summary>
        /// Default key match: IDName "[ID]" and value 12 give "[ID] = 12", with the value formatted
        /// straight into the text.
        /// </summary>
        protected virtual string WhereUnique(T UniqueValue)
        {
            return string.Format("{0} = {1}", IDName, UniqueValue);
        }

        internal string GetWhereUniqe(T UniqueValue)
        {
            return WhereUnique(UniqueValue);
        }
        internal string GetNewEntrySelect { get { return NewEntrySelect; } }
        internal string GetNewEntryValues(string DateParameter, string UserParameter, T UniqueValue)
        {
            return NewEntryValues(DateParameter, UserParameter, UniqueValue);
        }
        internal string GetNewEntryValues(T UniqueValue)
        {
            return NewEntryValues(null, null, UniqueValue);
        }

        public AtomicDBTable(string Tablename, string IDName)
        {
            this._Tablename = Tablename;
            this._IDName = IDName;
        }

    }

    public class AtomicDBTable
    {
        public AtomicDBTable()
        {
        }

        /// <summary>
        /// Massnahmeergebnisse is keyed by its [TeilnahmeverlaufID] column, not by [ID].
        /// </summary>
        public static AtomicDBTable<int> Massnahmeergebnisse = new AtomicDBTableWithTechDaten<int>("[ZALLELIO].[Massnahmeergebnisse]", "[TeilnahmeverlaufID]");
        public static AtomicDBTable<int> Zielvereinbarungen = new AtomicDBTableWithTechDaten<int>("[ZALLELIO].[Zielvereinbarungen]", "[ID]");
        public static AtomicDBTableZielvereinbarungenInhalte ZielvereinbarungenInhalte = new AtomicDBTableZielvereinbarungenInhalte();
        public static AtomicDBTableZielvereinbarungenFoerderbedarf ZielvereinbarungenFoerderbedarf = new AtomicDBTableZielvereinbarungenFoerderbedarf();
        public static AtomicDBTableZielvereinbarungenAufgaben ZielvereinbarungenAufgaben = new AtomicDBTableZielvereinbarungenAufgaben();
    }
}
