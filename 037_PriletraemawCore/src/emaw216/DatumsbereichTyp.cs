namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class DatumsbereichTyp {
        
        private DatumTyp vonField;
        
        private DatumTyp bisField;

        public DatumsbereichTyp() { }

        public DatumsbereichTyp(DatumsbereichTyp Bereich) {
            von = new(Bereich.von);
            bis = new(Bereich.bis);
        }
        public DatumsbereichTyp(System.DateTime From, System.DateTime To) {
            von = new (From);
            bis = new (To);
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp von {
            get {
                return this.vonField;
            }
            set {
                this.vonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }
}
