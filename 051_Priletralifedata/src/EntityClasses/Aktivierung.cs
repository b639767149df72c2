/*
 * Defines a serializable entity whose references are preserved during data-contract serialization.
 * It has an integer key ID, a required MandantID, optional PersonID and TeilnahmeverlaufID, an
 * integer Status, a text Grund and a TechDatenType value, plus navigation properties for the
 * related objects.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses {

    [Serializable]
	[DataContract(IsReference = true)]
	public class Aktivierung : CommonEntityBase, ISupportTechDaten, ISupportClientReference, ISupportClientReference<int> {
		public Aktivierung() {
		}


		#region properties

		[Key]
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public int MandantID { get; set; }

		[DataMember]
		public int? PersonID { get; set; }

		[DataMember]
		public int? TeilnahmeverlaufID { get; set; }

		[DataMember]
		public int Status { get; set; }

		[DataMember]
		public string Grund { get; set; }

		[DataMember]
		public TechDatenType TechDaten { get; set; }


		#endregion properties

		#region navigation properties

		
#nullable disable
		/// <summary>
		/// Nullable warnings are off for these three navigation properties, so they are declared
		/// non-nullable even though PersonID and TeilnahmeverlaufID may be null.
		/// </summary>
		[DataMember()][Browsable(false)]
		public virtual Mandanten Mandant { get; set; }

		[DataMember()][Browsable(false)]
		public virtual PersonenBase Person { get; set; }

		[DataMember()][Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }

#nullable enable
		#endregion

	}
}
