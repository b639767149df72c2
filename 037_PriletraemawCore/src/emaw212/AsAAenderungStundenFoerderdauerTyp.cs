#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAAenderungStundenFoerderdauerTyp : EreignisMitReaktionTyp {
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private UnterstuetzungsElementTyp elementField;
        
        private string stundenzahlmonatField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public UnterstuetzungsElementTyp element {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string stundenzahlmonat {
            get {
                return this.stundenzahlmonatField;
            }
            set {
                this.stundenzahlmonatField = value;
            }
        }
    }
}

#pragma warning restore 1591
