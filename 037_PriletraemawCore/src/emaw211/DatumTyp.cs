namespace Priletra.emaw.Core.emaw211 {
	using System;
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	public class DatumTyp {
		
		private string tagField;

		private string monatField;
		
		private string jahrField;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
		public string tag {
			get {
				return this.tagField;
			}
			set {
				this.tagField = value;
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
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
		public string jahr {
			get {
				return this.jahrField;
			}
			set {
				this.jahrField = value;
			}
		}


		public DatumTyp() {
		}

		public DatumTyp(DateTime Datum) {
			this.tag = Datum.Day.ToString();
			this.monat = Datum.Month.ToString();
			this.jahr = Datum.Year.ToString();
		}

		public DatumTyp(DatumTyp Datum) {
			this.tag = Datum.tag;
			this.monat = Datum.monat;
			this.jahr = Datum.jahr;
		}

		public override string ToString() {
			return ToDate().ToShortDateString();
		}

		public DateTime ToDate() {
			if (!int.TryParse(this.jahr, out int jahr)) return new DateTime();
			if (!int.TryParse(this.monat, out int monat)) return new DateTime();
			if (!int.TryParse(this.tag, out int tag)) return new DateTime();
			if (jahr == 0 || monat == 0 || tag == 0) return new DateTime();
			return new DateTime(jahr, monat, tag);
		}
	}
}
