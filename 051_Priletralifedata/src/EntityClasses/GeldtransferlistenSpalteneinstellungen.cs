/*
 * Joins one list and one field through GeldtransferlisteID and FeldID. It stores a double width
 * and an Eigenschaften string for how that field's column appears in that list. It has no
 * collections, so the constructor does nothing.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class GeldtransferlistenSpalteneinstellungen : CommonEntityBase, ISupportsEnhancedProperties
    {
		public GeldtransferlistenSpalteneinstellungen () 
		{
		}
    
		[DataMember]
		[Key]
		public int ID { get; set; }

		[DataMember]
		public  int GeldtransferlisteID { get; set; }

		[DataMember]
		public  int FeldID { get; set; }

		/// <summary>
		/// Breite is a double, and its unit is not defined in this class.
		/// </summary>
		[DataMember]
		public  double Breite { get; set; }

		[DataMember]
		public  string Eigenschaften { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual Geldtransferlisten Geldtransferliste { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual GeldtransferlistenFelder Feld { get; set; }

    }
}
