/*
 * Serializable entities for a custom page and its numbered versions. A page holds its versions and
 * the service order types linked to it. Each version carries ConfigXml, optional min and max app
 * versions, an optional validity range, a link back to its page, and the service orders built on
 * it.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class CustomPages : CommonEntityBase
{
	[DataMember]
	public int Id { get; set; }

	[DataMember]
	public string Title { get; set; }

	[DataMember]
	public List<CustomPagesVersions> Versions { get; set; }

	[DataMember]
	public List<ServiceOrderTypes> ServiceOrderTypes { get; set; }

	/// <summary>
	/// Both lists start empty rather than null, so items can be added straight away.
	/// </summary>
	public CustomPages()
	{
		Versions = new();
		ServiceOrderTypes = new();
	}
}

[DataContract(IsReference = true)]
[Serializable]
public class CustomPagesVersions : CommonEntityBase
{
	[DataMember]
	public string ConfigXml { get; set; }

	[DataMember]
	public int CustomPageId { get; set; }

	[DataMember]
	public int Id { get; set; }

	[DataMember]
	public VersionType? MaxAppVersion { get; set; }

	[DataMember]
	public VersionType? MinAppVersion { get; set; }

	[DataMember]
	public DateTimeRangeType? Validity { get; set; }

	[DataMember]
	public int Version { get; set; }

	/// <summary>
	/// Page and version point at each other, so IsReference is needed to serialize this cycle.
	/// </summary>
	[DataMember]
	public CustomPages? CustomPage { get; set; }

	[DataMember]
	public List<ServiceOrder>? ServiceOrder { get; set; }

	public CustomPagesVersions()
	{
		ServiceOrder = new();
	}
}
