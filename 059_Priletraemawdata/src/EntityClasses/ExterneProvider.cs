/*
 * Holds one provider record for data-contract serialization: an ID, the provider name, seven
 * AP-prefixed contact fields, a connector and a label, all plain settable strings or ints with no
 * checks.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.emaw.data.EntityClasses
{
	/// <summary>
	/// Base of QuellProvider and ZielProvider, which each keep their own table beside this one.
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public class ExterneProvider: CommonEntityBase
	{
		/// <summary>
		/// Nothing here assigns or validates ID; with IsReference, the serializer tracks shared
		/// references by object identity, not by this value.
		/// </summary>
		[DataMember]	public int	ID { get; set; }
		[DataMember]	public string	Provider { get; set; }
		[DataMember]	public string	APAnrede { get; set; }
		[DataMember]	public string	APName { get; set; }
		[DataMember]	public string	APVorname { get; set; }
		[DataMember]	public string	APTelefon { get; set; }
		[DataMember]	public string	APMail { get; set; }
		[DataMember]	public string	APTelefax { get; set; }
		[DataMember]	public string	APMobil { get; set; }
		[DataMember]	public string	Connector { get; set; }
		[DataMember]	public string	Bezeichnung { get; set; }
	}
}
