/*
 * Holds one line of a shopping cart: which product, how many, at what prices, with a note, tied to
 * its cart by CartId.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;


namespace Priletra.life.data.EntityClasses
{
	[Serializable()]
	[DataContract(IsReference = true)]
	public class ShopCartContent : CommonEntityBase
	{
		public ShopCartContent()
		{
		}
		[DataMember]
		public int CartId { get; set; }
		[DataMember]
		public string Code { get; set; }
		[DataMember]
		public System.DateTime Created { get; set; }
		[DataMember]
		[Key()]
		public int ID { get; set; }
		[DataMember]
		public string Note { get; set; }
		[DataMember]
		public decimal Price { get; set; }
		[DataMember]
		public decimal PricePerPiece { get; set; }
		[DataMember]
		public int ProductId { get; set; }
		[DataMember]
		public double Quantity { get; set; }

		#region navigation properties
		[DataMember]
		[Browsable(false)]
		public virtual Products Products { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual ShopCarts ShopCarts { get; set; }
		#endregion
	}
}
