using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("LineTradeAgreementType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class LineTradeAgreementType
	{
		private ReferencedDocumentType buyerOrderReferencedDocumentField;

		private ReferencedDocumentType contractReferencedDocumentField;

		private ReferencedDocumentType[] additionalReferencedDocumentField;

		private TradePriceType grossPriceProductTradePriceField;

		private TradePriceType netPriceProductTradePriceField;

		private ReferencedDocumentType[] ultimateCustomerOrderReferencedDocumentField;

		public ReferencedDocumentType BuyerOrderReferencedDocument
		{
			get
			{
				return buyerOrderReferencedDocumentField;
			}
			set
			{
				buyerOrderReferencedDocumentField = value;
			}
		}

		public ReferencedDocumentType ContractReferencedDocument
		{
			get
			{
				return contractReferencedDocumentField;
			}
			set
			{
				contractReferencedDocumentField = value;
			}
		}

		[XmlElement("AdditionalReferencedDocument")]
		public ReferencedDocumentType[] AdditionalReferencedDocument
		{
			get
			{
				return additionalReferencedDocumentField;
			}
			set
			{
				additionalReferencedDocumentField = value;
			}
		}

		public TradePriceType GrossPriceProductTradePrice
		{
			get
			{
				return grossPriceProductTradePriceField;
			}
			set
			{
				grossPriceProductTradePriceField = value;
			}
		}

		public TradePriceType NetPriceProductTradePrice
		{
			get
			{
				return netPriceProductTradePriceField;
			}
			set
			{
				netPriceProductTradePriceField = value;
			}
		}

		[XmlElement("UltimateCustomerOrderReferencedDocument")]
		public ReferencedDocumentType[] UltimateCustomerOrderReferencedDocument
		{
			get
			{
				return ultimateCustomerOrderReferencedDocumentField;
			}
			set
			{
				ultimateCustomerOrderReferencedDocumentField = value;
			}
		}
	}
}
