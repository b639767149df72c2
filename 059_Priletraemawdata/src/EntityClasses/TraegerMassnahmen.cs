/*
 * Links one Massnahme to a Traeger, carrying registration details and a list of participants.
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
	public class TraegerMassnahmen: CommonEntityBase
	{
		[DataMember]	public int ID { get; set; }
		[DataMember]	public int	TraegerID { get; set; }
		[DataMember]	public MassnahmeTyp	Massnahme { get; set; }
		[DataMember]	public string	Bemerkungen { get; set; }
		[DataMember]	public bool	Alternativ { get; set; }
		[DataMember]	public string	AnmeldungDurch { get; set; }
		[DataMember]	public DateTime? AnmeldungAm { get; set; }
		[DataMember]	public bool	Angemeldet { get; set; }
		[DataMember]	public DateTime? Anmeldedatum { get; set; }

		[DataMember] public virtual Traeger Traeger { get; set; }
		[DataMember] public virtual List<TraegerMassnahmenTeilnehmer> Teilnehmer { get; set; }

		/// <summary>
		/// Unlike Traeger and Metadaten, every reference here starts non-null: an empty participant
		/// list, a MassnahmeTyp with a new MRF as Massnahmenummer, and a fresh Traeger whose ID is
		/// 0 until set. Creating that Traeger does not recurse, since its constructor only creates
		/// empty lists.
		/// </summary>
		public TraegerMassnahmen()
		{
			Teilnehmer = new List<TraegerMassnahmenTeilnehmer>();
			Massnahme = new MassnahmeTyp { Massnahmenummer = new MRF() };
			Traeger = new Traeger();
		}

	}
}
