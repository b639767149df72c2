/*
 * Krankenkassen is a plain serializable entity for a health-insurance fund record. It holds the
 * fund's Betriebsnummer, validity window, street and postbox addresses, and the Betriebsnummern of
 * related offices such as the successor, data acceptance, forwarding and decryption offices. It
 * implements no interface beyond its base class and has no navigation properties, so links to
 * other funds exist only as numbers.
 */
#region Imports

using Priletra.life.data.ValueTypeClasses;

using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Krankenkassen
	/// </summary>
	[Serializable, DataContract(IsReference = true)]
	public partial class Krankenkassen : CommonEntityBase
	{
		public Krankenkassen() : base()
		{
		}


		#region Model
		[DataMember]
		[Key]
		public int ID { get; set; }
		[DataMember]
		public string Satzkennung { get; set; }
		/// <summary>
		/// Non-nullable long, unlike the related BNR fields below, which are null when no such
		/// office is given.
		/// </summary>
		[DataMember]
		public long Betriebsnummer { get; set; }
		/// <summary>
		/// Both validity bounds are nullable, so an open start or end is stored as null.
		/// </summary>
		[DataMember]
		public DateTime? GültigkeitVon { get; set; }
		[DataMember]
		public string Organisationsart { get; set; }
		[DataMember]
		public long? NachfolgeBNR { get; set; }
		[DataMember]
		public DateTime? GültigkeitBis { get; set; }
		[DataMember]
		public long? DatenannahmestelleBNR { get; set; }
		[DataMember]
		public long? WeiterleitungsstelleBNR { get; set; }
		[DataMember]
		public long? EntschluesselungsberechtigungBNR { get; set; }
		[DataMember]
		public string Kurznahme { get; set; }
		[DataMember]
		public string Name1 { get; set; }
		[DataMember]
		public string Name2 { get; set; }
		[DataMember]
		public string Name3 { get; set; }
		[DataMember]
		public string AdresseAnschrift { get; set; }
		[DataMember]
		public string AdressePlz { get; set; }
		[DataMember]
		public string AdresseOrt { get; set; }
		[DataMember]
		public string PostfachAnschrift { get; set; }
		[DataMember]
		public string PostfachPlz { get; set; }
		[DataMember]
		public string PostfachOrt { get; set; }
		[DataMember]
		public string EMail { get; set; }
		[DataMember]
		public string FTAM { get; set; }
		[DataMember]
		public int Kassenart { get; set; }
		/// <summary>
		/// Non-nullable, so a new instance holds DateTime.MinValue until this is set.
		/// </summary>
		[DataMember]
		public DateTime LetzteÄnderung { get; set; }

		#endregion
	}
}
