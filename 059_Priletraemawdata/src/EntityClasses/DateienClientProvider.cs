/*
 * Entity row with raw bytes in Daten and an integer Dateityp, linked by UploadLogID to an
 * UploadLog and serialized by data contract with object identity kept.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.emaw.data.EntityClasses
{
	[Serializable, DataContract(IsReference = true)]
	public class DateienClientProvider: CommonEntityBase
	{
		[DataMember]	public int	ID { get; set; }
		[DataMember]	public byte[]	Daten { get; set; }
		[DataMember]	public int	UploadLogID { get; set; }
		[DataMember]	public int	Dateityp { get; set; }

		[DataMember] public virtual UploadLog UploadLog { get; set; }
	}
}
