/*
 * Serializable service order built on one custom page version through CustomPageVersionId and its
 * navigation property, with a history list that the constructor starts empty.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class ServiceOrder : CommonEntityBase
{
	/// <summary>
	/// Customer ids and TicketNo are nullable, so an order may lack them. OrderType and
	/// PermissionLevel are plain integers with no range check here.
	/// </summary>
	[DataMember]
	public int? CustomerClientId { get; set; }

	[DataMember]
	public int? CustomerDbId { get; set; }

	[DataMember]
	public int CustomPageVersionId { get; set; }

	[DataMember]
	public int Id { get; set; }

	[DataMember]
	public string Name { get; set; }

	[DataMember]
	public int OrderType { get; set; }

	[DataMember]
	public int PermissionLevel { get; set; }

	[DataMember]
	public int? TicketNo { get; set; }

	[DataMember]
	public CustomPagesVersions CustomPageVersion { get; set; }

	[DataMember]
	public List<ServiceOrderHistory> History { get; set; }

	public ServiceOrder()
	{
		History = new();
	}
}
