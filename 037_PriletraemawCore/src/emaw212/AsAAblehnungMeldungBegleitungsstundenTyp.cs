#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAAblehnungMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private string cosachidField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private string begleitungsstundenmonatField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=5)]
        public string begleitungsstundenmonat {
            get {
                return this.begleitungsstundenmonatField;
            }
            set {
                this.begleitungsstundenmonatField = value;
            }
        }
    }
}

#pragma warning restore 1591
