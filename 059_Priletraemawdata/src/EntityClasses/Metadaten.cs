/*
 * Describes one file entry: event ID and kind, file and package names, type, MIME type, CRC,
 * status, an optional correction event and period, the Traeger, Massnahme and Kunde values, and
 * links to the file, its log entries and both providers. With IsReference = true,
 * DataContractSerializer writes each shared object once and refers back to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.emaw.data.ValueTypeClasses;

namespace Priletra.emaw.data.EntityClasses
{
	[Serializable, DataContract(IsReference = true)]
	public class Metadaten: CommonEntityBase
	{
		[DataMember]	public int	ID { get; set; }
		[DataMember]	public DateTime	Datum { get; set; }
		[DataMember]	public string EreignisID { get; set; }
		[DataMember]	public string	Ereignisart { get; set; }
		[DataMember]	public string	Dateiname { get; set; }
		[DataMember]	public TraegerTyp	Traeger { get; set; }
		[DataMember]	public MassnahmeTyp	Massnahme { get; set; }
		[DataMember]	public KundeTyp	Kunde { get; set; }
		/// <summary>
		/// These plain provider IDs sit beside the QuellProvider and ZielProvider references
		/// further down, and this class does not keep the two in sync.
		/// </summary>
		[DataMember]	public int	QuellProviderID { get; set; }
		[DataMember]	public int	ZielProviderID { get; set; }
		[DataMember]	public string	DateinamePaket { get; set; }
		[DataMember]	public int	Dateityp { get; set; }
		[DataMember]	public string	MimeType { get; set; }
		[DataMember]	public int	CRC { get; set; }
		[DataMember]	public int	Status { get; set; }
		[DataMember]	public string KorrekturEreignisArt { get; set; }
		[DataMember]	public string KorrekturEreignisID { get; set; }
		[DataMember]	public DateTime? KorrekturZeitraumVon { get; set; }
		[DataMember]	public DateTime? KorrekturZeitraumBis { get; set; }

		[DataMember] public virtual Dateien Datei { get; set; }
		[DataMember] public virtual List<Dateilog> Dateilog { get; set; }
		[DataMember] public virtual QuellProvider QuellProvider { get; set; }
		[DataMember] public virtual ZielProvider ZielProvider { get; set; }

		/// <summary>
		/// The Dateilog list starts empty, and Ereignisart, Dateiname and MimeType start as empty
		/// strings. EreignisID, DateinamePaket and the correction fields stay null, and Datum stays
		/// DateTime.MinValue.
		/// </summary>
		public Metadaten()
		{
			Dateilog = new List<Dateilog>();
			Ereignisart = string.Empty;
			Dateiname = string.Empty;
			Traeger = null;
			Massnahme = null;
			Kunde = null;
			MimeType = string.Empty;
		}
	}
}
