/*
 * Holds what ProjectMergeUtil extracts from a project stream: the format version, the ad-hoc
 * project type name and the decoded project content.
 */
namespace evrilix.Reporting.AdhocDesign.Utils;

[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public class AdhocProjectFileInfo
{
	public int Version
	{
		get;
		set;
	}

	public string ProjectType
	{
		get;
		set;
	}

	public string ProjectContent
	{
		get;
		set;
	}
}
