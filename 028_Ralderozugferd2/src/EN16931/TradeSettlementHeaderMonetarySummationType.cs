using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EN16931
{
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class TradeSettlementHeaderMonetarySummationType
	{
		private AmountType lineTotalAmountField;

		private AmountType chargeTotalAmountField;

		private AmountType allowanceTotalAmountField;

		private AmountType taxBasisTotalAmountField;

		private AmountType[] taxTotalAmountField;

		private AmountType roundingAmountField;

		private AmountType grandTotalAmountField;

		private AmountType totalPrepaidAmountField;

		private AmountType duePayableAmountField;

		public AmountType LineTotalAmount
		{
			get
			{
				return lineTotalAmountField;
			}
			set
			{
				lineTotalAmountField = value;
			}
		}

		public AmountType ChargeTotalAmount
		{
			get
			{
				return chargeTotalAmountField;
			}
			set
			{
				chargeTotalAmountField = value;
			}
		}

		public AmountType AllowanceTotalAmount
		{
			get
			{
				return allowanceTotalAmountField;
			}
			set
			{
				allowanceTotalAmountField = value;
			}
		}

		public AmountType TaxBasisTotalAmount
		{
			get
			{
				return taxBasisTotalAmountField;
			}
			set
			{
				taxBasisTotalAmountField = value;
			}
		}

		[XmlElement("TaxTotalAmount")]
		public AmountType[] TaxTotalAmount
		{
			get
			{
				return taxTotalAmountField;
			}
			set
			{
				taxTotalAmountField = value;
			}
		}

		public AmountType RoundingAmount
		{
			get
			{
				return roundingAmountField;
			}
			set
			{
				roundingAmountField = value;
			}
		}

		public AmountType GrandTotalAmount
		{
			get
			{
				return grandTotalAmountField;
			}
			set
			{
				grandTotalAmountField = value;
			}
		}

		public AmountType TotalPrepaidAmount
		{
			get
			{
				return totalPrepaidAmountField;
			}
			set
			{
				totalPrepaidAmountField = value;
			}
		}

		public AmountType DuePayableAmount
		{
			get
			{
				return duePayableAmountField;
			}
			set
			{
				duePayableAmountField = value;
			}
		}
	}
}
