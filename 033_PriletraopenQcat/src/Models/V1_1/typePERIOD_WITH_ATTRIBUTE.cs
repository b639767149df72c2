#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class typePERIOD_WITH_ATTRIBUTE {
        
        private System.DateTime sTART_DATEField;
        
        private bool sTART_DATEFieldSpecified;
        
        private System.DateTime eND_DATEField;
        
        private bool eND_DATEFieldSpecified;
        
        private string dATE_REMARKSField;
        
        private string typeField;
        
        public System.DateTime START_DATE {
            get {
                return this.sTART_DATEField;
            }
            set {
                this.sTART_DATEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool START_DATESpecified {
            get {
                return this.sTART_DATEFieldSpecified;
            }
            set {
                this.sTART_DATEFieldSpecified = value;
            }
        }
        
        public System.DateTime END_DATE {
            get {
                return this.eND_DATEField;
            }
            set {
                this.eND_DATEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool END_DATESpecified {
            get {
                return this.eND_DATEFieldSpecified;
            }
            set {
                this.eND_DATEFieldSpecified = value;
            }
        }
        
        public string DATE_REMARKS {
            get {
                return this.dATE_REMARKSField;
            }
            set {
                this.dATE_REMARKSField = value;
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
}

#pragma warning restore 1591
