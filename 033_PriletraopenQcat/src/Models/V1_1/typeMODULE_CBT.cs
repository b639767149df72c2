#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class typeMODULE_CBT {
        
        private string mARKETINGTEXTField;
        
        private typeCONTACT aUTHORField;
        
        private typeCONTACT cBT_CONTACTField;
        
        private string lICENCEField;
        
        private string eST_DURATIONField;
        
        private string iSBNField;
        
        private string iSSNField;
        
        private typeTECH_REQUIREMENTS tECH_REQUIREMENTS_MINField;
        
        private typeTECH_REQUIREMENTS tECH_REQUIREMENTS_RECOMMENDEDField;
        
        private typeSERVICE_REFERENCE sERVICE_REFERENCEField;
        
        private string mODULE_ORDERField;
        
        private string[] mETHODField;
        
        private string[] mEDIAField;
        
        private typeMIME_INFOMIME_ELEMENT[] mIME_INFOField;
        
        public string MARKETINGTEXT {
            get {
                return this.mARKETINGTEXTField;
            }
            set {
                this.mARKETINGTEXTField = value;
            }
        }
        
        public typeCONTACT AUTHOR {
            get {
                return this.aUTHORField;
            }
            set {
                this.aUTHORField = value;
            }
        }
        
        public typeCONTACT CBT_CONTACT {
            get {
                return this.cBT_CONTACTField;
            }
            set {
                this.cBT_CONTACTField = value;
            }
        }
        
        public string LICENCE {
            get {
                return this.lICENCEField;
            }
            set {
                this.lICENCEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        public string EST_DURATION {
            get {
                return this.eST_DURATIONField;
            }
            set {
                this.eST_DURATIONField = value;
            }
        }
        
        public string ISBN {
            get {
                return this.iSBNField;
            }
            set {
                this.iSBNField = value;
            }
        }
        
        public string ISSN {
            get {
                return this.iSSNField;
            }
            set {
                this.iSSNField = value;
            }
        }
        
        public typeTECH_REQUIREMENTS TECH_REQUIREMENTS_MIN {
            get {
                return this.tECH_REQUIREMENTS_MINField;
            }
            set {
                this.tECH_REQUIREMENTS_MINField = value;
            }
        }
        
        public typeTECH_REQUIREMENTS TECH_REQUIREMENTS_RECOMMENDED {
            get {
                return this.tECH_REQUIREMENTS_RECOMMENDEDField;
            }
            set {
                this.tECH_REQUIREMENTS_RECOMMENDEDField = value;
            }
        }
        
        public typeSERVICE_REFERENCE SERVICE_REFERENCE {
            get {
                return this.sERVICE_REFERENCEField;
            }
            set {
                this.sERVICE_REFERENCEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string MODULE_ORDER {
            get {
                return this.mODULE_ORDERField;
            }
            set {
                this.mODULE_ORDERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("METHOD")]
        public string[] METHOD {
            get {
                return this.mETHODField;
            }
            set {
                this.mETHODField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MEDIA")]
        public string[] MEDIA {
            get {
                return this.mEDIAField;
            }
            set {
                this.mEDIAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("MIME_ELEMENT", typeof(typeMIME_INFOMIME_ELEMENT), IsNullable=false)]
        public typeMIME_INFOMIME_ELEMENT[] MIME_INFO {
            get {
                return this.mIME_INFOField;
            }
            set {
                this.mIME_INFOField = value;
            }
        }
    }
}

#pragma warning restore 1591
