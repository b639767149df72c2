/*
 * Defines the column and relation types used by the token tables: a TokenColumn is a BaseColumn
 * bound to a TokenTable, and a TokenColumnRelation links a parent TokenColumn to a child
 * TokenColumn, with or without an explicit relation name. Both only add ToString formats on top of
 * their base classes.
 */
using Raldero.Tokens.TokenModel;
using System;
using evrilix.Reporting.DataProviders;
using System.Runtime.Versioning;

namespace Raldero.Reporting.DataProviders.TokenDataProvider
{
    [SupportedOSPlatform("windows")]
    internal class TokenColumn : BaseColumn
    {
        public TokenColumn(TokenTable Table, string ColumnName, Type DataType, string OriginalName)
            : base(Table, ColumnName, DataType, OriginalName)
        {
        }

        /// <summary>
        /// Gives table and column joined by a colon, e.g. Items:Name for column Name of table
        /// Items.
        /// </summary>
        public override string ToString() => Table.TableName + ":" + ColumnName;
    }

    [SupportedOSPlatform("windows")]
    internal class TokenColumnRelation : BaseRelation<TokenTable, TokenColumn, TokenRow>
    {

        public TokenColumnRelation(TokenColumn ParentColumn, TokenColumn ChildColumn)
            : base(ParentColumn, ChildColumn)
        {
        }

        public TokenColumnRelation(string RelationName, TokenColumn ParentColumn, TokenColumn ChildColumn)
            : base(RelationName, ParentColumn, ChildColumn)
        {
        }

        public override string ToString() => $"{RelationName} ({ParentTableName}:{ParentColumnName} <-> {ChildTableName}:{ChildColumnName})";
    }
}
