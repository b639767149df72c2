using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("SupplyChainTradeLineItemType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class SupplyChainTradeLineItemType
	{
		private DocumentLineDocumentType associatedDocumentLineDocumentField;

		private TradeProductType specifiedTradeProductField;

		private LineTradeAgreementType specifiedLineTradeAgreementField;

		private LineTradeDeliveryType specifiedLineTradeDeliveryField;

		private LineTradeSettlementType specifiedLineTradeSettlementField;

		public DocumentLineDocumentType AssociatedDocumentLineDocument
		{
			get
			{
				return associatedDocumentLineDocumentField;
			}
			set
			{
				associatedDocumentLineDocumentField = value;
			}
		}

		public TradeProductType SpecifiedTradeProduct
		{
			get
			{
				return specifiedTradeProductField;
			}
			set
			{
				specifiedTradeProductField = value;
			}
		}

		public LineTradeAgreementType SpecifiedLineTradeAgreement
		{
			get
			{
				return specifiedLineTradeAgreementField;
			}
			set
			{
				specifiedLineTradeAgreementField = value;
			}
		}

		public LineTradeDeliveryType SpecifiedLineTradeDelivery
		{
			get
			{
				return specifiedLineTradeDeliveryField;
			}
			set
			{
				specifiedLineTradeDeliveryField = value;
			}
		}

		public LineTradeSettlementType SpecifiedLineTradeSettlement
		{
			get
			{
				return specifiedLineTradeSettlementField;
			}
			set
			{
				specifiedLineTradeSettlementField = value;
			}
		}
	}
}
