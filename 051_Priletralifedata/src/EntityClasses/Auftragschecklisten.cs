/*
 * Defines a checklist attached to an order, with kind, due date, remarks, controlling data and a
 * JederTn flag. It owns a list of per-participant entries in AuftragschecklistenTN, each of which
 * points back through its AuftragschecklistenId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]    
	[DataContract(IsReference=true)]
    public class Auftragschecklisten : CommonEntityBase, ISupportTechDaten
    {
		public Auftragschecklisten()
        {
			// Starts with an empty participant-entry list so new instances never expose null.
			this.AuftragschecklistenTN = new List<AuftragschecklistenTN>();
		}

		/// <summary>
		/// Foreign key behind Auftrag. The property is spelled Id here, while most sibling entities
		/// use ID.
		/// </summary>
		[DataMember()]
		public int AuftraegeId { get; set; }

		[DataMember()]
		public string Bemerkungen { get; set; }

		[DataMember()]
		public string Bezeichnung { get; set; }

		[DataMember()]
		public int ChecklistenArt { get; set; }

		[DataMember()]
		public ControllingType Controlling { get; set; }

		[DataMember()]
		[Key()]
		public int Id { get; set; }

		[DataMember()]
		public bool JederTn { get; set; }

		[DataMember()]
		public TechDatenType TechDaten { get; set; }

		[DataMember()]
		public DateTime? ZuErledigenBisDatum { get; set; }

		[DataMember()]
		[Browsable(false)]
		public virtual Auftraege Auftrag { get; set; }

		/// <summary>
		/// Child rows whose AuftragschecklistenId refers to this checklist's Id.
		/// </summary>
		[DataMember()]
		public virtual List<AuftragschecklistenTN> AuftragschecklistenTN { get; set; }
	}
}
