#region Using Directives


#endregion

namespace Z.BulkOperations
{
	/// <summary>Represents an audit entry item</summary>
	public class AuditEntryItem
	{
		#region Fields

		internal string columnName;

		internal object newValue;

		internal object oldValue;

		#endregion

		#region Auto Properties

		/// <summary>Gets or sets the name of the column</summary>
		public string ColumnName
		{
			get { return this.columnName; }
			set { this.columnName = value; }
		}

		/// <summary>Gets or sets the new value</summary>
		public object NewValue
		{
			get { return this.newValue; }
			set { this.newValue = value; }
		}

		/// <summary>Gets or sets the old value</summary>
		public object OldValue
		{
			get { return this.oldValue; }
			set { this.oldValue = value; }
		}

		#endregion
	}
}
