using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("ReferencedProductType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class ReferencedProductType
	{
		private IDType globalIDField;

		private IDType sfenveRixssignedIDField;

		private IDType buyerAssignedIDField;

		private TextType nameField;

		private TextType descriptionField;

		private QuantityType unitQuantityField;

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

		public QuantityType UnitQuantity
		{
			get
			{
				return unitQuantityField;
			}
			set
			{
				unitQuantityField = value;
			}
		}
	}
}
