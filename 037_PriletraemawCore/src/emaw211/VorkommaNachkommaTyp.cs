namespace Priletra.emaw.Core.emaw211 {
	using System;
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	public class VorkommaNachkommaTyp {
		
		private string vorkommaField;

		private string nachkommaField;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
		public string vorkomma {
			get {
				return this.vorkommaField;
			}
			set {
				this.vorkommaField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string nachkomma {
			get {
				return this.nachkommaField;
			}
			set {
				this.nachkommaField = value;
			}
		}


		public VorkommaNachkommaTyp() {
		}

		public VorkommaNachkommaTyp(VorkommaNachkommaTyp Value) {
			this.vorkomma = Value.vorkomma;
			this.nachkomma = Value.nachkomma;
		}

		public VorkommaNachkommaTyp(decimal Value) {
			Value = decimal.Round(Value, 2);
			this.vorkomma = decimal.Max(0.0M, decimal.Floor(Value)).ToString();
			this.nachkomma = decimal.Max(0.0M, decimal.Floor((Value * 100M) % 100M)).ToString("00");
		}

		public VorkommaNachkommaTyp(double Value) {
			Value = Math.Round(Value, 2);
			this.vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
			this.nachkomma = Math.Max(0, Math.Floor(Math.Round(Value * 100) % 100)).ToString("00");
		}

		public override string ToString() {
			return this.vorkomma + "," + (this.nachkomma.Length == 0 ? "00" : (this.nachkomma.Length == 1 ? "0" + this.nachkomma : this.nachkomma));
		}

		public decimal ToDecimal() {
			return decimal.Parse(ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." });
		}
    }
}
