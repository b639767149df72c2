/*
 * Keeps one column value of one database row in memory and writes it back only when the row in the
 * database still holds the value the edit was based on. Table descriptors supply the table name,
 * the key column and a WHERE clause for a composite unique key, plus the columns and literals for
 * a new row. A value object turns these into fixed SQL text once at creation: a load, an upsert, a
 * plain insert and a delete. Save and DeleteEntry run that SQL under a per-object lock and compare
 * the value read back with the value sent, returning false on a mismatch. OverrideDBChange,
 * AcceptDBChange and ReverseDBChange then settle such a mismatch.
 */
using System.Collections.Concurrent;
using System.Data.Common;
using NLog;
using System.Runtime.CompilerServices;
using System.Threading;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Priletra.life.Managers.Data.AtomicDBValues
{
    /// <summary>
    /// Holds shared table descriptors as static fields, so every value object built on the same
    /// table uses the same instance.
    /// </summary>
    public class AtomicDBTable
    {
        public AtomicDBTable()
        {

        }

        /// <summary>
        /// Rows are found by the int value in [TeilnahmeverlaufID]; the key is written into the SQL
        /// as a literal through its ToString.
        /// </summary>
        public static AtomicDBTable<int> Massnahmeergebnisse = new AtomicDBTableWithTechDaten<int>("[ZALLELIO].[Massnahmeergebnisse]", "[TeilnahmeverlaufID]");
        public static AtomicDBTable<int> Zielvereinbarungen = new AtomicDBTableWithTechDaten<int>("[ZALLELIO].[Zielvereinbarungen]", "[ID]");
        public static AtomicDBTableZielvereinbarungenInhalte ZielvereinbarungenInhalte = new AtomicDBTableZielvereinbarungenInhalte();
        public static AtomicDBTableZielvereinbarungenFoerderbedarf ZielvereinbarungenFoerderbedarf = new AtomicDBTableZielvereinbarungenFoerderbedarf();
        public static AtomicDBTableZielvereinbarungenAufgaben ZielvereinbarungenAufgaben = new AtomicDBTableZielvereinbarungenAufgaben();
    }

    /// <summary>
    /// Descriptor for a table keyed by one column that also carries the TechDaten audit columns; a
    /// new row gets its key, its creation date and user, and 0 for both deleted and archived.
    /// </summary>
    public class AtomicDBTableWithTechDaten<T> : AtomicDBTable<T>
    {
        public override bool HasTechdaten { get => true; }
        protected override string NewEntrySelect => $"{IDName} ,[TechDatenErstelltDatum] ,[TechDatenErstelltUser] ,[TechDatenGeloescht] ,[TechDatenArchiviert]";

        protected override string NewEntryValues(string DateParameter, string UserParameter, T IDValue)
        {
            //ID, Zeit, Benutzer, Status, Archiv
            return $"{IDValue}, {DateParameter}, {UserParameter}, 0, 0";
        }

        public AtomicDBTableWithTechDaten(string Tablename, string IDName) : base(Tablename, IDName)
        {
        }
    }

    /// <summary>
    /// Descriptor for task rows that are found either by their own ID or by the combination of
    /// agreement, base competence, executor and alternative.
    /// </summary>
    public class AtomicDBTableZielvereinbarungenAufgaben : AtomicDBTable<AtomicDBTableZielvereinbarungenAufgaben.AufgabenID>
    {
        /// <summary>
        /// Key for a task row; when ID is null the other four fields identify the row, and the two
        /// other nullable fields may be null as part of that key.
        /// </summary>
        public class AufgabenID
        {
            public int? ID;
            public int ZielVereinbarungsID;
            public int? BasiskompetenzID;
            public int Ausfuehrender;
            public int? AlternativeID;
        }

        public override bool HasTechdaten { get => true; }
        /// <summary>
        /// Lists only the four key columns and the TechDaten columns, so a new row gets its [ID]
        /// from the database rather than from this key.
        /// </summary>
        protected override string NewEntrySelect => $"[ZielvereinbarungID] ,[BasiskompetenzID], [Ausfuehrender], [AlternativeID] ,[TechDatenErstelltDatum] ,[TechDatenErstelltUser] ,[TechDatenGeloescht] ,[TechDatenArchiviert]";

        protected override string NewEntryValues(string DateParameter, string UserParameter, AufgabenID UniqueValue)
        {
            // A null nullable key becomes the SQL keyword NULL; otherwise its ToString output is
            // inserted as a literal.
            var basiskompetenzid = UniqueValue.BasiskompetenzID == null ? "NULL" : UniqueValue.BasiskompetenzID.ToString();
            var alternativeid = UniqueValue.AlternativeID == null ? "NULL" : UniqueValue.AlternativeID.ToString();

            return $"{UniqueValue.ZielVereinbarungsID}, {basiskompetenzid}, {UniqueValue.Ausfuehrender}, {alternativeid}, {DateParameter}, {UserParameter}, 0, 0";
        }
        public AtomicDBTableZielvereinbarungenAufgaben() : base("[ZALLELIO].[ZielvereinbarungenAufgaben]", "[ID]")
        {
        }

        /// <summary>
        /// Separate branches are needed because "= NULL" never matches in SQL; a null part must be
        /// tested with IS NULL. Example: ID null, BasiskompetenzID null, AlternativeID 7 gives "...
        /// [BasiskompetenzID] IS NULL ... [AlternativeID] = 7".
        /// </summary>
        protected override string WhereUnique(AufgabenID UniqueValue)
        {
            // A known ID takes precedence and makes the other fields irrelevant for finding the
            // row.
            if (UniqueValue.ID == null)
            {
                if (UniqueValue.BasiskompetenzID == null)
                {
                    if (UniqueValue.AlternativeID == null)
                        return $"[ZielvereinbarungID] = {UniqueValue.ZielVereinbarungsID} AND [BasiskompetenzID] IS NULL AND [Ausfuehrender] = {UniqueValue.Ausfuehrender} AND [AlternativeID] IS NULL";
                    else
                        return $"[ZielvereinbarungID] = {UniqueValue.ZielVereinbarungsID} AND [BasiskompetenzID] IS NULL AND [Ausfuehrender] = {UniqueValue.Ausfuehrender} AND [AlternativeID] = {UniqueValue.AlternativeID}";
                }
                else
                {
                    if (UniqueValue.AlternativeID == null)
                        return $"[ZielvereinbarungID] = {UniqueValue.ZielVereinbarungsID} AND [BasiskompetenzID] = {UniqueValue.BasiskompetenzID} AND [Ausfuehrender] = {UniqueValue.Ausfuehrender} AND [AlternativeID] IS NULL";
                    else
                        return $"[ZielvereinbarungID] = {UniqueValue.ZielVereinbarungsID} AND [BasiskompetenzID] = {UniqueValue.BasiskompetenzID} AND [Ausfuehrender] = {UniqueValue.Ausfuehrender} AND [AlternativeID] = {UniqueValue.AlternativeID}";
                }
            }
            else
                return $"[ID] = {UniqueValue.ID}";
        }
    }

    /// <summary>
    /// Descriptor for the support-need table, keyed by the tuple (ZielvereinbarungID,
    /// BasiskompetenzID or null, Inhaltstyp, AlternativeID or null); the table has no TechDaten
    /// columns, so saves use plain updates and hard deletes.
    /// </summary>
    public class AtomicDBTableZielvereinbarungenFoerderbedarf : AtomicDBTable<Tuple<int, int?, int, int?>>
    {
        public override bool HasTechdaten { get => false; }
        protected override string NewEntrySelect => $"[ZielvereinbarungID] ,[BasiskompetenzID], [Inhaltstyp], [AlternativeID]";

        /// <summary>
        /// Ignores the date and user parameter names, because the insert column list has no audit
        /// columns to receive them.
        /// </summary>
        protected override string NewEntryValues(string DateParameter, string UserParameter, Tuple<int, int?, int, int?> UniqueValue)
        {
            var basiskompetenzid = UniqueValue.Item2 == null ? "NULL" : UniqueValue.Item2.ToString();
            var alternativeid = UniqueValue.Item4 == null ? "NULL" : UniqueValue.Item4.ToString();

            return $"{UniqueValue.Item1}, {basiskompetenzid}, {UniqueValue.Item3}, {alternativeid}";
        }
        public AtomicDBTableZielvereinbarungenFoerderbedarf() : base("[ZALLELIO].[ZielvereinbarungenFoerderbedarf]", "[ID]")
        {
        }

        /// <summary>
        /// Follows the same IS NULL rule as the task key; Item2 and Item4 are the nullable parts
        /// and pick one of four clauses.
        /// </summary>
        protected override string WhereUnique(Tuple<int, int?, int, int?> UniqueValue)
        {
            if (UniqueValue.Item2 == null)
            {
                if (UniqueValue.Item4 == null)
                    return $"[ZielvereinbarungID] = {UniqueValue.Item1} AND [BasiskompetenzID] IS NULL AND [Inhaltstyp] = {UniqueValue.Item3} AND [AlternativeID] IS NULL";
                else
                    return $"[ZielvereinbarungID] = {UniqueValue.Item1} AND [BasiskompetenzID] IS NULL AND [Inhaltstyp] = {UniqueValue.Item3} AND [AlternativeID] = {UniqueValue.Item4}";
            }
            else
            {
                if (UniqueValue.Item4 == null)
                    return $"[ZielvereinbarungID] = {UniqueValue.Item1} AND [BasiskompetenzID] = {UniqueValue.Item2} AND [Inhaltstyp] = {UniqueValue.Item3} AND [AlternativeID] IS NULL";
                else
                    return $"[ZielvereinbarungID] = {UniqueValue.Item1} AND [BasiskompetenzID] = {UniqueValue.Item2} AND [Inhaltstyp] = {UniqueValue.Item3} AND [AlternativeID] = {UniqueValue.Item4}";
            }
        }
    }

    /// <summary>
    /// Descriptor for content rows identified by the pair (ZielvereinbarungID, Art); neither part
    /// can be null, so one clause covers every key.
    /// </summary>
    public class AtomicDBTableZielvereinbarungenInhalte : AtomicDBTable<Tuple<int, int>>
    {
        public override bool HasTechdaten { get => true; }
        protected override string NewEntrySelect => $"[ZielvereinbarungID] ,[Art] ,[TechDatenErstelltDatum] ,[TechDatenErstelltUser] ,[TechDatenGeloescht] ,[TechDatenArchiviert]";

        /// <summary>
        /// Values line up with the six columns of NewEntrySelect, with 0 for the deleted and
        /// archived flags.
        /// </summary>
        protected override string NewEntryValues(string DateParameter, string UserParameter, Tuple<int, int> UniqueValue)
        {
            //Zielvereinbarung-ID, Art-ID, Zeit, Benutzer, Status, Archiv
            return $"{UniqueValue.Item1}, {UniqueValue.Item2}, {DateParameter}, {UserParameter}, 0, 0";
        }
        public AtomicDBTableZielvereinbarungenInhalte() : base("[ZALLELIO].[ZielvereinbarungenInhalte]", "[ID]")
        {
        }

        protected override string WhereUnique(Tuple<int, int> UniqueValue)
        {
            return $"[ZielvereinbarungID] = {UniqueValue.Item1} AND [Art] = {UniqueValue.Item2}";
        }
    }

    /// <summary>
    /// Variant where the database type and the in-memory type are the same, so both conversions are
    /// identity functions.
    /// </summary>
    public class AtomicDBValue<T> : AtomicDBValue<T, T> where T : class
    {
        public static AtomicDBValue<T> CreateAtomicValue<T2>(AtomicDBTable<T2> Table, T2 IDValue, string InsertIntoString, Func<string, string> InsertValuesString, string GetValueString, Func<string, string> SetValueString, Func<string, string> WhereValueString) => new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, InsertIntoString, InsertValuesString, GetValueString, SetValueString, WhereValueString);
        /// <summary>
        /// Builds the usual single-column value: insert and select use the column as is, the update
        /// assigns the new parameter, and the WHERE test compares the column to the last known
        /// value in a null-safe way.
        /// </summary>
        public static AtomicDBValue<T> CreateAtomicValue<T2>(AtomicDBTable<T2> Table, T2 IDValue, string Columname)
        {
            // A name already containing '[' is taken as quoted; "Titel" becomes "[Titel]".
            var column = Columname.Contains('[') ? Columname : "[" + Columname + "]";
            // On tables with TechDaten a soft-deleted row no longer counts as holding the expected
            // value, so an update or delete against it changes nothing.
            if (Table.HasTechdaten)
                return new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, column, x => x, column, x => column + " = " + x, x => $"(({column} IS NULL AND {x} IS NULL) OR (NOT {column} IS NULL AND NOT {x} IS NULL AND {column} = {x})) AND [TechDatenGeloescht] = 0");
            else
                return new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, column, x => x, column, x => column + " = " + x, x => $"(({column} IS NULL AND {x} IS NULL) OR (NOT {column} IS NULL AND NOT {x} IS NULL AND {column} = {x}))");
        }

        /// <summary>
        /// For tables with TechDaten: saving also clears the deleted flag, and a soft-deleted row
        /// is treated as having no value. With a last value of null, a deleted row with any column
        /// content still matches and is revived by the update.
        /// </summary>
        public static AtomicDBValue<T> CreateAtomicValueWithTechDatenUniqe<T2>(AtomicDBTable<T2> Table, T2 IDValue, string Columname)
        {
            var column = Columname.Contains('[') ? Columname : "[" + Columname + "]";
            return new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, column, x => x, column, x => column + " = " + x + ", [TechDatenGeloescht] = 0", x => $"((({column} IS NULL OR [TechDatenGeloescht] = 1) AND {x} IS NULL) OR (NOT {column} IS NULL AND NOT {x} IS NULL AND {column} = {x}))");
        }

        /// <summary>
        /// Same matching as the non-TechDaten case, but passes ForceDelete, so on a TechDaten table
        /// DeleteEntry removes the row instead of flagging it.
        /// </summary>
        public static AtomicDBValue<T> CreateAtomicValueUniqe<T2>(AtomicDBTable<T2> Table, T2 IDValue, string Columname)
        {
            var column = Columname.Contains('[') ? Columname : "[" + Columname + "]";
            return new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, column, x => x, column, x => column + " = " + x, x => $"(({column} IS NULL AND {x} IS NULL) OR (NOT {column} IS NULL AND NOT {x} IS NULL AND {column} = {x}))", true);
        }

        /// <summary>
        /// Not public, so instances come only from the static factories, which also build the SQL.
        /// </summary>
        protected AtomicDBValue() : base(x => x, x => x)
        { }
    }

    /// <summary>
    /// T1 is the type read from and written to the database, T2 the type exposed to the UI; Convert
    /// and ConvertBack map between them. _LastValue is the database value the current edit is based
    /// on, _DbValue the value most recently read.
    /// </summary>
    public class AtomicDBValue<T1, T2> : IAtomicDBValue<T2>, IAtomicDBValue, System.ComponentModel.INotifyPropertyChanged where T1 : class where T2 : class
    {
        /// <summary>
        /// After a failed save this is still the base of the edit, while DbValue shows what the
        /// database now holds.
        /// </summary>
        public T2 OriginalValue { get => Convert(_LastValue); }
        public T2 DbValue { get => Convert(_DbValue); }
        public T2 CurrentValue
        {
            get => _CurrentValue;
            // Raises the change notification only when the value really differs under EqualValues,
            // so assigning the same value again fires nothing.
            set
            {
                if (!EqualValues(_CurrentValue, value))
                {
                    _CurrentValue = value;
                    Changed(nameof(CurrentValue));
                }
            }
        }

        /// <summary>
        /// Sets the value as if it had just been loaded: the last and database values equal the
        /// converted input, so HasChanges is false afterwards.
        /// </summary>
        public void InitWith(T2 value)
        {
            using (LockObject.EnterScope())
            {
                this.CurrentValue = value;
                _DbValue = ConvertBack(this.CurrentValue);
                _LastValue = _DbValue;
            }
        }

        /// <summary>
        /// Same as InitWith but starts from the database-typed value, which is stored without going
        /// back through ConvertBack.
        /// </summary>
        public void InitWithBase(T1 value)
        {
            using (LockObject.EnterScope())
            {
                this.CurrentValue = Convert(value);
                _DbValue = value;
                _LastValue = _DbValue;
            }
        }

        /// <summary>
        /// The four SQL texts are built once in CreateQuerys and reused unchanged on every call.
        /// </summary>
        private string _LoadQuery;
        private string _SaveQuery;
        private string _SaveQueryID;
        private string _DeleteQuery;
        private T2 _CurrentValue;
        private T1 _LastValue;
        private T1 _DbValue;
        private Func<T1, T2> Convert;
        private Func<T2, T1> ConvertBack;
        /// <summary>
        /// While true the row does not exist yet: Load does nothing, Save runs the plain insert and
        /// DeleteEntry skips the delete.
        /// </summary>
        protected bool SaveAsNew = false;

        /// <summary>
        /// Fully custom form for values whose type differs from the database column, with
        /// caller-supplied SQL fragments and conversions.
        /// </summary>
        public static AtomicDBValue<T1, T2> CreateAtomicValue<T3>(AtomicDBTable<T3> Table, T3 IDValue, string InsertIntoString, Func<string, string> InsertValuesString, string GetValueString, Func<string, string> SetValueString, Func<string, string> WhereValueString, Func<T1, T2> Convert, Func<T2, T1> ConvertBack) => new AtomicDBValue<T1, T2>(Convert, ConvertBack).CreateQuerys<T3, AtomicDBValue<T1, T2>>(Table, IDValue, InsertIntoString, InsertValuesString, GetValueString, SetValueString, WhereValueString);

        /// <summary>
        /// Same column-based queries as the single-type factory, but values pass through the given
        /// Convert and ConvertBack.
        /// </summary>
        public static AtomicDBValue<T1, T2> CreateAtomicValue<T3>(AtomicDBTable<T3> Table, T3 IDValue, string Columname, Func<T1, T2> Convert, Func<T2, T1> ConvertBack)
        {
            var column = Columname.Contains('[') ? Columname : "[" + Columname + "]";
            if (Table.HasTechdaten)
                return new AtomicDBValue<T1, T2>(Convert, ConvertBack).CreateQuerys<T3, AtomicDBValue<T1, T2>>(Table, IDValue, column, x => x, column, x => column + " = " + x, x => $"(({column} IS NULL AND {x} IS NULL) OR (NOT {column} IS NULL AND NOT {x} IS NULL AND {column} = {x})) AND [TechDatenGeloescht] = 0");
            else
                return new AtomicDBValue<T1, T2>(Convert, ConvertBack).CreateQuerys<T3, AtomicDBValue<T1, T2>>(Table, IDValue, column, x => x, column, x => column + " = " + x, x => $"(({column} IS NULL AND {x} IS NULL) OR (NOT {column} IS NULL AND NOT {x} IS NULL AND {column} = {x}))");
        }

        protected AtomicDBValue(Func<T1, T2> Convert, Func<T2, T1> ConvertBack)
        {
            this.Convert = Convert;
            this.ConvertBack = ConvertBack;
        }

        protected T4 CreateQuerys<T3, T4>(AtomicDBTable<T3> Table, T3 UniqeValue, string InsertIntoString, Func<string, string> InsertValuesString, string GetValueString, Func<string, string> SetValueString, Func<string, string> WhereValueString, bool ForceDelete = false, int parametercount = 1) where T4 : AtomicDBValue<T1, T2>
        {
            int parameteradd = 2;

            var valueparameter = $"@p{parameteradd++}";
            // Extra names are joined by the character with code 30, so each callback receives all
            // names as one string.
            for (int i = 1; i < parametercount; i++)
                valueparameter += $"{Char.ConvertFromUtf32(30)}@p{parameteradd++}";

            var whereparameter = $"@p{parameteradd++}";
            for (int i = 1; i < parametercount; i++)
                whereparameter += $"{Char.ConvertFromUtf32(30)}@p{parameteradd++}";

            // Reads the column from the first row matching the unique key; if no row matches, Load
            // and Save get null.
            _LoadQuery = $"SELECT TOP(1) {GetValueString} FROM {Table.Tablename} WHERE {Table.GetWhereUniqe(UniqeValue)}";
            if (Table.HasTechdaten)
            {
                // Upsert: find the row by its unique key; if none exists, insert it with the new
                // value and audit data and look its ID up again; otherwise update it, but only
                // where the column still equals the last known value. The final SELECT returns
                // what the row holds afterwards, which Save compares to the value it sent.
                this._SaveQuery = $"DECLARE @ID {Table.IDType}; SET @ID = (SELECT TOP(1) {Table.IDName} FROM {Table.Tablename} WHERE {Table.GetWhereUniqe(UniqeValue)}); " +
                    $"IF @ID IS NULL " +
                    $"BEGIN " +
                    $"INSERT INTO {Table.Tablename} ({InsertIntoString}{(String.IsNullOrWhiteSpace(InsertIntoString) ? "" : ", ")}{Table.GetNewEntrySelect}) VALUES ({(String.IsNullOrWhiteSpace(InsertIntoString) ? "" : InsertValuesString(valueparameter) + ", ")}{Table.GetNewEntryValues("@p0", "@p1", UniqeValue)});" +
                    $"SET @ID = (SELECT TOP(1) {Table.IDName} FROM {Table.Tablename} WHERE {Table.GetWhereUniqe(UniqeValue)});" +
                    $"END " +
                    $"ELSE " +
                    $"UPDATE {Table.Tablename} SET {SetValueString(valueparameter)}, [TechDatenGeaendertDatum] = @p0, [TechDatenGeaendertUser] = @p1 WHERE {Table.IDName} = @ID AND {WhereValueString(whereparameter)}; " +
                    $"SELECT TOP(1) {GetValueString} FROM {Table.Tablename} WHERE {Table.IDName} = @ID; ";

                // Inserts unconditionally and returns the new identity; SCOPE_IDENTITY yields a
                // numeric, which is read as decimal.
                this._SaveQueryID = $"INSERT INTO {Table.Tablename} ({InsertIntoString}{(String.IsNullOrWhiteSpace(InsertIntoString) ? "" : ", ")}{Table.GetNewEntrySelect}) VALUES ({(String.IsNullOrWhiteSpace(InsertIntoString) ? "" : InsertValuesString(valueparameter) + ", ")}{Table.GetNewEntryValues("@p0", "@p1", UniqeValue)});" +
                    $"SELECT SCOPE_IDENTITY() ";

                // Hard delete on request; otherwise the row is only flagged as deleted, with date
                // and user. Both guard on the last known value and read the column back
                // afterwards.
                if (ForceDelete)
                    this._DeleteQuery = $"DECLARE @ID {Table.IDType}; SET @ID = (SELECT TOP(1) {Table.IDName} FROM {Table.Tablename} WHERE {Table.GetWhereUniqe(UniqeValue)}); " +
                        $"IF NOT @ID IS NULL " +
                        $"DELETE {Table.Tablename} WHERE {Table.IDName} = @ID AND {WhereValueString(whereparameter)}; " +
                        $"SELECT TOP(1) {GetValueString} FROM {Table.Tablename} WHERE {Table.IDName} = @ID; ";
                else
                    this._DeleteQuery = $"DECLARE @ID {Table.IDType}; SET @ID = (SELECT TOP(1) {Table.IDName} FROM {Table.Tablename} WHERE {Table.GetWhereUniqe(UniqeValue)}); " +
                        $"IF NOT @ID IS NULL " +
                        $"UPDATE {Table.Tablename} SET [TechDatenGeloescht] = 1, [TechDatenGeloeschtDatum] = @p0, [TechDatenGeloeschtUser] = @p1 WHERE {Table.IDName} = @ID AND {WhereValueString(whereparameter)}; " +
                        $"SELECT TOP(1) {GetValueString} FROM {Table.Tablename} WHERE {Table.IDName} = @ID; ";
            }
            else
            {
                // Same upsert without the audit columns, using the key-only form of the new-row
                // values.
                this._SaveQuery = $"DECLARE @ID {Table.IDType}; SET @ID = (SELECT TOP(1) {Table.IDName} FROM {Table.Tablename} WHERE {Table.GetWhereUniqe(UniqeValue)}); " +
                    $"IF @ID IS NULL " +
                    $"BEGIN " +
                    $"INSERT INTO {Table.Tablename} ({InsertIntoString}{(String.IsNullOrWhiteSpace(InsertIntoString) ? "" : ", ")}{Table.GetNewEntrySelect}) VALUES ({(String.IsNullOrWhiteSpace(InsertIntoString) ? "" : InsertValuesString(valueparameter) + ", ")}{Table.GetNewEntryValues(UniqeValue)});" +
                    $"SET @ID = (SELECT TOP(1) {Table.IDName} FROM {Table.Tablename} WHERE {Table.GetWhereUniqe(UniqeValue)});" +
                    $"END " +
                    $"ELSE " +
                    $"UPDATE {Table.Tablename} SET {SetValueString(valueparameter)} WHERE {Table.IDName} = @ID AND {WhereValueString(whereparameter)}; " +
                    $"SELECT TOP(1) {GetValueString} FROM {Table.Tablename} WHERE {Table.IDName} = @ID; ";

                this._SaveQueryID = $"INSERT INTO {Table.Tablename} ({InsertIntoString}{(String.IsNullOrWhiteSpace(InsertIntoString) ? "" : ", ")}{Table.GetNewEntrySelect}) VALUES ({(String.IsNullOrWhiteSpace(InsertIntoString) ? "" : InsertValuesString(valueparameter) + ", ")}{Table.GetNewEntryValues(UniqeValue)});" +
                    $"SELECT SCOPE_IDENTITY() ";

                // Delete muss immer durchgeführt werden, da es möglicherweise gelöschte Datensätze nachgeliefert bekommt, die vorher nicht hier drin waren.
                this._DeleteQuery = $"DECLARE @ID {Table.IDType}; SET @ID = (SELECT TOP(1) {Table.IDName} FROM {Table.Tablename} WHERE {Table.GetWhereUniqe(UniqeValue)}); " +
                    $"IF NOT @ID IS NULL " +
                    $"DELETE {Table.Tablename} WHERE {Table.IDName} = @ID AND {WhereValueString(whereparameter)}; " +
                    $"SELECT TOP(1) {GetValueString} FROM {Table.Tablename} WHERE {Table.IDName} = @ID; ";
            }

            // The cast lets derived factories get their own type back; it throws
            // InvalidCastException if T4 is a subtype this instance is not.
            return (T4)this;
        }

        public void Load(Priletra.life.data.QlDataContext db)
        {
            // A row that is only to be inserted has nothing to load yet.
            if (SaveAsNew)
                return;

            using (LockObject.EnterScope())
            {
                // No matching row gives null, which then becomes the last, database and current
                // value.
                _DbValue = db.ExecuteStoreQuery<T1>(_LoadQuery).FirstOrDefault();
                _LastValue = _DbValue;
                this.CurrentValue = Convert(_LastValue);
            }
        }

        protected virtual object[] GetParameter(T1 value) => [value];

        /// <summary>
        /// Receives the identity of the inserted row; the base only clears the flag so that later
        /// saves use the upsert.
        /// </summary>
        protected virtual void SavedAsNew(decimal id)
        {
            SaveAsNew = false;
        }

        /// <summary>
        /// Hook called after a delete was confirmed by reading the value back.
        /// </summary>
        protected virtual void Deleted()
        { }

        /// <summary>
        /// Save, DeleteEntry, Load and the two Init methods hold this lock for their whole run;
        /// HasChanges and the three DBChange methods do not take it.
        /// </summary>
        private System.Threading.Lock LockObject = new System.Threading.Lock();

        /// <summary>
        /// Save this column, and update the Database if the Value has Changed
        /// </summary>
        /// <returns>true, wenn die DB geändert oder wieder normal geworden ist</returns>
        public bool Save(Priletra.life.data.QlDataContext db, string UserKürzel)
        {
            // Returns true when the database holds the current value afterwards or nothing had to
            // be written; returns false when the row held another value than expected.
            using (LockObject.EnterScope())
            {
                var newDbValue = ConvertBack(this._CurrentValue);
                // No local edit: the value is reloaded, and setting newDbValue to it makes the
                // next check false, so Save only refreshes from the database.
                var EqualsBeforSave = EqualValues(this._LastValue, newDbValue);

                // Wenn es vorher gleich war, den aktuellen Wert nochmal aus der DB holen
                if (EqualsBeforSave)
                {
                    this._DbValue = db.ExecuteStoreQuery<T1>(_LoadQuery).FirstOrDefault();
                    this._LastValue = _DbValue;
                    this.CurrentValue = Convert(_DbValue);
                    newDbValue = _DbValue;
                }

                // Wenn nun nach bezug auf die DB nicht gleich gibt es was zu tun
                if (!EqualValues(this._LastValue, newDbValue))
                {
                    // The insert-only path trusts the insert and marks the new value as stored
                    // without reading it back.
                    if (SaveAsNew)
                    {
                        decimal referenceID = db.ExecuteStoreScalarQuery<decimal>(_SaveQueryID, [DateTime.Now, UserKürzel, .. GetParameter(newDbValue), .. GetParameter(_LastValue)]).FirstOrDefault();
                        SavedAsNew(referenceID);
                        this._DbValue = newDbValue;
                        this._LastValue = _DbValue;
                    }
                    else
                    {
                        // The parameter order must match the names built in CreateQuerys: date,
                        // user, new value, last value.
                        this._DbValue = db.ExecuteStoreQuery<T1>(_SaveQuery, [DateTime.Now, UserKürzel, .. GetParameter(newDbValue), .. GetParameter(_LastValue)]).FirstOrDefault();

                        // Wenn beim letzten Update schon Gleich zur DB, dann eben Wert gleich neuem DB-Wert setzen.
                        if (EqualValues(_DbValue, newDbValue))
                        {
                            this._LastValue = _DbValue;
                        }
                        else
                        {
                            // The update matched no row because someone else changed the column;
                            // _DbValue now holds that value while _LastValue keeps the old base,
                            // so a retry updates nothing until one of the DBChange methods is
                            // called.
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Follows the same compare-and-confirm steps as Save, using the delete SQL; the result
        /// counts as confirmed only when the value read back afterwards equals the converted
        /// current value.
        /// </summary>
        public bool DeleteEntry(Priletra.life.data.QlDataContext db, string UserKürzel)
        {
            using (LockObject.EnterScope())
            {
                var newDbValue = ConvertBack(this._CurrentValue);
                var EqualsBeforSave = EqualValues(this._LastValue, newDbValue);

                // Wenn es vorher gleich war, den aktuellen Wert nochmal aus der DB holen
                if (EqualsBeforSave)
                {
                    // Unlike Save, this reload leaves CurrentValue untouched.
                    this._DbValue = db.ExecuteStoreQuery<T1>(_LoadQuery).FirstOrDefault();
                    this._LastValue = _DbValue;
                }

                // Wenn dann nun nach bezug auf die DB nicht gleich gibt es was zu tun, aber es darf keine Insert-Action gesetzt sein.
                if (!EqualValues(this._LastValue, newDbValue) && !SaveAsNew)
                {
                    // Same parameter order as the save: date, user, new value, then last value for
                    // the WHERE guard.
                    this._DbValue = db.ExecuteStoreQuery<T1>(_DeleteQuery, [DateTime.Now, UserKürzel, .. GetParameter(newDbValue), .. GetParameter(_LastValue)]).FirstOrDefault();
                    // Wenn beim letzten Update schon Gleich zur DB, dann eben Wert gleich neuem DB-Wert setzen.
                    if (EqualValues(_DbValue, newDbValue))
                    {
                        this._LastValue = _DbValue;
                        Deleted();
                    }
                    else
                    {
                        // The value read back differs from the expected one, so _LastValue is left
                        // unchanged and Deleted is not called.
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Compares in the database type, so two UI values that convert to the same database value
        /// count as unchanged.
        /// </summary>
        public bool HasChanges()
        {
            var newDbValue = ConvertBack(this._CurrentValue);
            return !EqualValues(this._LastValue, newDbValue);
        }

        /// <summary>
        /// Adopts the database value as the new base but keeps the local edit, so the next Save
        /// writes over the other change.
        /// </summary>
        public void OverrideDBChange() => this._LastValue = _DbValue;
        /// <summary>
        /// Drops the local edit in favour of the value last read from the database; HasChanges is
        /// false afterwards.
        /// </summary>
        public void AcceptDBChange()
        {
            this._LastValue = _DbValue;
            this.CurrentValue = Convert(_DbValue);
        }
        /// <summary>
        /// Takes the database value as base and sets CurrentValue from it, the same result as
        /// AcceptDBChange.
        /// </summary>
        public void ReverseDBChange()
        {
            this._LastValue = _DbValue;
            this.CurrentValue = Convert(_LastValue);
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Queued through App.Dispatcher.BeginInvoke rather than raised inline, so handlers run
        /// later on the dispatcher's thread, not inside the lock held by the caller.
        /// </summary>
        private void Changed(string propertyname) => App.Dispatcher.BeginInvoke(() => { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname)); });
        /// <summary>
        /// Two nulls are equal; otherwise both must be non-null and the runtime type's Equals
        /// decides, so for a type that does not override Equals two separate instances with equal
        /// content compare as different.
        /// </summary>
        private static bool EqualValues(object value1, object value2) => value1 == null && value2 == null || value1 != null && value2 != null && value1.Equals(value2);
    }
}
