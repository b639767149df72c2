using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(PlanungsKalenderMonatTyp))]
	public class KalenderMonatBasisTyp {
		
		private string jahrField;

		private string monatField;
		
		private KalenderTagBasisTyp[] kalendertagField;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
		public string jahr {
			get {
				return this.jahrField;
			}
			set {
				this.jahrField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
		public string monat {
			get {
				return this.monatField;
			}
			set {
				this.monatField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("kalendertag", Order=2)]
		public KalenderTagBasisTyp[] kalendertag {
			get {
				return this.kalendertagField;
			}
			set {
				this.kalendertagField = value;
			}
		}
	}
}
