/*
 * Carries the project being saved so SaveProject implementations can read its properties, such as
 * the title.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;


namespace evrilix.Reporting.AdhocDesign.SessionHandling;

public class SaveProjectContext
{
	public AdhocProject Project { get; private set; }

	public SaveProjectContext(AdhocProject project)
	{
		Project = project;
	}
}
