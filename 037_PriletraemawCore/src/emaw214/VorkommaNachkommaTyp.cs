namespace Priletra.emaw.Core.emaw214 {
    using System;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class VorkommaNachkommaTyp {
        
        private string vorkommaField;
        
        private string nachkommaField;

        public VorkommaNachkommaTyp()
        { }

        public VorkommaNachkommaTyp(VorkommaNachkommaTyp Value)
        {
            vorkomma = Value.vorkomma;
            nachkomma = Value.nachkomma;
        }

        public VorkommaNachkommaTyp(decimal Value)
        {
            Value = Math.Round(Value, 2);
            vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
            nachkomma = Math.Max(0, Math.Floor(Value * 100 % 100)).ToString("00");
        }

        public VorkommaNachkommaTyp(double Value)
        {
            Value = Math.Round(Value, 2);
            vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
            nachkomma = Math.Max(0, Math.Round(Value * 100) % 100).ToString("00");
        }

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

        public override string ToString()
        {
            return vorkomma + "," + (nachkomma.Length == 0 ? "00" : (nachkomma.Length == 1 ? "0" + nachkomma : nachkomma));
        }

        public decimal ToDecimal ()
        {
            return decimal.Parse(this.ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
