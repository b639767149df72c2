using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;

namespace Raldero.Components.VacancyControl
{
	/// <summary>
	/// Grid column that takes its header and bound field name in one constructor call; it adds no
	/// behaviour beyond GridColumn.
	/// </summary>
	public class VacancyColumn : GridColumn
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VacancyColumn"/> class.
		/// </summary>
		public VacancyColumn()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="VacancyColumn"/> class.
		/// </summary>
		/// <param name="header">The header of the vacancy column.</param>
		/// <param name="fieldName">The name of the field (column name in source file).</param>
		public VacancyColumn(object header, string fieldName)
			: this()
		{
			Header = header;
			FieldName = fieldName;
		}
	}
}
