#pragma warning disable 1591

namespace Raldero.bamf.inge.Data {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Unterrichtszeit/1.0")]
    public partial class Unterrichtszeit {
        
        private string wochentagField;
        
        private string vonField;
        
        private string bisField;
        
        private string pauseVonField;
        
        private string pauseBisField;
        
        private int stundenzahlField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string wochentag {
            get {
                return this.wochentagField;
            }
            set {
                this.wochentagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string pauseVon {
            get {
                return this.pauseVonField;
            }
            set {
                this.pauseVonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string pauseBis {
            get {
                return this.pauseBisField;
            }
            set {
                this.pauseBisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int stundenzahl {
            get {
                return this.stundenzahlField;
            }
            set {
                this.stundenzahlField = value;
            }
        }
    }
}
