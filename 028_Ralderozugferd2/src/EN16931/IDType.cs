using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EN16931
{
	[XmlType(Namespace = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class IDType
	{
		private string schemeIDField;

		private string valueField;

		[XmlAttribute(DataType = "token")]
		public string schemeID
		{
			get
			{
				return schemeIDField;
			}
			set
			{
				schemeIDField = value;
			}
		}

		[XmlText(DataType = "token")]
		public string Value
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
