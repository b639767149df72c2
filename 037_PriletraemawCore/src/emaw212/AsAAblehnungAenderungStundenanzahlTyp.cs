#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AsAAblehnungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;
        
        private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;
        
        private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;
        
        private bool stabilisierungberufaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;
        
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
        public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungField;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
            get {
                return this.stuetzfoerderunterrichtstundenanzahlField;
            }
            set {
                this.stuetzfoerderunterrichtstundenanzahlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
            get {
                return this.stabilisierungberufaufstockungreduzierungField;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stabilisierungberufaufstockungreduzierungSpecified {
            get {
                return this.stabilisierungberufaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
            get {
                return this.stabilisierungberufstundenanzahlField;
            }
            set {
                this.stabilisierungberufstundenanzahlField = value;
            }
        }
    }
}

#pragma warning restore 1591
