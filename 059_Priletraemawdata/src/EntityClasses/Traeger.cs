/*
 * Represents a Traeger record with its TraegerTyp data, customer number, registration state,
 * connection string, providers and version, linked to its log entries and its TraegerMassnahmen.
 * Because TraegerMassnahmen points back at a Traeger, the reference-preserving data contract lets
 * such a cycle serialize without duplicating objects.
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
	public class Traeger: CommonEntityBase
	{
		[DataMember]	public int ID { get; set; }
		[DataMember]	public TraegerTyp Traegerdaten { get; set; }
		[DataMember]	public string KundenNr { get; set; }
		[DataMember]	public bool Angemeldet { get; set; }
		[DataMember]	public DateTime? Anmeldedatum { get; set; }
		[DataMember]	public string DBVerbindung { get; set; }
		[DataMember]	public string Bemerkung { get; set; }
		[DataMember]	public bool Inaktiv { get; set; }
		[DataMember]	public int QuellProviderID { get; set; }
		[DataMember]	public int ZielProviderID { get; set; }
		[DataMember]	public int Version { get; set; }
		[DataMember]	public int? CrmDbId { get; set; }

		[DataMember] public virtual List<Dateilog> Dateilog { get; set; }
		[DataMember] public virtual QuellProvider QuellProvider { get; set; }
		[DataMember] public virtual List<TraegerMassnahmen> Massnahmen { get; set; }
		[DataMember] public virtual ZielProvider ZielProvider { get; set; }

		/// <summary>
		/// Both lists start empty so items can be added without a null check, while Traegerdaten is
		/// left null.
		/// </summary>
		public Traeger()
		{
			Dateilog = new List<Dateilog>();
			Massnahmen = new List<TraegerMassnahmen>();
			Traegerdaten = null;
		}
	}
}
