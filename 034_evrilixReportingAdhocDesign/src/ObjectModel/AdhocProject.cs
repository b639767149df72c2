/*
 * Base for saved ad hoc report projects. Each concrete project supplies a type code, which is one
 * of the two constants here. It also fills a fresh identifier list with every table and column it
 * references.
 */
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public abstract class AdhocProject
	{
		public const int PROJECT_SCHEMA_VERSION = 1;

		public const string PROJECTTYPE_SIMPLETABLE = "SimpleTable";
		public const string PROJECTTYPE_SIMPLECHART = "SimpleChart";

		public string Title { get; set; }
		public ProjectLayout Layout { get; set; }
		public IUsedIdentifierList UsedIdentifiersFromLastSave { get; set; }

		public abstract string ProjectTypeCode { get; }

		public AdhocProject()
		{
			this.Title = string.Empty;
		}

		/// <summary>
		/// Creates a new empty list on each call, so repeated calls never accumulate entries.
		/// </summary>
		public IUsedIdentifierList ExtractUsedIdentifiers()
		{
			var result = new UsedIdentifierList();
			this.ExtractUsedIdentifiers(result);
			return result;
		}

		protected abstract void ExtractUsedIdentifiers(IUsedIdentifierList result);
	}
}
