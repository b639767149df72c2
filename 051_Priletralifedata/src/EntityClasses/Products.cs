/*
 * Describes one shop product: two-language name and description, a Features int, an image as raw
 * bytes, a visibility flag and a decimal price. ProductcategoryId links it to its
 * Productcategories. ShopCartContent lists the cart entries that refer to it.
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
    public class Products : CommonEntityBase
    {
		public Products () 
		{
			this.ShopCartContent = new List<ShopCartContent>();		
		}

		[DataMember]
		public  string Description { get; set; }

		[DataMember]
		public  string DescriptionEn { get; set; }

		[DataMember]
		public  int Features { get; set; }

		[DataMember]
		[Key]
		public  int ID { get; set; }

		/// <summary>
		/// The image bytes are a data member, so serializing a product carries the whole image with
		/// it.
		/// </summary>
		[DataMember]
		public  byte[] Image { get; set; }

		[DataMember]
		public  bool InShopVisible { get; set; }

		[DataMember]
		public  string Name { get; set; }

		[DataMember]
		public  string NameEn { get; set; }

		[DataMember]
		public  decimal Price { get; set; }

		/// <summary>
		/// A non-nullable int, so every product carries a category key, and 0 is the default when
		/// none is set.
		/// </summary>
		[DataMember]
		public  int ProductcategoryId { get; set; }

		[DataMember]
		[Browsable(false)]
		public virtual Productcategories Productcategories { get; set; }

		[DataMember]
		public virtual List<ShopCartContent> ShopCartContent { get; set; }

    }
}
