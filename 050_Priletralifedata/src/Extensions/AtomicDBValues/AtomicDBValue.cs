/*
 * Keeps one column of one table row in memory and syncs it with the database using optimistic
 * concurrency. A factory builds the load, save, insert and delete SQL once from an AtomicDBTable
 * and a key. Load reads the value, callers edit CurrentValue, and Save or DeleteEntry send the
 * edit together with the last value read, so the row changes only while the column still holds
 * that value. The value selected back afterwards decides success; on a mismatch it is kept for
 * OverrideDBChange, AcceptDBChange or ReverseDBChange. T1 is the stored form and T2 the shown
 * form, linked by Convert and ConvertBack.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life.data.Extensions.AtomicDBValues
{
    /// <summary>
    /// Stored and shown types are the same; the protected constructor passes identity conversions,
    /// so instances come only from the factories.
    /// </summary>
    public class AtomicDBValue<T> : AtomicDBValue<T, T>
    {
        public static AtomicDBValue<T> CreateAtomicValue<T2>(AtomicDBTable<T2> Table, T2 IDValue, string InsertIntoString, Func<string, string> InsertValuesString, string GetValueString, Func<string, string> SetValueString, Func<string, string> WhereValueString)
        {
            AtomicDBValue<T> NewValue = new AtomicDBValue<T>();

            NewValue.CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, InsertIntoString, InsertValuesString, GetValueString, SetValueString, WhereValueString);
            return NewValue;
        }

        /// <summary>
        /// The insert writes the new value into the column, the update sets it, and the guard
        /// compares the column null-safely with the old value. "Name" becomes "[Name]", while any
        /// text containing '[' is used unchanged. On tables with tech columns the guard also
        /// requires [TechDatenGeloescht] = 0, so a soft-deleted row is neither updated nor deleted
        /// again.
        /// </summary>
        public static AtomicDBValue<T> CreateAtomicValue<T2>(AtomicDBTable<T2> Table, T2 IDValue, string Columname)
        {
            string GetValueString = Columname.Contains('[') ? Columname : "[" + Columname + "]";

            if (Table.HasTechdaten)
            {
                return new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, GetValueString, x => x, GetValueString, x => GetValueString + " = " + x,
                                                     x => "((" + GetValueString + " IS NULL AND " + x + " IS NULL) OR (NOT " + GetValueString + " IS NULL AND NOT " + x + " IS NULL AND " + GetValueString + " = " + x + ")) AND [TechDatenGeloescht] = 0");
            }
            else
            {
                return new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, GetValueString, x => x, GetValueString, x => GetValueString + " = " + x,
                                                     x => "((" + GetValueString + " IS NULL AND " + x + " IS NULL) OR (NOT " + GetValueString + " IS NULL AND NOT " + x + " IS NULL AND " + GetValueString + " = " + x + "))");
            }
        }

        /// <summary>
        /// When the old value is NULL, a soft-deleted row counts as empty and passes the guard. The
        /// SET also clears the deleted flag, so a save revives the row.
        /// </summary>
        public static AtomicDBValue<T> CreateAtomicValueWithTechDatenUniqe<T2>(AtomicDBTable<T2> Table, T2 IDValue, string Columname)
        {
            string GetValueString = Columname.Contains('[') ? Columname : "[" + Columname + "]";

            return new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, GetValueString, x => x, GetValueString, x => GetValueString + " = " + x + ", [TechDatenGeloescht] = 0",
                                                x => "(((" + GetValueString + " IS NULL OR [TechDatenGeloescht] = 1) AND " + x + " IS NULL) OR (NOT " + GetValueString + " IS NULL AND NOT " + x + " IS NULL AND " + GetValueString + " = " + x + "))");
        }

        /// <summary>
        /// Passes ForceDelete, so deletes remove the row physically even on tech-column tables; the
        /// guard has no deleted-flag condition.
        /// </summary>
        public static AtomicDBValue<T> CreateAtomicValueUniqe<T2>(AtomicDBTable<T2> Table, T2 IDValue, string Columname)
        {
            string GetValueString = Columname.Contains('[') ? Columname : "[" + Columname + "]";

            return new AtomicDBValue<T>().CreateQuerys<T2, AtomicDBValue<T>>(Table, IDValue, GetValueString, x => x, GetValueString, x => GetValueString + " = " + x,
                x => "((" + GetValueString + " IS NULL AND " + x + " IS NULL) OR (NOT " + GetValueString + " IS NULL AND NOT " + x + " IS NULL AND " + GetValueString + " = " + x + "))", true);
        }

        protected AtomicDBValue() : base(x => x, x => x) { }
    }

    public class AtomicDBValue<T1, T2> : IAtomicDBValue<T2>, IAtomicDBValue, INotifyPropertyChanged
    {
        /// <summary>
        /// Query texts built once by CreateQuerys and reused by every Load, Save and DeleteEntry.
        /// </summary>
        private string _LoadQuery;
        private string _SaveQuery;
        private string _SaveQueryID;
        private string _DeleteQuery;

        /// <summary>
        /// _CurrentValue is the edit in shown form. _LastValue is the stored value the edit is
        /// based on, sent as the old value. _DbValue is what the database returned last, and after
        /// a failed save it differs from _LastValue.
        /// </summary>
        private T2 _CurrentValue;
        private T1 _LastValue;
        private T1 _DbValue;

        private Func<T1, T2> Convert;
        private Func<T2, T1> ConvertBack;
        /// <summary>
        /// When set, Load is skipped, Save inserts through _SaveQueryID, and DeleteEntry writes
        /// nothing.
        /// </summary>
        protected bool SaveAsNew = false;

        /// <summary>
        /// Held by Load, Save, DeleteEntry and both Init methods; the other members do not take it.
        /// </summary>
        private object LockObject = new object();

        public T2 OriginalValue { get { return Convert(_LastValue); } }
        public T2 DbValue { get { return Convert(_DbValue); } }
        public T2 CurrentValue
        {
            get
            {
                return _CurrentValue;
            }
            set
            {
                // Only real changes are stored and announced, so setting the same value again
                // raises no PropertyChanged.
                if (!EqualValues(_CurrentValue, value))
                {
                    _CurrentValue = value;
                    Changed("CurrentValue");
                }
            }
        }
        /// <summary>
        /// Takes a value without querying: edit, base and database value all equal it, so
        /// HasChanges is false and the next Save only reloads.
        /// </summary>
        public void InitWith(T2 value)
        {
            lock (LockObject)
            {
                CurrentValue = value;
                _DbValue = ConvertBack(CurrentValue);
                _LastValue = _DbValue;
            }
        }
        /// <summary>
        /// Like InitWith but from the stored form; HasChanges stays false only if
        /// ConvertBack(Convert(value)) equals value.
        /// </summary>
        public void InitWithBase(T1 value)
        {
            lock (LockObject)
            {
                CurrentValue = Convert(value);
                _DbValue = value;
                _LastValue = _DbValue;
            }
        }

        public static AtomicDBValue<T1, T2> CreateAtomicValue<T3>(AtomicDBTable<T3> Table, T3 IDValue, string InsertIntoString, Func<string, string> InsertValuesString, string GetValueString, Func<string, string> SetValueString, Func<string, string> WhereValueString, Func<T1, T2> Convert, Func<T2, T1> ConvertBack)
        {
            AtomicDBValue<T1, T2> NewValue = new AtomicDBValue<T1, T2>(Convert, ConvertBack);

            NewValue.CreateQuerys<T3, AtomicDBValue<T1, T2>>(Table, IDValue, InsertIntoString, InsertValuesString, GetValueString, SetValueString, WhereValueString);
            return NewValue;
        }
        public static AtomicDBValue<T1, T2> CreateAtomicValue<T3>(AtomicDBTable<T3> Table, T3 IDValue, string Columname, Func<T1, T2> Convert, Func<T2, T1> ConvertBack)
        {
            string GetValueString = Columname.Contains('[') ? Columname : "[" + Columname + "]";

            if (Table.HasTechdaten)
            {
                return new AtomicDBValue<T1, T2>(Convert, ConvertBack).CreateQuerys<T3, AtomicDBValue<T1, T2>>(Table, IDValue, GetValueString, x => x, GetValueString, x => GetValueString + " = " + x,
                                                     x => "((" + GetValueString + " IS NULL AND " + x + " IS NULL) OR (NOT " + GetValueString + " IS NULL AND NOT " + x + " IS NULL AND " + GetValueString + " = " + x + ")) AND [TechDatenGeloescht] = 0"); ;
            } else
            {
                return new AtomicDBValue<T1, T2>(Convert, ConvertBack).CreateQuerys<T3, AtomicDBValue<T1, T2>>(Table, IDValue, GetValueString, x => x, GetValueString, x => GetValueString + " = " + x,
                                                                                 x => "((" + GetValueString + " IS NULL AND " + x + " IS NULL) OR (NOT " + GetValueString + " IS NULL AND NOT " + x + " IS NULL AND " + GetValueString + " = " + x + "))"); ;
            }
        }

        protected AtomicDBValue(Func<T1, T2> Convert, Func<T2, T1> ConvertBack)
        {
            this.Convert = Convert;
            this.ConvertBack = ConvertBack;
        }

        protected T4 CreateQuerys<T3, T4>(AtomicDBTable<T3> Table, T3 UniqeValue, string InsertIntoString, Func<string, string> InsertValuesString, string GetValueString, Func<string, string> SetValueString, Func<string, string> WhereValueString, bool ForceDelete = false, int parametercount = 1) where T4 : AtomicDBValue<T1, T2>
        {
            int ParameterNumber = 2;
            string CreateParameterString1 = string.Format("@p{0}", ParameterNumber++);
            for (int i = 1; i < parametercount; i++)
            {
                CreateParameterString1 += string.Format("{0}@p{1}", char.ConvertFromUtf32(30), ParameterNumber++);
            }
            string CreateParameterString2 = string.Format("@p{0}", ParameterNumber++);
            for (int i = 1; i < parametercount; i++)
            {
                CreateParameterString2 += string.Format("{0}@p{1}", char.ConvertFromUtf32(30), ParameterNumber++);
            }

            // E.g. table [ZALLELIO].[Zielvereinbarungen], key 12 and column [Col] give "SELECT
            // TOP(1) [Col] FROM [ZALLELIO].[Zielvereinbarungen] WHERE [ID] = 12".
            _LoadQuery = "SELECT TOP(1) " + GetValueString + " FROM " + Table.Tablename + " WHERE " + Table.GetWhereUniqe(UniqeValue);

            if (Table.HasTechdaten)
            {
                // Finds the row by key. If none exists, it inserts one with the new value and
                // reads its ID back through the key. Otherwise it updates only if the guard on the
                // old value holds, stamping the change date and user. The final SELECT returns the
                // column as now stored, which Save compares with its target.
                _SaveQuery = "DECLARE @ID " + Table.IDType + "; " +
                             "SET @ID = (SELECT TOP(1) " + Table.IDName + " FROM " + Table.Tablename + " WHERE " + Table.GetWhereUniqe(UniqeValue) + "); " +
                             "IF @ID IS NULL BEGIN " +
                                "INSERT INTO " + Table.Tablename + " (" + InsertIntoString + (string.IsNullOrWhiteSpace(InsertIntoString) ? "" : ", ") + Table.GetNewEntrySelect + ") VALUES (" +
                                    (string.IsNullOrWhiteSpace(InsertIntoString) ? "" : InsertValuesString(CreateParameterString1) + ", ") + Table.GetNewEntryValues("@p0", "@p1", UniqeValue) + ");" +
                                    "SET @ID = (SELECT TOP(1) " + Table.IDName + " FROM " + Table.Tablename + " WHERE " + Table.GetWhereUniqe(UniqeValue) + ");" +
                            "END ELSE " +
                                "UPDATE " + Table.Tablename + " SET " + SetValueString(CreateParameterString1) + ", [TechDatenGeaendertDatum] = @p0, [TechDatenGeaendertUser] = @p1 WHERE " + Table.IDName + " = @ID AND " + WhereValueString(CreateParameterString2) + "; " +
                                "SELECT TOP(1) " + GetValueString + " FROM " + Table.Tablename + " WHERE " + Table.IDName + " = @ID; ";

                // Plain insert with no key lookup or guard, used for rows saved as new. With a
                // blank InsertIntoString only the table's own new-entry columns are written.
                // SCOPE_IDENTITY() yields a numeric, hence the decimal read in Save.
                _SaveQueryID =  "INSERT INTO " + Table.Tablename + " (" + InsertIntoString + (string.IsNullOrWhiteSpace(InsertIntoString) ? "" : ", ") + Table.GetNewEntrySelect + ") VALUES (" +
                                    (string.IsNullOrWhiteSpace(InsertIntoString) ? "" : InsertValuesString(CreateParameterString1) + ", ") + Table.GetNewEntryValues("@p0", "@p1", UniqeValue) + ");" +
                                                    "SELECT SCOPE_IDENTITY() "; //Neue ID zurückgeben

                if (ForceDelete)
                {
                    // Physical delete, still guarded by the old value, so the trailing SELECT
                    // finds no row on success.
                    _DeleteQuery = "DECLARE @ID " + Table.IDType + "; " +
                        "SET @ID = (SELECT TOP(1) " + Table.IDName + " FROM " + Table.Tablename + " WHERE " + Table.GetWhereUniqe(UniqeValue) + "); " +
                        "IF NOT @ID IS NULL DELETE " + Table.Tablename + " WHERE " + Table.IDName + " = @ID AND " + WhereValueString(CreateParameterString2) + "; " +
                        "SELECT TOP(1) " + GetValueString + " FROM " + Table.Tablename + " WHERE " + Table.IDName + " = @ID; ";
                }
                else
                {
                    // Soft delete: the row stays and is flagged with date and user, so the
                    // trailing SELECT still returns the column value.
                    _DeleteQuery = "DECLARE @ID " + Table.IDType + "; " +
                        "SET @ID = (SELECT TOP(1) " + Table.IDName + " FROM " + Table.Tablename + " WHERE " + Table.GetWhereUniqe(UniqeValue) + "); " +
                        "IF NOT @ID IS NULL UPDATE " + Table.Tablename + " SET [TechDatenGeloescht] = 1, [TechDatenGeloeschtDatum] = @p0, [TechDatenGeloeschtUser] = @p1 WHERE " + Table.IDName + " = @ID AND " + WhereValueString(CreateParameterString2) + "; " +
                        "SELECT TOP(1) " + GetValueString + " FROM " + Table.Tablename + " WHERE " + Table.IDName + " = @ID; ";
                }
            } else
            {
                // Same shapes without tech columns; @p0 and @p1 are still passed but never
                // referenced, and deletes are physical.
                _SaveQuery = "DECLARE @ID " + Table.IDType + "; " +
                             "SET @ID = (SELECT TOP(1) " + Table.IDName + " FROM " + Table.Tablename + " WHERE " + Table.GetWhereUniqe(UniqeValue) + "); " +
                             "IF @ID IS NULL BEGIN " +
                                "INSERT INTO " + Table.Tablename + " (" + InsertIntoString + (string.IsNullOrWhiteSpace(InsertIntoString) ? "" : ", ") + Table.GetNewEntrySelect + ") VALUES (" +
                                    (string.IsNullOrWhiteSpace(InsertIntoString) ? "" : InsertValuesString(CreateParameterString1) + ", ") + Table.GetNewEntryValues(UniqeValue) + ");" +
                                    "SET @ID = (SELECT TOP(1) " + Table.IDName + " FROM " + Table.Tablename + " WHERE " + Table.GetWhereUniqe(UniqeValue) + ");" +
                            "END ELSE " +
                                "UPDATE " + Table.Tablename + " SET " + SetValueString(CreateParameterString1) + " WHERE " + Table.IDName + " = @ID AND " + WhereValueString(CreateParameterString2) + "; " +
                                "SELECT TOP(1) " + GetValueString + " FROM " + Table.Tablename + " WHERE " + Table.IDName + " = @ID; ";

                _SaveQueryID = "INSERT INTO " + Table.Tablename + " (" + InsertIntoString + (string.IsNullOrWhiteSpace(InsertIntoString) ? "" : ", ") + Table.GetNewEntrySelect + ") VALUES (" +
                                                    (string.IsNullOrWhiteSpace(InsertIntoString) ? "" : InsertValuesString(CreateParameterString1) + ", ") + Table.GetNewEntryValues(UniqeValue) + ");" +
                                                    "SELECT SCOPE_IDENTITY() "; //Neue ID zurückgeben

                _DeleteQuery = "DECLARE @ID " + Table.IDType + "; " +
                    "SET @ID = (SELECT TOP(1) " + Table.IDName + " FROM " + Table.Tablename + " WHERE " + Table.GetWhereUniqe(UniqeValue) + "); " +
                    "IF NOT @ID IS NULL DELETE " + Table.Tablename + " WHERE " + Table.IDName + " = @ID AND " + WhereValueString(CreateParameterString2) + "; " +
                    "SELECT TOP(1) " + GetValueString + " FROM " + Table.Tablename + " WHERE " + Table.IDName + " = @ID; ";
            }

            return (T4)this;
        }

        public void Load(QlDataContext db)
        {
            if (!SaveAsNew)
            {
                lock (LockObject)
                {
                    _DbValue = db.ExecuteStoreQuery<T1>(_LoadQuery).FirstOrDefault();
                    _LastValue = _DbValue;
                    CurrentValue = Convert(_LastValue);
                }
            }
        }
        /// <summary>
        /// Values for one side of the parameter list; an override returning n values must match the
        /// parametercount n given to CreateQuerys.
        /// </summary>
        protected virtual object[] GetParameter(T1 value) { return new object[] { value }; }
        /// <summary>
        /// Receives the ID from SCOPE_IDENTITY. An override that does not clear SaveAsNew leaves
        /// later saves inserting again.
        /// </summary>
        protected virtual void SavedAsNew(decimal id) { SaveAsNew = false; }
        protected virtual void Deleted() { }

        /// <summary>
        /// Returns false on a conflict. _DbValue then holds the other writer's value, and the edit
        /// stays in CurrentValue for the caller to resolve.
        /// </summary>
        public bool Save(QlDataContext db, string UserKürzel)
        {
            lock (LockObject)
            {
                T1 TargetValue = ConvertBack(_CurrentValue);

                // No local edit, so base, edit and target are refreshed from the database instead
                // of written.
                if (EqualValues(_LastValue, TargetValue)) //Ist noch der gleiche Wert, also Update
                {
                    _DbValue = db.ExecuteStoreQuery<T1>(_LoadQuery).FirstOrDefault(); //Neu einladen
                    _LastValue = _DbValue;
                    CurrentValue = Convert(_DbValue);
                    TargetValue = _DbValue;
                }

                // Now the value differs from the current base, so it is written. An unedited
                // reload never reaches this point.
                if (!EqualValues(_LastValue, TargetValue)) //Weicht sowohl vom DB-Ergebniss als auch dem Ursprungswert ab
                {
                    if (SaveAsNew)
                    {
                        // The new value goes in as @p2, and the inserted ID is passed to
                        // SavedAsNew.
                        decimal NewDBId = db.ExecuteStoreQuery<decimal>(_SaveQueryID, (new object[] { DateTime.Now, UserKürzel }.Concat(GetParameter(TargetValue))).Concat(GetParameter(_LastValue)).ToArray()).FirstOrDefault();
                        SavedAsNew(NewDBId);
                        _DbValue = TargetValue;
                        _LastValue = _DbValue;
                    }
                    else
                    {
                        // Example conflict: base "A", edit "B", and another user stored "C". The
                        // guard fails and the SELECT returns "C", which differs from "B", so false
                        // is returned with _LastValue still "A".
                        _DbValue = db.ExecuteStoreQuery<T1>(_SaveQuery, (new object[] { DateTime.Now, UserKürzel }.Concat(GetParameter(TargetValue))).Concat(GetParameter(_LastValue)).ToArray()).FirstOrDefault();

                        if (EqualValues(_DbValue, TargetValue))
                        {
                            _LastValue = _DbValue;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Success is judged like Save: the value selected after the delete must equal the target.
        /// After a physical delete the SELECT finds no row, giving default(T1), which matches a
        /// target of null for a reference type.
        /// </summary>
        public bool DeleteEntry(QlDataContext db, string UserKürzel)
        {
            lock (LockObject)
            {
                T1 TargetValue = ConvertBack(_CurrentValue);

                // An unchanged value is reloaded first. Deletion is written when the current value
                // then differs from the base, so a value supplied from elsewhere is deleted too.
                if (EqualValues(_LastValue, TargetValue)) //Ist noch der gleiche Wert, also Aktualisieren
                {
                    _DbValue = db.ExecuteStoreQuery<T1>(_LoadQuery).FirstOrDefault(); //Neu einladen
                    _LastValue = _DbValue;
                }
                if (!EqualValues(_LastValue, TargetValue) && !SaveAsNew)
                {
                    // Parameters are laid out as in Save, so the guard compares the column with
                    // the old value in @p3.
                    _DbValue = db.ExecuteStoreQuery<T1>(_DeleteQuery, (new object[] { DateTime.Now, UserKürzel }.Concat(GetParameter(TargetValue))).Concat(GetParameter(_LastValue)).ToArray()).FirstOrDefault();

                    if (EqualValues(_DbValue, TargetValue))
                    {
                        _LastValue = _DbValue;
                        Deleted();
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Compares in stored form and without the lock, reporting whether the edit differs from
        /// the base last read or saved.
        /// </summary>
        public bool HasChanges()
        {
            T1 TargetValue = ConvertBack(_CurrentValue);

            return !EqualValues(_LastValue, TargetValue);
        }

        /// <summary>
        /// Takes the database value as the new base but keeps the edit, so the next Save overwrites
        /// the other change.
        /// </summary>
        public void OverrideDBChange() { _LastValue = _DbValue; }
        /// <summary>
        /// Drops the edit and shows the database value.
        /// </summary>
        public void AcceptDBChange() { _LastValue = _DbValue; CurrentValue = Convert(_DbValue); }
        public void ReverseDBChange() { _LastValue = _DbValue; CurrentValue = Convert(_LastValue); }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is queued with BeginInvoke on the application dispatcher, so listeners run
        /// asynchronously on its thread, and the null check happens when the queued action runs.
        /// </summary>
        private void Changed(string propertyname)
        {
            QlDataContext.ApplicationDispatcher.BeginInvoke(new Action(() => {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
                }
            }));
        }
        #endregion

        /// <summary>
        /// Null-safe equality on boxed values; value types compare through Equals, so two boxed 5s
        /// are equal.
        /// </summary>
        private static bool EqualValues(object value1, object value2)
        {
            return (value1 == null && value2 == null) ||
                   (value1 != null && value2 != null && value1.Equals(value2));
        }
    }

    /// <summary>
    /// Date column read and written as text: the stored form is string, the shown form DateTime?.
    /// </summary>
    public class AtomicDBDate : AtomicDBValue<string, DateTime?>
    {
        /// <summary>
        /// ColumnName is used exactly as given, without added brackets, and the guard has no
        /// deleted-flag condition even on tech-column tables.
        /// </summary>
        public static AtomicDBDate CreateAtomicValue<T>(AtomicDBTable<T> Table, T UniqueValue, string ColumnName)
        {
            return new AtomicDBDate().CreateQuerys<T, AtomicDBDate>(Table, UniqueValue, ColumnName ?? "", Parameter => Parameter ?? "", ColumnName ?? "", Parameter => ColumnName + " = " + Parameter,
                Parameter => "((" + ColumnName + " IS NULL AND " + Parameter + " IS NULL) OR (NOT " + ColumnName + " IS NULL AND NOT " + Parameter + " IS NULL AND " + ColumnName + " = " + Parameter + "))");
        }

        /// <summary>
        /// Blank text becomes null and other text goes through DateTime.Parse. Writing formats to
        /// whole seconds, so a stored value with fractions no longer equals its round trip and
        /// counts as changed.
        /// </summary>
        protected AtomicDBDate() : base(
            value => string.IsNullOrWhiteSpace(value) ? null : (DateTime?)DateTime.Parse(value),
            value => value == null ? null : value.Value.ToString("yyyy-MM-dd HH:mm:ss"))
        { }
    }
}
