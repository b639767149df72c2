/*
 * Models a user's shopping cart, keyed by UserId, with a total Price, timestamps, the lines it
 * holds and a nullable OrderID for the order it may belong to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;


namespace Priletra.life.data.EntityClasses
{
	[Serializable()]
	[DataContract(IsReference = true)]
	public class ShopCarts : CommonEntityBase
	{
		public ShopCarts()
		{
			// Starting with an empty list means a new cart can take lines at once without a null
			// check on ShopCartContent.
			this.ShopCartContent = new List<ShopCartContent>();
		}
		[DataMember]
		public System.DateTime Created { get; set; }
		[DataMember]
		[Key()]
		public int ID { get; set; }
		[DataMember]
		public System.DateTime LastModified { get; set; }
		[DataMember]
		public Nullable<int> OrderID { get; set; }
		[DataMember]
		public decimal Price { get; set; }
		[DataMember]
		public string UserId { get; set; }

		#region navigation properties
		[DataMember]
		[Browsable(false)]
		public virtual AspNetUsers AspNetUsers { get; set; }
		[DataMember]
		public virtual List<ShopCartContent> ShopCartContent { get; set; }
		[DataMember]
		[Browsable(false)]
		public virtual ShopOrders ShopOrders { get; set; }
		#endregion
	}
}
