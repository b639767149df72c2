/*
 * Describes filter controls that are each bound to one table column. The subclasses differ only by
 * data type, and only the date-time variant adds options for filtering by month, quarter or year
 * groupings.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class AutoFilterDefinition : IContainsUsedIdentifiers
	{
		public string Caption { get; set; }
		public string Table { get; set; }
		public string Column { get; set; }
		[EnumDataType(typeof(FilterInputTypes))]
		public FilterInputTypes InputType { get; set; }
		public bool AllowNullValue { get; set; }

		/// <summary>
		/// Records the column as a table-column pair. With UsedIdentifierList, Table "Orders" and
		/// Column "Date" become "Orders.Date", and a null Table gives ".Date".
		/// </summary>
		public void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			result.DefineUsedIdentifier(this.Table, this.Column);
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class DateTimeFilterDefinition : AutoFilterDefinition
	{
		public bool EnableFilterByGroupings { get; set; }
		public bool FilterByMonth { get; set; }
		public bool FilterByQuarter { get; set; }
		public bool FilterByYear { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class StringFilterDefinition : AutoFilterDefinition
	{
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class NumericFilterDefinition : AutoFilterDefinition
	{
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public sealed class BooleanFilterDefinition : AutoFilterDefinition
	{
	}
}
