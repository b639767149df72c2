/*
 * Stores one row of a money-transfer list. GeldtransferlisteID ties it to its parent list, and
 * optional keys link it to a Teilnahmeverlauf, a contact and a Praktikum. The row owns a list of
 * GeldtransferlistenWerte, and each of those carries the value for one field of this row.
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
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so the two-way
    /// links between rows and values serialize without endless recursion.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class GeldtransferlistenBuchungen : CommonEntityBase, ISupportTechDaten
    {
		public GeldtransferlistenBuchungen () 
		{
			// A new row starts with an empty value list, so callers can add values at once without
			// a null check.
			Werte = new List<GeldtransferlistenWerte>();
		}
    
		[DataMember]
		[Key]
		public int ID { get; set; }

		[DataMember]
		public  int GeldtransferlisteID { get; set; }

		[DataMember]
		public  int? TeilnahmeverlaufID { get; set; }

		[DataMember]
		public  int? KontaktID { get; set; }

		/// <summary>
		/// This key is a long, while every other key in the class is an int.
		/// </summary>
		[DataMember]
		public  long? PraktikumID { get; set; }

		[DataMember]
		public  TechDatenType TechDaten { get; set; }

		[DataMember]
		public  DateTime? Transferdatum { get; set; }

		[DataMember]
		public  string TransferUser { get; set; }

		/// <summary>
		/// Browsable(false) hides these navigation properties from property grids and designer data
		/// binding.
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Kontakte Kontakt { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual Geldtransferlisten Geldtransferliste { get; set; }

		[DataMember]
		public virtual List<GeldtransferlistenWerte> Werte { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual Praktika Praktikum { get; set; }

    }
}
