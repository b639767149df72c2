/*
 * Table project that starts with a new table definition and a table layout. It delegates
 * identifier extraction to the definition and skips it when the definition has been set to null.
 */
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class SimpleTableProject : AdhocProject
	{
		public SimpleTableProject()
		{
			TableDefinition = new SimpleTable();
			this.Layout = new TableProjectLayout();
		}

		public SimpleTable TableDefinition { get; set; }

		public override string ProjectTypeCode
		{
			get { return AdhocProject.PROJECTTYPE_SIMPLETABLE; }
		}

		protected override void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			this.TableDefinition?.ExtractUsedIdentifiers(result);
		}
	}
}
