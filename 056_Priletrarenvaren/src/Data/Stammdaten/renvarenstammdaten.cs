namespace Priletra.renvaren.Data.Stammdaten {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class renvarenstammdaten {
        
        private string vERANSTALTUNG_IDField;
        
        private string bEARBEITERGRUPPE_IDField;
        
        private string pARTNER_IDField;
        
        private renvarenstammdatenGESCHLECHT gESCHLECHTField;
        
        private bool gESCHLECHTFieldSpecified;
        
        private string tITELField;
        
        private string vORNAMEField;
        
        private string nACHNAMEField;
        
        private string kUNDENNUMMERField;
        
        private System.DateTime gEBURTSDATUMField;
        
        private bool gEBURTSDATUMFieldSpecified;
        
        private string gEBURTSORTField;
        
        private string kINDERField;
        
        private string sTRASSEField;
        
        private string pLZField;
        
        private string oRTField;
        
        private string tELEFONField;
        
        private string eMAILField;
        
        private string fAXField;
        
        private string mOBILTELEFONField;
        
        private renvarenstammdatenFAMILIENSTAND fAMILIENSTANDField;
        
        private bool fAMILIENSTANDFieldSpecified;
        
        private string sTAATSANGEHOERIGKEITField;

        private string sUBADMIN_IDField;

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
        public string BEARBEITERGRUPPE_ID {
            get {
                return this.bEARBEITERGRUPPE_IDField;
            }
            set {
                this.bEARBEITERGRUPPE_IDField = value;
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
        public renvarenstammdatenGESCHLECHT GESCHLECHT {
            get {
                return this.gESCHLECHTField;
            }
            set {
                this.gESCHLECHTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GESCHLECHTSpecified {
            get {
                return this.gESCHLECHTFieldSpecified;
            }
            set {
                this.gESCHLECHTFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string TITEL {
            get {
                return this.tITELField;
            }
            set {
                this.tITELField = value;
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
        public string KUNDENNUMMER {
            get {
                return this.kUNDENNUMMERField;
            }
            set {
                this.kUNDENNUMMERField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime GEBURTSDATUM {
            get {
                return this.gEBURTSDATUMField;
            }
            set {
                this.gEBURTSDATUMField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GEBURTSDATUMSpecified {
            get {
                return this.gEBURTSDATUMFieldSpecified;
            }
            set {
                this.gEBURTSDATUMFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string GEBURTSORT {
            get {
                return this.gEBURTSORTField;
            }
            set {
                this.gEBURTSORTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string KINDER {
            get {
                return this.kINDERField;
            }
            set {
                this.kINDERField = value;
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
        public string FAX {
            get {
                return this.fAXField;
            }
            set {
                this.fAXField = value;
            }
        }
        
        /// <remarks/>
        public string MOBILTELEFON {
            get {
                return this.mOBILTELEFONField;
            }
            set {
                this.mOBILTELEFONField = value;
            }
        }
        
        /// <remarks/>
        public renvarenstammdatenFAMILIENSTAND FAMILIENSTAND {
            get {
                return this.fAMILIENSTANDField;
            }
            set {
                this.fAMILIENSTANDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FAMILIENSTANDSpecified {
            get {
                return this.fAMILIENSTANDFieldSpecified;
            }
            set {
                this.fAMILIENSTANDFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string STAATSANGEHOERIGKEIT {
            get {
                return this.sTAATSANGEHOERIGKEITField;
            }
            set {
                this.sTAATSANGEHOERIGKEITField = value;
            }
        }
        
        /// <remarks/>
        public string SUBADMIN_ID {
            get {
                return this.sUBADMIN_IDField;
            }
            set {
                this.sUBADMIN_IDField = value;
            }
        }
    }
}
