/*
 * Attributes that a class carries to describe its SQL query: its table or subquery source,
 * DISTINCT and GROUP BY. Extension methods wrap a sequence of IDs as an IDList tagged with its
 * element type. FROM turns each of its constructor forms into the text of a table source and uses
 * LoadClassBase.GetStdQuery for subqueries.
 */
namespace Priletra.life.data.ZottelOrm
{
    using Microsoft.EntityFrameworkCore;
    using Priletra.life.data.EntityClasses;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Text;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class DISTINCT : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class FROM : Attribute
    {
        public string As;
        internal string Table;
        public bool AllowInsert;

        public FROM(string Table, string As)
        {
            this.As = As;
            this.Table = Table;
        }

        /// <summary>
        /// Builds a two-part bracketed name from a value: its type name, with any [ or ] trimmed
        /// from the ends, and its ToString. For example, a value of type T that prints V gives
        /// [T].[V]. A lone string argument also takes this path through FROM(object) and becomes
        /// [String].[text].
        /// </summary>
        public FROM(object Table, string As)
            : this($"[{Table.GetType().Name.Trim("[]".ToCharArray())}].[{Table.ToString()}]", As)
        {
        }

        public FROM(object Table)
            : this(Table, (string)null)
        {
        }

        public FROM(Type SubTable, string As)
            : this(GetSubTableQuery(SubTable), As)
        {
        }

        /// <summary>
        /// A class type becomes its standard query in parentheses, with inner lines indented six
        /// more spaces at each nesting level. An interface needs a UNION attribute; without one, or
        /// with no subqueries, the result is empty text. Each subquery is selected with the
        /// interface's property names as its columns, e.g. properties A and B over two subqueries
        /// give (SELECT A, B FROM (q1) AS U UNION SELECT A, B FROM (q2) AS U).
        /// </summary>
        private static string GetSubTableQuery(Type SubTable)
        {
            if (!SubTable.IsInterface)
            {
                return "(" + LoadClassBase.GetStdQuery(SubTable).Replace("\r\n", "\r\n      ") + ")";
            }

            UNION union = SubTable.GetCustomAttributes(typeof(UNION), true).OfType<UNION>().FirstOrDefault();
            if (union == null)
            {
                return "";
            }

            string spalten = SubTable.GetProperties().Aggregate(new StringBuilder(), (sb, x) => sb.Append((sb.Length > 0 ? ", " : "") + x.Name), sb => sb.ToString());
            StringBuilder abfrage = new StringBuilder();
            foreach (Type teilabfrage in union.SubQueries)
            {
                if (abfrage.Length == 0)
                {
                    abfrage.Append("(");
                }
                else
                {
                    abfrage.Append("UNION\r\n");
                }
                abfrage.Append($"SELECT {spalten}\r\nFROM ({LoadClassBase.GetStdQuery(teilabfrage).Replace("\r\n", "\r\n      ")}) AS U\r\n");
            }
            if (abfrage.Length > 0)
            {
                abfrage.Append(")");
            }
            return abfrage.ToString().Replace("\r\n", "\r\n      ");
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class GROUPBY : Attribute
    {
        public string GroupBy;

        public GROUPBY(string GroupBy)
        {
            this.GroupBy = GroupBy;
        }
    }

    public static class IDListExtention
    {
        /// <summary>
        /// Each overload tags the list with its element type. OfType&lt;object&gt; boxes lazily, so
        /// the source is read only when Liste is enumerated, and it drops null elements such as
        /// null strings.
        /// </summary>
        public static LoadClassBase.IDList ToIDList(this System.Collections.Generic.IEnumerable<int> Liste)
        {
            return new LoadClassBase.IDList
            {
                Basistype = LoadClassBase.IDType.Int,
                Liste = Liste.OfType<object>()
            };
        }

        public static LoadClassBase.IDList ToIDList(this System.Collections.Generic.IEnumerable<long> Liste)
        {
            return new LoadClassBase.IDList
            {
                Basistype = LoadClassBase.IDType.Long,
                Liste = Liste.OfType<object>()
            };
        }

        public static LoadClassBase.IDList ToIDList(this System.Collections.Generic.IEnumerable<string> Liste)
        {
            return new LoadClassBase.IDList
            {
                Basistype = LoadClassBase.IDType.String,
                Liste = Liste.OfType<object>()
            };
        }

        public static LoadClassBase.IDList ToIDList(this System.Collections.Generic.IEnumerable<Guid> Liste)
        {
            return new LoadClassBase.IDList
            {
                Basistype = LoadClassBase.IDType.Guid,
                Liste = Liste.OfType<object>()
            };
        }
    }
}
