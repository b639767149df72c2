/*
 * Reads one column from an IDataReader, identified either by column name or by a fixed ordinal.
 * ResolveOrdinal turns a name into an ordinal and remembers the reader it came from. Later calls
 * with the same reader reuse that ordinal, and a different reader triggers a fresh lookup. An
 * accessor built from an ordinal keeps that ordinal, because its ColumnName stays null. ToString
 * prefers the column name or ordinal over the inherited path, expression or member display name.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Z.EntityFramework.Extensions.Core.Mapping;


// ReSharper disable once CheckNamespace
namespace Z.EntityFramework.Extensions
{
    internal class DataReaderAccessor : MemberAccessor
    {
        /// <summary>
        /// Reader the current Ordinal was resolved against; only ResolveOrdinal assigns it.
        /// </summary>
        internal IDataReader Reader;
        internal string ColumnName;
        internal int Ordinal;
        internal bool HasOrdinal;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataReaderAccessor"/> class.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        public DataReaderAccessor(string name)
        {
            this.ColumnName = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataReaderAccessor"/> class.
        /// </summary>
        /// <param name="ordinal">
        /// The ordinal.
        /// </param>
        public DataReaderAccessor(int ordinal)
        {
            this.Ordinal = ordinal;
            this.HasOrdinal = true;
        }
        #endregion

        /// <summary>
        /// The get value.
        /// </summary>
        /// <param name="reader">
        /// The reader.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public object GetValue(IDataReader reader)
        {
            // Looks the ordinal up by name unless one is already known for this reader; Reader and
            // HasOrdinal are left unchanged here, so only ResolveOrdinal makes a lookup last
            // across calls.
            if (HasOrdinal == false || (this.Reader != reader && ColumnName != null))
            {
                this.Ordinal = reader.GetOrdinal(ColumnName);
            }
            return reader[this.Ordinal];
        }

        public int ResolveOrdinal(IDataReader i)
        {
            if (HasOrdinal == false || (this.Reader != i && ColumnName != null))
            {
                this.Reader = i;
                this.Ordinal = i.GetOrdinal(ColumnName);
                HasOrdinal = true;
            }
            return Ordinal;
        }
        /// <summary>
        /// Unlike the base version, a column name or ordinal is returned directly without being
        /// stored in DisplayName.
        /// </summary>
        public override string ToString()
        {
            if (DisplayName == null)
            {
                if (ColumnName != null)
                {
                    return ColumnName;
                }

                if (HasOrdinal)
                {
                    return Ordinal.ToString();
                }

                if (Path != null)
                {
                    DisplayName = Types == null ? Path : (Path + string.Join(".", Types.AsEnumerable()));
                }
                else if (Expression != null)
                {
                    DisplayName = Expression.ToString();
                }
                else if (Members != null)
                {
                    DisplayName = string.Join(".", Members.Select(p => (p.Name)));
                }
                else
                {
                    throw new Exception("An unknow error occured.");
                }
            }

            return DisplayName;
        }
    }
}
