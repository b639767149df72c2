/*
 * Chart project that pairs a landscape chart layout with one chart definition and reports the
 * simple-chart constant as its type code.
 */
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class SimpleChartProject : AdhocProject
	{
		public SimpleChartProject()
		{
			this.Layout = new ChartProjectLayout();
		}

		/// <summary>
		/// A public field rather than a property, and null until it is assigned after construction.
		/// </summary>
		public ChartDefinition ChartDefinition;

		public override string ProjectTypeCode
		{
			get { return AdhocProject.PROJECTTYPE_SIMPLECHART; }
		}

		protected override void ExtractUsedIdentifiers(IUsedIdentifierList result)
		{
			// Tolerates an unset ChartDefinition, like the table project, which tolerates a
			// null definition.
			if (this.ChartDefinition != null)
				this.ChartDefinition.ExtractUsedIdentifiers(result);
		}
	}
}
