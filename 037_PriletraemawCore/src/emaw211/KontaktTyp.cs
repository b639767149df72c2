using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKontaktTyp))]
	public class KontaktTyp {
		
		private AnredeTyp anredeField;
		
		private string nameField;
		
		private string vornameField;
		
		private KommunikationswegeTyp kommunikationField;
		
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public AnredeTyp anrede {
			get {
				return this.anredeField;
			}
			set {
				this.anredeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string vorname {
			get {
				return this.vornameField;
			}
			set {
				this.vornameField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public KommunikationswegeTyp kommunikation {
			get {
				return this.kommunikationField;
			}
			set {
				this.kommunikationField = value;
			}
		}

		public override string ToString() {
			if (this.anrede == AnredeTyp.Herr) {
				return "Herr " + (this.vorname + " " + this.name).Trim();
			} else if (this.anrede == AnredeTyp.Frau) {
				return "Frau " + (this.vorname + " " + this.name).Trim();
			} else {
				return (this.vorname + " " + this.name).Trim();
			}
		}

		public string ToStringOhneAnrede() {
			return (this.vorname + " " + this.name).Trim();
		}

		public string ToStringNurAnrede() {
			if (this.anrede == AnredeTyp.Herr) {
				return "Herr";
			} else if (this.anrede == AnredeTyp.Frau) {
				return "Frau";
			} else {
				return "";
			}
		}
	}
}
