namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	public class KommunikationswegeTyp {
		
		private string telefonField;
		
		private string faxField;

		private string mobilField;

		private string emailField;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string telefon {
			get {
				return this.telefonField;
			}
			set {
				this.telefonField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string fax {
			get {
				return this.faxField;
			}
			set {
				this.faxField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string mobil {
			get {
				return this.mobilField;
			}
			set {
				this.mobilField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public string email {
			get {
				return this.emailField;
			}
			set {
				this.emailField = value;
			}
		}
	}
}
