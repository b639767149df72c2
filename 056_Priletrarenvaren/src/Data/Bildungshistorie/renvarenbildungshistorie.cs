namespace Priletra.renvaren.Data.Bildungshistorie {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class renvarenbildungshistorie {
        
        private string bEARBEITERGRUPPE_IDField;
        
        private string pARTNER_IDField;
        
        private string vORNAMEField;
        
        private string nACHNAMEField;
        
        private string kUNDENNUMMERField;
        
        private System.DateTime dATUMVONField;
        
        private System.DateTime dATUMBISField;
        
        private string kURSField;
        
        private string tITELField;
        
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
        public System.DateTime DATUMVON {
            get {
                return this.dATUMVONField;
            }
            set {
                this.dATUMVONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DATUMBIS {
            get {
                return this.dATUMBISField;
            }
            set {
                this.dATUMBISField = value;
            }
        }
        
        /// <remarks/>
        public string KURS {
            get {
                return this.kURSField;
            }
            set {
                this.kURSField = value;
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
    }
}
