#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class typePERIOD_DATE {
        
        private System.DateTime sTART_DATEField;
        
        private bool sTART_DATEFieldSpecified;
        
        private System.DateTime eND_DATEField;
        
        private bool eND_DATEFieldSpecified;
        
        private string dATE_REMARKSField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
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
    }
}

#pragma warning restore 1591
