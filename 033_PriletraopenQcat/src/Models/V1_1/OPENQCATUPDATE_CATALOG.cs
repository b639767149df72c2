namespace Priletra.openQcat.Models.V1_1 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class OPENQCATUPDATE_CATALOG {
        
        private typeSERVICE_DELETION[] dELETEField;
        
        private typeSERVICE[] nEWField;

        private string seq_numberField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("SERVICE", IsNullable=false)]
        public typeSERVICE_DELETION[] DELETE {
            get {
                return this.dELETEField;
            }
            set {
                this.dELETEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("SERVICE", IsNullable=false)]
        public typeSERVICE[] NEW {
            get {
                return this.nEWField;
            }
            set {
                this.nEWField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string seq_number {
            get {
                return this.seq_numberField;
            }
            set {
                this.seq_numberField = value;
            }
        }
    }
}
