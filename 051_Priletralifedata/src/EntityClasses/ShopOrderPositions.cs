/*
 * Stores one line of a shop order, linked by OrderId to ShopOrders. Product name, description,
 * image, number, price and tax rate are held as its own fields, with no navigation to Products.
 * Later edits to a product therefore do not show up in stored positions through this class.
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
    public class ShopOrderPositions : CommonEntityBase
    {
		public ShopOrderPositions () 
		{
		}

		[DataMember]
		public  string Code { get; set; }

		[DataMember]
		[Key]
		public  int ID { get; set; }

		[DataMember]
		public  string Note { get; set; }

		[DataMember]
		public  int OrderId { get; set; }

		[DataMember]
		public  decimal Price { get; set; }

		[DataMember]
		public  string ProductDescription { get; set; }

		[DataMember]
		public  byte[] ProductImage { get; set; }

		[DataMember]
		public  string ProductName { get; set; }

		[DataMember]
		public  int ProductNo { get; set; }

		/// <summary>
		/// Quantity and TaxPercent are doubles while Price is decimal, so a line total such as 2.0
		/// × 9.95 needs an explicit conversion between the two types.
		/// </summary>
		[DataMember]
		public  double Quantity { get; set; }

		[DataMember]
		public  int State { get; set; }

		[DataMember]
		public  double TaxPercent { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual ShopOrders ShopOrders { get; set; }

    }
}
