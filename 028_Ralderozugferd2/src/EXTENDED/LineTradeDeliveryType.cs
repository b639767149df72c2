using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("LineTradeDeliveryType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class LineTradeDeliveryType
	{
		private QuantityType billedQuantityField;

		private QuantityType chargeFreeQuantityField;

		private QuantityType packageQuantityField;

		private TradePartyType shipToTradePartyField;

		private TradePartyType ultimateShipToTradePartyField;

		private SupplyChainEventType actualDeliverySupplyChainEventField;

		private ReferencedDocumentType despatchAdviceReferencedDocumentField;

		private ReferencedDocumentType receivingAdviceReferencedDocumentField;

		private ReferencedDocumentType deliveryNoteReferencedDocumentField;

		public QuantityType BilledQuantity
		{
			get
			{
				return billedQuantityField;
			}
			set
			{
				billedQuantityField = value;
			}
		}

		public QuantityType ChargeFreeQuantity
		{
			get
			{
				return chargeFreeQuantityField;
			}
			set
			{
				chargeFreeQuantityField = value;
			}
		}

		public QuantityType PackageQuantity
		{
			get
			{
				return packageQuantityField;
			}
			set
			{
				packageQuantityField = value;
			}
		}

		public TradePartyType ShipToTradeParty
		{
			get
			{
				return shipToTradePartyField;
			}
			set
			{
				shipToTradePartyField = value;
			}
		}

		public TradePartyType UltimateShipToTradeParty
		{
			get
			{
				return ultimateShipToTradePartyField;
			}
			set
			{
				ultimateShipToTradePartyField = value;
			}
		}

		public SupplyChainEventType ActualDeliverySupplyChainEvent
		{
			get
			{
				return actualDeliverySupplyChainEventField;
			}
			set
			{
				actualDeliverySupplyChainEventField = value;
			}
		}

		public ReferencedDocumentType DespatchAdviceReferencedDocument
		{
			get
			{
				return despatchAdviceReferencedDocumentField;
			}
			set
			{
				despatchAdviceReferencedDocumentField = value;
			}
		}

		public ReferencedDocumentType ReceivingAdviceReferencedDocument
		{
			get
			{
				return receivingAdviceReferencedDocumentField;
			}
			set
			{
				receivingAdviceReferencedDocumentField = value;
			}
		}

		public ReferencedDocumentType DeliveryNoteReferencedDocument
		{
			get
			{
				return deliveryNoteReferencedDocumentField;
			}
			set
			{
				deliveryNoteReferencedDocumentField = value;
			}
		}
	}
}
