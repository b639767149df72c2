namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-AuszahlungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuAuszahlungMonatsabrechnungTyp : EreignisOhneReaktionTyp {
        
        private string jahrField;
        
        private string monatField;
        
        private TeilnehmerAuszahlungTyp[] teilnehmerField;
        
        private AuszahlungSummenTyp summenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNeuAuszahlungMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=2)]
        public TeilnehmerAuszahlungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AuszahlungSummenTyp summen {
            get {
                return this.summenField;
            }
            set {
                this.summenField = value;
            }
        }
    }
}
