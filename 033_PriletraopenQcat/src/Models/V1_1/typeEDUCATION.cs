#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class typeEDUCATION {
        
        private string cOURSE_IDField;
        
        private typeDEGREE dEGREEField;
        
        private typeCONTACT mODULE_ORGANIZERField;
        
        private typeLANGUAGES[] lANGUAGEField;
        
        private string cREDITSField;
        
        private typeEDUCATIONHANDICAP[] hANDICAPField;

        private typeEDUCATIONSUBSIDY[] sUBSIDYField;
        
        private System.DateTime rEGISTRATION_DATEField;
        
        private bool rEGISTRATION_DATEFieldSpecified;
        
        private typeMIME_INFOMIME_ELEMENT[] mIME_INFOField;
        
        private typeCERTIFICATE[] cERTIFICATEField;
        
        private typeEDUCATIONEXTENDED_INFO eXTENDED_INFOField;
        
        private object[] itemsField;
        
        private bool typeField;
        
        private bool typeFieldSpecified;
        
        public string COURSE_ID {
            get {
                return this.cOURSE_IDField;
            }
            set {
                this.cOURSE_IDField = value;
            }
        }
        
        public typeDEGREE DEGREE {
            get {
                return this.dEGREEField;
            }
            set {
                this.dEGREEField = value;
            }
        }
        
        public typeCONTACT MODULE_ORGANIZER {
            get {
                return this.mODULE_ORGANIZERField;
            }
            set {
                this.mODULE_ORGANIZERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LANGUAGE")]
        public typeLANGUAGES[] LANGUAGE {
            get {
                return this.lANGUAGEField;
            }
            set {
                this.lANGUAGEField = value;
            }
        }
        
        public string CREDITS {
            get {
                return this.cREDITSField;
            }
            set {
                this.cREDITSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("HANDICAP")]
        public typeEDUCATIONHANDICAP[] HANDICAP {
            get {
                return this.hANDICAPField;
            }
            set {
                this.hANDICAPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SUBSIDY")]
        public typeEDUCATIONSUBSIDY[] SUBSIDY {
            get {
                return this.sUBSIDYField;
            }
            set {
                this.sUBSIDYField = value;
            }
        }
        
        public System.DateTime REGISTRATION_DATE {
            get {
                return this.rEGISTRATION_DATEField;
            }
            set {
                this.rEGISTRATION_DATEField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool REGISTRATION_DATESpecified {
            get {
                return this.rEGISTRATION_DATEFieldSpecified;
            }
            set {
                this.rEGISTRATION_DATEFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("CERTIFICATE")]
        public typeCERTIFICATE[] CERTIFICATE {
            get {
                return this.cERTIFICATEField;
            }
            set {
                this.cERTIFICATEField = value;
            }
        }
        
        public typeEDUCATIONEXTENDED_INFO EXTENDED_INFO {
            get {
                return this.eXTENDED_INFOField;
            }
            set {
                this.eXTENDED_INFOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MODULE_CBT", typeof(typeMODULE_CBT))]
        [System.Xml.Serialization.XmlElementAttribute("MODULE_COURSE", typeof(typeMODULE_COURSE))]
        [System.Xml.Serialization.XmlElementAttribute("MODULE_WBT", typeof(typeMODULE_WBT))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class typeEDUCATIONHANDICAP {
        
        private string hAND_NAMEField;
        
        private string hAND_DESCRIPTIONField;
        
        private string hAND_ORDERField;
        
        private string hAND_CATEGORYField;
        
        private string typeField;
        
        public string HAND_NAME {
            get {
                return this.hAND_NAMEField;
            }
            set {
                this.hAND_NAMEField = value;
            }
        }
        
        public string HAND_DESCRIPTION {
            get {
                return this.hAND_DESCRIPTIONField;
            }
            set {
                this.hAND_DESCRIPTIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string HAND_ORDER {
            get {
                return this.hAND_ORDERField;
            }
            set {
                this.hAND_ORDERField = value;
            }
        }
        
        public string HAND_CATEGORY {
            get {
                return this.hAND_CATEGORYField;
            }
            set {
                this.hAND_CATEGORYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class typeEDUCATIONSUBSIDY {
        
        private string sUBSIDY_INSTITUTIONField;

        private string sUBSIDY_DESCRIPTIONField;

        public string SUBSIDY_INSTITUTION {
            get {
                return this.sUBSIDY_INSTITUTIONField;
            }
            set {
                this.sUBSIDY_INSTITUTIONField = value;
            }
        }
        
        public string SUBSIDY_DESCRIPTION {
            get {
                return this.sUBSIDY_DESCRIPTIONField;
            }
            set {
                this.sUBSIDY_DESCRIPTIONField = value;
            }
        }
    }
}

#pragma warning restore 1591
