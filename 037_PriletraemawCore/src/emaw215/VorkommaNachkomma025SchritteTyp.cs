using System;

namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class VorkommaNachkomma025SchritteTyp
    {
        
        private string vorkommaField;
        
        private string nachkommaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string vorkomma
        {
            get
            {
                return this.vorkommaField;
            }
            set
            {
                this.vorkommaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string nachkomma
        {
            get
            {
                return this.nachkommaField;
            }
            set
            {
                this.nachkommaField = value;
            }
        }

        public VorkommaNachkomma025SchritteTyp()
        {
            
        }

        public VorkommaNachkomma025SchritteTyp(VorkommaNachkomma025SchritteTyp Value)
        {
            vorkomma = Value.vorkomma;
            nachkomma = Value.nachkomma;
        }

        public VorkommaNachkomma025SchritteTyp(emaw216.VorkommaNachkomma025SchritteTyp Value)
        {
            vorkomma = Value.vorkomma;
            nachkomma = Value.nachkomma;
        }

        public VorkommaNachkomma025SchritteTyp(Decimal Value)
        {
            Value = Math.Round(Value, 2);

            vorkomma = Math.Max(Decimal.Zero, Math.Floor(Value)).ToString();
            nachkomma = Math.Max(Decimal.Zero, Math.Floor((Value * 100) % 100)).ToString("00");
        }

        public VorkommaNachkomma025SchritteTyp(Double Value)
        {
            Value = Math.Round(Value, 2);

            vorkomma = Math.Max(0d, Math.Floor(Value)).ToString();
            nachkomma = Math.Max(0d, Math.Round((Value * 100) % 100)).ToString("00");
        }

        public override string ToString()
        {
            return vorkomma + "," + (nachkomma.Length == 0 ? "00" : nachkomma.Length == 1 ? "0" + nachkomma : nachkomma);
        }

        public Decimal ToDecimal()
        {
            return Decimal.Parse(ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." });
        }

        public Double ToDouble()
        {
            return Double.Parse(ToString(), new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." });
        }
    }
}
