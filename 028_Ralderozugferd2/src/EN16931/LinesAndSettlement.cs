// Written from the callers (the e-invoice descriptor of 053's InvoiceManager) and the UN/CEFACT CII D16B schema
// that the generated classes beside this file follow: the line items, the header delivery and the settlement's tax,
// payment means, payment terms and billing period of the EN16931 class set, in the schema's element order.
using System;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EN16931
{
	/// <summary>
	/// A line item's five parts are written in this order: line document, product, line agreement,
	/// line delivery and line settlement. A null part is dropped and the rest keep their order.
	/// </summary>
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class SupplyChainTradeLineItemType
	{
		public DocumentLineDocumentType AssociatedDocumentLineDocument { get; set; }
		public TradeProductType SpecifiedTradeProduct { get; set; }
		public LineTradeAgreementType SpecifiedLineTradeAgreement { get; set; }
		public LineTradeDeliveryType SpecifiedLineTradeDelivery { get; set; }
		public LineTradeSettlementType SpecifiedLineTradeSettlement { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class DocumentLineDocumentType
	{
		public IDType LineID { get; set; }
		/// <summary>
		/// Each note becomes its own IncludedNote element after LineID; a null or empty array
		/// writes none.
		/// </summary>
		[XmlElement("IncludedNote")]
		public NoteType[] IncludedNote { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class TradeProductType
	{
		/// <summary>
		/// GlobalID, SellerAssignedID, Name and Description are written in that order, and each is
		/// left out when null.
		/// </summary>
		public IDType GlobalID { get; set; }
		public IDType SellerAssignedID { get; set; }
		public TextType Name { get; set; }
		public TextType Description { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class TradePriceType
	{
		/// <summary>
		/// ChargeAmount precedes BasisQuantity. A null BasisQuantity writes the price with only its
		/// charge amount.
		/// </summary>
		public AmountType ChargeAmount { get; set; }
		public QuantityType BasisQuantity { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
	[Serializable]
	public class QuantityType
	{
		/// <summary>
		/// unitCode becomes an attribute and is omitted when null. The decimal text keeps its
		/// scale, so 2.50m is written as 2.50.
		/// </summary>
		[XmlAttribute(DataType = "token")]
		public string unitCode { get; set; }

		[XmlText]
		public decimal Value { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class LineTradeAgreementType
	{
		/// <summary>
		/// The gross price is written before the net price and disappears entirely when null,
		/// leaving only NetPriceProductTradePrice.
		/// </summary>
		public TradePriceType GrossPriceProductTradePrice { get; set; }
		public TradePriceType NetPriceProductTradePrice { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class LineTradeDeliveryType
	{
		public QuantityType BilledQuantity { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class LineTradeSettlementType
	{
		/// <summary>
		/// A line carries exactly one tax object, not an array as on the header settlement.
		/// </summary>
		public TradeTaxType ApplicableTradeTax { get; set; }
		public TradeSettlementLineMonetarySummationType SpecifiedTradeSettlementLineMonetarySummation { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class TradeSettlementLineMonetarySummationType
	{
		public AmountType LineTotalAmount { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class TradeTaxType
	{
		/// <summary>
		/// The tax members are written in declaration order, from CalculatedAmount through
		/// CategoryCode to the rate, and each reference member is dropped when null.
		/// </summary>
		public AmountType CalculatedAmount { get; set; }
		public CodeType TypeCode { get; set; }
		public TextType ExemptionReason { get; set; }
		public AmountType BasisAmount { get; set; }
		public CodeType CategoryCode { get; set; }
		public decimal? RateApplicablePercent { get; set; }
		/// <summary>
		/// XmlSerializer calls ShouldSerializeRateApplicablePercent before writing the rate, so a
		/// null rate writes no element instead of a nil-marked one. A rate of 19m writes 19, and
		/// 7.00m writes 7.00.
		/// </summary>
		public bool ShouldSerializeRateApplicablePercent() => RateApplicablePercent.HasValue;
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class HeaderTradeDeliveryType
	{
		/// <summary>
		/// A delivery object with a null event still writes the ApplicableHeaderTradeDelivery
		/// element, but empty.
		/// </summary>
		public SupplyChainEventType ActualDeliverySupplyChainEvent { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class SupplyChainEventType
	{
		/// <summary>
		/// OccurrenceDateTime uses DateTimeType, so the caller's date text is written unchanged
		/// inside a DateTimeString child.
		/// </summary>
		public DateTimeType OccurrenceDateTime { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class TradeSettlementPaymentMeansType
	{
		/// <summary>
		/// Payment means write TypeCode, Information, the payer account, the payee account and the
		/// payee institution in that order, each omitted when null.
		/// </summary>
		public CodeType TypeCode { get; set; }
		public TextType Information { get; set; }
		public DebtorFinancialAccountType PayerPartyDebtorFinancialAccount { get; set; }
		public CreditorFinancialAccountType PayeePartyCreditorFinancialAccount { get; set; }
		public CreditorFinancialInstitutionType PayeeSpecifiedCreditorFinancialInstitution { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class DebtorFinancialAccountType
	{
		public IDType IBANID { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class CreditorFinancialAccountType
	{
		public IDType IBANID { get; set; }
		/// <summary>
		/// IBANID, AccountName and ProprietaryID are written in this order; any of them may be null
		/// and is then left out.
		/// </summary>
		public TextType AccountName { get; set; }
		public IDType ProprietaryID { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class CreditorFinancialInstitutionType
	{
		public IDType BICID { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class SpecifiedPeriodType
	{
		/// <summary>
		/// Start and end are independent: either may be null, and then only the other is written.
		/// </summary>
		public DateTimeType StartDateTime { get; set; }
		public DateTimeType EndDateTime { get; set; }
	}

	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	public class TradePaymentTermsType
	{
		/// <summary>
		/// Description, due date and mandate ID are written in this order, and each is dropped when
		/// null.
		/// </summary>
		public TextType Description { get; set; }
		public DateTimeType DueDateDateTime { get; set; }
		public IDType DirectDebitMandateID { get; set; }
	}
}
