using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("ProductClassificationType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class ProductClassificationType
	{
		private CodeType classCodeField;

		private TextType classNameField;

		public CodeType ClassCode
		{
			get
			{
				return classCodeField;
			}
			set
			{
				classCodeField = value;
			}
		}

		public TextType ClassName
		{
			get
			{
				return classNameField;
			}
			set
			{
				classNameField = value;
			}
		}
	}
}
