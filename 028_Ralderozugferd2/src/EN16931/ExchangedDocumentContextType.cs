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
	public class ExchangedDocumentContextType
	{
		private DocumentContextParameterType businessProcessSpecifiedDocumentContextParameterField;

		private DocumentContextParameterType guidelineSpecifiedDocumentContextParameterField;

		public DocumentContextParameterType BusinessProcessSpecifiedDocumentContextParameter
		{
			get
			{
				return businessProcessSpecifiedDocumentContextParameterField;
			}
			set
			{
				businessProcessSpecifiedDocumentContextParameterField = value;
			}
		}

		public DocumentContextParameterType GuidelineSpecifiedDocumentContextParameter
		{
			get
			{
				return guidelineSpecifiedDocumentContextParameterField;
			}
			set
			{
				guidelineSpecifiedDocumentContextParameterField = value;
			}
		}
	}
}
