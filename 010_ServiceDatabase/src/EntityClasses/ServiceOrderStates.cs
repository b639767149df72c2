/*
 * Serializable service order state entry holding an Id, Name and Description plus BrushKey and
 * IconKey strings.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class ServiceOrderStates : CommonEntityBase
{
	[DataMember]
	public string BrushKey { get; set; }

	[DataMember]
	public string Description { get; set; }

	[DataMember]
	public string IconKey { get; set; }

	[DataMember]
	public int Id { get; set; }

	[DataMember]
	public string Name { get; set; }
}
