using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("NoteType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class NoteType
	{
		private CodeType contentCodeField;

		private TextType contentField;

		private CodeType subjectCodeField;

		public CodeType ContentCode
		{
			get
			{
				return contentCodeField;
			}
			set
			{
				contentCodeField = value;
			}
		}

		public TextType Content
		{
			get
			{
				return contentField;
			}
			set
			{
				contentField = value;
			}
		}

		public CodeType SubjectCode
		{
			get
			{
				return subjectCodeField;
			}
			set
			{
				subjectCodeField = value;
			}
		}
	}
}
