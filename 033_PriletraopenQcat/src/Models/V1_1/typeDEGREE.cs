#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class typeDEGREE {
        
        private string dEGREE_TITLEField;
        
        private string dEGREE_DESCRIPTIONField;
        
        private typeDEGREE_EXAM dEGREE_EXAMField;
        
        private string[] dEGREE_ADD_QUALIFICATIONField;
        
        private string[] dEGREE_ENTITLEDField;
        
        private typeDEGREEType typeField;
        
        public string DEGREE_TITLE {
            get {
                return this.dEGREE_TITLEField;
            }
            set {
                this.dEGREE_TITLEField = value;
            }
        }
        
        public string DEGREE_DESCRIPTION {
            get {
                return this.dEGREE_DESCRIPTIONField;
            }
            set {
                this.dEGREE_DESCRIPTIONField = value;
            }
        }
        
        public typeDEGREE_EXAM DEGREE_EXAM {
            get {
                return this.dEGREE_EXAMField;
            }
            set {
                this.dEGREE_EXAMField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DEGREE_ADD_QUALIFICATION")]
        public string[] DEGREE_ADD_QUALIFICATION {
            get {
                return this.dEGREE_ADD_QUALIFICATIONField;
            }
            set {
                this.dEGREE_ADD_QUALIFICATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DEGREE_ENTITLED")]
        public string[] DEGREE_ENTITLED {
            get {
                return this.dEGREE_ENTITLEDField;
            }
            set {
                this.dEGREE_ENTITLEDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public typeDEGREEType type {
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
