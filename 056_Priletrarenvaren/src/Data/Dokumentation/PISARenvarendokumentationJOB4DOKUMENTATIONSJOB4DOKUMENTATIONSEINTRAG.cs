#pragma warning disable 1591

namespace Priletra.renvaren.Data.Dokumentation {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAG {
        
        private PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGANWESENHEITSART aNWESENHEITSARTField;
        
        private bool aNWESENHEITSARTFieldSpecified;
        
        private int aNZAHLKILOMETERField;
        
        private bool aNZAHLKILOMETERFieldSpecified;
        
        private PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGFAHRTKOSTENERSTATTUNG fAHRTKOSTENERSTATTUNGField;
        
        private bool fAHRTKOSTENERSTATTUNGFieldSpecified;
        
        private string vONField;
        
        private string bISField;
        
        private int iNTERNEIDField;
        
        private string bESCHREIBUNGField;
        
        private string bETREFFField;
        
        private string dATUMField;
        
        private PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGVERMERKARTFORMULAR vERMERKARTFORMULARField;
        
        private bool vERMERKARTFORMULARFieldSpecified;
        
        private PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGVERMERKARTSONSTIGES vERMERKARTSONSTIGESField;
        
        private bool vERMERKARTSONSTIGESFieldSpecified;
        
        private int[] wIEDERVORLAGEField;
        
        /// <remarks/>
        public PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGANWESENHEITSART ANWESENHEITSART {
            get {
                return this.aNWESENHEITSARTField;
            }
            set {
                this.aNWESENHEITSARTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ANWESENHEITSARTSpecified {
            get {
                return this.aNWESENHEITSARTFieldSpecified;
            }
            set {
                this.aNWESENHEITSARTFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int ANZAHLKILOMETER {
            get {
                return this.aNZAHLKILOMETERField;
            }
            set {
                this.aNZAHLKILOMETERField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ANZAHLKILOMETERSpecified {
            get {
                return this.aNZAHLKILOMETERFieldSpecified;
            }
            set {
                this.aNZAHLKILOMETERFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGFAHRTKOSTENERSTATTUNG FAHRTKOSTENERSTATTUNG {
            get {
                return this.fAHRTKOSTENERSTATTUNGField;
            }
            set {
                this.fAHRTKOSTENERSTATTUNGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FAHRTKOSTENERSTATTUNGSpecified {
            get {
                return this.fAHRTKOSTENERSTATTUNGFieldSpecified;
            }
            set {
                this.fAHRTKOSTENERSTATTUNGFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string VON {
            get {
                return this.vONField;
            }
            set {
                this.vONField = value;
            }
        }
        
        /// <remarks/>
        public string BIS {
            get {
                return this.bISField;
            }
            set {
                this.bISField = value;
            }
        }
        
        /// <remarks/>
        public int INTERNEID {
            get {
                return this.iNTERNEIDField;
            }
            set {
                this.iNTERNEIDField = value;
            }
        }
        
        /// <remarks/>
        public string BESCHREIBUNG {
            get {
                return this.bESCHREIBUNGField;
            }
            set {
                this.bESCHREIBUNGField = value;
            }
        }
        
        /// <remarks/>
        public string BETREFF {
            get {
                return this.bETREFFField;
            }
            set {
                this.bETREFFField = value;
            }
        }
        
        /// <remarks/>
        public string DATUM {
            get {
                return this.dATUMField;
            }
            set {
                this.dATUMField = value;
            }
        }
        
        /// <remarks/>
        public PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGVERMERKARTFORMULAR VERMERKARTFORMULAR {
            get {
                return this.vERMERKARTFORMULARField;
            }
            set {
                this.vERMERKARTFORMULARField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VERMERKARTFORMULARSpecified {
            get {
                return this.vERMERKARTFORMULARFieldSpecified;
            }
            set {
                this.vERMERKARTFORMULARFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public PISARenvarendokumentationJOB4DOKUMENTATIONSJOB4DOKUMENTATIONSEINTRAGVERMERKARTSONSTIGES VERMERKARTSONSTIGES {
            get {
                return this.vERMERKARTSONSTIGESField;
            }
            set {
                this.vERMERKARTSONSTIGESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VERMERKARTSONSTIGESSpecified {
            get {
                return this.vERMERKARTSONSTIGESFieldSpecified;
            }
            set {
                this.vERMERKARTSONSTIGESFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WIEDERVORLAGE")]
        public int[] WIEDERVORLAGE {
            get {
                return this.wIEDERVORLAGEField;
            }
            set {
                this.wIEDERVORLAGEField = value;
            }
        }
    }
}
