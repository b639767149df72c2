/*
 * Ties one date column of a table row to an atomic value: the factory gives the base the table,
 * row key, column name and SQL-fragment lambdas, and the constructor supplies the date
 * conversions.
 */
using Priletra.life.Db.UCommon.Controls;
using System;

namespace Priletra.life.Managers.Data.AtomicDBValues
{
	public class AtomicDBDate : AtomicDBValue<string, object>
	{
		/// <summary>
		/// The compare fragment counts two NULLs as equal and a NULL against a date as unequal,
		/// which a bare = would not.
		/// </summary>
		public static AtomicDBDate CreateAtomicValue<T>( AtomicDBTable<T> Table, T UniqueValue, string ColumnName )
		{
			return new AtomicDBDate().CreateQuerys<T, AtomicDBDate>( Table
			                                      , UniqueValue
			                                      , ColumnName ?? ""
			                                      , Parameter => Parameter ?? ""
			                                      , ColumnName ?? ""
			                                      , Parameter => $"{ColumnName} = {Parameter}"
			                                      , Parameter => $"(({ColumnName} IS NULL AND {Parameter} IS NULL) OR (NOT {ColumnName} IS NULL AND NOT {Parameter} IS NULL AND {ColumnName} = {Parameter}))"
			                                      , false );
		}

		/// <summary>
		/// Blank or whitespace text reads as null, and a value is reparsed from its ToString and
		/// written in 24-hour yyyy-MM-dd HH:mm:ss form.
		/// </summary>
		protected AtomicDBDate() : base( value => string.IsNullOrWhiteSpace( value ) ? null : DateTime.Parse( value ),
		                                 value => value == null ? null : DateTime.Parse( value.ToString() ).ToString( "yyyy-MM-dd HH:mm:ss" ) )
		{
		}
	}
}
