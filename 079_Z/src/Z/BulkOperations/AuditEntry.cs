#region Using Directives

using System;
using System.Collections.Generic;

#endregion

namespace Z.BulkOperations
{
    /// <summary>Represents an audit entry</summary>
	public class AuditEntry
	{
		#region Fields

		internal AuditActionType actionType;

		internal DateTime date;

		internal Dictionary<object, object> metas;

		internal string tableName;

		internal List<AuditEntryItem> values;

		#endregion

		#region Auto Properties

		/// <summary>Gets or sets the action</summary>
		public AuditActionType Action
		{
			get { return this.actionType; }
			set { this.actionType = value; }
		}

		/// <summary>Gets or sets the date</summary>
		public DateTime Date
		{
			get { return this.date; }
			set { this.date = value; }
		}

		/// <summary>Gets or sets the metas</summary>
		public Dictionary<object, object> Metas
		{
			get { return this.metas; }
			set { this.metas = value; }
		}

		/// <summary>Gets or sets the table name</summary>
		public string TableName
		{
			get { return this.tableName; }
			set { this.tableName = value; }
		}

		/// <summary>Gets or sets the values</summary>
		public List<AuditEntryItem> Values
		{
			get { return this.values; }
			set { this.values = value; }
		}

		#endregion
	}
}
