#pragma warning disable 1591

namespace Priletra.renvaren.Data.Projekt {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class PISARenvarenprojekt : Priletra.renvaren.AdapterModels.IAuftragID {
        
        private string vERANSTALTUNG_IDField;
        
        private string mASSNAHME_BEZField;
        
        private string mASSNAHME_NRField;
        
        private string mASSNAHME_NAMEField;
        
        private string kURSORTField;
        
        private System.DateTime mASSNAHME_VONField;
        
        private System.DateTime mASSNAHME_BISField;
        
        private string pARTNER_IDField;
        
        private string eMAILField;
        
        private string bEARBEITERGRUPPE_IDField;
        
        /// <remarks/>
        public string VERANSTALTUNG_ID {
            get {
                return this.vERANSTALTUNG_IDField;
            }
            set {
                this.vERANSTALTUNG_IDField = value;
            }
        }

        /// <remarks/>
        public string MASSNAHME_BEZ {
            get {
                return this.mASSNAHME_BEZField;
            }
            set {
                this.mASSNAHME_BEZField = value;
            }
        }
        
        /// <remarks/>
        public string MASSNAHME_NR {
            get {
                return this.mASSNAHME_NRField;
            }
            set {
                this.mASSNAHME_NRField = value;
            }
        }
        
        /// <remarks/>
        public string MASSNAHME_NAME {
            get {
                return this.mASSNAHME_NAMEField;
            }
            set {
                this.mASSNAHME_NAMEField = value;
            }
        }
        
        /// <remarks/>
        public string KURSORT {
            get {
                return this.kURSORTField;
            }
            set {
                this.kURSORTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime MASSNAHME_VON {
            get {
                return this.mASSNAHME_VONField;
            }
            set {
                this.mASSNAHME_VONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime MASSNAHME_BIS {
            get {
                return this.mASSNAHME_BISField;
            }
            set {
                this.mASSNAHME_BISField = value;
            }
        }
        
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
        public string EMAIL {
            get {
                return this.eMAILField;
            }
            set {
                this.eMAILField = value;
            }
        }
        
        /// <remarks/>
        public string BEARBEITERGRUPPE_ID {
            get {
                return this.bEARBEITERGRUPPE_IDField;
            }
            set {
                this.bEARBEITERGRUPPE_IDField = value;
            }
        }
    }
}
