/*
 * Turns attributes on a derived class and its properties into SQL Server statements, runs them
 * through a QlDataContext and copies the rows back into instances. The static Load, Count, Max and
 * Min entry points create a fresh T and call its instance *DataAsync method. Their synchronous
 * twins run the async path on a pool thread and block on Result. Generated SELECT, refresh and
 * INSERT text is cached per T in the static fields of LastQuery<T> and reused while no extra WHERE
 * clauses were added through AddWHERE. Change tracking rests on SaveValues, which snapshots every
 * CHANGEABLE property into a per-instance dictionary after a load, insert, update or reload.
 * GetChange later compares current values with that snapshot to decide which UPDATE statements to
 * emit, and property notifications are posted through QlDataContext.ApplicationDispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using DevExpress.Xpf.Core;
using System.Data.OleDb;
using Raldero.Infrastructure.Threading;
using Raldero.Infrastructure.Extensions;
using System.Xml.Serialization;

namespace Priletra.life.data
{
    /// <summary>
    /// Abstract base for row classes: a derived class declares FROM, JOIN, WHERE, GROUPBY, TOP,
    /// DISTINCT and WITHSUB on itself and COLUMN, ORDER, CHANGEABLE and EMPTYCOLUMN on its
    /// properties, and every query builder below reads those attributes through reflection on
    /// GetType() or typeof(T).
    /// </summary>
    public abstract class LoadClassBase : INotifyPropertyChanged
    {

        /// <summary>
        /// Finds tokens of the form #Name, where Name starts with a letter or underscore, for
        /// example "#CustomerId". UpdateDataAsync and ReloadDataAsync bind each token whose name
        /// matches a property as a SqlParameter literally named "#CustomerId".
        /// </summary>
        private static Regex PlaceholderRegEx = new Regex("#[a-zA-Z_]\\w*", RegexOptions.Compiled);
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for one property name; with no subscriber attached it does
        /// nothing.
        /// </summary>
        protected void Changed(string Propertyname)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Propertyname));
            }
        }
        /// <summary>
        /// Posts the notifications through BeginInvoke, so this returns before any handler runs. It
        /// notifies every public property of T rather than of GetType(), and it does so whether or
        /// not a value actually changed.
        /// </summary>
        private void RefreshAllinDispatcher<T>()
        {
            QlDataContext.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                foreach (PropertyInfo item in typeof(T).GetProperties())
                {
                    Changed(item.Name);
                }
            }));
        }
        /// <summary>
        /// Non-generic base so GetStdQuery(Type) can call GetlastFrom on a LastQuery&lt;&gt; that
        /// is closed over a Type only known at run time.
        /// </summary>
        private abstract class LastQuery
        {
            public abstract string GetlastFrom();
        }
        /// <summary>
        /// Each closed type LastQuery&lt;T&gt; has its own set of static fields, so the cached
        /// statements are shared by all instances of one T across all threads, and distinct T types
        /// never see each other's text.
        /// </summary>
        private class LastQuery<T> : LastQuery
            where T : LoadClassBase
        {
            /// <summary>
            /// Built once on first access to SavedValues and then kept for the lifetime of the
            /// process.
            /// </summary>
            private static IEnumerable<CHANGEABLE> _savedValues;
            public static string fromquery;
            public static string updatequery;
            public static string insertquery;
            public static string deletequery;
            /// <summary>
            /// Cached InsertTable array for T. The objects are reused by every later insert,
            /// including the param and IDName values that GetInsertTables wrote into them.
            /// </summary>
            public static InsertTable[] insertTables;
            /// <summary>
            /// Lists the CHANGEABLE attribute of every public property of T that carries one. Each
            /// attribute gets its PropertyInfo written into prop here, and the cached array keeps
            /// exactly those attribute objects, so SaveValue, RestoreValue and GetChange can read
            /// the property without another lookup.
            /// </summary>
            public static IEnumerable<CHANGEABLE> SavedValues
            {
                get
                {
                    if (_savedValues == null)
                    {
                        _savedValues = typeof(T).GetProperties().Select(x =>
                        {
                            CHANGEABLE chg = x.GetCustomAttributes(typeof(CHANGEABLE), true).OfType<CHANGEABLE>().FirstOrDefault();
                            if (chg != null)
                            {
                                chg.prop = x;
                            }
                            return chg;
                        }).Where(x => x != null).ToArray();
                    }
                    return _savedValues;
                }
            }
            /// <summary>
            /// Returns the cached SELECT for T, or null before LoadDataAsync, CountDataAsync,
            /// MaxDataAsync or MinDataAsync has stored one.
            /// </summary>
            public override string GetlastFrom()
            {
                return fromquery;
            }
        }
        /// <summary>
        /// Per-instance snapshot keyed by property name, filled by CHANGEABLE.SaveValue. It stays
        /// null until the first SaveValues call, and GetChange treats a missing entry as an old
        /// value of null.
        /// </summary>
        private Dictionary<string, object> _savedValues = null;
        /// <summary>
        /// Adds a filter that only this instance uses. Once extraWHERE holds anything, the query
        /// builders ignore the cached text and rebuild, and the Load/Count/Max/Min paths no longer
        /// overwrite the cache with a filtered query. Nothing here ever clears the list.
        /// </summary>
        public void AddWHERE(params object[] Wheres)
        {
            extraWHERE.Add(new WHERE(Wheres));
        }
        private List<WHERE> extraWHERE = new List<WHERE>();
        /// <summary>
        /// Produces one row with an empty Tabelle and the last identity value as ID, the same
        /// column shape as InsertedID.
        /// </summary>
        protected const string ReturnLastID = "SELECT '' AS Tabelle, SCOPE_IDENTITY() AS ID";
        protected LoadClassBase()
        {
        }
        /// <summary>
        /// Builds the SELECT that re-reads a row after an update or on reload. A non-blank cached
        /// lastquery is returned unchanged unless extra WHERE clauses are given. With FROM
        /// attributes, the result selects every writable property, applies the FROM list, the
        /// joins, WHERE clauses flagged for Update, GROUP BY and ORDER BY. With no FROM but some
        /// properties, it selects one constant row of defaults. With neither FROM nor properties,
        /// it returns an empty string.
        /// </summary>
        private static string GetStdUpdateQueryServer(Type typ, string lastquery, IEnumerable<WHERE> Where)
        {
            if (!string.IsNullOrWhiteSpace(lastquery) && (Where == null || !Where.Any()))
            {
                return lastquery;
            }
            if (Where == null)
            {
                Where = new WHERE[0];
            }
            StringBuilder updateQuery = new StringBuilder();
            FROM[] from =
            typ.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().ToArray();
            // Only writable properties are selected. This is the same set that UpdateDataAsync and
            // ReloadDataAsync copy from the returned row back into the instance.
            IEnumerable<PropertyInfo> props = typ.GetProperties().Where(x => x.CanWrite);
            if (from.Any() && props.Any())
            {
                // Collects (property name, ORDER.Index, ORDER.Desc) tuples while the select list
                // is written, so ORDER BY can be emitted after WHERE and GROUP BY.
                List<Tuple<string, int, bool>> order_by = new List<Tuple<string, int, bool>>();
                bool first = true;
                updateQuery.Append("SELECT ");
                foreach (PropertyInfo item in props)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        // Every column after the first starts on a new line with a leading comma,
                        // giving "SELECT a AS A\n      ,b AS B\n".
                        updateQuery.Append("      ,");
                    }
                    // With a COLUMN attribute, its text is written as the SQL expression and the
                    // property name becomes the alias. Without one, the bare property name serves
                    // as both column and alias.
                    var column = item.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault();
                    if (column != null)
                    {
                        updateQuery.Append(column.Column);
                        updateQuery.Append(" AS ");
                    }
                    updateQuery.AppendLine(item.Name);
                    // Properties that share an ORDER index keep the order in which GetProperties
                    // returned them, because the OrderBy further down is stable.
                    ORDER order;
                    if ((order = item.GetCustomAttributes(typeof(ORDER), true).OfType<ORDER>().FirstOrDefault()) != null)
                    {
                        order_by.Add(new Tuple<string, int, bool>(item.Name, order.Index, order.Desc));
                    }
                }
                updateQuery.Append("FROM ");
                foreach (FROM fr in from)
                {
                    updateQuery.Append(fr.Table);
                    if (!string.IsNullOrWhiteSpace(fr.As))
                    {
                        updateQuery.Append(" AS ");
                        updateQuery.Append(fr.As);
                    }
                    // The last FROM entry ends the line and earlier entries are joined with ", ",
                    // so two FROM attributes give "FROM a AS x, b AS y".
                    if (fr == from.Last())
                    {
                        updateQuery.AppendLine();
                    }
                    else
                    {
                        updateQuery.Append(", ");
                    }
                }
                // Joins are written in the order GetJoins yields them. Only LeftOuter, RightOuter
                // and FullOuter add a prefix; any other type produces a bare "JOIN".
                foreach (JOIN join in JOIN.GetJoins(typ, from))
                {
                    switch (join.Type)
                    {
                        case JOIN.Jointype.LeftOuter:
                            updateQuery.Append("LEFT OUTER ");
                            break;
                        case JOIN.Jointype.RightOuter:
                            updateQuery.Append("RIGHT OUTER ");
                            break;
                        case JOIN.Jointype.FullOuter:
                            updateQuery.Append("FULL OUTER ");
                            break;
                        default:
                            break;
                    }
                    updateQuery.Append("JOIN ");
                    updateQuery.Append(join.JoinTable);
                    if (!string.IsNullOrWhiteSpace(join.As))
                    {
                        updateQuery.Append(" AS ");
                        updateQuery.AppendLine(join.As);
                    }
                    else
                    {
                        updateQuery.AppendLine();
                    }
                    updateQuery.Append("ON ");
                    updateQuery.AppendLine(join.On);
                }
                // Caller-supplied clauses come first, followed by the class's WHERE attributes
                // whose Mode has the Update flag. Each clause is wrapped in parentheses and joined
                // with AND, so "a=1" and "b=2" become "WHERE (a=1) AND\n      (b=2)".
                WHERE[] allwhere = Where.Concat(typ.GetCustomAttributes(typeof(WHERE), true).OfType<WHERE>().Where(x => x.Mode.HasFlag(WHERE.WhereMode.Update))).ToArray();
                first = true;
                foreach (WHERE item in allwhere)
                {
                    if (first)
                    {
                        first = false;
                        updateQuery.Append("WHERE (");
                    }
                    else
                    {
                        updateQuery.AppendLine(" AND");
                        updateQuery.Append("      (");
                    }
                    updateQuery.Append(item.Where);
                    updateQuery.Append(")");
                }
                // When there is no GROUPBY attribute but a WHERE clause was written, a line break
                // ends the WHERE line so that a following ORDER BY starts on its own line.
                GROUPBY gby;
                if ((gby = typ.GetCustomAttributes(typeof(GROUPBY), true).OfType<GROUPBY>().FirstOrDefault()) != null)
                {
                    updateQuery.AppendLine("GROUP BY " + gby.GroupBy);
                }
                else if (allwhere.Length > 0)
                {
                    updateQuery.AppendLine("");
                }
                first = true;
                // Sorts ascending by ORDER.Index; ORDER(true) on a property appends " DESC", for
                // example "ORDER BY Name, Created DESC".
                foreach (Tuple<string, int, bool> item in order_by.OrderBy(x => x.Item2))
                {
                    if (first)
                    {
                        first = false;
                        updateQuery.Append("ORDER BY ");
                    }
                    else
                    {
                        updateQuery.Append(", ");
                    }
                    updateQuery.Append(item.Item1);
                    if (item.Item3)
                    {
                        updateQuery.Append(" DESC");
                    }
                }
            }
            else if (props.Any())
            {
                bool first = true;
                updateQuery.Append("SELECT ");
                foreach (PropertyInfo item in props)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        updateQuery.Append("      ,");
                    }
                    updateQuery.Append(item.Name);
                    updateQuery.Append(" = ");
                    TypeCode Columntype;
                    // Nullable<T> is unwrapped so that an int? property is classified by Int32 and
                    // gets 0 instead of ''.
                    if (item.PropertyType.IsGenericType && item.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        Columntype = Type.GetTypeCode(item.PropertyType.GetGenericArguments()[0]);
                    else
                        Columntype = Type.GetTypeCode(item.PropertyType);
                    switch (Columntype)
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
                            updateQuery.AppendLine("0");
                            break;
                        case TypeCode.DateTime:
                            updateQuery.AppendLine("CURRENT_TIMESTAMP");
                            break;
                        // Strings, chars and anything reported as TypeCode.Object, such as Guid,
                        // fall here. Enums report the type code of their underlying integer type,
                        // so they get 0.
                        default:
                            updateQuery.AppendLine("''");
                            break;
                    }
                }
            }
            return updateQuery.ToString();
        }
        private static string GetStdDeleteQuery(Type typ, Dictionary<string, PropertyInfo> UsedKeys)
        {
            StringBuilder deleteQuery = new StringBuilder();
            FROM[] from =
            typ.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().ToArray();
            // Keeps only properties whose COLUMN has ID set; properties without COLUMN never take
            // part in a delete.
            Tuple<COLUMN, PropertyInfo>[] UpdateableProps = typ.GetProperties().Select(x => new Tuple<COLUMN, PropertyInfo>(x.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault(), x)).Where(x => x.Item1 != null && x.Item1.ID).ToArray();
            foreach (FROM fr in from)
            {
                // Reduces a possibly schema-qualified name to its bare last part: "[dbo].[Order]"
                // splits to "[Order]" and trims to "Order".
                string tname = fr.Table.Split('.').Last().Trim("[]".ToCharArray());
                // This is a prefix test on the column text, so any ID column whose table part
                // begins with these characters is counted for this table.
                Tuple<COLUMN, PropertyInfo>[] props = UpdateableProps.Where(x => x.Item1.Column.Replace("[", "").Replace("]", "").StartsWith(tname)).ToArray();
                if (props.Any())
                {
                    deleteQuery.Append("DELETE FROM ");
                    deleteQuery.AppendLine(fr.Table);
                    foreach (var item in props)
                    {
                        if (item == props.First())
                        {
                            deleteQuery.Append("WHERE (");
                        }
                        else
                        {
                            deleteQuery.Append(" AND ");
                        }
                        string ParameterName = "@ID_" + item.Item1.Column.Replace('.', '_').Replace("[", "").Replace("]", "");
                        deleteQuery.Append(item.Item1.Column);
                        deleteQuery.Append(" = ");
                        deleteQuery.Append(ParameterName);
                    }
                    deleteQuery.AppendLine(")");
                    deleteQuery.AppendLine("");
                }
            }
            // Trim drops the trailing blank lines. A type with no matching ID columns yields an
            // empty string.
            return deleteQuery.ToString().Trim();
        }
        private static string GetStdUpdateQueryClient(Type typ, ref CHANGEABLE.Change[] ChangedValues, Dictionary<string, PropertyInfo> UsedKeys)
        {
            StringBuilder updateQuery = new StringBuilder();
            FROM[] from =
            typ.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().ToArray();
            // Keyed with PropertyInfoComparer, so lookups match by property name. This matters
            // because change.Propery comes from typeof(T) through SavedValues, while this map is
            // built from typ. Two public properties with the same name would make ToDictionary
            // throw.
            Dictionary<PropertyInfo, COLUMN> columns = typ.GetProperties()
                .Select(x => new Tuple<PropertyInfo, COLUMN>(x, x.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault()))
                .Where(x => x.Item2 != null)
                .ToDictionary(x => x.Item1, x => x.Item2, new PropertyInfoComparer());
            Dictionary<string, List<CHANGEABLE.Change>> tables = new Dictionary<string, List<CHANGEABLE.Change>>();
            foreach (CHANGEABLE.Change change in ChangedValues)
            {
                string columnname = change.Propery.Name;
                FROM table = null;
                // A table is chosen in this order: the TableName of a ComplexChange, then the
                // table part of the property's COLUMN, then the only FROM entry if exactly one
                // exists. Both name-based lookups compare against "." + name at the end of the
                // bracket-free FROM table, so they only find schema-qualified FROM tables, for
                // example "dbo.Order" for "Order".
                if (change is CHANGEABLE.ComplexChange)
                {
                    string tname = ((CHANGEABLE.ComplexChange)change).TableName.Split('.').Last().Trim("[]".ToCharArray());
                    table = from.FirstOrDefault(x => x.Table.Replace("[", "").Replace("]", "").EndsWith("." + tname));
                }
                else if (columns.ContainsKey(change.Propery))
                {
                    // COLUMN "[Order].[Amount]" gives the column "[Amount]" (brackets kept) and
                    // the table name "Order".
                    string[] parts = columns[change.Propery].Column.Split('.');
                    columnname = parts.Last();
                    string tname = parts.First().Trim("[]".ToCharArray());
                    table = from.FirstOrDefault(x => x.Table.Replace("[", "").Replace("]", "").EndsWith("." + tname));
                }
                else if (from.Count() == 1)
                {
                    table = from.Single();
                }
                if (table == null)
                {
                    // Any change that cannot be mapped to a table aborts the whole update before
                    // any SQL is built.
                    throw new Exception("Die Eigenschaft: " + change.Propery.Name + " kann keiner Tabelle zugeordnet werden.");
                }
                if (!tables.ContainsKey(table.Table))
                {
                    tables.Add(table.Table, new List<CHANGEABLE.Change>());
                }
                // Setting ColumName before GetChanges matters. A plain Change, and the trim-based
                // converter that returns the same object, keep this column. The regex converter
                // instead creates new changes named after its groups.
                change.ColumName = columnname;
                tables[table.Table].AddRange(change.GetChanges());
            }
            List<CHANGEABLE.Change> allChanges = new List<CHANGEABLE.Change>();
            foreach (string tablename in tables.Keys)
            {
                updateQuery.Append("UPDATE ");
                updateQuery.AppendLine(tablename);
                bool first = true;
                updateQuery.Append("SET ");
                foreach (CHANGEABLE.Change change in tables[tablename])
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        updateQuery.Append("   ,");
                    }
                    allChanges.Add(change);
                    updateQuery.Append(change.ColumName);
                    updateQuery.Append(" = ");
                    updateQuery.AppendLine(change.Parametername);
                }
                // For table "[dbo].[Order]", tname is "[Order]" and tname2 is "Order", so ID
                // columns written either as "[Order].Id" or as "Order.Id" are accepted.
                string tname = tablename.Split('.').Last();
                string tname2 = tname.Trim("[]".ToCharArray());
                KeyValuePair<PropertyInfo, COLUMN>[] ids = columns.Where(x => x.Value.ID && (x.Value.Column.StartsWith(tname + ".") || x.Value.Column.StartsWith(tname2 + "."))).ToArray();
                if (ids.Any())
                {
                    updateQuery.Append("WHERE ");
                    first = true;
                    foreach (KeyValuePair<PropertyInfo, COLUMN> id in ids)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            updateQuery.Append(" AND ");
                        }
                        // The WHERE uses only the unqualified last part of the ID column, because
                        // the UPDATE names a single table.
                        updateQuery.Append(id.Value.Column.Split('.').Last());
                        updateQuery.Append(" = ");
                        string ParameterName = "@ID_" + id.Value.Column.Replace('.', '_').Replace("[", "").Replace("]", "");
                        updateQuery.Append(ParameterName);
                        // Each key parameter is recorded once, with the property that supplies its
                        // value. UpdateDataAsync binds these, and GetUpdateQueryServer filters the
                        // follow-up SELECT on them.
                        if (!UsedKeys.ContainsKey(ParameterName))
                        {
                            UsedKeys.Add(ParameterName, id.Key);
                        }
                    }
                }
                else
                {
                    // Every table that receives a SET must have at least one ID column, otherwise
                    // the update is refused.
                    throw new Exception("Die ID der Tabelle " + tname + " ist nicht festgelegt!");
                }
                updateQuery.AppendLine();
                updateQuery.AppendLine();
            }
            // Hands the expanded, table-ordered change list back through the ref parameter.
            ChangedValues = allChanges.ToArray();
            return updateQuery.ToString();
        }
        private static Dictionary<string, PropertyInfo> GetStdKeysForRefresh(Type typ)
        {
            Dictionary<string, PropertyInfo> keys = new Dictionary<string, PropertyInfo>();
            foreach (Tuple<COLUMN, PropertyInfo> item in typ.GetProperties().Select(x => new Tuple<COLUMN, PropertyInfo>(x.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault(), x)).Where(x => x.Item1 != null && x.Item1.ID).ToArray())
            {
                string ParameterName = "@ID_" + item.Item1.Column.Replace('.', '_').Replace("[", "").Replace("]", "");
                keys.Add(ParameterName, item.Item2);
            }
            return keys;
        }
        private static string GetStdInsertQuery(Type typ, InsertTable[] Tables, string LastQuery)
        {
            if (!string.IsNullOrWhiteSpace(LastQuery))
            {
                return LastQuery;
            }
            StringBuilder insertQuery = new StringBuilder();
            // Only tables with an IDName need a variable; these are the tables whose id is read
            // back or consumed by a dependent table.
            InsertTable[] idTables = Tables.Where(x => !string.IsNullOrWhiteSpace(x.IDName)).ToArray();
            if (idTables.Any())
            {
                bool first = true;
                insertQuery.Append("DECLARE ");
                foreach (InsertTable table in idTables)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        insertQuery.Append(", ");
                    }
                    insertQuery.Append(table.IDName);
                    insertQuery.Append(" as numeric(38,0)");
                }
                insertQuery.AppendLine();
                insertQuery.AppendLine();
            }
            foreach (InsertTable table in Tables)
            {
                insertQuery.Append("INSERT INTO ");
                insertQuery.Append(table.Name);
                // Columns and their parameters are written in the same dictionary order, so the
                // nth name in the column list pairs with the nth value in VALUES.
                InsertColumn[] columns = table.values.Values.ToArray();
                bool first = true;
                foreach (InsertColumn column in columns)
                {
                    insertQuery.AppendLine();
                    if (first)
                    {
                        insertQuery.Append("       (");
                        first = false;
                    }
                    else
                    {
                        insertQuery.Append("       ,");
                    }
                    insertQuery.Append(column.name);
                }
                insertQuery.Append(")");
                first = true;
                foreach (InsertColumn column in columns)
                {
                    insertQuery.AppendLine();
                    if (first)
                    {
                        insertQuery.Append("VALUES (");
                        first = false;
                    }
                    else
                    {
                        insertQuery.Append("       ,");
                    }
                    insertQuery.Append(column.param);
                }
                insertQuery.AppendLine(")");
                // GetID is "SCOPE_IDENTITY()" by default. For a table whose id is copied from
                // another table via InsertIDFrom, it is that table's @ID_ variable instead.
                if (!string.IsNullOrWhiteSpace(table.IDName))
                {
                    insertQuery.Append("SET ");
                    insertQuery.Append(table.IDName);
                    insertQuery.Append(" = ");
                    insertQuery.AppendLine(table.GetID);
                }
                insertQuery.AppendLine();
            }
            if (idTables.Any())
            {
                bool first = true;
                foreach (InsertTable table in idTables)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        // One row per tracked table, joined by UNION. Tabelle carries the table
                        // name exactly as written in FROM, which InsertDataAsync matches against
                        // InsertTable.Name to decide which property receives the id.
                        insertQuery.AppendLine(" UNION ");
                    }
                    insertQuery.Append("SELECT '");
                    insertQuery.Append(table.Name);
                    insertQuery.Append("' AS Tabelle, ");
                    insertQuery.Append(table.IDName);
                    insertQuery.Append(" AS ID");
                }
                insertQuery.AppendLine();
            }
            else
            {
                // When no table has an IDName, the batch returns the last identity value as a
                // single decimal column, which InsertDataAsync reads as
                // ExecuteStoreQueryAsync<decimal>.
                insertQuery.AppendLine("SELECT CAST(scope_identity() as DECIMAL(19,0))");
            }
            return insertQuery.ToString();
        }
        /// <summary>
        /// Treats two PropertyInfo objects as equal when their names match, ignoring declaring and
        /// reflected type.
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
        /// Marks a property as change-tracked. The parameterless form produces plain changes mapped
        /// through COLUMN or the single FROM table and adds no insert columns. The (table, trim
        /// length) form passes the value's string form through TrimString with that length, both
        /// for inserts and for updates. The (table, regex) form splits the value into one column
        /// per named regex group.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class CHANGEABLE : Attribute
        {
            /// <summary>
            /// Column name to converter applied to the property value before it is inserted. The
            /// key "" stands for the property's own column. The field is null for the parameterless
            /// constructor, so GetColumns returns no columns.
            /// </summary>
            internal readonly Dictionary<string, Func<object, object>> Columnconverters;
            IEnumerable<InsertColumn> Columns;
            /// <summary>
            /// Filled by LastQuery&lt;T&gt;.SavedValues or GetInsertTables. SaveValue,
            /// RestoreValue, GetChange and GetColumns all read it, so they may only run after one
            /// of those has set it.
            /// </summary>
            internal PropertyInfo prop = null;
            public readonly string TableName;
            /// <summary>
            /// When null, GetChange returns a plain Change instead of a ComplexChange.
            /// </summary>
            Func<Change, IEnumerable<Change>> ConvertToSimpleChanges;

            public CHANGEABLE()
            {
                ConvertToSimpleChanges = null;
            }
            public CHANGEABLE(string TableName, int TrimLength)
            {
                this.TableName = TableName;
                this.Columnconverters = new Dictionary<string, Func<object, object>>();
                // Null stays null; any other value is turned into a string and passed through
                // TrimString with TrimLength.
                Columnconverters.Add("", x => x == null ? null : x.ToString()?.TrimString(TrimLength));
                // Rewrites NewValue in place and returns the same change, so the column name set
                // by GetStdUpdateQueryClient is kept and GetUpdateValues binds the trimmed value.
                this.ConvertToSimpleChanges = param => { param.NewValue = param.NewValue?.ToString().TrimString(TrimLength); return new[] { param }; };
            }
            public CHANGEABLE(object Table, int TrimLength) : this(Table.ToString() ?? "", TrimLength) { }
            public CHANGEABLE(string TableName, string regExString, RegexOptions options)
            {
                Regex regEx = new Regex(regExString, options);
                // GetGroupNames also returns numbered groups, always at least "0". The TryParse
                // filter keeps only named groups. For example, "(?<Street>[A-Za-z]+)
                // (?<No>[0-9]+)" gives converters for Street and No, and "Main 5" yields "Main"
                // and "5".
                string[] groups = regEx.GetGroupNames();
                this.Columnconverters = new Dictionary<string, Func<object, object>>();
                int n;
                foreach (string Columnname in groups)
                {
                    if (!int.TryParse(Columnname, out n))
                    {
                        // A group that did not match gives an empty string here. The C# foreach
                        // variable is fresh on each pass, so every lambda captures its own
                        // Columnname.
                        Columnconverters.Add(Columnname, x => { if (x != null) { return regEx.Match(x.ToString()).Groups[Columnname].Value; } else { return null; } });
                    }
                }
                this.TableName = TableName;
                // Expands one update into one Change per named group. Each has the group name as
                // column and the original parameter name plus "_" plus the group as parameter, for
                // example "@Address_Street", with OldValue set to "". A null new value, or a group
                // that did not succeed, binds null.
                this.ConvertToSimpleChanges = param =>
                {
                    Match match = param.NewValue == null ? null : regEx.Match(param.NewValue.ToString());
                    List<Change> sc = new List<Change>();
                    int n;
                    foreach (string Columnname in regEx.GetGroupNames())
                    {
                        if (!int.TryParse(Columnname, out n))
                        {
                            Group gr = match?.Groups[Columnname];
                            sc.Add(new Change(param.Propery, Columnname, param.Parametername + "_" + Columnname, "", gr != null && gr.Success ? gr.Value : null));
                        }
                    }
                    return sc;
                };
            }
            /// <summary>
            /// Same as the regex constructor with RegexOptions.Compiled.
            /// </summary>
            public CHANGEABLE(string TableName, string regExString) : this(TableName, regExString, RegexOptions.Compiled) { }
            public CHANGEABLE(object Table, string regExString, RegexOptions options) : this(Table.ToString() ?? "", regExString, options) { }
            public CHANGEABLE(object Table, string regExString) : this(Table.ToString() ?? "", regExString) { }
            /// <summary>
            /// Records the property's current value for this instance, creating the snapshot
            /// dictionary on first use and overwriting any earlier entry for the same property.
            /// </summary>
            internal void SaveValue(LoadClassBase item)
            {
                if (item._savedValues == null)
                {
                    item._savedValues = new Dictionary<string, object>();
                }
                if (!item._savedValues.ContainsKey(prop.Name))
                {
                    item._savedValues.Add(prop.Name, prop.GetValue(item));
                }
                else
                {
                    if (item._savedValues[prop.Name] != prop.GetValue(item))
                    {
                        item._savedValues[prop.Name] = prop.GetValue(item);
                    }
                }
            }
            /// <summary>
            /// Puts the snapshot value back. If nothing was ever saved for the property, it writes
            /// null instead.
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
            /// An old value of null with a non-null new value, or the reverse, counts as a change.
            /// Otherwise object.Equals decides, so boxed numbers compare by value, for example 5
            /// and 5 are equal. An instance that was never snapshotted reports every non-null
            /// tracked property as changed.
            /// </summary>
            internal Change GetChange(LoadClassBase item)
            {
                object OldVal = null;
                object NewVal = prop.GetValue(item);
                if (item._savedValues != null && item._savedValues.ContainsKey(prop.Name))
                {
                    OldVal = item._savedValues[prop.Name];
                }
                if (((OldVal == null && NewVal != null) || (OldVal != null && NewVal == null) || (OldVal != null && !OldVal.Equals(NewVal))))
                {
                    if (ConvertToSimpleChanges != null)
                    {
                        return new ComplexChange(prop, TableName, ConvertToSimpleChanges, OldVal, NewVal);
                    }
                    else
                    {
                        return new Change(prop, OldVal, NewVal);
                    }
                }
                return null;
            }
            /// <summary>
            /// One column assignment for an UPDATE: the source property, the SQL parameter name,
            /// the old and new values, and the target column name.
            /// </summary>
            public class Change
            {
                public readonly PropertyInfo Propery;
                public readonly string Parametername;
                public readonly object OldValue;
                /// <summary>
                /// Left writable so the trim converter can replace the value before it is bound.
                /// </summary>
                public object NewValue;
                /// <summary>
                /// Left unset by the short constructor; GetStdUpdateQueryClient assigns it once the
                /// table has been resolved.
                /// </summary>
                internal string ColumName;

                /// <summary>
                /// A plain change stands for itself. ComplexChange overrides this to expand into
                /// several changes.
                /// </summary>
                public virtual IEnumerable<Change> GetChanges()
                {
                    return new[] { this };
                }
                internal Change(PropertyInfo Propery, object OldValue, object NewValue)
                {
                    this.Propery = Propery;
                    this.Parametername = "@" + Propery.Name;
                    this.OldValue = OldValue;
                    this.NewValue = NewValue;
                }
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
            /// A change whose value maps to a column set chosen by the attribute. TableName picks
            /// the target table in GetStdUpdateQueryClient, and ConvertToChanges produces the
            /// simple changes that are actually written.
            /// </summary>
            public class ComplexChange : Change
            {
                public readonly string TableName;
                public readonly Func<Change, IEnumerable<Change>> ConvertToChanges;
                public override IEnumerable<Change> GetChanges()
                {
                    return ConvertToChanges(this);
                }
                internal ComplexChange(PropertyInfo Propery, string TableName, Func<Change, IEnumerable<Change>> ConvertToChanges, object OldValue, object NewValue)
                    : base(Propery, OldValue, NewValue)
                {
                    this.TableName = TableName;
                    this.ConvertToChanges = ConvertToChanges;
                }
            }
            internal IEnumerable<InsertColumn> GetColumns()
            {
                if (Columns == null)
                {
                    if (Columnconverters != null)
                    {
                        string parameterprefix = "@" + TableName.Split('.').Last().Trim("[]".ToCharArray()) + "_";
                        string c1 = prop.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault()?.Column?.Split('.')?.LastOrDefault();
                        string coll = c1 ?? prop.Name;

                        List<InsertColumn> columns = new List<InsertColumn>();
                        foreach (KeyValuePair<string, Func<object, object>> item in Columnconverters)
                        {
                            string c = string.IsNullOrWhiteSpace(item.Key) ? coll : item.Key;
                            columns.Add(new InsertColumn(prop, item.Value, c, parameterprefix + c));
                        }
                        Columns = columns.ToArray();
                    }
                    else
                    {
                        Columns = new InsertColumn[0];
                    }
                }
                return Columns;
            }
        }
        /// <summary>
        /// One column of an INSERT: the column name, the parameter or variable written in VALUES,
        /// the property it reads from, and an optional converter.
        /// </summary>
        internal class InsertColumn
        {
            public string param;
            public readonly string name;
            private PropertyInfo prop;
            private Func<object, object> converter;

            /// <summary>
            /// Takes the column name from the last part of the COLUMN text, or the property name
            /// when there is no COLUMN.
            /// </summary>
            public InsertColumn(PropertyInfo prop, string paramname)
            {
                this.prop = prop;
                this.param = paramname;
                string c1 = prop.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault()?.Column?.Split('.')?.LastOrDefault();
                this.name = c1 ?? prop.Name;
            }
            public InsertColumn(PropertyInfo prop, Func<object, object> converter, string fieldname, string paramname)
            {
                this.prop = prop;
                this.converter = converter;
                this.param = paramname;
                this.name = fieldname;
            }
            internal Microsoft.Data.SqlClient.SqlParameter GetParam(object value)
            {
                if (string.IsNullOrWhiteSpace(this.param) || this.param.StartsWith("@ID_"))
                {
                    return null;
                }
                object val = prop.GetValue(value);
                if (converter != null)
                {
                    val = converter(val);
                }
                return new SqlParameter(param, val ?? DBNull.Value);
            }
        }
        /// <summary>
        /// Column is the SQL expression, usually "Table.Column". Insert = false leaves the property
        /// out of INSERTs unless ID is set. ID marks key columns used in UPDATE, DELETE and refresh
        /// filters. InsertIDFrom names the table whose generated id fills this column.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class COLUMN : Attribute
        {
            public string Column;
            public bool Insert = true;
            public bool ID = false;
            public string InsertIDFrom = null;

            public COLUMN(string Column)
            {
                this.Column = Column;
            }
            /// <summary>
            /// Stores the number's text as the column expression, so COLUMN(1) selects the literal
            /// 1.
            /// </summary>
            public COLUMN(int Column) : this(Column.ToString()) { }
            /// <summary>
            /// Joins the table object's string form and the column with a dot; an object whose
            /// ToString gives "Order" together with "Id" yields "Order.Id".
            /// </summary>
            public COLUMN(object Table, string Column) : this(Table.ToString() + "." + Column) { }
        }
        /// <summary>
        /// GetStdQuery writes "NULL AS " before such a property, so without a COLUMN attribute it
        /// selects "NULL AS Name".
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class EMPTYCOLUMN : Attribute
        {
        }

        /// <summary>
        /// Index sets the position in ORDER BY; negative values are clamped to 0. Desc appends
        /// DESC. All omitted arguments default to index 0, ascending.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
        public class ORDER : Attribute
        {
            public int Index;
            public bool Desc;
            public ORDER(int Index, bool Desc)
            {
                this.Index = Index < 0 ? 0 : Index;
                this.Desc = Desc;
            }
            public ORDER(int Index) : this(Index, false) { }
            public ORDER(bool Desc) : this(0, Desc) { }
            public ORDER() : this(0) { }
        }
        /// <summary>
        /// One target table of an insert. Name is the FROM text, IDName the batch variable that
        /// receives the generated id, and GetID the expression assigned to it. idprop is the
        /// property that gets the id back, values holds the columns keyed by column name, and
        /// InsertAfter lists tables that must be inserted first.
        /// </summary>
        protected class InsertTable
        {
            public string Name;
            public string IDName;
            public string GetID = "SCOPE_IDENTITY()";
            internal PropertyInfo idprop;
            internal Dictionary<string, InsertColumn> values = new Dictionary<string, InsertColumn>();
            internal List<string> InsertAfter = new List<string>();
            internal InsertTable(string name)
            {
                Name = name;
            }
        }
        /// <summary>
        /// Row shape read back from an insert batch: the table name as written in FROM and the
        /// generated id.
        /// </summary>
        public class InsertedID
        {
            public string Tabelle { get; set; }
            public decimal ID { get; set; }
        }


        /// <summary>
        /// Because typ is only known at run time, LastQuery&lt;&gt; is closed over it by reflection
        /// and an instance is created just to call GetlastFrom. The cached SELECT is used if one
        /// exists; otherwise the query is built from attributes with no extra WHERE.
        /// </summary>
        internal static string GetStdQuery(Type typ)
        {
            string lastFrom = (string)typeof(LastQuery<>).MakeGenericType(typ).GetMethod("GetlastFrom").Invoke(Activator.CreateInstance(typeof(LastQuery<>).MakeGenericType(typ)), new object[0]);
            return GetStdQuery(typ, lastFrom, null);
        }
        /// <summary>
        /// The load counterpart of GetStdUpdateQueryServer. It additionally emits WITHSUB common
        /// table expressions, TOP, DISTINCT and EMPTYCOLUMN, uses WHERE attributes flagged for
        /// Load, and selects "1 AS LCB_EXIST" when there are no writable properties. It follows the
        /// same cache rule: a non-blank lastquery wins unless extra WHERE clauses are given.
        /// </summary>
        private static string GetStdQuery(Type typ, string lastquery, IEnumerable<WHERE> Where)
        {
            if (!string.IsNullOrWhiteSpace(lastquery) && (Where == null || !Where.Any()))
            {
                return lastquery;
            }
            if (Where == null)
            {
                Where = new WHERE[0];
            }
            StringBuilder query = new StringBuilder();
            FROM[] from =
            typ.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().ToArray();
            IEnumerable<PropertyInfo> props = typ.GetProperties().Where(x => x.CanWrite);
            if (from.Any())
            {
                List<Tuple<string, int, bool>> order_by = new List<Tuple<string, int, bool>>();
                bool first = true;
                // Each WITHSUB becomes a common table expression "name AS (...)". The first is
                // prefixed with WITH and later ones with ", ". The body is built recursively from
                // sub.SubQuery, and a non-blank sub.SubQueryString is used verbatim as that body.
                WITHSUB[] subs = typ.GetCustomAttributes(typeof(WITHSUB), true).OfType<WITHSUB>().ToArray();
                foreach (WITHSUB sub in subs)
                {
                    if (query.Length == 0)
                    {
                        query.Append("WITH ");
                    }
                    else
                    {
                        query.Append(", ");
                    }
                    query.Append(sub.As);
                    query.AppendLine(" AS (");
                    // Puts three spaces in front of every line break of the sub-query text.
                    query.Append(GetStdQuery(sub.SubQuery, sub.SubQueryString, null).Replace(Environment.NewLine, "   " + Environment.NewLine));
                    query.Append(")");
                }
                if (query.Length != 0)
                {
                    query.AppendLine(Environment.NewLine);
                }
                query.Append("SELECT ");
                // A positive Count gives "TOP(n) ". Otherwise a Param is used: text containing '='
                // contributes the trimmed part after the first '=', so "x = @Max" gives "TOP(@Max)
                // ", and text without '=' is used whole.
                TOP top = typ.GetCustomAttributes(typeof(TOP), true).OfType<TOP>().FirstOrDefault();
                if (top != null)
                {
                    if (top.Count > 0)
                    {
                        query.Append("TOP(");
                        query.Append(top.Count);
                        query.Append(") ");
                    }
                    else if (top.Param != null)
                    {
                        query.Append("TOP(");
                        if (top.Param.Contains('='))
                        {
                            query.Append(top.Param.Split('=')[1].Trim());
                        }
                        else
                        {
                            query.Append(top.Param.Trim());
                        }
                        query.Append(") ");
                    }
                }
                if (typ.GetCustomAttributes(typeof(DISTINCT), true).OfType<DISTINCT>().Any())
                {
                    query.Append("DISTINCT ");
                }
                if (props.Any())
                {
                    foreach (PropertyInfo item in props)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            query.Append("      ,");
                        }
                        if (item.GetCustomAttributes(typeof(EMPTYCOLUMN), true).Any())
                        {
                            query.Append("NULL AS ");
                        }
                        var column = item.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault();
                        if (column != null)
                        {
                            query.Append(column.Column);
                            query.Append(" AS ");
                        }
                        query.AppendLine(item.Name);
                        ORDER order;
                        if ((order = item.GetCustomAttributes(typeof(ORDER), true).OfType<ORDER>().FirstOrDefault()) != null)
                        {
                            order_by.Add(new Tuple<string, int, bool>(item.Name, order.Index, order.Desc));
                        }
                    }
                }
                else
                {
                    // A class with FROM but no writable properties still yields a valid SELECT,
                    // one constant column per matching row.
                    query.Append("1 AS LCB_EXIST ");
                }
                query.Append("FROM ");
                foreach (FROM fr in from)
                {
                    query.Append(fr.Table);
                    if (!string.IsNullOrWhiteSpace(fr.As))
                    {
                        query.Append(" AS ");
                        query.Append(fr.As);
                    }
                    if (fr == from.Last())
                    {
                        query.AppendLine();
                    }
                    else
                    {
                        query.Append(", ");
                    }
                }
                foreach (JOIN join in JOIN.GetJoins(typ, from))
                {
                    switch (join.Type)
                    {
                        case JOIN.Jointype.LeftOuter:
                            query.Append("LEFT OUTER ");
                            break;
                        case JOIN.Jointype.RightOuter:
                            query.Append("RIGHT OUTER ");
                            break;
                        case JOIN.Jointype.FullOuter:
                            query.Append("FULL OUTER ");
                            break;
                        default:
                            break;
                    }
                    query.Append("JOIN ");
                    query.Append(join.JoinTable);
                    if (!string.IsNullOrWhiteSpace(join.As))
                    {
                        query.Append(" AS ");
                        query.AppendLine(join.As);
                    }
                    else
                    {
                        query.AppendLine();
                    }
                    query.Append("ON ");
                    query.AppendLine(join.On);
                }
                // Load queries use WHERE attributes whose Mode has the Load flag; the update
                // builder uses the Update flag instead.
                WHERE[] allwhere = Where.Concat(typ.GetCustomAttributes(typeof(WHERE), true).OfType<WHERE>().Where(x => x.Mode.HasFlag(WHERE.WhereMode.Load))).ToArray();
                first = true;
                foreach (WHERE item in allwhere)
                {
                    if (first)
                    {
                        first = false;
                        query.Append("WHERE (");
                    }
                    else
                    {
                        query.AppendLine(" AND");
                        query.Append("      (");
                    }
                    query.Append(item.Where);
                    query.Append(")");
                }
                GROUPBY gby;
                if ((gby = typ.GetCustomAttributes(typeof(GROUPBY), true).OfType<GROUPBY>().FirstOrDefault()) != null)
                {
                    query.AppendLine("GROUP BY " + gby.GroupBy);
                }
                else if (allwhere.Length > 0)
                {
                    query.AppendLine("");
                }

                first = true;
                foreach (Tuple<string, int, bool> item in order_by.OrderBy(x => x.Item2))
                {
                    if (first)
                    {
                        first = false;
                        query.Append("ORDER BY ");
                    }
                    else
                    {
                        query.Append(", ");
                    }
                    query.Append(item.Item1);
                    if (item.Item3)
                    {
                        query.Append(" DESC");
                    }
                }
            }
            else if (props.Any())
            {
                bool first = true;
                query.Append("SELECT ");
                foreach (PropertyInfo item in props)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        query.Append("      ,");
                    }
                    query.Append(item.Name);
                    query.Append(" = ");
                    TypeCode Columntype;
                    if (item.PropertyType.IsGenericType && item.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        Columntype = Type.GetTypeCode(item.PropertyType.GetGenericArguments()[0]);
                    else
                        Columntype = Type.GetTypeCode(item.PropertyType);
                    switch (Columntype)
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
                            query.AppendLine("0");
                            break;
                        case TypeCode.DateTime:
                            query.AppendLine("CURRENT_TIMESTAMP");
                            break;
                        default:
                            query.AppendLine("''");
                            break;
                    }
                }
            }
            else
            {
                // With neither FROM nor properties, the query is "SELECT 1 AS LCB_EXIST ".
                query.Append("SELECT ");
                query.Append("1 AS LCB_EXIST ");
            }
            return query.ToString();
        }
        /// <summary>
        /// Virtual so a derived class can supply its own SQL. The default builds from attributes
        /// and does not reuse LastQuery.
        /// </summary>
        protected virtual string GetDeleteQuery(string LastQuery, Dictionary<string, PropertyInfo> UsedKeys)
        {
            return GetStdDeleteQuery(GetType(), UsedKeys);
        }
        /// <summary>
        /// Returns the refresh SELECT with the key filter spliced in. The freshly built query gets
        /// "(key conditions)" inserted into its WHERE. If it has no WHERE, a new WHERE is placed
        /// before GROUP BY or ORDER BY, or appended at the end. When the text equals the cached
        /// LastQuery, it is returned as it is. This works because callers store the spliced result
        /// back into LastQuery&lt;T&gt;.updatequery, so the filter is never added twice.
        /// </summary>
        protected virtual string GetUpdateQueryServer(string LastQuery, Dictionary<string, PropertyInfo> UsedKeys)
        {
            string query = GetStdUpdateQueryServer(GetType(), LastQuery, extraWHERE).Trim();
            if (query?.Trim() != LastQuery?.Trim())
            {
                if (UsedKeys.Any())
                {
                    StringBuilder sb = new StringBuilder();
                    // The search starts at the last FROM so a WHERE inside a WITH block or
                    // sub-select is not picked. On a match, the index is moved past the line break
                    // and the six characters of "WHERE ", so the prefix already ends with "WHERE
                    // ".
                    int wherestart = query.IndexOf(Environment.NewLine + "WHERE ", query.LastIndexOf("FROM"));
                    int OtherEndStart = 0;
                    if (wherestart > 0)
                    {
                        wherestart += Environment.NewLine.Length + 6;
                        sb.Append(query.Substring(0, wherestart));
                        sb.Append("(");
                    }
                    else
                    {
                        // Without a WHERE, the filter must come before GROUP BY or, failing that,
                        // ORDER BY. Those clauses start on a fresh line because the FROM and JOIN
                        // lines end with a line break.
                        int groupbystart = query.IndexOf("GROUP BY", query.LastIndexOf("FROM"));
                        if (groupbystart > 0)
                        {
                            OtherEndStart = groupbystart;
                        }
                        else
                        {
                            int orderbystart = query.IndexOf("ORDER BY", query.LastIndexOf("FROM"));
                            if (orderbystart > 0)
                            {
                                OtherEndStart = orderbystart;
                            }
                        }
                        if (OtherEndStart > 0)
                        {
                            sb.Append(query.Substring(0, OtherEndStart));
                        }
                        else
                        {
                            sb.AppendLine(query);
                        }
                        sb.Append("WHERE (");
                    }
                    bool first = true;
                    foreach (KeyValuePair<string, PropertyInfo> item in UsedKeys)
                    {
                        if (first)
                        {
                            first = false;
                        }
                        else
                        {
                            sb.Append(" AND ");
                        }
                        // Uses the key property's COLUMN text. Without one, the column is derived
                        // from the parameter name: "@ID_Order_Id" becomes "@ID].[Order].[Id",
                        // Substring(5) gives "[Order].[Id", and the closing bracket completes
                        // "[Order].[Id]".
                        sb.Append(item.Value.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault()?.Column ?? item.Key.Replace("_", "].[").Substring(5) + "]");
                        sb.Append(" = ");
                        sb.Append(item.Key);
                    }
                    // With an existing WHERE, the keys go first: "WHERE (Active = 1)" becomes
                    // "WHERE ([Order].[Id] = @ID_Order_Id) AND (Active = 1)".
                    if (wherestart > 0)
                    {
                        sb.Append(") AND ");
                        sb.AppendLine(query.Substring(wherestart));
                    }
                    else if (OtherEndStart > 0)
                    {
                        sb.AppendLine(")");
                        sb.AppendLine(query.Substring(OtherEndStart));
                    }
                    else
                    {
                        sb.AppendLine(")");
                    }
                    return sb.ToString();
                }
                else
                {
                    return query;
                }
            }
            else
            {
                return query;
            }
        }
        /// <summary>
        /// Virtual hook for the UPDATE part; it must fill UsedKeys and may replace ChangedValues,
        /// since UpdateDataAsync relies on both afterwards.
        /// </summary>
        protected virtual string GetUpdateQueryClient(ref CHANGEABLE.Change[] ChangedValues, Dictionary<string, PropertyInfo> UsedKeys)
        {
            return GetStdUpdateQueryClient(GetType(), ref ChangedValues, UsedKeys);
        }
        /// <summary>
        /// Virtual hook for the key parameters used by delete and reload; the default maps every ID
        /// column.
        /// </summary>
        protected virtual Dictionary<string, PropertyInfo> GetKeysForRefresh()
        {
            return GetStdKeysForRefresh(GetType());
        }
        /// <summary>
        /// Virtual hook for the insert batch. TablesWithValues arrives already ordered, and its
        /// parameters are built from that same array.
        /// </summary>
        protected virtual string GetInsertQuery(string LastQuery, InsertTable[] TablesWithValues)
        {
            return GetStdInsertQuery(GetType(), TablesWithValues, LastQuery);
        }
        /// <summary>
        /// Virtual hook for the load SELECT. The default builds from attributes plus this
        /// instance's extraWHERE and honours the cached LastQuery text.
        /// </summary>
        protected virtual string GetQuery(IEnumerable<object> Parameter, int IDListenCount, string LastQuery)
        {
            return GetStdQuery(GetType(), LastQuery, extraWHERE);
        }
        /// <summary>
        /// Replaces nulls with DBNull.Value and unboxes enum values to int. That unboxing only
        /// succeeds for enums whose underlying type is int; any other underlying type raises
        /// InvalidCastException.
        /// </summary>
        protected virtual object[] GetParams(IEnumerable<object> Parameter)
        {
            return Parameter.Select(x => x == null ? DBNull.Value : (object)(x.GetType().IsEnum ? (int)x : x)).ToArray();
        }
        /// <summary>
        /// Reuses the cached tables when given, otherwise builds them from GetType().
        /// </summary>
        protected InsertTable[] GetInsertTables(InsertTable[] LastValues)
        {
            if (LastValues != null)
            {
                return LastValues;
            }
            return GetInsertTables(GetType());
        }
        protected static InsertTable[] GetInsertTables(Type type)
        {
            FROM[] from = type.GetCustomAttributes(typeof(FROM), true).OfType<FROM>().Where(x => x.AllowInsert).ToArray();
            PropertyInfo[] props = type.GetProperties();
            Dictionary<string, InsertTable> tables = new Dictionary<string, InsertTable>();
            foreach (PropertyInfo prop in props)
            {
                if (prop.CanRead)
                {
                    InsertTable it = null;
                    string coll = prop.Name;
                    COLUMN column = prop.GetCustomAttributes(typeof(COLUMN), true).OfType<COLUMN>().FirstOrDefault();
                    if (column != null)
                    {
                        // Columns excluded from inserts are skipped, but ID columns are kept
                        // because they define how the table's id is captured.
                        if (!column.Insert && !column.ID)
                        {
                            continue;
                        }
                        string[] cols = column.Column.Split('.');
                        string tablename = cols.First();
                        string tablename2 = cols.First().Replace("[", "").Replace("]", "");
                        coll = cols.Last().Trim("[]".ToCharArray());
                        // An unqualified COLUMN such as "Name" has the same first and last part;
                        // it skips the table lookup and goes to the first insertable FROM table
                        // further down.
                        if (tablename2 != coll)
                        {
                            // A FROM entry without an alias matches when its bracket-free name
                            // ends with the column's table part. An aliased entry matches only
                            // when the alias equals that part, with or without brackets.
                            FROM fr = from.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.As) ? x.Table.Replace("[", "").Replace("]", "").EndsWith(tablename2) : x.As == tablename2 || x.As == tablename);
                            if (fr != null)
                            {
                                tablename = fr.Table;
                                tablename2 = fr.Table.Replace("[", "").Replace("]", "");
                                if (!tables.ContainsKey(tablename2))
                                {
                                    tables.Add(tablename2, new InsertTable(tablename));
                                }
                                it = tables[tablename2];
                                // ID columns are not inserted themselves, unless InsertIDFrom
                                // makes this table take another table's generated id. They set
                                // IDName and idprop so the new id is captured and written back to
                                // the property.
                                if (column.ID)
                                {
                                    if (!string.IsNullOrWhiteSpace(column.InsertIDFrom))
                                    {
                                        it.InsertAfter.Add(column.InsertIDFrom);
                                        it.GetID = "@ID_" + column.InsertIDFrom;
                                        it.GetID = it.GetID.Replace('.', '_').Replace("[", "").Replace("]", "");
                                        it.values.Add(coll, new InsertColumn(prop, it.GetID));
                                    }
                                    it.IDName = "@ID_" + it.Name;
                                    it.IDName = it.IDName.Replace('.', '_').Replace("[", "").Replace("]", "");
                                    it.idprop = prop;
                                    continue;
                                }
                            }
                            else
                            {
                                // A qualified COLUMN with no matching FROM can still be inserted
                                // through the table named in its CHANGEABLE attribute. Otherwise
                                // the property is left out of the insert.
                                CHANGEABLE cha = prop.GetCustomAttributes(typeof(CHANGEABLE), true).OfType<CHANGEABLE>().FirstOrDefault();
                                if (string.IsNullOrWhiteSpace(cha?.TableName))
                                {
                                    continue;
                                }
                                cha.prop = prop;
                                tablename = cha.TableName;
                                tablename2 = tablename.Replace("[", "").Replace("]", "");
                                fr = from.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.As) ? x.Table.Replace("[", "").Replace("]", "").EndsWith(tablename2) : x.As == tablename2 || x.As == tablename);
                                if (fr == null)
                                {
                                    continue;
                                }
                                tablename = fr.Table;
                                tablename2 = fr.Table.Replace("[", "").Replace("]", "");
                                if (!tables.ContainsKey(tablename2))
                                {
                                    tables.Add(tablename2, new InsertTable(tablename));
                                }
                                it = tables[tablename2];
                                // Adds every column the attribute produces; a column name already
                                // present in the table makes Dictionary.Add throw.
                                foreach (InsertColumn item in cha.GetColumns())
                                {
                                    it.values.Add(item.name, item);
                                }
                                continue;
                            }
                        }
                    }
                    if (it == null)
                    {
                        FROM fr = from.FirstOrDefault();
                        // Unqualified properties go to the first insertable FROM table, and only
                        // if they are writable.
                        if (fr == null || !prop.CanWrite)
                        {
                            continue;
                        }
                        string tablename = fr.Table;
                        string tablename2 = tablename.Replace("[", "").Replace("]", "");
                        if (!tables.ContainsKey(tablename2))
                        {
                            tables.Add(tablename2, new InsertTable(tablename));
                        }
                        it = tables[tablename2];
                    }
                    // The parameter is "@" plus the bare table name, "_" and the column, in lower
                    // case. Table "[dbo].[Order]" with column Amount gives "@order_amount".
                    it.values.Add(coll, new InsertColumn(prop, ("@" + it.Name.Split('.').Last().Trim("[]".ToCharArray()) + "_" + coll).ToLower()));
                    if (column != null && !string.IsNullOrWhiteSpace(column.InsertIDFrom))
                    {
                        it.InsertAfter.Add(column.InsertIDFrom);
                        // The value is redirected to the other table's id variable. Because
                        // InsertColumn.GetParam skips "@ID_" names, no client parameter is sent
                        // for this column.
                        it.values[coll].param = "@ID_" + column.InsertIDFrom.Replace('.', '_').Replace("[", "").Replace("]", "");
                    }
                }
            }
            InsertTable[] unorderedTables = tables.Values.ToArray();
            List<InsertTable> orderedTables = new List<InsertTable>();
            // Each pass moves out every table with no open dependency. Progress therefore requires
            // that InsertIDFrom values name tables in this set and that they form no cycle.
            while (unorderedTables.Any())
            {
                IEnumerable<InsertTable> FreeTables = unorderedTables.Where(x => !x.InsertAfter.Any());
                orderedTables.AddRange(FreeTables.Select(x =>
                {
                    // A free table that some remaining table waits for gets an IDName, so its
                    // generated id is kept in a variable. The test compares InsertIDFrom text
                    // exactly with the bracket-free table name, for example "dbo.Order".
                    if (unorderedTables.Any(y => y.InsertAfter.Contains(x.Name.Replace("[", "").Replace("]", ""))))
                    {
                        x.IDName = "@ID_" + x.Name;
                        x.IDName = x.IDName.Replace('.', '_').Replace("[", "").Replace("]", "");
                    }
                    return x;
                }));
                // Removes the tables just ordered and strips dependencies on them, comparing both
                // names without brackets.
                unorderedTables = unorderedTables.Except(FreeTables).Select(x =>
                {
                    x.InsertAfter.RemoveAll(y => FreeTables.Any(z => z.Name.Replace("[", "").Replace("]", "") == y.Replace("[", "").Replace("]", "")));
                    return x;
                }).ToArray();
            }
            return orderedTables.ToArray();
        }

        /// <summary>
        /// Stores the current value of every CHANGEABLE property of T in this instance's snapshot;
        /// later GetChange calls compare against these values.
        /// </summary>
        protected void SaveValues<T>()
        where T : LoadClassBase
        {
            foreach (var item in LastQuery<T>.SavedValues)
            {
                item.SaveValue(this);
            }
        }
        /// <summary>
        /// Writes the snapshot back into the properties right away, then posts change notifications
        /// for just those properties through the dispatcher.
        /// </summary>
        protected void RestoreValues<T>()
        where T : LoadClassBase
        {
            foreach (var item in LastQuery<T>.SavedValues)
            {
                item.RestoreValue(this);
            }
            QlDataContext.ApplicationDispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var item in LastQuery<T>.SavedValues)
                {
                    Changed(item.prop.Name);
                }
            }));
        }
        /// <summary>
        /// Lists one change per tracked property whose value differs from the snapshot.
        /// </summary>
        private CHANGEABLE.Change[] GetChanges<T>() where T : LoadClassBase
        {
            return LastQuery<T>.SavedValues.Select(x => x.GetChange(this)).Where(x => x != null).ToArray();
        }
        /// <summary>
        /// Makes the same comparison as GetChanges but stops at the first difference.
        /// </summary>
        protected bool HasChanges<T>() where T : LoadClassBase
        {
            return LastQuery<T>.SavedValues.Select(x => x.GetChange(this)).Where(x => x != null).Any();
        }
        /// <summary>
        /// Binds one parameter per (already expanded) change under its Parametername, with null
        /// sent as DBNull.Value.
        /// </summary>
        protected virtual SqlParameter[] GetUpdateValues(CHANGEABLE.Change[] ChangedValues)
        {
            return ChangedValues.Select(x => new SqlParameter(x.Parametername, x.NewValue ?? DBNull.Value)).ToArray();
        }
        /// <summary>
        /// Writes changed tracked values back in one batch: UPDATE statements per table followed by
        /// the key-filtered refresh SELECT. The first returned row is then copied onto this
        /// instance, the snapshot is renewed and notifications are posted. With no changes it
        /// returns this unchanged without contacting the database.
        /// </summary>
        internal async Task<T> UpdateDataAsync<T>(QlDataContext db)
            where T : LoadClassBase
        {
            CHANGEABLE.Change[] changes = GetChanges<T>();
            if (changes.Any())
            {
                Dictionary<string, PropertyInfo> Keys = new Dictionary<string, PropertyInfo>();
                // Must run before GetUpdateQueryServer: it fills Keys, which the server query
                // filters on, and expands changes, which GetUpdateValues binds.
                string updatequeryclient = GetUpdateQueryClient(ref changes, Keys);
                // The result is cached per T and shared with ReloadDataAsync, which reads and
                // writes the same field.
                string updatequeryfrom = LastQuery<T>.updatequery = GetUpdateQueryServer(LastQuery<T>.updatequery, Keys);
                string updatequery = updatequeryclient + updatequeryfrom;

                List<SqlParameter> Parameters = new List<SqlParameter>();
                Parameters.AddRange(GetUpdateValues(changes));
                // Key values come from the instance's current property values.
                Parameters.AddRange(Keys.Select(x => new SqlParameter(x.Key, x.Value.GetValue(this) ?? DBNull.Value)));
                // Binds each #Name token whose property exists, once per distinct token; tokens
                // without a matching property get no parameter.
                if (updatequery.Contains("#"))
                {
                    foreach (Match match in PlaceholderRegEx.Matches(updatequery))
                    {
                        if (match.Success)
                        {
                            PropertyInfo prop = GetType().GetProperties().FirstOrDefault(x => x.Name == match.Value.Substring(1));
                            if (prop != null)
                            {
                                object paramvalue = prop.GetValue(this, null);
                                if (!Parameters.Any(x => x.ParameterName == match.Value))
                                {
                                    Parameters.Add(new SqlParameter(match.Value, paramvalue ?? DBNull.Value));
                                }
                            }
                        }
                    }
                }
                T[] items = new T[0];
                using (new SafeThreadName())
                {
                    items = (await db.ExecuteStoreQueryAsync<T>(updatequery, Parameters.ToArray())).ToArray();
                }
                T item = items.FirstOrDefault();
                // With no returned row the properties keep their values, but the snapshot below is
                // still renewed from them.
                if (item != null)
                {
                    // Copies every writable property of T from the returned row onto this
                    // instance.
                    PropertyInfo[] rprops = typeof(T).GetProperties().Where(x => x.CanWrite).ToArray();
                    foreach (PropertyInfo rprop in rprops)
                    {
                        rprop.SetValue(this, rprop.GetValue(item));
                    }
                }
                // Taking the snapshot after the copy makes HasChanges false until the next edit.
                this.SaveValues<T>();
                RefreshAllinDispatcher<T>();
            }
            return (T)this;
        }

        /// <summary>
        /// Binds one key parameter from this instance's current property value, using DBNull.Value
        /// for null.
        /// </summary>
        private SqlParameter lp<T>(KeyValuePair<string, PropertyInfo> x) where T : LoadClassBase
        {
            return new SqlParameter(x.Key, x.Value.GetValue(this) ?? DBNull.Value);
        }
        /// <summary>
        /// Deletes the row(s) identified by the ID columns. It reports true only when the affected
        /// count returned by ExecuteStoreCommandAsync is exactly 1.
        /// </summary>
        internal async Task<bool> DeleteDataAsync<T>(QlDataContext db)
            where T : LoadClassBase
        {
            Dictionary<string, PropertyInfo> Keys = GetKeysForRefresh();
            string deletequery = LastQuery<T>.deletequery = GetDeleteQuery(LastQuery<T>.deletequery, Keys);
            List<SqlParameter> Parameters = new List<SqlParameter>();
            // The one-millisecond delay is not already complete, so the await yields and the rest
            // of the method runs as a continuation.
            await Task.Delay(1);
            Parameters.AddRange(Keys.Select(lq<T>));
            int deleted;
            using (new SafeThreadName())
            {
                deleted = await db.ExecuteStoreCommandAsync(deletequery, Parameters.ToArray());
            }
            return deleted == 1;
        }

        /// <summary>
        /// Turns a key entry into a SqlParameter from the instance's current value; the Select
        /// above uses it as a method group.
        /// </summary>
        private SqlParameter lq<T>(KeyValuePair<string, PropertyInfo> x) where T : LoadClassBase
        {
            return new SqlParameter(x.Key, x.Value.GetValue(this) ?? DBNull.Value);
        }
        /// <summary>
        /// Re-reads this row with the key-filtered refresh SELECT, copies the first returned row
        /// onto this instance, renews the snapshot and posts notifications. Unlike UpdateDataAsync
        /// it always runs, even with no pending changes.
        /// </summary>
        internal async Task<T> ReloadDataAsync<T>(QlDataContext db)
            where T : LoadClassBase
        {
            Dictionary<string, PropertyInfo> Keys = GetKeysForRefresh();
            // Uses the same cached text as UpdateDataAsync, so whichever of the two runs first for
            // T fixes the refresh SELECT.
            string reloadquery = LastQuery<T>.updatequery = GetUpdateQueryServer(LastQuery<T>.updatequery, Keys);
            List<SqlParameter> Parameters = new List<SqlParameter>();
            Parameters.AddRange(Keys.Select(lr<T>));
            if (reloadquery.Contains("#"))
            {
                foreach (Match match in PlaceholderRegEx.Matches(reloadquery))
                {
                    if (match.Success)
                    {
                        PropertyInfo prop = GetType().GetProperties().FirstOrDefault(x => x.Name == match.Value.Substring(1));
                        if (prop != null)
                        {
                            object paramvalue = prop.GetValue(this, null);
                            if (!Parameters.Any(x => x.ParameterName == match.Value))
                            {
                                Parameters.Add(new SqlParameter(match.Value, paramvalue ?? DBNull.Value));
                            }
                        }
                    }
                }
            }
            T[] items = new T[0];
            using (new SafeThreadName())
            {
                items = (await db.ExecuteStoreQueryAsync<T>(reloadquery, Parameters.ToArray())).ToArray();
            }
            T item = items.FirstOrDefault();
            if (item != null)
            {
                PropertyInfo[] rprops = typeof(T).GetProperties().Where(x => x.CanWrite).ToArray();
                foreach (PropertyInfo rprop in rprops)
                {
                    rprop.SetValue(this, rprop.GetValue(item));
                }
            }
            this.SaveValues<T>();
            RefreshAllinDispatcher<T>();
            return (T)this;
        }

        /// <summary>
        /// Turns a key entry into a SqlParameter from the instance's current value; used by
        /// ReloadDataAsync.
        /// </summary>
        private SqlParameter lr<T>(KeyValuePair<string, PropertyInfo> x) where T : LoadClassBase
        {
            return new SqlParameter(x.Key, x.Value.GetValue(this) ?? DBNull.Value);
        }
        /// <summary>
        /// Inserts this instance into all its target tables in one batch, writes the generated ids
        /// back into the matching ID properties, renews the snapshot and returns the ids. The table
        /// list and the batch text are both cached per T.
        /// </summary>
        internal async Task<InsertedID[]> InsertDataAsync<T>(QlDataContext db)
            where T : LoadClassBase
        {
            InsertTable[] TablesWithValues = GetInsertTables(LastQuery<T>.insertTables);
            string insertquery = LastQuery<T>.insertquery = GetInsertQuery(LastQuery<T>.insertquery, TablesWithValues);
            LastQuery<T>.insertTables = TablesWithValues;

            // An empty batch from an overridden GetInsertQuery ends the insert with no ids.
            if (string.IsNullOrWhiteSpace(insertquery))
            {
                return new InsertedID[0];
            }

            // One parameter per insert column, read from this instance. "@ID_" variables yield
            // null from GetParam and are removed here.
            SqlParameter[] Parameters = TablesWithValues
                                            .SelectMany(x => x.values.Values)
                                            .Select(ls<T>)
                                            .Where(x => x != null).ToArray();
            InsertedID[] returnvalue = new InsertedID[0];
            if (TablesWithValues.Where(x => !string.IsNullOrWhiteSpace(x.IDName)).Any())
            {
                using (new SafeThreadName())
                {
                    returnvalue = (await db.ExecuteStoreQueryAsync<InsertedID>(insertquery, Parameters)).ToArray();
                }
            }
            else
            {
                using (new SafeThreadName())
                {
                    // Without tracked tables the batch returns a single decimal. Each value is
                    // wrapped in an InsertedID whose Tabelle stays null, so the loop below finds
                    // no table to match and no property is assigned.
                    returnvalue = (await db.ExecuteStoreQueryAsync<decimal>(insertquery, Parameters)).ToArray().Select(x => new InsertedID() { ID = x }).ToArray();
                }
            }
            foreach (InsertedID item in returnvalue)
            {
                // Matches by exact name, including brackets, as written in FROM.
                InsertTable _it = TablesWithValues.FirstOrDefault(x => x.Name == item.Tabelle);
                if (_it?.idprop != null)
                {
                    // Unwraps Nullable and casts the decimal id to the property's numeric type.
                    // Explicit decimal-to-integer casts drop any fraction and throw
                    // OverflowException outside the target range. Non-numeric property types are
                    // left untouched.
                    switch (Type.GetTypeCode(_it.idprop.PropertyType.IsGenericType && _it.idprop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? _it.idprop.PropertyType.GetGenericArguments()[0] : _it.idprop.PropertyType))
                    {
                        case TypeCode.SByte:
                            _it.idprop.SetValue(this, (SByte)item.ID);
                            break;
                        case TypeCode.Int16:
                            _it.idprop.SetValue(this, (Int16)item.ID);
                            break;
                        case TypeCode.Int32:
                            _it.idprop.SetValue(this, (Int32)item.ID);
                            break;
                        case TypeCode.Int64:
                            _it.idprop.SetValue(this, (Int64)item.ID);
                            break;
                        case TypeCode.Byte:
                            _it.idprop.SetValue(this, (Byte)item.ID);
                            break;
                        case TypeCode.UInt16:
                            _it.idprop.SetValue(this, (UInt16)item.ID);
                            break;
                        case TypeCode.UInt32:
                            _it.idprop.SetValue(this, (UInt32)item.ID);
                            break;
                        case TypeCode.UInt64:
                            _it.idprop.SetValue(this, (UInt64)item.ID);
                            break;
                        case TypeCode.Decimal:
                            _it.idprop.SetValue(this, item.ID);
                            break;
                        case TypeCode.Single:
                            _it.idprop.SetValue(this, (Single)item.ID);
                            break;
                        case TypeCode.Double:
                            _it.idprop.SetValue(this, (Double)item.ID);
                            break;
                        default:
                            break;
                    }
                }
            }
            SaveValues<T>();
            RefreshAllinDispatcher<T>();
            return returnvalue;
        }

        internal async Task<IEnumerable<T>> LoadDataAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            IEnumerable<string> Replaces)
            where T : LoadClassBase, new()
        {
            // The text is cached only when this instance has no extra WHERE, so filtered queries
            // never replace the shared cache.
            string query = GetQuery(Parameter, IDListen.Count(), LastQuery<T>.fromquery);
            if (!extraWHERE.Any())
                LastQuery<T>.fromquery = query;

            if (string.IsNullOrWhiteSpace(query))
            {
                return new T[0];
            }

            int counte = 1;
            StringBuilder idlisten = new StringBuilder();
            // Each list becomes "DECLARE @IDListn As Table (ID type)" with n counting from 1 in
            // list order, so the query can refer to @IDList1 for the first list.
            foreach (IDList lst in IDListen)
            {
                bool isstring = false;
                switch (lst.Basistype)
                {
                    case IDType.Int:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID int) ", counte));
                        break;
                    case IDType.Long:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID bigint) ", counte));
                        break;
                    case IDType.String:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID nvarchar(max)) ", counte));
                        isstring = true;
                        break;
                    case IDType.Guid:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID uniqueidentifier) ", counte));
                        isstring = true;
                        break;
                    default:
                        throw new NotImplementedException("Nicht implementierter Datentyp für IDListen");
                }
                if (IDListen.Any())
                {
                    int c = 0;
                    if (isstring)
                    {
                        while (c < lst.Liste.Count())
                        {
                            // Values are inserted at most 1000 rows per INSERT, the SQL Server
                            // limit for one VALUES list, so 2500 ids give three statements of
                            // 1000, 1000 and 500 rows. Strings and Guids are quoted with single
                            // quotes doubled.
                            idlisten.AppendLine(string.Format("INSERT INTO @IDList{0} VALUES ('{1}'); ", counte, String.Join("'), ('", lst.Liste.Skip(c).Take(1000).Select(x => Convert.ToString(x).Replace("'", "''")))));
                            c += 1000;
                        }
                    }
                    else
                    {
                        while (c < lst.Liste.Count())
                        {
                            // Numeric ids are written through FormatNumericID, so [3, 5] becomes
                            // "INSERT INTO @IDList1 VALUES (3), (5); ".
                            idlisten.AppendLine(string.Format("INSERT INTO @IDList{0} VALUES ({1}); ", counte, String.Join("), (", lst.Liste.Skip(c).Take(1000).Select(FormatNumericID))));
                            c += 1000;
                        }
                    }
                }
                counte++;
            }
            idlisten.AppendLine(query);
            query = idlisten.ToString();
            if (Replaces != null)
            {
                counte = 1;
                foreach (string replacestr in Replaces)
                {
                    // The first replacement fills every "#REPLACE1#", the second "#REPLACE2#" and
                    // so on, with null turned into an empty string. The text is inserted into the
                    // SQL verbatim and also reaches the ID-list declarations.
                    query = query.Replace("#REPLACE" + counte.ToString() + "#", replacestr ?? "");
                    counte++;
                }
            }
            T[] all = new T[0];
            using (new SafeThreadName())
            {
                all = (await db.ExecuteStoreQueryAsync<T>(query, GetParams(Parameter))).ToArray();
            }
            // Snapshots and notifications only happen when T has CHANGEABLE properties; each row
            // posts its own notifications.
            if (LastQuery<T>.SavedValues.Any())
            {
                foreach (T i in all)
                {
                    i.SaveValues<T>();
                    i.RefreshAllinDispatcher<T>();
                }
            }
            return all;
        }
        /// <summary>
        /// Wraps the load SELECT in a COUNT. With a filter it counts distinct values of that
        /// expression: filter "CustomerId" gives "SELECT COUNT(*) FROM (SELECT DISTINCT CustomerId
        /// FROM (...) As LCB_Filter) As LCB_Counter". An empty query gives 0. Single() requires the
        /// batch to return exactly one value.
        /// </summary>
        internal async Task<int> CountDataAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter,
            IEnumerable<string> Replaces)
            where T : LoadClassBase, new()
        {
            string query = GetQuery(Parameter, IDListen.Count(), LastQuery<T>.fromquery);
            if (!extraWHERE.Any())
                LastQuery<T>.fromquery = query;
            if (string.IsNullOrWhiteSpace(query))
            {
                return 0;
            }
            if (string.IsNullOrWhiteSpace(filter))
            {
                query = "SELECT COUNT(*) FROM (" + query + ") As LCB_Counter";
            }
            else
            {
                query = "SELECT COUNT(*) FROM (SELECT DISTINCT " + filter + " FROM (" + query + ") As LCB_Filter) As LCB_Counter";
            }
            int counte = 1;
            StringBuilder idlisten = new StringBuilder();
            foreach (IDList lst in IDListen)
            {
                bool isstring = false;
                switch (lst.Basistype)
                {
                    case IDType.Int:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID int) ", counte));
                        break;
                    case IDType.Long:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID bigint) ", counte));
                        break;
                    case IDType.String:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID nvarchar(max)) ", counte));
                        isstring = true;
                        break;
                    case IDType.Guid:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID uniqueidentifier) ", counte));
                        isstring = true;
                        break;
                    default:
                        throw new NotImplementedException("Nicht implementierter Datentyp für IDListen");
                }
                if (IDListen.Any())
                {
                    int c = 0;
                    if (isstring)
                    {
                        while (c < lst.Liste.Count())
                        {
                            idlisten.AppendLine(string.Format("INSERT INTO @IDList{0} VALUES ('{1}'); ", counte, String.Join("'), ('", lst.Liste.Skip(c).Take(1000).Select(x => Convert.ToString(x).Replace("'", "''")))));
                            c += 1000;
                        }
                    }
                    else
                    {
                        while (c < lst.Liste.Count())
                        {
                            idlisten.AppendLine(string.Format("INSERT INTO @IDList{0} VALUES ({1}); ", counte, String.Join("), (", lst.Liste.Skip(c).Take(1000).Select(FormatNumericID))));
                            c += 1000;
                        }
                    }
                }
                counte++;
            }
            idlisten.AppendLine(query);
            query = idlisten.ToString();
            if (Replaces != null)
            {
                counte = 1;
                foreach (string replacestr in Replaces)
                {
                    query = query.Replace("#REPLACE" + counte.ToString() + "#", replacestr ?? "");
                    counte++;
                }
            }
            using (new SafeThreadName())
            {
                return (await db.ExecuteStoreQueryAsync<int>(query, GetParams(Parameter))).Single();
            }
        }
        /// <summary>
        /// Wraps the load SELECT in MAX. Without a filter it uses the first property GetProperties
        /// returns for T. With a filter, it takes the maximum over the distinct filter values. An
        /// empty query gives 0, while an empty result set gives null through SingleOrDefault or
        /// SQL's NULL.
        /// </summary>
        internal async Task<int?> MaxDataAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter,
            IEnumerable<string> Replaces)
            where T : LoadClassBase, new()
        {
            string query = GetQuery(Parameter, IDListen.Count(), LastQuery<T>.fromquery);
            if (!extraWHERE.Any())
                LastQuery<T>.fromquery = query;
            if (string.IsNullOrWhiteSpace(query))
            {
                return 0;
            }
            if (string.IsNullOrWhiteSpace(filter))
            {
                query = "SELECT MAX(" + typeof(T).GetProperties()[0].Name + ") FROM (" + query + ") As LCB_Maximum";
            }
            else
            {
                query = "SELECT MAX(" + filter + ") FROM (SELECT DISTINCT " + filter + " FROM (" + query + ") As LCB_Filter) As LCB_Maximum";
            }
            int counte = 1;
            StringBuilder idlisten = new StringBuilder();
            foreach (IDList lst in IDListen)
            {
                bool isstring = false;
                switch (lst.Basistype)
                {
                    case IDType.Int:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID int) ", counte));
                        break;
                    case IDType.Long:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID bigint) ", counte));
                        break;
                    case IDType.String:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID nvarchar(max)) ", counte));
                        isstring = true;
                        break;
                    case IDType.Guid:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID uniqueidentifier) ", counte));
                        isstring = true;
                        break;
                    default:
                        throw new NotImplementedException("Nicht implementierter Datentyp für IDListen");
                }
                if (IDListen.Any())
                {
                    int c = 0;
                    if (isstring)
                    {
                        while (c < lst.Liste.Count())
                        {
                            idlisten.AppendLine(string.Format("INSERT INTO @IDList{0} VALUES ('{1}'); ", counte, String.Join("'), ('", lst.Liste.Skip(c).Take(1000).Select(x => Convert.ToString(x).Replace("'", "''")))));
                            c += 1000;
                        }
                    }
                    else
                    {
                        while (c < lst.Liste.Count())
                        {
                            idlisten.AppendLine(string.Format("INSERT INTO @IDList{0} VALUES ({1}); ", counte, String.Join("), (", lst.Liste.Skip(c).Take(1000).Select(FormatNumericID))));
                            c += 1000;
                        }
                    }
                }
                counte++;
            }
            idlisten.AppendLine(query);
            query = idlisten.ToString();
            if (Replaces != null)
            {
                counte = 1;
                foreach (string replacestr in Replaces)
                {
                    query = query.Replace("#REPLACE" + counte.ToString() + "#", replacestr ?? "");
                    counte++;
                }
            }
            using (new SafeThreadName())
            {
                return (await db.ExecuteStoreQueryAsync<int?>(query, GetParams(Parameter))).SingleOrDefault();
            }
        }
        /// <summary>
        /// Mirror of MaxDataAsync with MIN, using the same first-property rule when no filter is
        /// given.
        /// </summary>
        internal async Task<int?> MinDataAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter,
            IEnumerable<string> Replaces)
            where T : LoadClassBase, new()
        {
            string query = GetQuery(Parameter, IDListen.Count(), LastQuery<T>.fromquery);
            if (!extraWHERE.Any())
                LastQuery<T>.fromquery = query;
            if (string.IsNullOrWhiteSpace(query))
            {
                return 0;
            }
            if (string.IsNullOrWhiteSpace(filter))
            {
                query = "SELECT MIN(" + typeof(T).GetProperties()[0].Name + ") FROM (" + query + ") As LCB_Minimum";
            }
            else
            {
                query = "SELECT MIN(" + filter + ") FROM (SELECT DISTINCT " + filter + " FROM (" + query + ") As LCB_Filter) As LCB_Minimum";
            }
            int counte = 1;
            StringBuilder idlisten = new StringBuilder();
            foreach (IDList lst in IDListen)
            {
                bool isstring = false;
                switch (lst.Basistype)
                {
                    case IDType.Int:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID int) ", counte));
                        break;
                    case IDType.Long:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID bigint) ", counte));
                        break;
                    case IDType.String:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID nvarchar(max)) ", counte));
                        isstring = true;
                        break;
                    case IDType.Guid:
                        idlisten.AppendLine(string.Format("DECLARE @IDList{0} As Table (ID uniqueidentifier) ", counte));
                        isstring = true;
                        break;
                    default:
                        throw new NotImplementedException("Nicht implementierter Datentyp für IDListen");
                }
                if (IDListen.Any())
                {
                    int c = 0;
                    if (isstring)
                    {
                        while (c < lst.Liste.Count())
                        {
                            idlisten.AppendLine(string.Format("INSERT INTO @IDList{0} VALUES ('{1}'); ", counte, String.Join("'), ('", lst.Liste.Skip(c).Take(1000).Select(x => Convert.ToString(x).Replace("'", "''")))));
                            c += 1000;
                        }
                    }
                    else
                    {
                        while (c < lst.Liste.Count())
                        {
                            idlisten.AppendLine(string.Format("INSERT INTO @IDList{0} VALUES ({1}); ", counte, String.Join("), (", lst.Liste.Skip(c).Take(1000).Select(FormatNumericID))));
                            c += 1000;
                        }
                    }
                }
                counte++;
            }
            idlisten.AppendLine(query);
            query = idlisten.ToString();
            if (Replaces != null)
            {
                counte = 1;
                foreach (string replacestr in Replaces)
                {
                    query = query.Replace("#REPLACE" + counte.ToString() + "#", replacestr ?? "");
                    counte++;
                }
            }
            using (new SafeThreadName())
            {
                return (await db.ExecuteStoreQueryAsync<int?>(query, GetParams(Parameter))).SingleOrDefault();
            }
        }
        /// <summary>
        /// Runs LoadAsync on a pool thread and blocks the caller on Result. The async work
        /// therefore starts without the caller's synchronization context, and failures surface as
        /// AggregateException. The pool thread is renamed after the caller, and any exception from
        /// that rename is swallowed.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            string caller = System.Threading.Thread.CurrentThread.Name;
            return Task.Run(async () => 
            {
                try
                {
                     System.Threading.Thread.CurrentThread.Name = "Priletra.life.data.TmpLoadThreadFor" + caller;
                } catch (Exception) { }
                return await LoadAsync<T>(db, Parameter, IDListen, Replaces);
            }).Result;
        }
        /// <summary>
        /// A throwaway T is created only to reach the instance method. Its extraWHERE is empty, so
        /// the resulting SELECT is always eligible for the cache.
        /// </summary>
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, Parameter, IDListen, Replaces);
            }
        }


        #region ToIDList
        /// <summary>
        /// One list of ids to expose to a query as a table variable; Basistype chooses the SQL
        /// column type and how each value is written.
        /// </summary>
        public struct IDList
        {
            public IDType Basistype;
            public IEnumerable<object> Liste;
        }
        /// <summary>
        /// Int and Long become int and bigint columns written as numbers; String and Guid become
        /// nvarchar(max) and uniqueidentifier columns written as quoted text.
        /// </summary>
        public enum IDType
        {
            Int,
            Long,
            String,
            Guid
        }
        #endregion
        #region ToIDLists
        /// <summary>
        /// Converts each int sequence with ToIDList and forwards to the IDList overload; the same
        /// pattern repeats below for long, string and Guid.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<int>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Load<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<int>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
            }
        }
        /// <summary>
        /// Same as the int overload but with an empty parameter list.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db,
            IEnumerable<IEnumerable<int>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Load<T>(db, new object[0], IDListen.Select(x => x.ToIDList()), Replaces);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<int>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, new object[0], IDListen.Select(x => x.ToIDList()), Replaces);
            }
        }
        /// <summary>
        /// Long variant; each inner sequence becomes one table variable in order.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<long>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Load<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<long>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
            }
        }
        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<IEnumerable<long>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, new object[0], IDListen.Select(x => x.ToIDList()), Replaces);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<long>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, new object[0], IDListen.Select(x => x.ToIDList()), Replaces);
            }
        }
        /// <summary>
        /// String variant; values are quoted in the generated SQL.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<string>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Load<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<string>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
            }
        }
        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<IEnumerable<string>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, new object[0], IDListen.Select(x => x.ToIDList()), Replaces);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<string>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, new object[0], IDListen.Select(x => x.ToIDList()), Replaces);
            }
        }
        /// <summary>
        /// Guid variant; values are written as quoted text into a uniqueidentifier column.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<Guid>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Load<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<Guid>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), Replaces);
            }
        }
        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<IEnumerable<Guid>> IDListen, IEnumerable<string> Replaces = null) where T : LoadClassBase, new()
        {
            return Load<T>(db, new object[0], IDListen.Select(x => x.ToIDList()), Replaces);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<Guid>> IDListen,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().LoadDataAsync<T>(db, new object[0], IDListen.Select(x => x.ToIDList()), Replaces);
            }
        }
        #endregion

        /// <summary>
        /// Loads with parameters only, passing no ID lists and no replacements.
        /// </summary>
        protected static IEnumerable<T> Load<T>(QlDataContext db, IEnumerable<object> Parameter) 
            where T : LoadClassBase, new()
        {
            return Load<T>(db, Parameter, new IDList[0], null);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T>(QlDataContext db, IEnumerable<object> Parameter) 
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await LoadAsync<T>(db, Parameter, new IDList[0], null);
            }
        }
        /// <summary>
        /// Loads with ID lists only, passing an empty parameter list and no replacements.
        /// </summary>
        protected static IEnumerable<T> Load<T, T2>(QlDataContext db, IEnumerable<IDList> IDListen)
            where T : LoadClassBase, new()
        {
            return Load<T>(db, new object[0], IDListen, null);
        }
        protected static async Task<IEnumerable<T>> LoadAsync<T, T2>(QlDataContext db, IEnumerable<IDList> IDListen)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await LoadAsync<T>(db, new object[0], IDListen, null);
            }
        }
        #region Counting
        /// <summary>
        /// Blocking wrapper around CountAsync, built the same way as Load: pool thread, renamed
        /// after the caller, result taken from Result.
        /// </summary>
        protected static int Count<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            string caller = System.Threading.Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.life.data.TmpCountThreadFor" + caller;
                }
                catch (Exception) { }
                return await CountAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }).Result;
        }
        /// <summary>
        /// Creates a throwaway T and runs its CountDataAsync.
        /// </summary>
        protected static async Task<int> CountAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().CountDataAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }
        }
        /// <summary>
        /// Converts int sequences to IDLists before counting; the following overloads do the same
        /// for long and string.
        /// </summary>
        protected static int Count<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Count<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int> CountAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await CountAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int Count<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Count<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int> CountAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await CountAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int Count<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<string>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Count<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int> CountAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<string>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await CountAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int Count<T>(QlDataContext db,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Count<T>(db, new object[0], IDListen, filter, Replaces);
        }
        protected static async Task<int> CountAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await CountAsync<T>(db, new object[0], IDListen, filter, Replaces);
            }
        }
        protected static int Count<T>(QlDataContext db,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Count<T>(db, new object[0], IDListen, filter, Replaces);
        }
        protected static async Task<int> CountAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await CountAsync<T>(db, new object[0], IDListen, filter, Replaces);
            }
        }
        /// <summary>
        /// Counts with parameters and an optional filter but no ID lists.
        /// </summary>
        protected static int Count<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Count<T>(db, Parameter, new IDList[0], filter, Replaces);
        }
        protected static async Task<int> CountAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await CountAsync<T>(db, Parameter, new IDList[0], filter, Replaces);
            }
        }
        #endregion
        #region Maximum
        /// <summary>
        /// Blocking wrapper around MaxAsync using the same pool-thread pattern.
        /// </summary>
        protected static int? Max<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            string caller = System.Threading.Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.life.data.TmpMaxThreadFor" + caller;
                }
                catch (Exception) { }
                return await MaxAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }).Result;
        }
        /// <summary>
        /// Creates a throwaway T and runs its MaxDataAsync.
        /// </summary>
        protected static async Task<int?> MaxAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().MaxDataAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }
        }
        protected static int? Max<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<string>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Max<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int?> MaxAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<string>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MaxAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int? Max<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Max<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int?> MaxAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MaxAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int? Max<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Max<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int?> MaxAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MaxAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int? Max<T>(QlDataContext db,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Max<T>(db, new object[0], IDListen, filter, Replaces);
        }
        protected static async Task<int?> MaxAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MaxAsync<T>(db, new object[0], IDListen, filter, Replaces);
            }
        }
        protected static int? Max<T>(QlDataContext db,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Max<T>(db, new object[0], IDListen, filter, Replaces);
        }
        protected static async Task<int?> MaxAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MaxAsync<T>(db, new object[0], IDListen, filter, Replaces);
            }
        }
        /// <summary>
        /// Maximum with parameters only and no ID lists.
        /// </summary>
        protected static int? Max<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Max<T>(db, Parameter, new IDList[0], filter, Replaces);
        }
        protected static async Task<int?> MaxAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MaxAsync<T>(db, Parameter, new IDList[0], filter, Replaces);
            }
        }
        #endregion
        #region Minimum
        /// <summary>
        /// Blocking wrapper around MinAsync using the same pool-thread pattern.
        /// </summary>
        protected static int? Min<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            string caller = System.Threading.Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.life.data.TmpMinThreadFor" + caller;
                }
                catch (Exception) { }
                return await MinAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }).Result;
        }
        /// <summary>
        /// Creates a throwaway T and runs its MinDataAsync.
        /// </summary>
        protected static async Task<int?> MinAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IDList> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await new T().MinDataAsync<T>(db, Parameter, IDListen, filter, Replaces);
            }
        }
        protected static int? Min<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<string>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Min<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int?> MinAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<string>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MinAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int? Min<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Min<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int?> MinAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MinAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int? Min<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Min<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
        }
        protected static async Task<int?> MinAsync<T>(
            QlDataContext db,
            IEnumerable<object> Parameter,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MinAsync<T>(db, Parameter, IDListen.Select(x => x.ToIDList()), filter, Replaces);
            }
        }
        protected static int? Min<T>(QlDataContext db,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Min<T>(db, new object[0], IDListen, filter, Replaces);
        }
        protected static async Task<int?> MinAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<int>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MinAsync<T>(db, new object[0], IDListen, filter, Replaces);
            }
        }
        protected static int? Min<T>(QlDataContext db,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Min<T>(db, new object[0], IDListen, filter, Replaces);
        }
        protected static async Task<int?> MinAsync<T>(QlDataContext db,
            IEnumerable<IEnumerable<long>> IDListen,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MinAsync<T>(db, new object[0], IDListen, filter, Replaces);
            }
        }
        /// <summary>
        /// Minimum with parameters only and no ID lists.
        /// </summary>
        protected static int? Min<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            return Min<T>(db, Parameter, new IDList[0], filter, Replaces);
        }
        protected static async Task<int?> MinAsync<T>(QlDataContext db,
            IEnumerable<object> Parameter,
            string filter = null,
            IEnumerable<string> Replaces = null)
            where T : LoadClassBase, new()
        {
            using (new SafeThreadName())
            {
                return await MinAsync<T>(db, Parameter, new IDList[0], filter, Replaces);
            }
        }
        #endregion

        /// <summary>
        /// Blocking insert of this instance; runs InsertAsync on a pool thread and returns the
        /// generated ids.
        /// </summary>
        protected InsertedID[] Insert<T>(QlDataContext db)
            where T : LoadClassBase
        {
            string caller = System.Threading.Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.life.data.TmpInsertThreadFor" + caller;
                }
                catch (Exception) { }
                return await InsertAsync<T>(db);
            }).Result;
        }
        /// <summary>
        /// Inserts this instance; T selects which LastQuery&lt;T&gt; cache and which SavedValues
        /// are used.
        /// </summary>
        protected async Task<InsertedID[]> InsertAsync<T>(QlDataContext db)
            where T : LoadClassBase
        {
            using (new SafeThreadName())
            {
                return await InsertDataAsync<T>(db);
            }
        }

        /// <summary>
        /// Blocking update; returns this instance cast to T after it has been refreshed from the
        /// database.
        /// </summary>
        protected T Update<T>(QlDataContext db)
            where T : LoadClassBase
        {
            string caller = System.Threading.Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.life.data.TmpUpdateThreadFor" + caller;
                }
                catch (Exception) { }
                return await UpdateAsync<T>(db);
            }).Result;
        }
        /// <summary>
        /// Writes tracked changes of this instance and refreshes it; it does nothing when there are
        /// no changes.
        /// </summary>
        protected async Task<T> UpdateAsync<T>(QlDataContext db)
            where T : LoadClassBase
        {
            using (new SafeThreadName())
            {
                return await UpdateDataAsync<T>(db);
            }
        }

        /// <summary>
        /// Blocking delete; true means exactly one row was reported as affected.
        /// </summary>
        protected bool Delete<T>(QlDataContext db)
            where T : LoadClassBase
        {
            string caller = System.Threading.Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.life.data.TmpUpdateThreadFor" + caller;
                }
                catch (Exception) { }
                return await DeleteAsync<T>(db);
            }).Result;
        }
        /// <summary>
        /// Deletes the row(s) identified by this instance's ID columns.
        /// </summary>
        protected async Task<bool> DeleteAsync<T>(QlDataContext db)
            where T : LoadClassBase
        {
            using (new SafeThreadName())
            {
                return await DeleteDataAsync<T>(db);
            }
        }

        /// <summary>
        /// Blocking reload of this instance from the database.
        /// </summary>
        protected T Reload<T>(QlDataContext db)
            where T : LoadClassBase
        {
            string caller = System.Threading.Thread.CurrentThread.Name;
            return Task.Run(async () =>
            {
                try
                {
                    System.Threading.Thread.CurrentThread.Name = "Priletra.life.data.TmpReloadThreadFor" + caller;
                }
                catch (Exception) { }
                return await ReloadAsync<T>(db);
            }).Result;
        }
        /// <summary>
        /// Re-reads this instance by its keys and renews its snapshot.
        /// </summary>
        protected async Task<T> ReloadAsync<T>(QlDataContext db)
            where T : LoadClassBase
        {
            using (new SafeThreadName())
            {
                return await ReloadDataAsync<T>(db);
            }
        }

        /// <summary>
        /// Method-group adapter so InsertDataAsync can build each column's parameter from this
        /// instance.
        /// </summary>
        private SqlParameter ls<T>(InsertColumn x) where T : LoadClassBase
        {
            return x.GetParam(this);
        }

        /// <summary>
        /// Writes an id as a plain invariant-culture integer, so the text has only digits and an
        /// optional minus sign. Non-numeric strings throw FormatException and values beyond the
        /// Int64 range throw OverflowException. Fractional values are rounded to the nearest
        /// integer, with halves going to the even neighbour, so 3.5 becomes 4 and 2.5 becomes 2.
        /// </summary>
        private static string FormatNumericID(object x)
        {
            return Convert.ToInt64(x, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
