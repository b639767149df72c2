/*
 * Describes a shop category with name and description in two language variants. It also holds a
 * visibility flag, a sort number and a tax rate, and collects the Products that reference it.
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
    public class Productcategories : CommonEntityBase
    {
		public Productcategories () 
		{
			// Products starts empty, so products can be added to a new category without a null
			// check.
			this.Products = new List<Products>();		
		}

		[DataMember]
		public  string Description { get; set; }

		[DataMember]
		public  string DescriptionEn { get; set; }

		[DataMember]
		[Key]
		public  int ID { get; set; }

		[DataMember]
		public  bool InShopVisible { get; set; }

		[DataMember]
		public  string Name { get; set; }

		[DataMember]
		public  string NameEn { get; set; }

		[DataMember]
		public  int ShopOrder { get; set; }

		/// <summary>
		/// TaxPercent is a double while product prices are decimal, so combining them in C# needs
		/// an explicit conversion.
		/// </summary>
		[DataMember]
		public  double TaxPercent { get; set; }

		[DataMember]
		public virtual List<Products> Products { get; set; }

    }
}
