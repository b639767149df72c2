namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	public class OrtTyp {
		
		private string plzField;

		private string postortField;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string plz {
			get {
				return this.plzField;
			}
			set {
				this.plzField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string postort {
			get {
				return this.postortField;
			}
			set {
				this.postortField = value;
			}
		}

		public override string ToString() {
			var Result = "";
			if(this.plz != null) Result += this.plz + " ";
			if (this.postort != null) Result += this.postort;
			return Result.Trim();
		}
	}
}
