using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("SupplyChainTradeTransactionType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class SupplyChainTradeTransactionType
	{
		private SupplyChainTradeLineItemType[] includedSupplyChainTradeLineItemField;

		private HeaderTradeAgreementType applicableHeaderTradeAgreementField;

		private HeaderTradeDeliveryType applicableHeaderTradeDeliveryField;

		private HeaderTradeSettlementType applicableHeaderTradeSettlementField;

		[XmlElement("IncludedSupplyChainTradeLineItem")]
		public SupplyChainTradeLineItemType[] IncludedSupplyChainTradeLineItem
		{
			get
			{
				return includedSupplyChainTradeLineItemField;
			}
			set
			{
				includedSupplyChainTradeLineItemField = value;
			}
		}

		public HeaderTradeAgreementType ApplicableHeaderTradeAgreement
		{
			get
			{
				return applicableHeaderTradeAgreementField;
			}
			set
			{
				applicableHeaderTradeAgreementField = value;
			}
		}

		public HeaderTradeDeliveryType ApplicableHeaderTradeDelivery
		{
			get
			{
				return applicableHeaderTradeDeliveryField;
			}
			set
			{
				applicableHeaderTradeDeliveryField = value;
			}
		}

		public HeaderTradeSettlementType ApplicableHeaderTradeSettlement
		{
			get
			{
				return applicableHeaderTradeSettlementField;
			}
			set
			{
				applicableHeaderTradeSettlementField = value;
			}
		}
	}
}
