/*
 * Page settings shared by all project layouts, with table and chart variants adding their own
 * options. The base defaults are portrait orientation, an empty paper size and design scheme, and
 * a fixed color scheme name.
 */
using System.ComponentModel;

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class ProjectLayout
	{
		public string DesignScheme { get; set; }
		public string PaperSize { get; set; }
		public bool OrientationPortrait { get; set; }
		public string ColorScheme { get; set; }

		public ProjectLayout()
		{
			this.OrientationPortrait = true;
			this.PaperSize = string.Empty;
			this.DesignScheme = string.Empty;
			this.ColorScheme = "evrilix";
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class TableProjectLayout : ProjectLayout
	{
		public bool UseZebraPattern { get; set; }
		public PageObjectPosition PageDatePosition { get; set; }
		public PageDateFormatTypes PageDateFormat { get; set; }
		public PageObjectPosition PageNumberPosition { get; set; }
		public PageNumberFormatTypes PageNumberFormat { get; set; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class ChartProjectLayout : ProjectLayout
	{
		public bool LabelsOnDataPoints { get; set; }

		public ChartProjectLayout()
		{
			// Runs after the base constructor, so chart layouts default to landscape while table
			// layouts stay portrait.
			this.OrientationPortrait = false;
		}
	}
}
