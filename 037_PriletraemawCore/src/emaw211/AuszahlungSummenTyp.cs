namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	public class AuszahlungSummenTyp {
		
		private string summetntField;

		private VorkommaNachkommaTyp summetnstundenField;

		private VorkommaNachkommaTyp summemkpField;

		private VorkommaNachkommaTyp summemaeField;

		private VorkommaNachkommaTyp summefkField;
		
		private VorkommaNachkommaTyp summegesamtField;

		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
		public string summetnt {
			get {
				return this.summetntField;
			}
			set {
				this.summetntField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public VorkommaNachkommaTyp summetnstunden {
			get {
				return this.summetnstundenField;
			}
			set {
				this.summetnstundenField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public VorkommaNachkommaTyp summemkp {
			get {
				return this.summemkpField;
			}
			set {
				this.summemkpField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public VorkommaNachkommaTyp summemae {
			get {
				return this.summemaeField;
			}
			set {
				this.summemaeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public VorkommaNachkommaTyp summefk {
			get {
				return this.summefkField;
			}
			set {
				this.summefkField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		public VorkommaNachkommaTyp summegesamt {
			get {
				return this.summegesamtField;
			}
			set {
				this.summegesamtField = value;
			}
		}
	}
}
