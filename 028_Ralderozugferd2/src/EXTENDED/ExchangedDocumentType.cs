using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace Raldero.zugferd2.EXTENDED
{
	[XmlType("ExchangedDocumentType", Namespace = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100")]
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class ExchangedDocumentType
	{
		private IDType idField;

		private TextType nameField;

		private DocumentCodeType typeCodeField;

		private DateTimeType issueDateTimeField;

		private IndicatorType copyIndicatorField;

		private IDType[] languageIDField;

		private NoteType[] includedNoteField;

		private SpecifiedPeriodType effectiveSpecifiedPeriodField;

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

		public DocumentCodeType TypeCode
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

		public DateTimeType IssueDateTime
		{
			get
			{
				return issueDateTimeField;
			}
			set
			{
				issueDateTimeField = value;
			}
		}

		public IndicatorType CopyIndicator
		{
			get
			{
				return copyIndicatorField;
			}
			set
			{
				copyIndicatorField = value;
			}
		}

		[XmlElement("LanguageID")]
		public IDType[] LanguageID
		{
			get
			{
				return languageIDField;
			}
			set
			{
				languageIDField = value;
			}
		}

		[XmlElement("IncludedNote")]
		public NoteType[] IncludedNote
		{
			get
			{
				return includedNoteField;
			}
			set
			{
				includedNoteField = value;
			}
		}

		public SpecifiedPeriodType EffectiveSpecifiedPeriod
		{
			get
			{
				return effectiveSpecifiedPeriodField;
			}
			set
			{
				effectiveSpecifiedPeriodField = value;
			}
		}
	}
}
