using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class SimpleChartProject : AdhocProject
	{
		/// <summary>
		/// A chart project always starts with a chart layout, but ChartDefinition stays null until
		/// assigned.
		/// </summary>
		public SimpleChartProject()
		{
			this.Layout = new ChartProjectLayout();
		}

		public ChartDefinition ChartDefinition;

		public override string ProjectTypeCode
		{
			get { return AdhocProject.PROJECTTYPE_SIMPLECHART; }
		}

		protected override void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			// Throws when ChartDefinition is unset, unlike the table project, which tolerates a
			// null definition.
			this.ChartDefinition.ExtractUsedIdentifiers(result);
		}
	}
}
