using System.Xml.Serialization;

namespace Priletra.emaw.Core.emawquit100
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emawquit.types")]
    [System.Xml.Serialization.XmlRootAttribute("quittung", Namespace="http://ba.emawquit.types", IsNullable=false)]
    public partial class EmawQuittungTyp {
        
        private VersionTyp versionField;
        
        private System.DateTime erstelltamField;
        
        private QuittungTyp quittungarchivField;
        
        private QuittungTyp[] quittungereignisField;

        /// <remarks/>
        public VersionTyp version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime erstelltam {
            get {
                return this.erstelltamField;
            }
            set {
                this.erstelltamField = value;
            }
        }
        
        /// <remarks/>
        public QuittungTyp quittungarchiv {
            get {
                return this.quittungarchivField;
            }
            set {
                this.quittungarchivField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("quittungereignis")]
        public QuittungTyp[] quittungereignis {
            get {
                return this.quittungereignisField;
            }
            set {
                this.quittungereignisField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emawquit.types")]
    public partial class VersionTyp {
        
        private string versionField;
        public VersionTyp() { versionField = "1.00"; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emawquit.types")]
    public partial class QuittungTyp {
        
        private string dateinameField;
        
        private StatusTyp statusField;
        
        private string fehlerField;
        
        /// <remarks/>
        public string dateiname {
            get {
                return this.dateinameField;
            }
            set {
                this.dateinameField = value;
            }
        }
        
        /// <remarks/>
        public StatusTyp status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public string fehler {
            get {
                return this.fehlerField;
            }
            set {
                this.fehlerField = value;
            }
        }
    }

}
