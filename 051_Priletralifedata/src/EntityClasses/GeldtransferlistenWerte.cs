/*
 * Holds one cell value, addressed by a row (BuchungID) and a field (FeldID). It offers four typed
 * slots: WertString, WertDecimal, WertBoolean and WertDate. Which slot is filled is not decided
 * here.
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
    public class GeldtransferlistenWerte : CommonEntityBase
    {
		public GeldtransferlistenWerte () 
		{
		}
    
		[DataMember]
		[Key]
		public int ID { get; set; }

		[DataMember]
		public  int BuchungID { get; set; }

		[DataMember]
		public  int FeldID { get; set; }

		[DataMember]
		public  string WertString { get; set; }

		/// <summary>
		/// The typed slots are nullable so that the slots not used by a field's data type can stay
		/// empty.
		/// </summary>
		[DataMember]
		public  decimal? WertDecimal { get; set; }

		[DataMember]
		public  bool? WertBoolean { get; set; }

		[DataMember]
		public  DateTime? WertDate { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual GeldtransferlistenBuchungen Buchung { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual GeldtransferlistenFelder Feld { get; set; }

    }
}
