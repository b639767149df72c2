/*
 * A row of a TokenTable that carries the token it came from and the columns it exposes. The
 * exposed columns are filtered just in time by the table's used and sorting identifiers, while key
 * columns always stay visible. Those keys drive navigation: up to the parent row by matching this
 * row's foreign key against the parent's primary key, or down by building a filtered copy of the
 * child table. Clone copies only the column layout.
 */
using Raldero.Tokens.TokenModel;
using System;
using System.Linq;
using System.Collections.Generic;
using evrilix.Reporting;
using evrilix.Reporting.DataProviders;
using System.Runtime.Versioning;

namespace Raldero.Reporting.DataProviders.TokenDataProvider
{
    [SupportedOSPlatform("windows")]
    internal class TokenRow : BaseRow<TokenColumn>
    {
        public TokenRow(TokenTable Table)
            : base(Table)
        {
        }


        /// <summary>
        /// The token whose data this row carries; the constructor does not set it.
        /// </summary>
        public TokenBase TokenData { get; set; }

        public TokenTable ParentTokenTable => (TokenTable)this.ParentTable;

        // Didn't work without new keyword, return typed TokenColumn enumerable to keep other column code compatible with TokenColumn
        public new IEnumerable<TokenColumn> Columns => base.Columns.OfType<TokenColumn>();


        internal override void InitializeColumns()
        {
            // We need to initialize the columns table just in time to let the callback see all identifiers.
            if (this.ParentTokenTable.UsedIdentifiers != null)
            {
                // Where is deferred, so the filter runs each time columns is enumerated; keys are
                // always kept so relations still resolve when a template uses none of them.
                this.columns = this.availableColumns.Values
                    .Where(column => column.IsPrimaryKey
                                     || column.IsForeignKey
                                     || this.ParentTokenTable.UsedIdentifiers.Contains(column.ColumnName)
                                     || (ParentTokenTable.SortingIdentifiers?.Contains(column.ColumnName) ?? false));
            }
            else
            {
                this.columns = this.availableColumns.Select(x => x.Value);
            }
        }

        public override ITableColumn AddColumn(string ColumnName, Type DataType, string OriginalName)
        {
            return this.AddTokenColumn(ColumnName, DataType, OriginalName);
        }

        /// <summary>
        /// Columns are keyed by OriginalName and are bound to this row's table, not to the row.
        /// </summary>
        public TokenColumn AddTokenColumn(string ColumnName, Type DataType, string OriginalName)
        {
            TokenColumn Column = new TokenColumn(this.ParentTokenTable, ColumnName, DataType, OriginalName);
            this.availableColumns.Add(OriginalName, Column);
            return Column;
        }

        public override ITable GetChildTable(ITableRelation relation) =>  GetChildTokenTable((TokenColumnRelation)relation);

        /// <summary>
        /// Only the two relation kinds of this namespace are accepted; any other relation throws
        /// ArgumentException.
        /// </summary>
        public override ITableRow GetParentRow(ITableRelation relation)
        {
            switch (relation)
            {
                case TokenColumnRelation columnRelation:
                    return GetParentRow(columnRelation);
                case TokenRelation tokenRelation:
                    return GetParentRow(tokenRelation);
                default:
                    throw new ArgumentException();
            }            
        }

        /// <summary>
        /// Reads the foreign key's Content from this row and returns the one parent row whose
        /// column Value equals it; Single throws if none or several match, while a missing column
        /// or null key gives null.
        /// </summary>
        public TokenRow GetParentRow(TokenRelation relation)
        {
            object FK = this.GetColumn(relation.ChildColumnName)?.Content;
            if (FK != null)
            {

                TokenTable ParentTable = (TokenTable)this.ParentTokenTable.Provider.Tables.Single(x => x.TableName == relation.ParentTableName);
                return ParentTable.Rows.Where(r => object.Equals(r.GetColumn(relation.ParentColumnName)?.Value, FK)).Single();
            }
            else
                return null;
        }

        /// <summary>
        /// Works like the name-based overload but resolves columns by OriginalName and uses the
        /// relation's own parent table; here a missing child column throws instead of giving null.
        /// </summary>
        public TokenRow GetParentRow(TokenColumnRelation relation)
        {
            object FK = this.GetColumn(relation.ChildColumn.OriginalName).Content;
            if (FK != null)
            {
                return relation.ParentTable.Rows.Where(r => object.Equals(r.GetColumn(relation.ParentColumn.OriginalName).Value, FK)).Single();
            }
            else
                return null;
        }

        /// <summary>
        /// Builds a fresh table on each call with the child table's columns and copies in only the
        /// child rows whose foreign key equals this row's primary key by object.Equals; e.g. with
        /// key G, only child rows whose foreign key is G are copied.
        /// </summary>
        public TokenTable GetChildTokenTable(TokenColumnRelation relation)
        {
            var dataProvider = relation.ParentTable.Provider;
            
            dataProvider.Log?.Debug(LogCategory.DataProvider, "Get related ChildTable for " + relation.RelationName); 

            var newTable = new TokenTable(relation.ParentTable.Provider, relation.ParentTable, relation.ChildTableName, relation.ChildTable.OriginalName, relation.ParentTable.TokenType);

            foreach (var column in relation.ChildTable.Columns)
            {
                newTable.AddColumn(column.ColumnName, column.DataType, column.OriginalName);
            }

            object PK = this.GetColumn(relation.ParentColumn).Content;

            foreach (TokenRow row in relation.ChildTable.GetRows())
            {
                object FK = row.GetColumn(relation.ChildColumn).Content;
                if (Equals(FK, PK))
                {
                    TokenRow newRow = newTable.NewRow();
                    // Values and key flags are copied for the columns the new row exposes.
                    foreach (var column in newRow.Columns)
                    {
                        var orgColumn = row.GetColumn(column);

                        column.IsPrimaryKey = orgColumn.IsPrimaryKey;
                        column.IsForeignKey = orgColumn.IsForeignKey;
                        column.Value = orgColumn.Value;
                    }

                    newTable.SetRow(newRow);
                }
            }

            return newTable;
        }
        /// <summary>
        /// Both key getters throw if more than one column carries the flag and return null if none
        /// does or its value is null; the cast expects the Guid written for keys by CreateRelation.
        /// </summary>
        public Guid? GetPrimaryKey()
        {
            return (Guid?)this.Columns.SingleOrDefault(x => x.IsPrimaryKey)?.Value;
        }
        public Guid? GetForeignKey()
        {
            return (Guid?)this.Columns.SingleOrDefault(x => x.IsForeignKey)?.Value;
        }

        /// <summary>
        /// Copies column names, types, key flags and original names into a row of newTable, but no
        /// values and no TokenData.
        /// </summary>
        public TokenRow Clone(TokenTable newTable)
        {
            TokenRow clonedRow = new TokenRow(newTable);
            TokenColumn[] clonedColumns = 
                this.availableColumns.Select(x => new TokenColumn(Table: newTable, ColumnName: x.Value.ColumnName, DataType: x.Value.DataType, OriginalName: x.Key)
                {
                    IsForeignKey = x.Value.IsForeignKey,
                    IsPrimaryKey = x.Value.IsPrimaryKey
                }).ToArray();
            foreach (TokenColumn column in clonedColumns)
            {
                clonedRow.availableColumns.Add(column.OriginalName, column);
            }
            return clonedRow;
        }
    }
}
