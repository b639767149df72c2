/*
 * Serializable record of one change to a service order: creator id, name, type and date, the move
 * from OldState to NewState, two reason strings, and a CustomPageValues string.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class ServiceOrderHistory : CommonEntityBase
{
	[DataMember]
	public string ChangeReason { get; set; }

	[DataMember]
	public DateTime CreateDate { get; set; }

	[DataMember]
	public int CreateType { get; set; }

	[DataMember]
	public int CreateUserId { get; set; }

	[DataMember]
	public string CreateUsername { get; set; }

	[DataMember]
	public string CustomPageValues { get; set; }

	[DataMember]
	public int Id { get; set; }

	[DataMember]
	public int NewState { get; set; }

	/// <summary>
	/// OldState is nullable while NewState is not, so a record may carry no previous state.
	/// </summary>
	[DataMember]
	public int? OldState { get; set; }

	[DataMember]
	public int ServiceOrderId { get; set; }

	[DataMember]
	public string StateChangeReason { get; set; }

	[DataMember]
	public ServiceOrder? ServiceOrder { get; set; }
}
