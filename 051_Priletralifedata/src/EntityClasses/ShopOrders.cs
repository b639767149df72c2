/*
 * Holds the header of a shop order. It stores a creation time, a price breakdown and two full
 * address blocks, one for the invoice and one for shipping. It also holds a language, a payment
 * method code, PayPal payer and transaction fields, and a state code. The order owns its
 * ShopOrderPositions and related ShopCarts. The price fields are stored values, and nothing here
 * computes or checks their relation.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class ShopOrders : CommonEntityBase
    {
		public ShopOrders () 
		{
			// Both child lists start empty, so positions and carts can be attached to a new order
			// without a null check.
			this.ShopCarts = new List<ShopCarts>();		
			this.ShopOrderPositions = new List<ShopOrderPositions>();		
		}

		[DataMember]
		public  DateTime Created { get; set; }

		/// <summary>
		/// GrossPrice, NetPrice, TaxPrice and ShippingPrice are independent decimals, and no code
		/// here checks that they add up.
		/// </summary>
		[DataMember]
		public  decimal GrossPrice { get; set; }

		[DataMember]
		[Key]
		public  int ID { get; set; }

		/// <summary>
		/// The invoice and shipping addresses are separate field sets, so the two can differ and
		/// each must be filled on its own.
		/// </summary>
		[DataMember]
		public  string InvoiceAddressCity { get; set; }

		[DataMember]
		public  string InvoiceAddressCompany { get; set; }

		[DataMember]
		public  string InvoiceAddressCountry { get; set; }

		[DataMember]
		public  string InvoiceAddressFirstname { get; set; }

		[DataMember]
		public  string InvoiceAddressLastname { get; set; }

		[DataMember]
		public  string InvoiceAddressPostalCode { get; set; }

		[DataMember]
		public  string InvoiceAddressState { get; set; }

		[DataMember]
		public  string InvoiceAddressStreet { get; set; }

		[DataMember]
		public  string Language { get; set; }

		[DataMember]
		public  decimal NetPrice { get; set; }

		/// <summary>
		/// PaymentMethode is a plain int, and no value range is enforced here.
		/// </summary>
		[DataMember]
		public  int PaymentMethode { get; set; }

		/// <summary>
		/// The PayPal fields are plain strings with no checks in this class.
		/// </summary>
		[DataMember]
		public  string PayPalPayerContactPhone { get; set; }

		[DataMember]
		public  string PayPalPayerID { get; set; }

		[DataMember]
		public  string PayPalPayerMessage { get; set; }

		[DataMember]
		public  string PayPalState { get; set; }

		[DataMember]
		public  string PayPalToken { get; set; }

		[DataMember]
		public  string PayPalTransactionID { get; set; }

		[DataMember]
		public  string ShippingAddressCity { get; set; }

		[DataMember]
		public  string ShippingAddressCompany { get; set; }

		[DataMember]
		public  string ShippingAddressCountry { get; set; }

		[DataMember]
		public  string ShippingAddressFirstname { get; set; }

		[DataMember]
		public  string ShippingAddressLastname { get; set; }

		[DataMember]
		public  string ShippingAddressPostalCode { get; set; }

		[DataMember]
		public  string ShippingAddressState { get; set; }

		[DataMember]
		public  string ShippingAddressStreet { get; set; }

		[DataMember]
		public  decimal ShippingPrice { get; set; }

		[DataMember]
		public  int State { get; set; }

		/// <summary>
		/// TaxPercent is a double beside decimal money fields, so using it in a calculation such as
		/// NetPrice × 19 / 100 needs an explicit decimal conversion.
		/// </summary>
		[DataMember]
		public  double TaxPercent { get; set; }

		[DataMember]
		public  decimal TaxPrice { get; set; }

		[DataMember]
		public virtual List<ShopCarts> ShopCarts { get; set; }

		[DataMember]
		public virtual List<ShopOrderPositions> ShopOrderPositions { get; set; }

    }
}
