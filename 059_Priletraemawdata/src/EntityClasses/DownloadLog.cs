/*
 * Entity recording one downloaded file by name and date, linked by QuellProviderID to its
 * QuellProvider and serialized by data contract with object identity kept.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.emaw.data.EntityClasses
{
	[Serializable, DataContract(IsReference = true)]
	public class DownloadLog: CommonEntityBase
	{
		[DataMember]	public int	ID { get; set; }
		[DataMember]	public string	Dateiname { get; set; }
		[DataMember]	public DateTime	Datum { get; set; }
		[DataMember]	public int	QuellProviderID { get; set; }

		[DataMember] public virtual QuellProvider QuellProvider { get; set; }
	}
}
