namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	public class AdresseTyp {
		
		private OrtTyp ortField;
		
		private StrasseTyp strField;
		
		private BooleanStringTyp postfachField;

		private bool postfachFieldSpecified;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public OrtTyp ort {
			get {
				return this.ortField;
			}
			set {
				this.ortField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public StrasseTyp str {
			get {
				return this.strField;
			}
			set {
				this.strField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public BooleanStringTyp postfach {
			get {
				return this.postfachField;
			}
			set {
				this.postfachField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool postfachSpecified {
			get {
				return this.postfachFieldSpecified;
			}
			set {
				this.postfachFieldSpecified = value;
			}
		}
	}
}
