namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	public class StrasseTyp {
		
		private string strasseField;

		private string hausnummerField;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string strasse {
			get {
				return this.strasseField;
			}
			set {
				this.strasseField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string hausnummer {
			get {
				return this.hausnummerField;
			}
			set {
				this.hausnummerField = value;
			}
		}

		public override string ToString() {
			var Result = "";
			if(this.strasse != null) Result += this.strasse + " ";
			if (this.hausnummer != null) Result += this.hausnummer;
			return Result.Trim();
		}
	}
}
