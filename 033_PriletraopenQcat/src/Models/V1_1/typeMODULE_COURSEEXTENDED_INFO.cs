#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class typeMODULE_COURSEEXTENDED_INFO {
        
        private typeMODULE_COURSEEXTENDED_INFOSEGMENT_TYPE sEGMENT_TYPEField;
        
        public typeMODULE_COURSEEXTENDED_INFOSEGMENT_TYPE SEGMENT_TYPE {
            get {
                return this.sEGMENT_TYPEField;
            }
            set {
                this.sEGMENT_TYPEField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class typeMODULE_COURSEEXTENDED_INFOSEGMENT_TYPE {
        
        private string typeField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}

#pragma warning restore 1591
