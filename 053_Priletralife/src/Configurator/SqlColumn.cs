/*
 * Describes one database column contributed by a tool: field name, type name, nullability, default
 * value and an optional maximum length that is 0 when not given.
 */
using Priletra.life.Types;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	public class SqlColumn
	{
		/// <param name="FieldName">Der Name des Feldes innerhalb der Datenbanktabelle.</param>
		public SqlColumn(ToolBase Tool, string FieldName, bool AllowNull, object DefaultValue, string DataType, int MaxLength = 0)
		{
			SqlFieldName = FieldName;
			this.DefaultValue = DefaultValue;
			this.DataType = DataType;
			this.MaxLength = MaxLength;
			IsNullable = AllowNull;
			this.Tool = Tool;
		}

		public ToolBase Tool { get; set; }

		public string SqlFieldName { get; set; }

		public bool IsNullable { get; set; }

		public object DefaultValue { get; set; }

		public string DataType { get; set; }

		public int MaxLength { get; set; }

		/// <summary>
		/// For FieldName "Name", DataType "nvarchar" and AllowNull true this yields "Name nvarchar
		/// NULL"; MaxLength and DefaultValue are not included.
		/// </summary>
		public override string ToString()
		{
			return $"{this.SqlFieldName} {this.DataType} {(this.IsNullable? "NULL" : "NOT NULL")}";
		}
	}
}
