#pragma warning disable 1591

namespace Priletra.renvaren.Data.Subadmin {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PISARenvarensubadmin {
        
        private string pARTNER_IDField;
        
        private PISARenvarensubadminGESCHLECHT gESCHLECHTField;
        
        private string vORNAMEField;
        
        private string nACHNAMEField;
        
        private string sTRASSEField;
        
        private string pLZField;
        
        private string oRTField;
        
        private string tELEFONField;
        
        private string eMAILField;
        
        private string oRGANISATIONSEINHEITField;
        
        private bool sUBADMINField;
        
        private string[] bEARBEITERGRUPPE_IDField;
        
        /// <remarks/>
        public string PARTNER_ID {
            get {
                return this.pARTNER_IDField;
            }
            set {
                this.pARTNER_IDField = value;
            }
        }
        
        /// <remarks/>
        public PISARenvarensubadminGESCHLECHT GESCHLECHT {
            get {
                return this.gESCHLECHTField;
            }
            set {
                this.gESCHLECHTField = value;
            }
        }
        
        /// <remarks/>
        public string VORNAME {
            get {
                return this.vORNAMEField;
            }
            set {
                this.vORNAMEField = value;
            }
        }
        
        /// <remarks/>
        public string NACHNAME {
            get {
                return this.nACHNAMEField;
            }
            set {
                this.nACHNAMEField = value;
            }
        }
        
        /// <remarks/>
        public string STRASSE {
            get {
                return this.sTRASSEField;
            }
            set {
                this.sTRASSEField = value;
            }
        }
        
        /// <remarks/>
        public string PLZ {
            get {
                return this.pLZField;
            }
            set {
                this.pLZField = value;
            }
        }
        
        /// <remarks/>
        public string ORT {
            get {
                return this.oRTField;
            }
            set {
                this.oRTField = value;
            }
        }
        
        /// <remarks/>
        public string TELEFON {
            get {
                return this.tELEFONField;
            }
            set {
                this.tELEFONField = value;
            }
        }
        
        /// <remarks/>
        public string EMAIL {
            get {
                return this.eMAILField;
            }
            set {
                this.eMAILField = value;
            }
        }
        
        /// <remarks/>
        public string ORGANISATIONSEINHEIT {
            get {
                return this.oRGANISATIONSEINHEITField;
            }
            set {
                this.oRGANISATIONSEINHEITField = value;
            }
        }
        
        /// <remarks/>
        public bool SUBADMIN {
            get {
                return this.sUBADMINField;
            }
            set {
                this.sUBADMINField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BEARBEITERGRUPPE_ID")]
        public string[] BEARBEITERGRUPPE_ID {
            get {
                return this.bEARBEITERGRUPPE_IDField;
            }
            set {
                this.bEARBEITERGRUPPE_IDField = value;
            }
        }
    }
}
