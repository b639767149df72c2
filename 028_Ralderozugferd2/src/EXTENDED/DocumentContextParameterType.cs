using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;


namespace Raldero.zugferd2.EXTENDED
{
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class DocumentContextParameterType
	{
		private IDType idField;

		public IDType ID
		{
			get
			{
				return idField;
			}
			set
			{
				idField = value;
			}
		}
	}
}
