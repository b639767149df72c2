/*
 * Groups a set of field definitions (Felder) and the lists built from them (Geldtransferlisten)
 * under one named profile. The profile carries an Art code, an IstEinnahme flag and an
 * Eigenschaften string. MandantID is nullable, which matches the int? in
 * ISupportClientReference<int?> and the optional-client interface, so a profile may belong to no
 * Mandant.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class GeldtransferlistenProfile : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportOptionalClientReference, ISupportClientReference<int?>
    {
		public GeldtransferlistenProfile () 
		{
			// Both child lists start empty, so lists and fields can be attached to a new profile
			// directly.
			Geldtransferlisten = new List<Geldtransferlisten>();
			Felder = new List<GeldtransferlistenFelder>();
		}
    
		[DataMember]
		[Key]
		public int ID { get; set; }

		/// <summary>
		/// A null value leaves the profile unassigned to any Mandant, and the Mandant navigation
		/// then has nothing to point to.
		/// </summary>
		[DataMember]
		public  int? MandantID { get; set; }

		[DataMember]
		public  int Art { get; set; }

		[DataMember]
		public  string Bezeichnung { get; set; }

		[DataMember]
		public  bool IstEinnahme { get; set; }

		[DataMember]
		public  TechDatenType TechDaten { get; set; }

		[DataMember]
		public  string Eigenschaften { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }

		[DataMember]
		public virtual List<Geldtransferlisten> Geldtransferlisten { get; set; }

		[DataMember]
		public virtual List<GeldtransferlistenFelder> Felder { get; set; }

    }
}
