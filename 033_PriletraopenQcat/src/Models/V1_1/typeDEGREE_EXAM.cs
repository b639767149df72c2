#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class typeDEGREE_EXAM {
        
        private string eXAM_TITLEField;
        
        private string eXAM_DESCRIPTIONField;
        
        private typeADDRESS eXAM_LOCATIONField;
        
        private System.DateTime[] eXAM_DATEField;
        
        private string eXAMINERField;
        
        private string typeField;
        
        public string EXAM_TITLE {
            get {
                return this.eXAM_TITLEField;
            }
            set {
                this.eXAM_TITLEField = value;
            }
        }
        
        public string EXAM_DESCRIPTION {
            get {
                return this.eXAM_DESCRIPTIONField;
            }
            set {
                this.eXAM_DESCRIPTIONField = value;
            }
        }
        
        public typeADDRESS EXAM_LOCATION {
            get {
                return this.eXAM_LOCATIONField;
            }
            set {
                this.eXAM_LOCATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("EXAM_DATE")]
        public System.DateTime[] EXAM_DATE {
            get {
                return this.eXAM_DATEField;
            }
            set {
                this.eXAM_DATEField = value;
            }
        }
        
        public string EXAMINER {
            get {
                return this.eXAMINERField;
            }
            set {
                this.eXAMINERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}

#pragma warning restore 1591
