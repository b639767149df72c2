#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AblehnungAufstockungPlatzkapazitaetTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        private DatumTyp vonField;
        
        private DatumTyp bisField;
        
        private string platzkapazitaetneuField;
        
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
        public DatumTyp von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public DatumTyp bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string platzkapazitaetneu {
            get {
                return this.platzkapazitaetneuField;
            }
            set {
                this.platzkapazitaetneuField = value;
            }
        }
    }
}

#pragma warning restore 1591
