/*
 * Maps data classes to SQL Server by reflection: attributes on a LoadClassBase subclass (FROM,
 * COLUMN, CHANGEABLE, ORDER, WHERE, JOIN and others) become select, count, max, min, update,
 * insert and delete text that QlDataContext runs, and returned rows are copied back into the
 * object. Generated text and insert plans are cached per type in the static fields of
 * LastQuery<T>, and are reused only while the instance has no AddWHERE conditions. Load, insert,
 * update and reload snapshot the CHANGEABLE properties through SaveValues, and an update sends
 * only the properties that differ from that snapshot. Synchronous methods block on their async
 * twins run on a pool thread, and writes end by posting property-change notifications to the
 * dispatcher.
 */
using DevExpress.Xpf.Core;
using Microsoft.Data.SqlClient;
using Priletra.life.data.Model;
using Priletra.life.Tokenizer;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Types;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.life.data.ZottelOrm
{
    #region Attributes
    /// <summary>
    /// Base of every mapped data class. The static Load, Count, Max and Min methods create a
    /// throwaway new T() so that virtual query builders overridden in T shape the SQL. Instance
    /// methods then run against one row object. Per-instance state is the value snapshot and the
    /// extra WHERE list. Per-type state lives in LastQuery&lt;T&gt;, so it is shared by all
    /// instances and threads using the same T.
    /// </summary>
    public abstract class LoadClassBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Snapshot of CHANGEABLE property values keyed by property name, taken at the last
        /// SaveValues. It is created lazily by SaveValue. While it is null or lacks a name,
        /// GetChange treats the old value as null and RestoreValue writes null, so a
        /// never-snapshotted non-null property counts as changed.
        /// </summary>
        private Dictionary<string, object> _savedValues;
        /// <summary>
        /// Ready-made select giving one row with an empty Tabelle and SCOPE_IDENTITY() as ID, which
        /// is the same shape as InsertedID (Tabelle, ID), so derived insert text can end with it
        /// and still be read back by InsertDataAsync.
        /// </summary>
        protected const string ReturnLastID = "SELECT '' AS Tabelle, SCOPE_IDENTITY() AS ID";

        /// <summary>
        /// Legt fest, dass dieses Property geändert werden kann!
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class CHANGEABLE : Attribute
        {
            /// <summary>
            /// Property the attribute sits on. No constructor sets it;
            /// LastQuery&lt;T&gt;.SavedValues and GetInsertTables fill it when they look the
            /// attribute up, and SaveValue, RestoreValue, GetChange and GetColumns all depend on it
            /// being set first.
            /// </summary>
            internal PropertyInfo prop;
            /// <summary>
            /// Set only by the table-aware constructors. The update builder routes a ComplexChange
            /// to the FROM whose name ends with this table, GetColumns derives the insert parameter
            /// prefix from it, and GetInsertTables uses it when the property's COLUMN names no
            /// known table.
            /// </summary>
            public readonly string TableName;
            /// <summary>
            /// Expands one property change into the changes actually written. It stays null for the
            /// parameterless constructor, in which case GetChange yields a plain Change; the trim
            /// form yields one converted change, and the regex form yields one change per named
            /// group.
            /// </summary>
            private Func<Change, IEnumerable<Change>> ConvertToSimpleChanges = null;

            /// <summary>
            /// Plain change tracking: no table, no column converters, so GetColumns returns an
            /// empty set and updates write the property to the column named by its COLUMN attribute
            /// or its own name.
            /// </summary>
            public CHANGEABLE()
            {
            }
            /// <summary>
            /// Converts values through TrimString with TrimLength before they reach the database,
            /// both for inserts (through the converter) and for updates (through
            /// ConvertToSimpleChanges).
            /// </summary>
            public CHANGEABLE(string TableName, int TrimLength)
            {
                this.TableName = TableName;
                Columnconverters = [];
                // The empty key means "no column of its own": GetColumns maps it to the property's
                // COLUMN name, or to the property name when there is no COLUMN.
                Columnconverters.Add("", x =>
                {
                    // Null stays null here, and GetParam later turns it into DBNull.Value for the
                    // SQL parameter.
                    if (x == null) return null;
                    var value = x?.ToString();
                    if (value == null) return null;
                    return value.TrimString(TrimLength);
                });
                // Rewrites NewValue of the incoming change in place and returns that same change,
                // so the update keeps the parameter name "@" plus the property name and the column
                // set by the update builder, but sends the converted text.
                ConvertToSimpleChanges = (param) =>
                {
                    param.NewValue = param.NewValue?.ToString().TrimString(TrimLength);
                    return new[] { param };
                };
            }
            /// <summary>
            /// Lets an enum or other object name the table; its ToString() becomes TableName, with
            /// an empty string when ToString() returns null.
            /// </summary>
            public CHANGEABLE(object Table, int TrimLength) : this(Table.ToString() ?? "", TrimLength)
            {
            }
            /// <summary>
            /// Splits one property value across several columns: each named group of the pattern is
            /// its own column. With the pattern (?&lt;A&gt;[a-z]+)(?&lt;B&gt;\d+) and the value
            /// "ab12", column A gets "ab" and column B gets "12".
            /// </summary>
            public CHANGEABLE(string TableName, string regExString, RegexOptions options)
            {
                var regEx = new Regex(regExString, options);
                // GetGroupNames also lists numbered groups ("0" for the whole match and a number
                // for each unnamed group); the TryParse check below drops them, so only named
                // groups become columns.
                var names = regEx.GetGroupNames();
                Columnconverters = [];
                foreach (var Columnname in names)
                {
                    if (int.TryParse(Columnname, out var _)) continue;
                    // Insert converter for one group. It matches the whole value again on each
                    // call; a group that does not match gives Group.Value, which is the empty
                    // string, while a null value gives null.
                    Columnconverters.Add(Columnname, x =>
                    {
                        if (x != null)
                            return regEx.Match(x.ToString()).Groups[Columnname].Value;
                        return null;
                    });
                }
                // The table name is set after the converters are built.
                this.TableName = TableName;
                // Update expansion: for a value "ab12" on property Adr with the pattern above,
                // this returns two changes, column A with parameter "@Adr_A" and value "ab", and
                // column B with "@Adr_B" and "12". A null NewValue or a group that fails to match
                // yields null for that column.
                ConvertToSimpleChanges = (param) =>
                {
                    var match = param.NewValue == null ? null : regEx.Match(param.NewValue.ToString()!);

                    var outlist = new List<Change>();
                    // Group names are read again from the same Regex, so they come in the same
                    // order as the columns built by the constructor.
                    foreach (var name in regEx.GetGroupNames())
                    {
                        if (int.TryParse(name, out var _)) continue;
                        var group = match?.Groups[name];
                        // Parametername of the incoming ComplexChange is "@" plus the property
                        // name (set by the base Change constructor), so every sub-parameter gets a
                        // distinct name carrying the group name as a suffix.
                        outlist.Add(new Change(param.Propery, name, param.Parametername + "_" + name, "", group != null && group.Success ? group.Value : null));
                    }

                    return outlist;
                };

            }
            /// <summary>
            /// Defaults to RegexOptions.Compiled.
            /// </summary>
            public CHANGEABLE(string TableName, string regExString) : this(TableName, regExString, RegexOptions.Compiled)
            {
            }
            public CHANGEABLE(object Table, string regExString, RegexOptions options) : this(Table.ToString() ?? "", regExString, options)
            {
            }
            public CHANGEABLE(object Table, string regExString) : this(Table.ToString() ?? "", regExString)
            {
            }
            /// <summary>
            /// Records the current value of prop in the item's snapshot. The first call for a name
            /// adds the entry; later calls overwrite it with the current value, so after this
            /// returns the snapshot holds what the property holds now.
            /// </summary>
            internal void SaveValue(LoadClassBase item)
            {
                item._savedValues ??= [];
                if (!item._savedValues.ContainsKey(prop.Name))
                {
                    item._savedValues.Add(prop.Name, prop.GetValue(item));
                    return;
                }
                if (item._savedValues[prop.Name] != prop.GetValue(item))
                    item._savedValues[prop.Name] = prop.GetValue(item);
            }
            /// <summary>
            /// Puts the snapshot value back into the property, or null when no snapshot exists for
            /// it. RestoreValues calls this and then raises Changed for the property.
            /// </summary>
            internal void RestoreValue(LoadClassBase item)
            {
                if (item._savedValues == null || !item._savedValues.ContainsKey(prop.Name))
                {
                    prop.SetValue(item, null);
                    return;
                }
                prop.SetValue(item, item._savedValues[prop.Name]);
            }
            /// <summary>
            /// Compares the current value with the snapshot. Both null, or both non-null and
            /// Equals, means no change and returns null; Equals on boxed values compares by value,
            /// so old 5 and new 5 give null while old null and new "" give a change. Otherwise a
            /// ComplexChange is returned when a converter exists, else a plain Change.
            /// </summary>
            internal Change GetChange(LoadClassBase item)
            {
                object tmpOldValue = null;
                var tmpNewValue = prop.GetValue(item);
                if (item._savedValues != null && item._savedValues.ContainsKey(prop.Name))
                    tmpOldValue = item._savedValues[prop.Name];
                if (tmpOldValue == null && tmpNewValue == null ||
                    tmpOldValue != null && tmpNewValue != null && tmpOldValue.Equals(tmpNewValue))
                    return null;

                if (ConvertToSimpleChanges != null)
                    return new ComplexChange(prop, TableName, ConvertToSimpleChanges, tmpOldValue, tmpNewValue);
                return new Change(prop, tmpOldValue, tmpNewValue);
            }
            /// <summary>
            /// One SET item of an update: the property, the SQL parameter name, old and new value,
            /// and the column written. GetUpdateValues turns Parametername and NewValue into the
            /// SqlParameter.
            /// </summary>
            public class Change
            {
                public readonly PropertyInfo Propery;
                public readonly string Parametername;
                public readonly object OldValue;
                /// <summary>
                /// Writable because the trim converter replaces the value before it is bound as a
                /// parameter.
                /// </summary>
                public object NewValue;
                internal string ColumName;
                /// <summary>
                /// A plain change expands to itself; ComplexChange overrides this to run its
                /// converter.
                /// </summary>
                public virtual IEnumerable<Change> GetChanges() => new[] { this };

                internal Change(PropertyInfo Propery, object OldValue, object NewValue)
                {
                    this.Propery = Propery;
                    this.Parametername = "@" + Propery.Name;
                    this.OldValue = OldValue;
                    this.NewValue = NewValue;
                }
                /// <summary>
                /// Used for regex sub-changes, which carry their own column and parameter name from
                /// the start.
                /// </summary>
                internal Change(PropertyInfo Propery, string ColumName, string Parametername, object OldValue, object NewValue)
                {
                    this.Propery = Propery;
                    this.Parametername = Parametername;
                    this.ColumName = ColumName;
                    this.OldValue = OldValue;
                    this.NewValue = NewValue;
                }

            }
            /// <summary>
            /// Change that also carries the CHANGEABLE table name, so the update builder can route
            /// it to a FROM table, and the converter that expands it into the changes actually
            /// written.
            /// </summary>
            public class ComplexChange : Change
            {
                public readonly string TableName;
                public readonly Func<Change, IEnumerable<Change>> ConvertToChanges;
                /// <summary>
                /// Runs the converter on this change; for the regex form this yields one Change per
                /// named group, for the trim form the same change with its value converted.
                /// </summary>
                public override IEnumerable<Change> GetChanges() => ConvertToChanges(this);
                internal ComplexChange(PropertyInfo Propery, string TableName, Func<Change, IEnumerable<Change>> ConvertToChanges, object OldValue, object NewValue) : base(Propery, OldValue, NewValue)
                {
                    this.TableName = TableName;
                    this.ConvertToChanges = ConvertToChanges;
                }
            }

            /// <summary>
            /// Insert converters keyed by column name; the empty key stands for the property's own
            /// column. It is null for the parameterless constructor, which makes GetColumns return
            /// an empty set.
            /// </summary>
            internal readonly Dictionary<string, Func<object, object>> Columnconverters;

            /// <summary>
            /// Cache for GetColumns; it is built on first use and kept for the lifetime of this
            /// attribute instance.
            /// </summary>
            private IEnumerable<InsertColumn> Columns;
            internal IEnumerable<InsertColumn> GetColumns()
            {
                if (Columns == null)
                    if (Columnconverters != null)
                    {
                        // Last dot segment of the table name without brackets, wrapped as a
                        // prefix: "[dbo].[Person]" gives "@Person_".
                        var tablename = "@" + TableName.Split('.').Last().Trim("[]".ToCharArray()) + "_";
                        // Column name is the last dot segment of the COLUMN text (brackets are
                        // kept), or the property name when the property has no COLUMN.
                        var columname = prop.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault()?.Column?.Split('.')?.LastOrDefault() ?? prop.Name;
                        List<InsertColumn> templist = new();
                        foreach (var item in Columnconverters)
                        {
                            // The empty key stands for the property's own column; a regex group
                            // name is used as the column name directly.
                            var currentcolumname = string.IsNullOrWhiteSpace(item.Key) ? columname : item.Key;
                            templist.Add(new InsertColumn(prop, item.Value, currentcolumname, tablename + currentcolumname));
                        }
                        Columns = [.. templist];
                    }
                    else
                        Columns = [];
                return Columns;
            }
        }

        /// <summary>
        /// Maps a property to a column. Column holds "Table.Column" text that the select writes as
        /// "Column AS Property"; other builders split it on '.', taking the first segment as table
        /// or alias and the last as the column. ID marks key columns used in the WHERE of update,
        /// reload and delete; Insert = false keeps a non-key column out of inserts; InsertIDFrom
        /// names a table whose generated ID this column takes when inserting.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        // ReSharper disable once UnusedMember.Global
        public class COLUMN : Attribute
        {
            /// <summary>
            /// Written verbatim into the select list, so it may be any SQL expression the FROM and
            /// JOIN parts make valid.
            /// </summary>
            public string Column;
            public string InsertIDFrom;
            public bool ID = false;
            public bool Insert = true;
            public COLUMN(string Column)
            {
                this.Column = Column;
            }
            /// <summary>
            /// Stores the number as text, so the select writes the numeral itself as the column
            /// expression.
            /// </summary>
            public COLUMN(int Column)
            {
                this.Column = Column.ToString();
            }
            // ReSharper disable once UnusedMember.Global
            public COLUMN(object Table, string Column) : this($"{Table}.{Column}")
            {
            }
        }

        /// <summary>
        /// Marks a property the standard select fills with NULL; for a property Note the select
        /// writes "NULL AS Note".
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class EMPTYCOLUMN : Attribute
        {
        }

        /// <summary>
        /// Puts the property's select alias into ORDER BY. Properties are sorted by Index, and
        /// equal indexes keep reflection order because OrderBy is a stable sort; Desc adds DESC.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class ORDER : Attribute
        {
            public int Index;
            public bool Desc;
            public ORDER(int Index, bool Desc)
            {
                // Negative positions are clamped: ORDER(-3) behaves like ORDER(0).
                this.Index = Index < 0 ? 0 : Index;
                this.Desc = Desc;
            }
            public ORDER(int Index) : this(Index, false)
            {
            }
            public ORDER(bool Desc) : this(0, Desc)
            {
            }
            public ORDER() : this(0)
            {
            }
        }
        #endregion
        /// <summary>
        /// Non-generic handle on LastQuery&lt;T&gt;, so GetStdQuery(Type) can reach the cached
        /// select text of a type known only at run time by creating the closed generic through
        /// Activator.
        /// </summary>
        private abstract class LastQuery
        {
            public abstract string GetlastFrom();
        }

        /// <summary>
        /// Per-type cache: because these are static fields of a generic class, each T gets its own
        /// copies, shared by every instance of T and every thread.
        /// </summary>
        private class LastQuery<T> : LastQuery where T : LoadClassBase
        {
            /// <summary>
            /// Last standard select for T. The load, count, max and min paths write it back only
            /// when the instance has no AddWHERE conditions, and GetStdQuery returns it unchanged
            /// under the same condition.
            /// </summary>
            public static string fromquery;
            /// <summary>
            /// Select used by update and reload to read the row back, already including the key
            /// condition added by GetUpdateQueryServer.
            /// </summary>
            public static string updatequery;
            /// <summary>
            /// Insert text; once set, GetStdInsertQuery returns it without rebuilding.
            /// </summary>
            public static string insertquery;
            public static string deletequery;
            /// <summary>
            /// Insert plan in execution order; GetInsertTables returns it instead of rebuilding
            /// whenever it is non-null.
            /// </summary>
            public static InsertTable[] insertTables;
            private static IEnumerable<CHANGEABLE> _savedValues;
            /// <summary>
            /// CHANGEABLE attributes of T in reflection order, each with prop set to its property.
            /// Built once per T and then reused by SaveValues, RestoreValues and GetChanges, so
            /// properties without CHANGEABLE are never change-tracked.
            /// </summary>
            public static IEnumerable<CHANGEABLE> SavedValues => _savedValues ??= typeof(T).GetProperties().Select(x =>
            {
                var outvalue = x.GetCustomAttributes(typeof(CHANGEABLE), true).OfType<CHANGEABLE>().FirstOrDefault();
                if (outvalue != null)
                    outvalue.prop = x;
                return outvalue;
            })
                    .Where(x => x != null).ToArray();

            /// <summary>
            /// Instance access to the static cache of the closed type, used through the LastQuery
            /// base by GetStdQuery(Type).
            /// </summary>
            public override string GetlastFrom()
            {
                return fromquery;
            }
        }

        /// <summary>
        /// Counts the rows of the standard select. Without a filter it wraps the select in SELECT
        /// COUNT(*); with filter "Name" it builds SELECT COUNT(*) FROM (SELECT DISTINCT Name FROM
        /// (...) As LCB_Filter) As LCB_Counter, counting distinct values. The ID list tables and
        /// #REPLACEn# substitutions are prepended and applied as in LoadDataAsync.
        /// </summary>
        internal async Task<int> CountDataAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter, IEnumerable<string> Replaces) where T : LoadClassBase, new()
        {
            // The cached text is handed in; the standard GetQuery returns it as is unless this
            // instance has extra WHERE conditions.
            var fromquery = GetQuery(Parameter, IDListen.Count(), LastQuery<T>.fromquery);
            // Text built with per-instance conditions must not become the type's cached select, so
            // it is stored only when there are none.
            if (!extraWHERE.Any())
                LastQuery<T>.fromquery = fromquery;
            // A type that yields no select text counts as 0 without touching the database.
            if (string.IsNullOrWhiteSpace(fromquery)) return 0;

            if (string.IsNullOrWhiteSpace(filter))
                fromquery = "SELECT COUNT(*) FROM (" + fromquery + ") As LCB_Counter";
            else
                fromquery = $"SELECT COUNT(*) FROM (SELECT DISTINCT {filter} FROM ({fromquery}) As LCB_Filter) As LCB_Counter";

            // ID lists are numbered from 1 in the order given, so the select text must refer to
            // them as @IDList1, @IDList2 and so on.
            int index = 1;
            var idlistquery = new StringBuilder();
            foreach (var liste in IDListen)
            {
                var breakat1000 = false;
                // The list's Basistype picks the column type of the table variable; an IDType
                // outside the four cases throws before any SQL is sent.
                switch (liste.Basistype)
                {
                    case IDType.Int:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID int) ");
                        break;
                    case IDType.Long:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID bigint) ");
                        break;
                    case IDType.String:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID nvarchar(max)) ");
                        // String and Guid values are written as quoted literals with each single
                        // quote doubled; int and long values are written unquoted.
                        breakat1000 = true;
                        break;
                    case IDType.Guid:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID uniqueidentifier) ");
                        breakat1000 = true;
                        break;
                    default:
                        throw new NotImplementedException("Nicht implementierter Datentyp für IDListen");
                }
                if (IDListen.Any())
                {

                    // Rows are inserted in batches of at most 1000 per INSERT, the row limit of a
                    // SQL Server VALUES list. For 2500 values this emits three INSERTs with 1000,
                    // 1000 and 500 rows.
                    int finished = 0;
                    if (breakat1000)
                        while (finished < liste.Liste.Count())
                        {
                            idlistquery.AppendLine($"INSERT INTO @IDList{index} VALUES ('{string.Join("'), ('", liste.Liste.Skip(finished).Take(1000).Select(x => x?.ToString().Replace("'", "''")))}'); ");
                            finished += 1000;
                        }
                    // Unquoted batches for Int and Long. For the quoted types the loop above has
                    // already advanced finished past the count, so this loop adds nothing for
                    // them.
                    while (finished < liste.Liste.Count())
                    {
                        idlistquery.AppendLine($"INSERT INTO @IDList{index} VALUES ({string.Join("), (", liste.Liste.Skip(finished).Take(1000))}); ");
                        finished += 1000;
                    }

                }
                index++;
            }
            // The declarations and inserts come first and the select last, so the whole text runs
            // as one batch in which the table variables exist.
            idlistquery.AppendLine(fromquery);
            fromquery = idlistquery.ToString();
            // The n-th entry of Replaces replaces every "#REPLACEn#" counted from 1, and a null
            // entry becomes empty text. With Replaces ["dbo", null], #REPLACE1# becomes "dbo" and
            // #REPLACE2# disappears. This runs after the ID list lines are added, so those lines
            // are searched too.
            if (Replaces != null)
            {

                index = 1;
                foreach (var rep in Replaces)
                {
                    fromquery = fromquery.Replace("#REPLACE" + index.ToString() + "#", rep ?? "");
                    index++;
                }
            }


            // Single() requires exactly one scalar row from the executor, which COUNT(*) gives for
            // any input.
            return (await db.ExecuteStoreScalarQueryAsync<int>(fromquery, GetParams(Parameter))).Single();
        }
        /// <summary>
        /// Same pipeline as CountDataAsync, with MAX in place of COUNT. Without a filter it takes
        /// the maximum of the column named after the first property reflection returns for T; with
        /// filter "Jahr" it takes MAX over the distinct values of Jahr.
        /// </summary>
        internal async Task<int?> MaxDataAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter, IEnumerable<string> Replaces) where T : LoadClassBase, new()
        {
            var fromquery = GetQuery(Parameter, IDListen.Count(), LastQuery<T>.fromquery);
            if (!extraWHERE.Any())
                LastQuery<T>.fromquery = fromquery;
            // A type that yields no select text gives 0 here, not null.
            if (string.IsNullOrWhiteSpace(fromquery)) return 0;

            if (string.IsNullOrWhiteSpace(filter))
                fromquery = $"SELECT MAX({typeof(T).GetProperties()[0].Name}) FROM ({fromquery}) As LCB_Maximum";
            else
                fromquery = $"SELECT MAX({filter}) FROM (SELECT DISTINCT {filter} FROM ({fromquery}) As LCB_Filter) As LCB_Maximum";

            int index = 1;
            var idlistquery = new StringBuilder();
            foreach (var liste in IDListen)
            {
                var breakat1000 = false;
                switch (liste.Basistype)
                {
                    case IDType.Int:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID int) ");
                        break;
                    case IDType.Long:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID bigint) ");
                        break;
                    case IDType.String:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID nvarchar(max)) ");
                        breakat1000 = true;
                        break;
                    case IDType.Guid:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID uniqueidentifier) ");
                        breakat1000 = true;
                        break;
                    default:
                        throw new NotImplementedException("Nicht implementierter Datentyp für IDListen");
                }
                if (IDListen.Any())
                {

                    int finished = 0;
                    if (breakat1000)
                        while (finished < liste.Liste.Count())
                        {
                            idlistquery.AppendLine($"INSERT INTO @IDList{index} VALUES ('{string.Join("'), ('", liste.Liste.Skip(finished).Take(1000).Select(x => x?.ToString().Replace("'", "''")))}'); ");
                            finished += 1000;
                        }
                    while (finished < liste.Liste.Count())
                    {
                        idlistquery.AppendLine($"INSERT INTO @IDList{index} VALUES ({string.Join("), (", liste.Liste.Skip(finished).Take(1000))}); ");
                        finished += 1000;
                    }

                }
                index++;
            }
            idlistquery.AppendLine(fromquery);
            fromquery = idlistquery.ToString();
            if (Replaces != null)
            {

                index = 1;
                foreach (var rep in Replaces)
                {
                    fromquery = fromquery.Replace("#REPLACE" + index.ToString() + "#", rep ?? "");
                    index++;
                }
            }


            // SingleOrDefault gives null when the executor returns no row; a NULL maximum over an
            // empty set is passed on as the executor returns it.
            return (await db.ExecuteStoreScalarQueryAsync<int?>(fromquery, GetParams(Parameter))).SingleOrDefault();
        }
        /// <summary>
        /// Mirror of MaxDataAsync with MIN: same ID list preamble, the same replacements and the
        /// same 0 result for empty select text.
        /// </summary>
        internal async Task<int?> MinDataAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter, IEnumerable<string> Replaces) where T : LoadClassBase, new()
        {
            var fromquery = GetQuery(Parameter, IDListen.Count(), LastQuery<T>.fromquery);
            if (!extraWHERE.Any())
                LastQuery<T>.fromquery = fromquery;
            // A type that yields no select text gives 0 here, not null.
            if (string.IsNullOrWhiteSpace(fromquery)) return 0;

            if (string.IsNullOrWhiteSpace(filter))
                fromquery = $"SELECT MIN({typeof(T).GetProperties()[0].Name}) FROM ({fromquery}) As LCB_Minimum";
            else
                fromquery = $"SELECT MIN({filter}) FROM (SELECT DISTINCT {filter} FROM ({fromquery}) As LCB_Filter) As LCB_Minimum";

            int index = 1;
            var idlistquery = new StringBuilder();
            foreach (var liste in IDListen)
            {
                var breakat1000 = false;
                switch (liste.Basistype)
                {
                    case IDType.Int:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID int) ");
                        break;
                    case IDType.Long:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID bigint) ");
                        break;
                    case IDType.String:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID nvarchar(max)) ");
                        breakat1000 = true;
                        break;
                    case IDType.Guid:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID uniqueidentifier) ");
                        breakat1000 = true;
                        break;
                    default:
                        throw new NotImplementedException("Nicht implementierter Datentyp für IDListen");
                }
                if (IDListen.Any())
                {

                    int finished = 0;
                    if (breakat1000)
                        while (finished < liste.Liste.Count())
                        {
                            idlistquery.AppendLine($"INSERT INTO @IDList{index} VALUES ('{string.Join("'), ('", liste.Liste.Skip(finished).Take(1000).Select(x => x?.ToString().Replace("'", "''")))}'); ");
                            finished += 1000;
                        }
                    while (finished < liste.Liste.Count())
                    {
                        idlistquery.AppendLine($"INSERT INTO @IDList{index} VALUES ({string.Join("), (", liste.Liste.Skip(finished).Take(1000))}); ");
                        finished += 1000;
                    }

                }
                index++;
            }
            idlistquery.AppendLine(fromquery);
            fromquery = idlistquery.ToString();
            if (Replaces != null)
            {

                index = 1;
                foreach (var rep in Replaces)
                {
                    fromquery = fromquery.Replace("#REPLACE" + index.ToString() + "#", rep ?? "");
                    index++;
                }
            }


            return (await db.ExecuteStoreScalarQueryAsync<int?>(fromquery, GetParams(Parameter))).SingleOrDefault();
        }

        #region Counter
        /// <summary>
        /// Blocking count. It keeps the caller's thread name, runs CountAsync on a pool task that
        /// is renamed after the caller (a failed rename is ignored), and waits on Result, so a
        /// failure in the query reaches the caller wrapped in an AggregateException.
        /// </summary>
        protected static int Count<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            var caller = Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    Thread.CurrentThread.Name = "Priletra.life.data.TmpCountThreadFor" + caller;

                }
                catch (Exception ex)
                {
                    //ignore
                }
                return await CountAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }).Result;
        }
        /// <summary>
        /// Creates a throwaway T so the instance's virtual GetQuery and GetParams, possibly
        /// overridden in T, build the count.
        /// </summary>
        protected static async Task<int> CountAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().CountDataAsync<T>(db, Parameter, IDListen, filter, Replaces);
        }
        #region IDListen
        protected static int Count<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Count<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int> CountAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await CountAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static int Count<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Count<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int> CountAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await CountAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static int Count<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<string>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Count<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int> CountAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<string>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await CountAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        /// <summary>
        /// Overload without query parameters: an empty parameter list is passed on.
        /// </summary>
        protected static int Count<T>(QlDataContext db, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Count<T>(db, [], IDListen, filter, Replaces);
        }

        protected static async Task<int> CountAsync<T>(QlDataContext db, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await CountAsync<T>(db, [], IDListen, filter, Replaces);
        }

        protected static int Count<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Count<T>(db, [], IDListen, filter, Replaces);
        }

        protected static async Task<int> CountAsync<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await CountAsync<T>(db, [], IDListen, filter, Replaces);
        }
        #endregion
        /// <summary>
        /// Overload without ID lists: no table variables are declared, and the select runs with the
        /// parameters only.
        /// </summary>
        protected static int Count<T>(QlDataContext db, IEnumerable<object> Parameter, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Count<T>(db, Parameter, Array.Empty<IDList>(), filter, Replaces);
        }
        protected static async Task<int> CountAsync<T>(QlDataContext db, IEnumerable<object> Parameter, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await CountAsync<T>(db, Parameter, Array.Empty<IDList>(), filter, Replaces);
        }
        #endregion
        #region Maximum
        /// <summary>
        /// Blocking maximum, run like Count: on a pool task renamed after the caller, waiting on
        /// Result.
        /// </summary>
        protected static int? Max<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            var caller = Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    Thread.CurrentThread.Name = "Priletra.life.data.TmpMaxThreadFor" + caller;

                }
                catch (Exception ex)
                {
                    //ignore
                }
                return await MaxAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }).Result;
        }
        /// <summary>
        /// Creates a throwaway T so the overridable query builders of T shape the MAX query.
        /// </summary>
        protected static async Task<int?> MaxAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().MaxDataAsync<T>(db, Parameter, IDListen, filter, Replaces);
        }
        #region IDListen
        /// <summary>
        /// Each inner sequence becomes one numbered IDList, in order, before delegating.
        /// </summary>
        protected static int? Max<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<string>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Max<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int?> MaxAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<string>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MaxAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static int? Max<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Max<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int?> MaxAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MaxAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static int? Max<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Max<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int?> MaxAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MaxAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        /// <summary>
        /// Overload without query parameters: an empty parameter list is passed on.
        /// </summary>
        protected static int? Max<T>(QlDataContext db, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Max<T>(db, [], IDListen, filter, Replaces);
        }

        protected static async Task<int?> MaxAsync<T>(QlDataContext db, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MaxAsync<T>(db, [], IDListen, filter, Replaces);
        }

        protected static int? Max<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Max<T>(db, [], IDListen, filter, Replaces);
        }

        protected static async Task<int?> MaxAsync<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MaxAsync<T>(db, [], IDListen, filter, Replaces);
        }
        #endregion
        /// <summary>
        /// Overload without ID lists: an empty IDList array is passed on.
        /// </summary>
        protected static int? Max<T>(QlDataContext db, IEnumerable<object> Parameter, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Max<T>(db, Parameter, Array.Empty<IDList>(), filter, Replaces);
        }
        protected static async Task<int?> MaxAsync<T>(QlDataContext db, IEnumerable<object> Parameter, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MaxAsync<T>(db, Parameter, Array.Empty<IDList>(), filter, Replaces);
        }
        #endregion
        #region Minimum
        /// <summary>
        /// Blocking minimum, run like Count: on a pool task renamed after the caller, waiting on
        /// Result.
        /// </summary>
        protected static int? Min<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            var caller = Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    Thread.CurrentThread.Name = "Priletra.life.data.TmpMinThreadFor" + caller;

                }
                catch (Exception ex)
                {
                    //ignore
                }
                return await MinAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }).Result;
        }
        /// <summary>
        /// Creates a throwaway T so the overridable query builders of T shape the MIN query.
        /// </summary>
        protected static async Task<int?> MinAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().MinDataAsync<T>(db, Parameter, IDListen, filter, Replaces);
        }
        #region IDListen
        /// <summary>
        /// Each inner sequence becomes one numbered IDList, in order, before delegating.
        /// </summary>
        protected static int? Min<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<string>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Min<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int?> MinAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<string>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MinAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static int? Min<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Min<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int?> MinAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MinAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static int? Min<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Min<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        protected static async Task<int?> MinAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MinAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }

        /// <summary>
        /// Overload without query parameters: an empty parameter list is passed on.
        /// </summary>
        protected static int? Min<T>(QlDataContext db, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Min<T>(db, [], IDListen, filter, Replaces);
        }

        protected static async Task<int?> MinAsync<T>(QlDataContext db, IEnumerable<IEnumerable<int>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MinAsync<T>(db, [], IDListen, filter, Replaces);
        }

        protected static int? Min<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Min<T>(db, [], IDListen, filter, Replaces);
        }

        protected static async Task<int?> MinAsync<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MinAsync<T>(db, [], IDListen, filter, Replaces);
        }
        #endregion
        /// <summary>
        /// Overload without ID lists: an empty IDList array is passed on.
        /// </summary>
        protected static int? Min<T>(QlDataContext db, IEnumerable<object> Parameter, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Min<T>(db, Parameter, Array.Empty<IDList>(), filter, Replaces);
        }
        protected static async Task<int?> MinAsync<T>(QlDataContext db, IEnumerable<object> Parameter, string filter = null, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await MinAsync<T>(db, Parameter, Array.Empty<IDList>(), filter, Replaces);
        }
        #endregion
        #region Delete
        private static string GetStdDeleteQuery(Type typ, Dictionary<string, PropertyInfo> UsedKeys)
        {
            var outstr = new StringBuilder();
            var FROMs = typ.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().ToArray();
            var Props = typ.GetProperties()
                .Select(x => new Tuple<COLUMN, PropertyInfo>(x.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault(), x))
                .Where(x => x.Item1 != null && x.Item1.ID).ToArray();
            foreach (var from in FROMs)
            {
                // Last segment of the FROM table without brackets, e.g. "Person" from
                // "[dbo].[Person]".
                var tname = from.Table.Split('.').Last().Trim("[]".ToCharArray());
                // Key columns belong to this table when their bracket-free text starts with that
                // name, so a COLUMN written with an alias other than the table name is not matched
                // here.
                var currentprops = Props.Where(x => x.Item1.Column.Replace("[", "").Replace("]", "").StartsWith(tname)).ToArray();
                if (currentprops.Any())
                {
                    outstr.Append("DELETE FROM ");
                    outstr.AppendLine(from.Table);
                    foreach (var item in currentprops)
                    {
                        // The first key opens "WHERE (", further keys are joined with AND inside
                        // the same parentheses.
                        if (item == currentprops[0])
                            outstr.Append($"WHERE (");
                        else
                            outstr.Append($" AND ");
                        // "@ID_" plus the column text with dots turned into underscores and
                        // brackets removed: "[Person].[ID]" gives "@ID_Person_ID".
                        var Key = "@ID_" + item.Item1.Column.Replace('.', '_').Replace("[", "").Replace("]", "");
                        outstr.Append(item.Item1.Column);
                        outstr.Append(" = ");
                        outstr.Append(Key);
                    }
                    outstr.AppendLine($")");
                    outstr.AppendLine("");
                }
            }

            // Trimmed, so a type with no matching table gives an empty string.
            return outstr.ToString().Trim();
        }
        /// <summary>
        /// The standard version rebuilds the text from the attributes each time; overrides receive
        /// the cached text and the keys dictionary.
        /// </summary>
        protected virtual string GetDeleteQuery(string LastQuery, Dictionary<string, PropertyInfo> UsedKeys) => GetStdDeleteQuery(GetType(), UsedKeys);


        #endregion
        #region Update

        private static string GetStdUpdateQueryClient(Type typ, ref CHANGEABLE.Change[] ChangedValues, Dictionary<string, PropertyInfo> UsedKeys)
        {

            var outstr = new StringBuilder();

            var FROMs = typ.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().ToArray();

            // COLUMN attributes keyed by property, compared by property name only through
            // PropertyInfoComparer.
            var CPROPs = typ.GetProperties()
                .Select(x => new
                {
                    col = x.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault(),
                    x
                })
                .Where(x => x.col != null)
                .ToDictionary(x => x.x, x => x.col, new PropertyInfoComparer());

            Dictionary<string, List<CHANGEABLE.Change>> tables = [];
            foreach (var change in ChangedValues)
            {
                var columnname = change.Propery.Name;
                FROM tmptable = null;
                // A ComplexChange goes to the FROM whose bracket-free name ends with "." plus the
                // CHANGEABLE table: TableName "Person" matches FROM "[dbo].[Person]" because
                // "dbo.Person" ends with ".Person", while a FROM written as just "Person" does not
                // match.
                if (change is CHANGEABLE.ComplexChange cchange)
                {
                    var tname = cchange.TableName.Split('.').Last().Trim("[]".ToCharArray());
                    tmptable = FROMs.FirstOrDefault(x => x.Table.Replace("[", "").Replace("]", "").EndsWith("." + tname));
                }
                else if (CPROPs.ContainsKey(change.Propery))
                {
                    // For a COLUMN "Person.Name" the column written is "Name" and the table looked
                    // up is "Person", matched against the FROM tables the same way as above.
                    var names = CPROPs[change.Propery].Column.Split('.');
                    columnname = names.Last();
                    var tname = names.First().Trim("[]".ToCharArray());
                    tmptable = FROMs.FirstOrDefault(x => x.Table.Replace("[", "").Replace("]", "").EndsWith("." + tname));
                }
                else
                    if (FROMs.Count() == 1)
                    tmptable = FROMs.Single();
                // An update that cannot place a changed property fails here, before any SQL is
                // sent.
                if (tmptable == null)
                    throw new Exception("Die Eigenschaft: " + change.Propery.Name + " kann keiner Tabelle zugeordnet werden.");
                // Each FROM table gets its own group of changes, in order of first appearance.
                if (!tables.ContainsKey(tmptable.Table))
                    tables.Add(tmptable.Table, []);
                // Set before expanding: plain and trim changes take this column name, while regex
                // sub-changes already carry their own.
                change.ColumName = columnname;
                // Expansion happens here, so a regex property adds one SET item per named group.
                tables[tmptable.Table].AddRange(change.GetChanges());
            }

            List<CHANGEABLE.Change> outlist = [];
            foreach (var table in tables.Keys)
            {
                var chngs = tables[table];
                outstr.Append("UPDATE ");
                outstr.AppendLine(table);
                var firstflag = true;
                outstr.Append("SET ");
                foreach (var change in chngs)
                {
                    if (firstflag)
                        firstflag = false;
                    else
                        outstr.Append("   ,");
                    outlist.Add(change);
                    outstr.Append(change.ColumName);
                    outstr.Append(" = ");
                    // The SET right-hand side is the parameter name, never the value, so values
                    // reach the server only through SqlParameters.
                    outstr.AppendLine(change.Parametername);
                }
                // ID columns belong to this table when their text starts with the table's last
                // segment plus "." in bracketed or bare form: for table "[dbo].[Person]" both
                // "[Person].ID" and "Person.ID" qualify.
                var keycpropsForTable = CPROPs.Where(x => x.Value.ID && (x.Value.Column.StartsWith(table.Split('.').Last() + ".") || x.Value.Column.StartsWith(table.Split('.').Last().Trim("[]".ToCharArray()) + "."))).ToArray();
                if (keycpropsForTable.Any())
                {
                    outstr.Append("WHERE ");
                    foreach (var kp in keycpropsForTable)
                    {
                        outstr.Append(kp.Value.Column.Split('.').Last());
                        outstr.Append(" = ");
                        var Key = "@ID_" + kp.Value.Column.Replace('.', '_').Replace("[", "").Replace("]", "");
                        outstr.Append(Key);
                        // Keys are recorded once each, so the server select and the parameter list
                        // built from UsedKeys use each key exactly once.
                        if (!UsedKeys.ContainsKey(Key))
                            UsedKeys.Add(Key, kp.Key);

                    }
                }
                else
                    throw new Exception("Die ID der Tabelle " + table.Split('.').Last() + " ist nicht festgelegt!");
                outstr.AppendLine();
                outstr.AppendLine();

            }
            // Hands back the expanded changes; UpdateDataAsync builds its value parameters from
            // this array.
            ChangedValues = [.. outlist];

            return outstr.ToString();
        }

        /// <summary>
        /// Builds the select that reads the row back after an update or on reload, limited to the
        /// key columns in UsedKeys. When the standard text equals the cached LastQuery, the cache
        /// already carries the key condition from an earlier call and is returned unchanged; with
        /// no keys there is nothing to add.
        /// </summary>
        protected virtual string GetUpdateQueryServer(string LastQuery, Dictionary<string, PropertyInfo> UsedKeys)
        {
            var temp = GetStdUpdateQueryServer(GetType(), LastQuery, extraWHERE).Trim();
            if (temp?.Trim() == LastQuery?.Trim()) return temp;
            if (!UsedKeys.Any()) return temp;

            var outstr = new StringBuilder();
            // Looks for a WHERE on its own line after the last FROM. If found, the key condition
            // is placed right after "WHERE " (6 characters) in its own parentheses and joined with
            // AND: "WHERE (A = 1)" becomes "WHERE ([Person].[ID] = @ID_Person_ID) AND (A = 1)".
            var inspoint = temp.IndexOf(Environment.NewLine + "WHERE ", temp.LastIndexOf("FROM"));
            int ordbypoint = 0;
            if (inspoint > 0)
            {
                inspoint += Environment.NewLine.Length + 6;
                outstr.Append(temp[..inspoint]);
                outstr.Append("(");
            }
            else
            {
                // Without a WHERE, a new one is spliced in before GROUP BY, or else before ORDER
                // BY, searching only after the last FROM so that words inside the select list are
                // not hit; if neither exists it is appended at the end.
                var grouppoint = temp.IndexOf("GROUP BY", temp.LastIndexOf("FROM"));
                if (grouppoint > 0)
                    ordbypoint = grouppoint;
                else
                {
                    var orderpoint = temp.IndexOf("ORDER BY", temp.LastIndexOf("FROM"));
                    if (orderpoint > 0)
                        ordbypoint = orderpoint;
                }
                if (ordbypoint > 0)
                    outstr.Append(temp[..ordbypoint]);
                else
                    outstr.AppendLine(temp);
                outstr.Append("WHERE (");
            }
            var firstflag = true;
            // All keys are joined with AND inside one pair of parentheses.
            foreach (var key in UsedKeys)
            {
                if (firstflag)
                    firstflag = false;
                else
                    outstr.Append(" AND ");
                // Uses the key property's COLUMN text; without one, the column is rebuilt from the
                // key name: "@ID_T_ID" becomes "@ID].[T].[ID" after the replace, Substring(5)
                // gives "[T].[ID", and the closing bracket completes "[T].[ID]".
                outstr.Append(key.Value.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault()?.Column ?? key.Key.Replace("_", "].[").Substring(5) + "]");
                outstr.Append(" = ");
                outstr.Append(key.Key);
            }
            // The opened parenthesis is closed the same way it was opened: before the original
            // conditions, before GROUP BY or ORDER BY, or at the end.
            if (inspoint > 0)
            {
                outstr.Append(") AND ");
                outstr.AppendLine(temp.Substring(inspoint));
            }
            else if (ordbypoint > 0)
            {
                outstr.AppendLine(")");
                outstr.AppendLine(temp.Substring(ordbypoint));
            }
            else
                outstr.AppendLine(")");
            return outstr.ToString();
        }
        /// <summary>
        /// Overridable entry for the UPDATE part; it must fill UsedKeys and may replace
        /// ChangedValues, because UpdateDataAsync binds both.
        /// </summary>
        protected virtual string GetUpdateQueryClient(ref CHANGEABLE.Change[] ChangedValues, Dictionary<string, PropertyInfo> UsedKeys)
        {
            return GetStdUpdateQueryClient(GetType(), ref ChangedValues, UsedKeys);
        }
        #endregion
        #region Insert
        /// <summary>
        /// Builds the insert batch: DECLAREs for the ID variables, one INSERT per table in plan
        /// order, "SET var = GetID" after tables that store their identity, and a final select of
        /// one row per ID variable giving the table name and the ID. Without ID variables it ends
        /// with a single scalar of scope_identity(). A non-empty LastQuery is returned unchanged.
        /// </summary>
        private static string GetStdInsertQuery(Type typ, InsertTable[] Tables, string LastQuery)
        {
            if (!string.IsNullOrWhiteSpace(LastQuery)) return LastQuery;
            var outstr = new StringBuilder();

            // Tables with an ID variable: those with a COLUMN ID, and those another table inserts
            // after.
            var Properties = Tables.Where(x => !string.IsNullOrWhiteSpace(x.IDName)).ToArray();
            if (Properties.Any())
            {
                var firstflag = true;
                outstr.Append("DECLARE ");
                foreach (var prop in Properties)
                {
                    if (firstflag)
                        firstflag = false;
                    else
                        outstr.Append(", ");

                    outstr.Append(prop.IDName);
                    // numeric(38,0) holds any integer identity; InsertDataAsync reads it back as
                    // decimal.
                    outstr.Append(" as numeric(38,0)");
                }
                outstr.AppendLine();
                outstr.AppendLine();
            }

            foreach (var table in Tables)
            {
                outstr.Append("INSERT INTO ");
                outstr.Append(table.Name);
                // Column names and parameters are both written from this one array, so each name
                // and its parameter share the same position.
                var values = table.values.Values.ToArray();
                var firstflag = true;
                foreach (var col in values)
                {
                    outstr.AppendLine();
                    if (firstflag)
                    {
                        outstr.Append("       (");
                        firstflag = false;
                    }
                    else
                        outstr.Append("       ,");
                    outstr.Append(col.name);
                }

                outstr.Append(")");
                firstflag = true;
                foreach (var col in values)
                {
                    outstr.AppendLine();
                    if (firstflag)
                    {
                        outstr.Append("VALUES (");
                        firstflag = false;
                    }
                    else
                        outstr.Append("       ,");
                    outstr.Append(col.param);
                }

                outstr.AppendLine(")");
                // Stores this table's new identity, or the ID taken from another table, in the
                // variable so later INSERTs and the final select can use it.
                if (!string.IsNullOrWhiteSpace(table.IDName))
                {
                    outstr.Append("SET ");
                    outstr.Append(table.IDName);
                    outstr.Append(" = ");
                    outstr.AppendLine(table.GetID);
                }
                outstr.AppendLine();
            }
            if (Properties.Any())
            {
                var firstflag = true;
                foreach (var prop in Properties)
                {
                    if (firstflag)
                        firstflag = false;
                    else
                        outstr.AppendLine(" UNION ");
                    // Tabelle is the table text as written in FROM, identical to InsertTable.Name,
                    // which is how InsertDataAsync finds the property that receives the ID.
                    outstr.Append("SELECT '");
                    outstr.Append(prop.Name);
                    outstr.Append("' AS Tabelle, ");
                    outstr.Append(prop.IDName);
                    outstr.Append(" AS ID");
                }
                outstr.AppendLine();
            }
            else
            {
                // Used when no table has an ID variable; the executor then reads one decimal.
                outstr.AppendLine("SELECT CAST(scope_identity() as DECIMAL(19,0))");
            }

            return outstr.ToString();
        }
        /// <summary>
        /// Overridable; the standard version reuses the cached text when there is one.
        /// </summary>
        protected virtual string GetInsertQuery(string LastQuery, InsertTable[] TablesWithValues) => GetStdInsertQuery(GetType(), TablesWithValues, LastQuery);


        /// <summary>
        /// A cached plan is returned as is, so the plan is built from attributes only when
        /// LastQuery&lt;T&gt;.insertTables is still null.
        /// </summary>
        protected InsertTable[] GetInsertTables(InsertTable[] LastValues)
        {
            if (LastValues != null)
                return LastValues;
            return GetInsertTables(GetType());
        }
        /// <summary>
        /// Builds the insert plan from FROM attributes that allow inserts: one InsertTable per
        /// table with its columns, ID variable and dependencies, then sorted so every table comes
        /// after the tables whose IDs it uses. Key columns are not inserted as values unless
        /// InsertIDFrom names their source; properties without a usable COLUMN table fall back to
        /// the CHANGEABLE table or to the first FROM.
        /// </summary>
        protected static InsertTable[] GetInsertTables(Type type)
        {
            var FROMs = type.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().Where(x => x.AllowInsert).ToArray();

            var Types = type.GetProperties();

            Dictionary<string, InsertTable> tables = [];
            foreach (var prop in Types.Where(x => x.CanRead))
            {
                InsertTable tmptable = null;
                var columnname = prop.Name;
                var col = prop.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault();
                if (col != null)
                {
                    // Columns marked Insert = false are skipped unless they are ID columns, which
                    // are still needed for the table's ID variable.
                    if (!col.Insert && !col.ID)
                        continue;
                    var names = col.Column.Split('.');
                    var tablename = names.First();
                    var tname = names.First().Replace("[", "").Replace("]", "");
                    columnname = names.Last().Trim("[]".ToCharArray());
                    // True when the COLUMN text has a table part: "P.Name" gives "P" and "Name",
                    // while a bare "Name" gives the same text on both sides and falls through to
                    // the default table below.
                    if (tname != columnname)
                    {
                        // A FROM without alias matches when its bracket-free table name ends with
                        // the table part; a FROM with alias matches when the alias equals the
                        // table part, with or without brackets.
                        var frm = FROMs.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.As) ? x.Table.Replace("[", "").Replace("]", "").EndsWith(tname) : (x.As == tname) || (x.As == tablename));
                        if (frm != null)
                        {
                            tablename = frm.Table;
                            tname = frm.Table.Replace("[", "").Replace("]", "");
                            if (!tables.ContainsKey(tname))
                                tables.Add(tname, new InsertTable(tablename));
                            tmptable = tables[tname];
                            // An ID column names the table's variable, "@ID_" plus the table with
                            // dots as underscores and no brackets ("[dbo].[Person]" gives
                            // "@ID_dbo_Person"), and records the property that receives the
                            // generated value. Without InsertIDFrom the column itself is left out
                            // of the INSERT.
                            if (col.ID)
                            {
                                if (!string.IsNullOrWhiteSpace(col.InsertIDFrom))
                                {
                                    tmptable.InsertAfter.Add(col.InsertIDFrom);
                                    // With InsertIDFrom "dbo.Person" the key column is inserted
                                    // from @ID_dbo_Person and this table's own variable is set
                                    // from it too, so both tables share the generated ID and this
                                    // table waits for Person.
                                    tmptable.GetID = "@ID_" + col.InsertIDFrom.Replace('.', '_').Replace("[", "").Replace("]", "");
                                    tmptable.values.Add(columnname, new InsertColumn(prop, tmptable.GetID));
                                }
                                tmptable.IDName = "@ID_" + tmptable.Name.Replace('.', '_').Replace("[", "").Replace("]", "");
                                tmptable.idprop = prop;

                                continue;
                            }
                        }
                        else
                        {
                            // When the COLUMN table part matches no FROM, the property's
                            // CHANGEABLE table decides; without one, or without a matching FROM,
                            // the property is not inserted.
                            var tableas = prop.GetCustomAttributes(typeof(CHANGEABLE), true).OfType<CHANGEABLE>().FirstOrDefault();

                            if (string.IsNullOrWhiteSpace(tableas?.TableName))
                                continue;
                            tableas.prop = prop;
                            tablename = tableas.TableName;
                            tname = tablename.Replace("[", "").Replace("]", "");
                            frm = FROMs.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.As) ? x.Table.Replace("[", "").Replace("]", "").EndsWith(tname) : (x.As == tname) || (x.As == tablename));
                            if (frm == null)
                                continue;
                            tablename = frm.Table;
                            tname = frm.Table.Replace("[", "").Replace("]", "");
                            if (!tables.ContainsKey(tname))
                                tables.Add(tname, new InsertTable(tablename));
                            tmptable = tables[tname];

                            // Adds the CHANGEABLE columns, so a regex CHANGEABLE contributes one
                            // inserted column per named group.
                            foreach (var changcol in tableas.GetColumns())
                            {
                                tmptable.values.Add(changcol.name, changcol);
                            }
                            continue;
                        }
                    }
                }
                if (tmptable == null)
                {
                    var frm = FROMs.FirstOrDefault();
                    // Unmapped properties go to the first insertable FROM, but only when they can
                    // be written back; if there is no such FROM they are skipped.
                    if (frm == null || !prop.CanWrite) continue;
                    var tablename = frm.Table;
                    var tname = tablename.Replace("[", "").Replace("]", "");
                    if (!tables.ContainsKey(tname))
                        tables.Add(tname, new InsertTable(tablename));
                    tmptable = tables[tname];
                }
                // Parameter is the table's last segment and the column, lowercased: table
                // "[dbo].[Person]" and column "Name" give "@person_name".
                tmptable.values.Add(columnname, new InsertColumn(prop, ("@" + tmptable.Name.Split('.').Last().Trim("[]".ToCharArray()) + "_" + columnname).ToLower()));

                // A non-key column with InsertIDFrom takes the other table's ID variable instead
                // of a value; its parameter now starts with "@ID_", so GetParam binds nothing for
                // it.
                if (col != null && !string.IsNullOrWhiteSpace(col.InsertIDFrom))
                {
                    tmptable.InsertAfter.Add(col.InsertIDFrom);
                    tmptable.values[columnname].param = "@ID_" + col.InsertIDFrom.Replace('.', '_').Replace("[", "").Replace("]", "");
                }
            }
            // Ordering: each round moves the tables with no pending dependencies to the output and
            // removes them from the others' InsertAfter lists. With Person free and Adresse
            // waiting for dbo.Person, round one outputs Person and round two Adresse.
            var unorderedTables = tables.Values.ToArray();
            List<InsertTable> outlist = [];
            while (unorderedTables.Any())
            {
                var FreeTables = unorderedTables.Where(x => !x.InsertAfter.Any());
                outlist.AddRange(FreeTables.Select(x =>
                {
                    // A table some other table waits for gets an ID variable, so its identity can
                    // be stored for the dependent INSERT.
                    if (unorderedTables.Any(y => y.InsertAfter.Contains(x.Name.Replace("[", "").Replace("]", ""))))
                        x.IDName = "@ID_" + x.Name.Replace('.', '_').Replace("[", "").Replace("]", "");
                    return x;
                }));
                unorderedTables = unorderedTables.Except(FreeTables).Select(x =>
                {
                    // Dependencies are compared with brackets removed, so "[dbo].[Person]" and
                    // "dbo.Person" count as the same table.
                    x.InsertAfter.RemoveAll(y => FreeTables.Any(z => z.Name.Replace("[", "").Replace("]", "") == y.Replace("[", "").Replace("]", "")));
                    return x;
                }).ToArray();
            }

            return [.. outlist];
        }
        /// <summary>
        /// Changes of all CHANGEABLE properties of T against the snapshot, without the unchanged
        /// ones.
        /// </summary>
        private CHANGEABLE.Change[] GetChanges<T>() where T : LoadClassBase
        {
            return LastQuery<T>.SavedValues.Select(x => x.GetChange(this)).Where(x => x != null).ToArray();
        }
        /// <summary>
        /// Same comparison as GetChanges, reporting only whether any property differs from the
        /// snapshot.
        /// </summary>
        protected bool HasChanges<T>() where T : LoadClassBase
        {
            return LastQuery<T>.SavedValues.Select(x => x.GetChange(this)).Where(x => x != null).Any();
        }
        /// <summary>
        /// One parameter per expanded change, named by Parametername, with null sent as
        /// DBNull.Value.
        /// </summary>
        protected virtual SqlParameter[] GetUpdateValues(CHANGEABLE.Change[] ChangedValues)
        {
            return ChangedValues.Select(x => new SqlParameter(x.Parametername, x.NewValue ?? DBNull.Value)).ToArray();
        }

        /// <summary>
        /// Row shape of the insert result: the table name as written in FROM and its generated ID.
        /// In the scalar path only ID is filled.
        /// </summary>
        public class InsertedID
        {
            public string Tabelle { get; set; }
            public decimal ID { get; set; }
        }

        /// <summary>
        /// Writes changed CHANGEABLE properties and reads the row back in one batch: the UPDATE
        /// part from GetUpdateQueryClient followed by the server select limited to the keys. The
        /// first returned row's writable properties are copied into this object, then a new
        /// snapshot is taken and notifications are posted. With no changes nothing is sent and this
        /// object is returned as is.
        /// </summary>
        internal async Task<T> UpdateDataAsync<T>(QlDataContext db) where T : LoadClassBase
        {
            var changes = GetChanges<T>();
            if (changes.Any())
            {
                Dictionary<string, PropertyInfo> Keys = [];
                // Must run before the server query is built, because it fills Keys and expands
                // changes.
                var querystart = GetUpdateQueryClient(ref changes, Keys);
                var query = GetUpdateQueryServer(LastQuery<T>.updatequery, Keys);
                // The read-back select is cached per type for the next update or reload.
                LastQuery<T>.updatequery = query;
                var querystring = querystart + query;
                var param = new List<SqlParameter>();
                param.AddRange(GetUpdateValues(changes));
                // Key values are read from this object, so the ID properties must hold the row's
                // keys.
                param.AddRange(Keys.Select(x => new SqlParameter(x.Key, x.Value.GetValue(this) ?? DBNull.Value)));
                // Each "#Name" in the text that matches a property of this object gets a parameter
                // named "#Name" with that property's value; names that match no property get
                // nothing, and names already bound are skipped.
                if (querystring.Contains('#'))
                {
                    foreach (Match match in PlaceholderRegEx.Matches(querystring))
                    {
                        if (match.Success)
                        {
                            var tmpprop = GetType().GetProperties().FirstOrDefault(x => x.Name == match.Value[1..]);
                            if (tmpprop != null)
                            {
                                var tmpvalue = tmpprop.GetValue(this);
                                if (!param.Any(x => x.ParameterName == match.Value))
                                    param.Add(new SqlParameter(match.Value, tmpvalue ?? DBNull.Value));
                            }
                        }
                    }
                }
                T returndoc = null;
                // Only the first row returned is used.
                returndoc = (await db.ExecuteStoreQueryAsync<T>(querystring, param.ToArray())).FirstOrDefault();
                //Fillup Properties if Possibel
                if (returndoc != null)
                {
                    foreach (var prop in typeof(T).GetProperties().Where(x => x.CanWrite))
                    {
                        // Every writable property is overwritten, including with null, so the
                        // object mirrors the stored row, e.g. values set by triggers or defaults.
                        prop.SetValue(this, prop.GetValue(returndoc));
                    }
                }

                // The snapshot is taken after the read-back, so the stored values become the
                // baseline for the next change check.
                SaveValues<T>();
                RefreshAllinDispatcher<T>();
            }

            return (T)this;
        }

        /// <summary>
        /// Deletes the row identified by the ID columns. Key parameters come from
        /// GetKeysForRefresh, whose names match those in the standard delete text. The result is
        /// true only when the command reports exactly one affected row.
        /// </summary>
        internal async Task<bool> DeleteDataAsync<T>(QlDataContext db) where T : LoadClassBase
        {
            //Refresh the Keys
            Dictionary<string, PropertyInfo> Keys = GetKeysForRefresh();

            //Create Query
            var query = GetDeleteQuery(LastQuery<T>.deletequery, Keys);
            LastQuery<T>.deletequery = query;
            var param = new List<SqlParameter>();

            //Create Parameter
            await Task.Delay(1);
            param.AddRange(Keys.Select(x => new SqlParameter(x.Key, x.Value.GetValue(this) ?? DBNull.Value)));

            //Run it on Server
            return await db.ExecuteStoreCommandAsync(query, param.ToArray()) == 1;
        }
        /// <summary>
        /// Inserts this object using the cached or freshly built plan and text, binding one
        /// parameter per value column. It then writes each returned ID into the table's ID
        /// property, converted to that property's numeric type, and finally snapshots and notifies.
        /// </summary>
        internal async Task<InsertedID[]> InsertDataAsync<T>(QlDataContext db) where T : LoadClassBase
        {
            InsertTable[] Tables = GetInsertTables(LastQuery<T>.insertTables);

            var query = GetInsertQuery(LastQuery<T>.insertquery, Tables);
            LastQuery<T>.insertquery = query;
            LastQuery<T>.insertTables = Tables;

            // A type with no insertable tables produces no text and returns an empty array without
            // executing anything.
            if (string.IsNullOrWhiteSpace(query)) return [];

            // Columns whose parameter is an ID variable yield null from GetParam and are dropped,
            // since their value comes from SQL.
            var param = Tables.SelectMany(x => x.values.Values).Select(x => x.GetParam(this)).Where(x => x != null).ToArray();

            InsertedID[] outvalues = [];
            // With ID variables the result rows carry table names; otherwise a single decimal is
            // read and wrapped without a table name.
            if (Tables.Where(x => !string.IsNullOrWhiteSpace(x.IDName)).Any())
                outvalues = (await db.ExecuteStoreQueryAsync<InsertedID>(query, param)).ToArray();
            else
                outvalues = [.. db.ExecuteStoreScalarQuery<decimal>(query, param).ToArray().Select(x => new InsertedID { ID = x })];

            foreach (var item in outvalues)
            {
                // The row is matched to its table by Name; scalar rows have no table name, which
                // fits, since a table without ID variable has no ID property either.
                var writetable = Tables.FirstOrDefault(x => x.Name == item.Tabelle);
                if (writetable?.idprop != null)
                {
                    // Nullable<X> is unwrapped to X, so int? and int are handled alike.
                    var idtype = writetable.idprop.PropertyType.IsGenericType && writetable.idprop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? writetable.idprop.PropertyType.GetGenericArguments()[0] : writetable.idprop.PropertyType;

                    // Explicit decimal conversions throw OverflowException when out of range: an
                    // ID of 300 into a byte property throws, while 42 into an int property becomes
                    // 42. Property types not listed keep their value.
                    switch (Type.GetTypeCode(idtype))
                    {
                        case TypeCode.SByte:
                            writetable.idprop.SetValue(this, (sbyte)item.ID);
                            break;
                        case TypeCode.Int16:
                            writetable.idprop.SetValue(this, (short)item.ID);
                            break;
                        case TypeCode.Int32:
                            writetable.idprop.SetValue(this, (int)item.ID);
                            break;
                        case TypeCode.Int64:
                            writetable.idprop.SetValue(this, (long)item.ID);
                            break;
                        case TypeCode.Byte:
                            writetable.idprop.SetValue(this, (byte)item.ID);
                            break;
                        case TypeCode.UInt16:
                            writetable.idprop.SetValue(this, (ushort)item.ID);
                            break;
                        case TypeCode.UInt32:
                            writetable.idprop.SetValue(this, (uint)item.ID);
                            break;
                        case TypeCode.UInt64:
                            writetable.idprop.SetValue(this, (ulong)item.ID);
                            break;
                        case TypeCode.Decimal:
                            writetable.idprop.SetValue(this, item.ID);
                            break;
                        case TypeCode.Double:
                            writetable.idprop.SetValue(this, (double)item.ID);
                            break;
                        case TypeCode.Single:
                            writetable.idprop.SetValue(this, (float)item.ID);
                            break;
                    }
                }
            }
            // Snapshot after the IDs are set, so the inserted values are the baseline for later
            // updates.
            SaveValues<T>();
            RefreshAllinDispatcher<T>();

            return outvalues;
        }
        #endregion
        /// <summary>
        /// Blocking insert: runs InsertAsync on a pool task renamed after the caller and waits on
        /// Result.
        /// </summary>
        protected InsertedID[] Insert<T>(QlDataContext db) where T : LoadClassBase
        {
            var caller = Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    Thread.CurrentThread.Name = "Priletra.life.data.TmpInsertThreadFor" + caller;

                }
                catch (Exception ex)
                {
                    //ignore
                }
                return await InsertAsync<T>(db);
            }).Result;
        }

        protected async Task<InsertedID[]> InsertAsync<T>(QlDataContext db) where T : LoadClassBase
        {
            return await InsertDataAsync<T>(db);
        }

        /// <summary>
        /// Blocking update: runs UpdateAsync on a pool task renamed after the caller and waits on
        /// Result.
        /// </summary>
        protected T Update<T>(QlDataContext db) where T : LoadClassBase
        {
            var caller = Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    Thread.CurrentThread.Name = "Priletra.life.data.TmpUpdateThreadFor" + caller;

                }
                catch (Exception ex)
                {
                    //ignore
                }
                return await UpdateAsync<T>(db);
            }).Result;
        }

        protected async Task<T> UpdateAsync<T>(QlDataContext db) where T : LoadClassBase
        {
            return await UpdateDataAsync<T>(db);
        }

        /// <summary>
        /// Blocking delete: runs DeleteAsync on a pool task and waits on Result.
        /// </summary>
        protected bool Delete<T>(QlDataContext db) where T : LoadClassBase
        {
            var caller = Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    Thread.CurrentThread.Name = "Priletra.life.data.TmpUpdateThreadFor" + caller;

                }
                catch (Exception ex)
                {
                    //ignore
                }
                return await DeleteAsync<T>(db);
            }).Result;
        }

        protected async Task<bool> DeleteAsync<T>(QlDataContext db) where T : LoadClassBase
        {
            return await DeleteDataAsync<T>(db);
        }

        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged on the calling thread for one property name.
        /// </summary>
        protected void Changed(string Propertyname)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(Propertyname));
        }

        #endregion
        /// <summary>
        /// Posts one PropertyChanged per public property of T to the App dispatcher without
        /// waiting, so the method returns before handlers run and they see the values as of when
        /// the dispatcher gets to them.
        /// </summary>
        private void RefreshAllinDispatcher<T>()
        {
            App.Dispatcher.BeginInvoke(() =>
            {
                foreach (var prop in typeof(T).GetProperties())
                    Changed(prop.Name);
            });
        }
        #region Load
        /// <summary>
        /// Gives the standard select for a type known only at run time: the cached text of
        /// LastQuery&lt;typ&gt; when set, otherwise the text built from its attributes without
        /// extra conditions.
        /// </summary>
        internal static string GetStdQuery(Type typ)
        {
            var FromDef = ((LastQuery)Activator.CreateInstance(typeof(LastQuery<>).MakeGenericType(typ))).GetlastFrom();
            return GetStdQuery(typ, FromDef, null);
        }
        /// <summary>
        /// Extra conditions added through AddWHERE on this instance; while it is non-empty, the
        /// select text is rebuilt and not written to the type's cache.
        /// </summary>
        private List<WHERE> extraWHERE = [];
        // ReSharper disable once UnusedMember.Global

        #region Client
        public void AddWHERE(params object[] Wheres) => extraWHERE.Add(new WHERE(Wheres));
        #endregion
        #region Server
        /// <summary>
        /// Builds the read-back select for update and reload from writable properties, FROM, JOIN,
        /// WHERE attributes with the Update flag, GROUP BY and ORDER. Instance conditions come
        /// first. Unlike the load select it has no WITH, TOP, DISTINCT or EMPTYCOLUMN handling. A
        /// type without FROM gets a constant one-row select.
        /// </summary>
        private static string GetStdUpdateQueryServer(Type typ, string lastquery, IEnumerable<WHERE> Where)
        {
            // The cached text is reused only when no extra conditions are given.
            if (!string.IsNullOrWhiteSpace(lastquery) && (Where == null || !Where.Any()))
                return lastquery;
            Where ??= [];
            var outstr = new StringBuilder();
            var FROMs = typ.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().ToArray();
            var props = typ.GetProperties().Where(x => x.CanWrite);
            // The full select needs both a FROM and at least one writable property; with writable
            // properties but no FROM the constant branch below runs, and with none an empty string
            // is returned.
            if (FROMs.Any() && props.Any())
            {
                //SELECT
                List<Tuple<string, int, bool>> orders = [];
                var firstflag = true;
                outstr.Append("SELECT ");
                foreach (var prop in props)
                {
                    if (firstflag)
                        firstflag = false;
                    else
                        outstr.Append("      ,");
                    // A COLUMN gives "Column AS Property"; without one the property name itself is
                    // selected, so it must exist in the FROM tables.
                    var col = prop.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault();
                    if (col != null)
                    {
                        outstr.Append(col.Column);
                        outstr.Append(" AS ");
                    }
                    outstr.AppendLine(prop.Name);

                    var order = prop.GetCustomAttributes(typeof(ORDER), true).OfType<ORDER>().FirstOrDefault();
                    if (order != null)
                        orders.Add(new Tuple<string, int, bool>(prop.Name, order.Index, order.Desc));
                }
                //FROM
                outstr.Append("FROM ");

                // FROM tables are listed comma-separated, each with its alias when set.
                foreach (var from in FROMs)
                {
                    outstr.Append(from.Table);
                    if (!string.IsNullOrWhiteSpace(from.As))
                    {
                        outstr.Append(" AS ");
                        outstr.Append(from.As);
                    }
                    if (from == FROMs.Last())
                        outstr.AppendLine();
                    else
                        outstr.Append(", ");
                }
                //JOIN
                foreach (var join in JOIN.GetJoins(typ, FROMs))
                {
                    //Join Type
                    switch (join.Type)
                    {
                        case JOIN.Jointype.LeftOuter:
                            outstr.Append("LEFT OUTER ");
                            break;
                        case JOIN.Jointype.RightOuter:
                            outstr.Append("RIGHT OUTER ");
                            break;
                        case JOIN.Jointype.FullOuter:
                            outstr.Append("FULL OUTER ");
                            break;
                        case JOIN.Jointype.Join:
                            break;
                    }
                    outstr.Append("JOIN ");
                    outstr.Append(join.JoinTable);
                    if (!string.IsNullOrWhiteSpace(join.As))
                    {
                        outstr.Append(" AS ");
                        outstr.AppendLine(join.As);
                    }
                    else
                        outstr.AppendLine();
                    outstr.Append("ON ");
                    outstr.AppendLine(join.On);
                }

                //WHERE
                var wheres = typ.GetCustomAttributes(typeof(WHERE), true).OfType<WHERE>().Where(x => (x.Mode.HasFlag(WHERE.WhereMode.Update))).ToArray();
                // Instance conditions first, then attribute ones; each is wrapped in parentheses
                // and joined with AND, e.g. "WHERE (a) AND (b)" spread over two lines.
                wheres = [.. Where, .. wheres];

                firstflag = true;
                foreach (var where in wheres)
                {
                    if (firstflag)
                    {
                        firstflag = false;
                        outstr.Append("WHERE (");
                    }
                    else
                    {
                        outstr.AppendLine(" AND");
                        outstr.Append("      (");
                    }
                    outstr.Append(where.Where);
                    outstr.Append(")");
                }
                //GROUP BY
                var groupby = typ.GetCustomAttributes(typeof(GROUPBY), true).OfType<GROUPBY>().FirstOrDefault();
                // GROUP BY or an empty line ends the WHERE line, so ORDER BY and the key splice in
                // GetUpdateQueryServer find the next clause on its own line.
                if (groupby != null)
                    outstr.AppendLine("GROUP BY " + groupby.GroupBy);
                else if (wheres.Length != 0)
                    outstr.AppendLine("");
                //ORDER BY
                firstflag = true;
                // ORDER BY uses the select aliases sorted by ORDER index.
                foreach (var order in orders.OrderBy(x => x.Item2))
                {
                    if (firstflag)
                    {
                        firstflag = false;
                        outstr.Append("ORDER BY ");
                    }
                    else
                        outstr.Append(", ");
                    outstr.Append(order.Item1);
                    if (order.Item3)
                        outstr.Append(" DESC");
                }
            }
            else if (props.Any())
            {
                // Without FROM, each property is selected as a typed constant: 0 for numbers and
                // booleans, CURRENT_TIMESTAMP for DateTime, '' for everything else, so one row
                // with default values comes back.
                var firstflag = true;
                outstr.Append("SELECT ");
                foreach (var prop in props)
                {
                    if (firstflag)
                        firstflag = false;
                    else
                        outstr.Append("      ,");
                    outstr.Append(prop.Name);
                    outstr.Append(" = ");
                    // Nullable<X> is unwrapped, so int? also gets 0.
                    var type = prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? prop.PropertyType.GetGenericArguments()[0] : prop.PropertyType;
                    switch (Type.GetTypeCode(type))
                    {
                        case TypeCode.Boolean:
                        case TypeCode.SByte:
                        case TypeCode.Byte:

                        case TypeCode.Int16:
                        case TypeCode.UInt16:

                        case TypeCode.Int32:
                        case TypeCode.UInt32:

                        case TypeCode.Int64:
                        case TypeCode.UInt64:
                        case TypeCode.Single:
                        case TypeCode.Double:
                        case TypeCode.Decimal:
                            outstr.AppendLine("0");
                            break;
                        case TypeCode.DateTime:
                            outstr.AppendLine("CURRENT_TIMESTAMP");
                            break;
                        default:
                            outstr.AppendLine("''");
                            break;

                    }
                }
            }

            return outstr.ToString();
        }
        private static Dictionary<string, PropertyInfo> GetStdKeysForRefresh(Type typ)
        {
            var outdict = new Dictionary<string, PropertyInfo>();
            var changeables = typ.GetProperties()
                .Select(x => new Tuple<COLUMN, PropertyInfo>(x.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault(), x))
                .Where(x => x.Item1 != null && x.Item1.ID).ToArray();
            foreach (var item in changeables)
            {
                var Key = "@ID_" + item.Item1.Column.Replace('.', '_').Replace("[", "").Replace("]", "");
                outdict.Add(Key, item.Item2);
            }
            return outdict;
        }
        /// <summary>
        /// Builds the load select: WITH parts from WITHSUB, SELECT with optional TOP and DISTINCT,
        /// the property columns, FROM, JOIN, WHERE attributes with the Load flag plus instance
        /// conditions, GROUP BY and ORDER. Cached text is returned when no extra conditions are
        /// given; a type without FROM gets a constant one-row select.
        /// </summary>
        private static string GetStdQuery(Type typ, string lastquery, IEnumerable<WHERE> Where)
        {
            if (!string.IsNullOrWhiteSpace(lastquery) && (Where == null || !Where.Any()))
                return lastquery;
            Where ??= [];
            var outstr = new StringBuilder();
            var FROMs = typ.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().ToArray();
            var props = typ.GetProperties().Where(x => x.CanWrite);
            if (FROMs.Any())
            {
                //WITHSUB
                foreach (var withsub in typ.GetCustomAttributes(typeof(WITHSUB), true).OfType<WITHSUB>().ToArray())
                {
                    if (outstr.Length == 0)
                        outstr.Append("WITH ");
                    else
                        outstr.Append(", ");
                    outstr.Append(withsub.As);
                    outstr.AppendLine(" AS (");
                    // Each WITHSUB builds its sub-select recursively from its own type and cached
                    // text, with no extra conditions; every line break inside it is preceded by
                    // three spaces.
                    outstr.Append(GetStdQuery(withsub.SubQuery, withsub.SubQueryString, null).Replace(Environment.NewLine, "   " + Environment.NewLine));
                    outstr.Append(")");
                }
                if (outstr.Length != 0)
                    outstr.AppendLine(Environment.NewLine);
                //SELECT
                List<Tuple<string, int, bool>> orders = [];
                outstr.Append("SELECT ");

                // TOP takes a positive Count literally; otherwise Param is used, keeping only the
                // part after '=' when there is one: "Count = @n" gives "TOP(@n)".
                TOP top = typ.GetCustomAttributes(typeof(TOP), true).OfType<TOP>().FirstOrDefault();
                if (top != null)
                {
                    if (top.Count > 0)
                    {
                        outstr.Append($"TOP({top.Count}) ");
                    }
                    else if (top.Param != null)
                    {
                        outstr.Append($"TOP(");
                        if (top.Param.Contains('='))
                            outstr.Append(top.Param.Split('=')[1].Trim());
                        else
                            outstr.Append(top.Param.Trim());
                        outstr.Append($") ");
                    }
                }
                if (typ.GetCustomAttributes(typeof(DISTINCT), true).OfType<DISTINCT>().Any())
                    outstr.Append("DISTINCT ");
                var firstflag = true;
                if (props.Any())
                {
                    foreach (var prop in props)
                    {
                        if (firstflag)
                            firstflag = false;
                        else
                            outstr.Append("      ,");
                        // EMPTYCOLUMN prefixes "NULL AS ", so the property reads as NULL.
                        if (prop.GetCustomAttributes(typeof(EMPTYCOLUMN), true).Any())
                            outstr.Append("NULL AS ");
                        var col = prop.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault();
                        if (col != null)
                        {
                            outstr.Append(col.Column);
                            outstr.Append(" AS ");
                        }
                        outstr.AppendLine(prop.Name);

                        var order = prop.GetCustomAttributes(typeof(ORDER), true).OfType<ORDER>().FirstOrDefault();
                        if (order != null)
                            orders.Add(new Tuple<string, int, bool>(prop.Name, order.Index, order.Desc));
                    }
                }
                else
                {
                    // A type without writable properties still gets a valid select list, one
                    // constant column named LCB_EXIST.
                    outstr.Append("1 AS LCB_EXIST ");
                }
                //FROM
                outstr.Append("FROM ");

                foreach (var from in FROMs)
                {
                    outstr.Append(from.Table);
                    if (!string.IsNullOrWhiteSpace(from.As))
                    {
                        outstr.Append(" AS ");
                        outstr.Append(from.As);
                    }
                    if (from == FROMs.Last())
                        outstr.AppendLine();
                    else
                        outstr.Append(", ");
                }
                //JOIN
                foreach (var join in JOIN.GetJoins(typ, FROMs))
                {
                    //Join Type
                    switch (join.Type)
                    {
                        case JOIN.Jointype.LeftOuter:
                            outstr.Append("LEFT OUTER ");
                            break;
                        case JOIN.Jointype.RightOuter:
                            outstr.Append("RIGHT OUTER ");
                            break;
                        case JOIN.Jointype.FullOuter:
                            outstr.Append("FULL OUTER ");
                            break;
                        case JOIN.Jointype.Join:
                            break;
                    }
                    outstr.Append("JOIN ");
                    outstr.Append(join.JoinTable);
                    if (!string.IsNullOrWhiteSpace(join.As))
                    {
                        outstr.Append(" AS ");
                        outstr.AppendLine(join.As);
                    }
                    else
                        outstr.AppendLine();
                    outstr.Append("ON ");
                    outstr.AppendLine(join.On);
                }

                //WHERE
                var wheres = typ.GetCustomAttributes(typeof(WHERE), true).OfType<WHERE>().Where(x => (x.Mode.HasFlag(WHERE.WhereMode.Load))).ToArray();
                // Instance conditions come before the attribute conditions, matching the update
                // select's order.
                wheres = Where.Concat(wheres).ToArray();
                firstflag = true;
                foreach (var where in wheres)
                {
                    if (firstflag)
                    {
                        firstflag = false;
                        outstr.Append("WHERE (");
                    }
                    else
                    {
                        outstr.AppendLine(" AND");
                        outstr.Append("      (");
                    }
                    outstr.Append(where.Where);
                    outstr.Append(")");
                }
                //GROUP BY
                var groupby = typ.GetCustomAttributes(typeof(GROUPBY), true).OfType<GROUPBY>().FirstOrDefault();
                // GROUP BY or an empty line ends the WHERE line, so ORDER BY starts on a new line.
                if (groupby != null)
                    outstr.AppendLine("GROUP BY " + groupby.GroupBy);
                else if (wheres.Length != 0)
                    outstr.AppendLine("");
                //ORDER BY
                firstflag = true;
                // ORDER BY uses the select aliases sorted by ORDER index.
                foreach (var order in orders.OrderBy(x => x.Item2))
                {
                    if (firstflag)
                    {
                        firstflag = false;
                        outstr.Append("ORDER BY ");
                    }
                    else
                        outstr.Append(", ");
                    outstr.Append(order.Item1);
                    if (order.Item3)
                        outstr.Append(" DESC");
                }
            }
            else
            {
                // Without FROM, each writable property is selected as a typed constant (0,
                // CURRENT_TIMESTAMP or ''), or LCB_EXIST when there are none.
                var firstflag = true;
                outstr.Append("SELECT ");
                if (props.Any())
                {
                    foreach (var prop in props)
                    {
                        if (firstflag)
                            firstflag = false;
                        else
                            outstr.Append("      ,");
                        outstr.Append(prop.Name);
                        outstr.Append(" = ");
                        var type = prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? prop.PropertyType.GetGenericArguments()[0] : prop.PropertyType;
                        switch (Type.GetTypeCode(type))
                        {
                            case TypeCode.Boolean:
                            case TypeCode.SByte:
                            case TypeCode.Byte:

                            case TypeCode.Int16:
                            case TypeCode.UInt16:

                            case TypeCode.Int32:
                            case TypeCode.UInt32:

                            case TypeCode.Int64:
                            case TypeCode.UInt64:
                            case TypeCode.Single:
                            case TypeCode.Double:
                            case TypeCode.Decimal:
                                outstr.AppendLine("0");
                                break;
                            case TypeCode.DateTime:
                                outstr.AppendLine("CURRENT_TIMESTAMP");
                                break;
                            default:
                                outstr.AppendLine("''");
                                break;

                        }
                    }
                }
                else
                {
                    outstr.Append("1 AS LCB_EXIST ");
                }
            }

            return outstr.ToString();
        }
        /// <summary>
        /// Overridable key source for delete and reload; its names must match those used in the
        /// delete and read-back texts.
        /// </summary>
        protected virtual Dictionary<string, PropertyInfo> GetKeysForRefresh() => GetStdKeysForRefresh(GetType());
        /// <summary>
        /// Overridable select builder; the standard version uses the type's attributes and this
        /// instance's extra conditions, while overrides also receive the parameters and the number
        /// of ID lists.
        /// </summary>
        protected virtual string GetQuery(IEnumerable<object> Parameter, int IDListenCount, string LastQuery)
        {
            return GetStdQuery(GetType(), LastQuery, extraWHERE);
        }
        /// <summary>
        /// Prepares query parameters: null becomes DBNull.Value and an enum is sent as its int
        /// value, so an enum member with value 2 is passed as 2.
        /// </summary>
        protected virtual object[] GetParams(IEnumerable<object> Parameter)
        {
            return [.. Parameter.Select(x =>
            {
                if (x == null) return DBNull.Value;
                if (x.GetType().IsEnum)
                    return (int)x; //Enums als INT

                return x;
            })];
        }
        /// <summary>
        /// Snapshots every CHANGEABLE property of T on this object; GetChanges compares against
        /// this until the next snapshot.
        /// </summary>
        protected void SaveValues<T>() where T : LoadClassBase
        {
            foreach (var cng in LastQuery<T>.SavedValues)
                cng.SaveValue(this);
        }
        /// <summary>
        /// Resets every CHANGEABLE property to its snapshot and raises Changed for each one
        /// synchronously.
        /// </summary>
        protected void RestoreValues<T>() where T : LoadClassBase
        {
            foreach (var cng in LastQuery<T>.SavedValues)
            {
                cng.RestoreValue(this);
                Changed(cng.prop.Name);
            }
        }
        /// <summary>
        /// Fragt die gespeicherten Werte auf dem Server ab und setzt diese in die DOC-Klasse.
        /// </summary>

        internal async Task<T> ReloadDataAsync<T>(QlDataContext db) where T : LoadClassBase
        {
            // Read-back uses the key properties of this object, so they must hold the row's keys
            // before the call.
            Dictionary<string, PropertyInfo> Keys = GetKeysForRefresh();

            // The read-back select is built or reused and stored in the per-type cache in the same
            // step.
            var query = LastQuery<T>.updatequery = GetUpdateQueryServer(LastQuery<T>.updatequery, Keys);

            var param = new List<SqlParameter>();
            param.AddRange(Keys.Select(x => new SqlParameter(x.Key, x.Value.GetValue(this) ?? DBNull.Value)));
            // Each "#Name" that names a property of this object gets a parameter "#Name" bound to
            // its value, once per name.
            if (query.Contains('#'))
            {
                foreach (Match match in PlaceholderRegEx.Matches(query))
                {
                    if (match.Success)
                    {
                        var tmpprop = GetType().GetProperties().FirstOrDefault(x => x.Name == match.Value[1..]);
                        if (tmpprop != null)
                        {
                            var tmpvalue = tmpprop.GetValue(this);
                            if (!param.Any(x => x.ParameterName == match.Value))
                                param.Add(new SqlParameter(match.Value, tmpvalue ?? DBNull.Value));
                        }
                    }
                }
            }
            T returndoc = null;
            returndoc = (await db.ExecuteStoreQueryAsync<T>(query, param.ToArray())).FirstOrDefault();
            // When no row comes back, the properties keep their values but are still snapshotted
            // and notified below.
            if (returndoc != null)
            {
                foreach (var prop in typeof(T).GetProperties().Where(x => x.CanWrite))
                {
                    prop.SetValue(this, prop.GetValue(returndoc));
                }
            }
            SaveValues<T>();
            RefreshAllinDispatcher<T>();
            return (T)this;
        }

        /// <summary>
        /// Blocking load: runs LoadAsync on a pool task renamed after the caller and waits on
        /// Result.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            var caller = Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    Thread.CurrentThread.Name = "Priletra.life.data.TmpLoadThreadFor" + caller;

                }
                catch (Exception ex)
                {
                    //ignore
                }
                return await LoadAsync<T>(db, Parameter, IDListen, Replaces);
            }).Result;
        }

        /// <summary>
        /// Creates a throwaway T so the overridable query builders of T build the select; the rows
        /// themselves come from the executor.
        /// </summary>
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, Parameter, IDListen, Replaces);
        }
        #region IDListen
        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<int>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<int>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }

        /// <summary>
        /// Overload without query parameters: an empty parameter list is passed on.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<IEnumerable<int>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, [], IDListen, Replaces);
        }

        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<IEnumerable<int>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, [], IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<long>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<long>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, [], IDListen, Replaces);
        }

        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, [], IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<string>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
#pragma warning disable IDE0033
            // The cast pins the call to the IDList overload.
            return Load<T>(db, Parameter, IDListen.Select(x => x.ToIDList()) as IEnumerable<IDList>, Replaces);
#pragma warning restore IDE0033
        }

        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<string>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<IEnumerable<string>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
#pragma warning disable IDE0033
            return Load<T>(db, [], IDListen.Select(x => x.ToIDList()) as IEnumerable<IDList>, Replaces);
#pragma warning restore IDE0033
        }

        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<IEnumerable<string>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, [], IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<Guid>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IEnumerable<Guid>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<IEnumerable<Guid>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, [], IDListen.Select(x => x.ToIDList()), Replaces);
        }

        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<IEnumerable<Guid>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return await new T().LoadDataAsync<T>(db, [], IDListen.Select(x => x.ToIDList()), Replaces);
        }
        #endregion
        /// <summary>
        /// Overload without ID lists or replacements.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<object> Parameter) where T : LoadClassBase, new()
        {
#pragma warning disable IDE0300 // Die Sammlungsinitialisierung kann vereinfacht werden
            return Load<T>(db, Parameter, Array.Empty<IDList>(), null);
#pragma warning restore IDE0300
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<object> Parameter) where T : LoadClassBase, new()
        {
            return await LoadAsync<T>(db, Parameter, Array.Empty<IDList>(), null);
        }
        /// <summary>
        /// Loads with ID lists only, without query parameters or replacements.
        /// </summary>
        protected static IEnumerable<T> Load<T, T2>(QlDataContext db, IEnumerable<IDList> IDListen) where T : LoadClassBase, new() => Load<T>(db, [], IDListen, null);
        protected static async Task<IEnumerable<T>> LoadAsync<T, T2>(QlDataContext db, IEnumerable<IDList> IDListen) where T : LoadClassBase, new() => await LoadAsync<T>(db, [], IDListen, null);
        /// <summary>
        /// Core load: takes the select (cached or rebuilt), prepends the declared and filled ID
        /// list tables, replaces #REPLACEn# markers, and runs it with the prepared parameters. Each
        /// returned row gets a snapshot and posted notifications, but only when T has CHANGEABLE
        /// properties. An empty select returns an empty result without touching the database.
        /// </summary>
        internal async Task<IEnumerable<T>> LoadDataAsync<T>(QlDataContext db, IEnumerable<object> Parameter, IEnumerable<IDList> IDListen, IEnumerable<string> Replaces) where T : LoadClassBase, new()
        {
            var fromquery = GetQuery(Parameter, IDListen.Count(), LastQuery<T>.fromquery);
            if (!extraWHERE.Any())
                LastQuery<T>.fromquery = fromquery;
            // A type with no select text loads nothing.
            if (string.IsNullOrWhiteSpace(fromquery)) return [];

            int index = 1;
            var idlistquery = new StringBuilder();
            foreach (var liste in IDListen)
            {
                var breakat1000 = false;
                switch (liste.Basistype)
                {
                    case IDType.Int:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID int) ");
                        break;
                    case IDType.Long:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID bigint) ");
                        break;
                    case IDType.String:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID nvarchar(max)) ");
                        breakat1000 = true;
                        break;
                    case IDType.Guid:
                        idlistquery.AppendLine($"DECLARE @IDList{index} As Table (ID uniqueidentifier) ");
                        breakat1000 = true;
                        break;
                    default:
                        throw new NotImplementedException("Nicht implementierter Datentyp für IDListen");
                }
                if (IDListen.Any())
                {

                    int finished = 0;
                    if (breakat1000)
                        while (finished < liste.Liste.Count())
                        {
                            idlistquery.AppendLine($"INSERT INTO @IDList{index} VALUES ('{string.Join("'), ('", liste.Liste.Skip(finished).Take(1000).Select(x => x?.ToString().Replace("'", "''")))}'); ");
                            finished += 1000;
                        }
                    while (finished < liste.Liste.Count())
                    {
                        idlistquery.AppendLine($"INSERT INTO @IDList{index} VALUES ({string.Join("), (", liste.Liste.Skip(finished).Take(1000))}); ");
                        finished += 1000;
                    }

                }
                index++;
            }
            // Table variable declarations and inserts come before the select, so it can read
            // @IDList1 and the rest within the same batch.
            idlistquery.AppendLine(fromquery);
            fromquery = idlistquery.ToString();
            // The n-th replacement fills "#REPLACEn#" from 1 on; a null replacement removes the
            // marker.
            if (Replaces != null)
            {
                index = 1;
                foreach (var rep in Replaces)
                {
                    fromquery = fromquery.Replace("#REPLACE" + index.ToString() + "#", rep ?? "");
                    index++;
                }
            }

            T[] outvalue = [];
            outvalue = (await db.ExecuteStoreQueryAsync<T>(fromquery, GetParams(Parameter))).ToArray();

            // Snapshotting is skipped for types without CHANGEABLE properties, since they have
            // nothing to compare on update.
            if (LastQuery<T>.SavedValues.Any())
            {
                foreach (var val in outvalue)
                {
                    val.SaveValues<T>();
                    val.RefreshAllinDispatcher<T>();
                }
            }
            return outvalue;
        }
        /// <summary>
        /// Blocking reload: runs ReloadAsync on a pool task renamed after the caller and waits on
        /// Result.
        /// </summary>
        protected T Reload<T>(QlDataContext db) where T : LoadClassBase
        {
            var caller = Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    Thread.CurrentThread.Name = "Priletra.life.data.TmpReloadThreadFor" + caller;

                }
                catch (Exception ex)
                {
                    //ignore
                }
                return await ReloadAsync<T>(db);
            }).Result;
        }
        protected async Task<T> ReloadAsync<T>(QlDataContext db) where T : LoadClassBase
        {
            return await ReloadDataAsync<T>(db);
        }

        #endregion
        #endregion
        #region Parameter

        /// <summary>
        /// Treats two PropertyInfo objects as equal when their names match, so a property found
        /// through different reflection objects maps to the same COLUMN.
        /// </summary>
        private class PropertyInfoComparer : IEqualityComparer<PropertyInfo>
        {
            public bool Equals(PropertyInfo x, PropertyInfo y)
            {
                return x.Name == y.Name;
            }

            public int GetHashCode(PropertyInfo obj)
            {
                return obj.Name.GetHashCode();
            }
        }

        /// <summary>
        /// One column of an INSERT: the column name, the parameter it is bound to, and the property
        /// and optional converter that supply the value.
        /// </summary>
        internal class InsertColumn
        {
            /// <summary>
            /// Writable because GetInsertTables replaces it with an ID variable when the column
            /// takes another table's generated ID.
            /// </summary>
            public string param;
            public readonly string name;
            private PropertyInfo prop;
            private Func<object, object> converter;
            public InsertColumn(PropertyInfo prop, string paramname)
            {
                this.prop = prop;
                param = paramname;
                // Column name is the last dot segment of COLUMN, or the property name.
                name = prop.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault()?.Column?.Split('.')?.LastOrDefault() ?? prop.Name;
            }
            public InsertColumn(PropertyInfo prop, Func<object, object> converter, string fieldname, string paramname)
            {
                this.prop = prop;
                this.converter = converter;
                param = paramname;
                name = fieldname;
            }
            internal SqlParameter GetParam(object value)
            {
                if (string.IsNullOrWhiteSpace(param) || param.StartsWith("@ID_")) return null;
                var v = prop.GetValue(value);
                if (converter != null)
                    v = converter.Invoke(v);
                return new SqlParameter(param, v ?? DBNull.Value);
            }
        }
        /// <summary>
        /// One table of an insert plan: Name as written in FROM, IDName as the variable that stores
        /// its identity, idprop as the property that receives it, GetID as the expression assigned
        /// to IDName, values as the columns, and InsertAfter as the tables that must be inserted
        /// first.
        /// </summary>
        protected class InsertTable
        {
            public string Name;
            public string IDName;
            internal PropertyInfo idprop;
            /// <summary>
            /// Default identity source; it is replaced by another table's ID variable when a key
            /// column uses InsertIDFrom.
            /// </summary>
            public string GetID = "SCOPE_IDENTITY()";
            internal Dictionary<string, InsertColumn> values = new();
            internal List<string> InsertAfter = new();



            internal InsertTable(string name)
            {
                Name = name;
            }
        }

        /// <summary>
        /// Matches "#" followed by a letter or underscore and then word characters, e.g. "#Jahr_2".
        /// Matches that name no property are ignored by the update and reload paths.
        /// </summary>
        private static readonly Regex PlaceholderRegEx = new("#[a-zA-Z_]\\w*", RegexOptions.Compiled);

        #endregion
        /// <summary>
        /// One list of IDs for a table variable. Basistype picks the SQL column type and whether
        /// values are quoted, and Liste holds the values written out by ToString.
        /// </summary>
        public struct IDList
        {
            public IDType Basistype;
            public IEnumerable<object> Liste;
        }

        /// <summary>
        /// Column types for ID list table variables: int, bigint, nvarchar(max) and
        /// uniqueidentifier, in that order.
        /// </summary>
        public enum IDType
        {
            Int, Long, String, Guid
        }
    }
}
