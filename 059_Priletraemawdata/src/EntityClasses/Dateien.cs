using System;
using System.Runtime.Serialization;

namespace Priletra.emaw.data.EntityClasses
{
	/// <summary>
	/// The file of one Metadaten row; ID is also the key of that Metadaten.
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public class Dateien: CommonEntityBase
	{
		[DataMember]	public int	ID { get; set; }
		[DataMember]	public byte[]	Daten { get; set; }

		[DataMember] public virtual Metadaten Metadaten { get; set; }
	}
}
