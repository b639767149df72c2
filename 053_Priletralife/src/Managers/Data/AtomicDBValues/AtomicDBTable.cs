/*
 * Describes a table by name and key column and builds the SQL text that finds a row by its unique
 * value or seeds a new one; subclasses override the protected virtual members, and the internal
 * Get wrappers expose them.
 */
namespace Priletra.life.Managers.Data.AtomicDBValues
{
	public class AtomicDBTable<T>
	{
		private string _Tablename;
		private string _IDName;

		public virtual string Tablename
		{
			get
			{
				return _Tablename;
			}
		}

		public virtual string IDName
		{
			get
			{
				return _IDName;
			}
		}

		public virtual string IDType
		{
			get
			{
				return "int";
			}
		}

		public virtual bool HasTechdaten
		{
			get
			{
				return false;
			}
		}

		protected virtual string NewEntrySelect
		{
			get
			{
				return IDName;
			}
		}

		/// <summary>
		/// The base ignores the date and user and emits only the key, so UniqueValue 42 gives "42".
		/// </summary>
		protected virtual string NewEntryValues(string DateParameter, string UserParameter, T UniqueValue )
		{
			return $"{ UniqueValue }";
		}

		/// <summary>
		/// With IDName "Id" and UniqueValue 7 this yields "Id = 7", with the value written inline.
		/// </summary>
		protected virtual string WhereUnique(T UniqueValue)
		{
			return $"{ IDName } = { UniqueValue }";
		}

		internal string GetWhereUniqe( T UniqueValue )
		{
			return WhereUnique( UniqueValue );
		}

		internal string GetNewEntrySelect
		{
			get
			{
				return NewEntrySelect;
			}
		}

		internal string GetNewEntryValues( string DateParameter, string UserParameter, T UniqueValue )
		{
			return NewEntryValues( DateParameter, UserParameter, UniqueValue );
		}

		internal string GetNewEntryValues(T UniqueValue)
		{
			return NewEntryValues( null, null, UniqueValue );
		}

		public AtomicDBTable(string Tablename, string IDName)
		{
			_Tablename = Tablename;
			_IDName = IDName;
		}
	}
}
