#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class typeMODULE_COURSE {
        
        private string mARKETINGTEXTField;
        
        private typeCONTACT[] iNSTRUCTORField;
        
        private string mIN_PARTICIPANTSField;
        
        private string mAX_PARTICIPANTSField;
        
        private typeADDRESS lOCATIONField;
        
        private typePERIOD_WITH_ATTRIBUTE dURATIONField;
        
        private typeSERVICE_REFERENCE sERVICE_REFERENCEField;
        
        private string mODULE_ORDERField;
        
        private string[] mETHODField;
        
        private string[] mEDIAField;
        
        private typeMIME_INFOMIME_ELEMENT[] mIME_INFOField;
        
        private string iNSTRUCTION_REMARKSField;
        
        private bool fLEXIBLE_STARTField;
        
        private bool fLEXIBLE_STARTFieldSpecified;
        
        private typeMODULE_COURSEEXTENDED_INFO eXTENDED_INFOField;
        
        public string MARKETINGTEXT {
            get {
                return this.mARKETINGTEXTField;
            }
            set {
                this.mARKETINGTEXTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("INSTRUCTOR")]
        public typeCONTACT[] INSTRUCTOR {
            get {
                return this.iNSTRUCTORField;
            }
            set {
                this.iNSTRUCTORField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string MIN_PARTICIPANTS {
            get {
                return this.mIN_PARTICIPANTSField;
            }
            set {
                this.mIN_PARTICIPANTSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string MAX_PARTICIPANTS {
            get {
                return this.mAX_PARTICIPANTSField;
            }
            set {
                this.mAX_PARTICIPANTSField = value;
            }
        }
        
        public typeADDRESS LOCATION {
            get {
                return this.lOCATIONField;
            }
            set {
                this.lOCATIONField = value;
            }
        }
        
        public typePERIOD_WITH_ATTRIBUTE DURATION {
            get {
                return this.dURATIONField;
            }
            set {
                this.dURATIONField = value;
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
        
        public string INSTRUCTION_REMARKS {
            get {
                return this.iNSTRUCTION_REMARKSField;
            }
            set {
                this.iNSTRUCTION_REMARKSField = value;
            }
        }
        
        public bool FLEXIBLE_START {
            get {
                return this.fLEXIBLE_STARTField;
            }
            set {
                this.fLEXIBLE_STARTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FLEXIBLE_STARTSpecified {
            get {
                return this.fLEXIBLE_STARTFieldSpecified;
            }
            set {
                this.fLEXIBLE_STARTFieldSpecified = value;
            }
        }
        
        public typeMODULE_COURSEEXTENDED_INFO EXTENDED_INFO {
            get {
                return this.eXTENDED_INFOField;
            }
            set {
                this.eXTENDED_INFOField = value;
            }
        }
    }
}

#pragma warning restore 1591
