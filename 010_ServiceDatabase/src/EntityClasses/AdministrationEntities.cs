/*
 * Two serializable entities with the same four members, each pairing a Token and its Expiration
 * with a UserId and a DbregId. IsReference on the data contract makes a shared instance serialize
 * once and be referenced after that.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.EntityClasses;

[DataContract(IsReference = true)]
[Serializable]
public class ActualUser : CommonEntityBase
{
	[DataMember]
	public int DbregId { get; set; }

	[DataMember]
	public DateTime Expiration { get; set; }

	[DataMember]
	public string Token { get; set; }

	[DataMember]
	public int UserId { get; set; }
}

[DataContract(IsReference = true)]
[Serializable]
public class ApiLogin : CommonEntityBase
{
	[DataMember]
	public int DbregId { get; set; }

	[DataMember]
	public DateTime Expiration { get; set; }

	[DataMember]
	public string Token { get; set; }

	[DataMember]
	public int UserId { get; set; }
}
