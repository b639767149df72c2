/*
 * Describes one database column that a page element maps to: its SQL type, column name, name
 * suffix, the tool property it stands for, and a length. GetSqlDataTypeString builds the SQL
 * Server column type text from SqlDataType and Length, and GetSqlDataTypeSystemType returns the
 * matching .NET type from SqlDataType alone. The ExpandableObjectConverter, the fixed ToString
 * label and the "Technisch" category let a property grid show an instance as one expandable entry.
 * A parameterless constructor creates an empty description, and the other constructor fills every
 * property at once.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using System.Windows.Controls;
using Priletra.life.Types;
using Priletra.life.Types.Internal;

namespace Priletra.life.Configurator.Tools;

/// <summary>
/// Repräsentiert eine Beschreibung für ein SQL-Feld.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
public class SqlFieldDescription
{
	/// <summary>
	/// Initialisiert eine neue Instanz der SqlFieldDescription-Klasse.
	/// </summary>
	public SqlFieldDescription()
	{

	}

	/// <summary>
	/// An expandable property grid entry shows this fixed label in its collapsed row instead of the
	/// type name.
	/// </summary>
	public override string ToString()
	{
		return "Feldbeschreibung";
	}

	/// <summary>
	/// Initialisiert eine neue Instanz der SqlFieldDescription-Klasse.
	/// </summary>
	public SqlFieldDescription(System.Data.SqlDbType SqlDataType, string SqlFieldNamePostFix, string SqlFieldName, string MappedToolPropertyName, int Length = 0)
	{
		// The suffix parameter comes before the field name, so positional callers must keep that
		// order. Length defaults to 0, which GetSqlDataTypeString turns into max for the
		// variable-length types.
		this.SqlDataType = SqlDataType;
		this.SqlFieldName = SqlFieldName;
		this.SqlFieldNamePostFix = SqlFieldNamePostFix;
		this.MappedToolPropertyName = MappedToolPropertyName;
		this.Length = Length;
	}

	/// <summary>
	/// Gibt den Typ des SQL-Feldes an.
	/// </summary>
	[DisplayName("Datentyp")]
	[Description("Gibt den in der Datenbank zu verwendenden Datentypen an. Der Wert wird automatisch festgelegt und sollte nur von versierten Benutzern bei Bedarf geändert werden. Unsachgemäße Änderungen können zu Datenverlust führen.")]
	[Category("Technisch")]
	public System.Data.SqlDbType SqlDataType { get; set; }

	/// <summary>
	/// Holt die string-Repräsentation des aktuell definierten SQL-Datentyps.
	/// </summary>
	internal string GetSqlDataTypeString()
	{
		// The conditions are tested in order and the first match wins. NVarChar, VarBinary and
		// VarChar use Length when it is above zero and max otherwise: Length 50 gives
		// "nvarchar(50)", and 0 or a negative value gives "nvarchar(max)". Binary and Char embed
		// Length as given. The date, time, decimal and float types get fixed precisions, such as
		// "decimal(18,2)". Every other type falls through to its enum name in lower case, so Int
		// gives "int" and NChar gives "nchar" with no length.
		var retval = SqlDataType == System.Data.SqlDbType.NVarChar ? $"nvarchar({(Length > 0 ? Length.ToString() : "max")})" :
						SqlDataType == System.Data.SqlDbType.VarBinary ? $"varbinary({(Length > 0 ? Length.ToString() : "max")})" :
						SqlDataType == System.Data.SqlDbType.VarChar ? $"varchar({(Length > 0 ? Length.ToString() : "max")})" :
						SqlDataType == System.Data.SqlDbType.Binary ? $"binary({Length})" :
						SqlDataType == System.Data.SqlDbType.Char ? $"char({Length})" :
						SqlDataType == System.Data.SqlDbType.DateTime2 ? $"datetime2(7)" :
						SqlDataType == System.Data.SqlDbType.DateTimeOffset ? $"datetimeoffset(7)" :
						SqlDataType == System.Data.SqlDbType.Decimal ? $"decimal(18,2)" :
						SqlDataType == System.Data.SqlDbType.Float ? $"float(53)" :
						SqlDataType == System.Data.SqlDbType.Time ? $"time(7)" :
						Enum.GetName(typeof(System.Data.SqlDbType), SqlDataType).ToLower();
		return retval;
	}

	/// <summary>
	/// Holt den entsprechenden .NET-Typen zum SQL-Datentypen.
	/// </summary>
	internal Type GetSqlDataTypeSystemType()
	{
		// The chain is tested top to bottom and returns the first group that contains SqlDataType;
		// a type in no group ends at typeof(object). The text and XML types, including Json, map
		// to string, and Timestamp maps to byte[] along with the binary types. Real maps to float,
		// while Float maps to double. DateTimeOffset gets its own type, separate from the DateTime
		// group.
		return SqlDataType == System.Data.SqlDbType.Char ||
			  SqlDataType == System.Data.SqlDbType.NChar ||
			  SqlDataType == System.Data.SqlDbType.NText ||
			  SqlDataType == System.Data.SqlDbType.NVarChar ||
			  SqlDataType == System.Data.SqlDbType.Text ||
			  SqlDataType == System.Data.SqlDbType.VarChar ||
			  SqlDataType == System.Data.SqlDbType.Xml ||
			  SqlDataType == System.Data.SqlDbType.Json ? typeof(string) :
			  SqlDataType == System.Data.SqlDbType.Binary ||
			  SqlDataType == System.Data.SqlDbType.Image ||
			  SqlDataType == System.Data.SqlDbType.Timestamp ||
			  SqlDataType == System.Data.SqlDbType.VarBinary ? typeof(byte[]) :
			  SqlDataType == System.Data.SqlDbType.DateTime ||
			  SqlDataType == System.Data.SqlDbType.SmallDateTime ||
			  SqlDataType == System.Data.SqlDbType.Date ||
			  SqlDataType == System.Data.SqlDbType.Time ||
			  SqlDataType == System.Data.SqlDbType.DateTime2 ? typeof(DateTime) :
			  SqlDataType == System.Data.SqlDbType.DateTimeOffset ? typeof(DateTimeOffset) :
			  SqlDataType == System.Data.SqlDbType.Decimal ||
			  SqlDataType == System.Data.SqlDbType.Money ||
			  SqlDataType == System.Data.SqlDbType.SmallMoney ? typeof(decimal) :
			  SqlDataType == System.Data.SqlDbType.Real ? typeof(float) :
			  SqlDataType == System.Data.SqlDbType.Float ? typeof(double) :
			  SqlDataType == System.Data.SqlDbType.BigInt ||
			  SqlDataType == System.Data.SqlDbType.Int ||
			  SqlDataType == System.Data.SqlDbType.SmallInt ||
			  SqlDataType == System.Data.SqlDbType.TinyInt ? typeof(int) :
			  SqlDataType == System.Data.SqlDbType.Bit ? typeof(bool) :
			  SqlDataType == System.Data.SqlDbType.UniqueIdentifier ? typeof(Guid) :
			  SqlDataType == System.Data.SqlDbType.Variant ||
			  SqlDataType == System.Data.SqlDbType.Udt ||
			  SqlDataType == System.Data.SqlDbType.Structured ||
			  SqlDataType == System.Data.SqlDbType.Vector ? typeof(object) : typeof(object);
	}

	/// <summary>
	/// Gibt den Namensanhang des SQL-Feldes an.
	/// </summary>
	[DisplayName("Namenszusatz")]
	[Description("Gibt den Namenszusatz an, wenn das Seitenelement mehr als einem Datenbankfeld zugeordnet ist. Der Wert wird automatisch festgelegt und sollte nur von versierten Benutzern bei Bedarf geändert werden. Unsachgemäße Änderungen können zu Datenverlust führen.")]
	[Category("Technisch")]
	public string SqlFieldNamePostFix { get; set; }

	/// <summary>
	/// Gibt den Namen des SQL-Feldes an.
	/// </summary>
	[DisplayName("Feldname")]
	[Description("Gibt den Feldnamen an, den das Datenbankfeld erhält. Der Wert wird automatisch festgelegt und sollte nur von versierten Benutzern bei Bedarf geändert werden. Unsachgemäße Änderungen können zu Datenverlust führen.")]
	[Category("Technisch")]
	public string SqlFieldName { get; set; }

	/// <summary>
	/// Gibt den Namen der zugeordneten Eigenschaft an.
	/// </summary>
	[DisplayName("Eigenschaft")]
	[Description("Gibt die Eigenschaft an, die durch das Datenbankfeld repräsentiert wird. Der Wert wird automatisch festgelegt und sollte nur von versierten Benutzern bei Bedarf geändert werden. Unsachgemäße Änderungen können zu Datenverlust führen.")]
	[Category("Technisch")]
	public string MappedToolPropertyName { get; set; }

	/// <summary>
	/// Gibt die maximale Länge des Datenbankfeldes an.
	/// </summary>
	[DisplayName("Länge")]
	[Description("Gibt an, wie lang das Feld maximal sein darf. Der Wert wird automatisch festgelegt und sollte nur von versierten Benutzern bei Bedarf geändert werden. Unsachgemäße Änderungen können zu Datenverlust führen.")]
	[Category("Technisch")]
	[DefaultValue(0)]
	public int Length { get; set; }
}
