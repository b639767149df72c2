/*
 * Serializable service order type tied to one custom page through CustomPageId and CustomPage,
 * with creation date and user, an HTML description, icon keys, a PrivacyPermissionLevel integer
 * and an optional validity range.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class ServiceOrderTypes : CommonEntityBase
{
	[DataMember]
	public DateTime CreatedDate { get; set; }

	[DataMember]
	public string CreatedUser { get; set; }

	[DataMember]
	public int CustomPageId { get; set; }
	
	[DataMember]
	public string DescriptionHtml { get; set; }

	[DataMember]
	public string IconBrushKey { get; set; }
	
	[DataMember]
	public string IconKey { get; set; }
	
	[DataMember]
	public int Id { get; set; }
	
	[DataMember]
	public string Name { get; set; }

	[DataMember]
	public int PrivacyPermissionLevel { get; set; }

	[DataMember]
	public DateTimeRangeType? Validity { get; set; }

	/// <summary>
	/// CustomPages also lists its types, so this back link is serialized as a reference.
	/// </summary>
	[DataMember]
	public CustomPages CustomPage { get; set; }
}
