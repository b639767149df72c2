using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("TradePriceType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class TradePriceType
	{
		private AmountType chargeAmountField;

		private QuantityType basisQuantityField;

		private TradeAllowanceChargeType[] appliedTradeAllowanceChargeField;

		private TradeTaxType includedTradeTaxField;

		public AmountType ChargeAmount
		{
			get
			{
				return chargeAmountField;
			}
			set
			{
				chargeAmountField = value;
			}
		}

		public QuantityType BasisQuantity
		{
			get
			{
				return basisQuantityField;
			}
			set
			{
				basisQuantityField = value;
			}
		}

		[XmlElement("AppliedTradeAllowanceCharge")]
		public TradeAllowanceChargeType[] AppliedTradeAllowanceCharge
		{
			get
			{
				return appliedTradeAllowanceChargeField;
			}
			set
			{
				appliedTradeAllowanceChargeField = value;
			}
		}

		public TradeTaxType IncludedTradeTax
		{
			get
			{
				return includedTradeTaxField;
			}
			set
			{
				includedTradeTaxField = value;
			}
		}
	}
}
