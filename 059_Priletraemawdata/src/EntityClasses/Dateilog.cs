/*
 * Entity logging one status entry for a Metadaten record: a date, an integer Status, free-text
 * Details and an optional TraegerID, which is null when no Traeger is linked; it is serialized by
 * data contract with object identity kept.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.emaw.data.EntityClasses
{
	[Serializable, DataContract(IsReference = true)]
	public class Dateilog: CommonEntityBase
	{
		[DataMember]	public int	ID { get; set; }
		[DataMember]	public int	MetadatenID { get; set; }
		[DataMember]	public DateTime	Datum { get; set; }
		[DataMember]	public int	Status { get; set; }
		[DataMember]	public string	Details { get; set; }
		[DataMember]	public int?	TraegerID { get; set; }

		[DataMember] public virtual Metadaten Metadaten { get; set; }
		[DataMember] public virtual Traeger Traeger { get; set; }
	}
}
