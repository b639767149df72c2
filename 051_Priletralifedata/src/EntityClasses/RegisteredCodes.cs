/*
 * Records a code keyed by the Code string itself rather than by a numeric ID. It holds creation
 * date, note, order number and optional order quantity, an optional ProviderID, a Purpose code and
 * a FirmenBase navigation.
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
    public class RegisteredCodes : CommonEntityBase
    {
		public RegisteredCodes () 
		{
		}

		/// <summary>
		/// The string is the primary key, so each Code value can appear in only one record.
		/// </summary>
		[DataMember]
		[Key]
		public  string Code { get; set; }

		[DataMember]
		public  DateTime CreationDate { get; set; }

		[DataMember]
		public  string Note { get; set; }

		[DataMember]
		public  string OrderNumber { get; set; }

		[DataMember]
		public  int? OrderQuantity { get; set; }

		[DataMember]
		public  int? ProviderID { get; set; }

		[DataMember]
		public  int Purpose { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual FirmenBase FirmenBase { get; set; }

    }
}
