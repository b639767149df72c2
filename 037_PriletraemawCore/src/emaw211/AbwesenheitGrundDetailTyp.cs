namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	public class AbwesenheitGrundDetailTyp {
		
		private System.DateTime erstbescheinigungbisField;

		private bool erstbescheinigungbisFieldSpecified;
		
		private System.DateTime folgebescheinigungbisField;
		
		private bool folgebescheinigungbisFieldSpecified;
		
		private System.DateTime kindkrankbisField;
		
		private bool kindkrankbisFieldSpecified;
		
		private string namekindField;

		[System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
		public System.DateTime erstbescheinigungbis {
			get {
				return this.erstbescheinigungbisField;
			}
			set {
				this.erstbescheinigungbisField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool erstbescheinigungbisSpecified {
			get {
				return this.erstbescheinigungbisFieldSpecified;
			}
			set {
				this.erstbescheinigungbisFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
		public System.DateTime folgebescheinigungbis {
			get {
				return this.folgebescheinigungbisField;
			}
			set {
				this.folgebescheinigungbisField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool folgebescheinigungbisSpecified {
			get {
				return this.folgebescheinigungbisFieldSpecified;
			}
			set {
				this.folgebescheinigungbisFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
		public System.DateTime kindkrankbis {
			get {
				return this.kindkrankbisField;
			}
			set {
				this.kindkrankbisField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool kindkrankbisSpecified {
			get {
				return this.kindkrankbisFieldSpecified;
			}
			set {
				this.kindkrankbisFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public string namekind {
			get {
				return this.namekindField;
			}
			set {
				this.namekindField = value;
			}
		}
	}
}
