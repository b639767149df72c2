using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("ProductCharacteristicType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class ProductCharacteristicType
	{
		private CodeType typeCodeField;

		private TextType descriptionField;

		private MeasureType valueMeasureField;

		private TextType valueField;

		public CodeType TypeCode
		{
			get
			{
				return typeCodeField;
			}
			set
			{
				typeCodeField = value;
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

		public MeasureType ValueMeasure
		{
			get
			{
				return valueMeasureField;
			}
			set
			{
				valueMeasureField = value;
			}
		}

		public TextType Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}
	}
}
