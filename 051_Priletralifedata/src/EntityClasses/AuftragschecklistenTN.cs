/*
 * Holds one participant's row of an order checklist, with its own controlling data and technical
 * metadata. It is tied to the parent checklist through AuftragschecklistenId and the
 * Auftragschecklisten navigation.
 */
using System;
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
    public class AuftragschecklistenTN : CommonEntityBase, ISupportTechDaten
    {
		public AuftragschecklistenTN()
        {
		}

		/// <summary>
		/// Required foreign key to the parent checklist's Id.
		/// </summary>
		[DataMember()]
		public int AuftragschecklistenId { get; set; }

		[DataMember()]
		public ControllingType Controlling { get; set; }

		[DataMember()]
		[Key()]
		public int Id { get; set; }

		[DataMember()]
		public TechDatenType TechDaten { get; set; }

		/// <summary>
		/// Plain key with no navigation property in this class.
		/// </summary>
		[DataMember()]
		public int TeilnahmeverlaufId { get; set; }

		[DataMember()]
		[Browsable(false)]
		public virtual Auftragschecklisten Auftragschecklisten { get; set; }
	}
}
