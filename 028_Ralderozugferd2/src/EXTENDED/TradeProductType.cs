using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("TradeProductType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class TradeProductType
	{
		private IDType globalIDField;

		private IDType sfenveRixssignedIDField;

		private IDType buyerAssignedIDField;

		private TextType nameField;

		private TextType descriptionField;

		private ProductCharacteristicType[] applicableProductCharacteristicField;

		private ProductClassificationType[] designatedProductClassificationField;

		private TradeCountryType originTradeCountryField;

		private ReferencedProductType[] includedReferencedProductField;

		public IDType GlobalID
		{
			get
			{
				return globalIDField;
			}
			set
			{
				globalIDField = value;
			}
		}

		public IDType SfenveRixssignedID
		{
			get
			{
				return sfenveRixssignedIDField;
			}
			set
			{
				sfenveRixssignedIDField = value;
			}
		}

		public IDType BuyerAssignedID
		{
			get
			{
				return buyerAssignedIDField;
			}
			set
			{
				buyerAssignedIDField = value;
			}
		}

		public TextType Name
		{
			get
			{
				return nameField;
			}
			set
			{
				nameField = value;
			}
		}

		public TextType Description
		{
			get
			{
				return descriptionField;
			}
			set
			{
				descriptionField = value;
			}
		}

		[XmlElement("ApplicableProductCharacteristic")]
		public ProductCharacteristicType[] ApplicableProductCharacteristic
		{
			get
			{
				return applicableProductCharacteristicField;
			}
			set
			{
				applicableProductCharacteristicField = value;
			}
		}

		[XmlElement("DesignatedProductClassification")]
		public ProductClassificationType[] DesignatedProductClassification
		{
			get
			{
				return designatedProductClassificationField;
			}
			set
			{
				designatedProductClassificationField = value;
			}
		}

		public TradeCountryType OriginTradeCountry
		{
			get
			{
				return originTradeCountryField;
			}
			set
			{
				originTradeCountryField = value;
			}
		}

		[XmlElement("IncludedReferencedProduct")]
		public ReferencedProductType[] IncludedReferencedProduct
		{
			get
			{
				return includedReferencedProductField;
			}
			set
			{
				includedReferencedProductField = value;
			}
		}
	}
}
