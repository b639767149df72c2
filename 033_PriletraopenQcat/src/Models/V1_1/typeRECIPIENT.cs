namespace Priletra.openQcat.Models.V1_1 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class typeRECIPIENT {

        private string rECIPIENT_IDField;
        
        private string rECIPIENT_NAMEField;
        
        private typeADDRESS aDDRESSField;
        
        private typeCONTACT[] cONTACTField;

        /// <remarks/>
        public string RECIPIENT_ID {
            get {
                return this.rECIPIENT_IDField;
            }
            set {
                this.rECIPIENT_IDField = value;
            }
        }
        
        /// <remarks/>
        public string RECIPIENT_NAME {
            get {
                return this.rECIPIENT_NAMEField;
            }
            set {
                this.rECIPIENT_NAMEField = value;
            }
        }
        
        /// <remarks/>
        public typeADDRESS ADDRESS {
            get {
                return this.aDDRESSField;
            }
            set {
                this.aDDRESSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CONTACT")]
        public typeCONTACT[] CONTACT {
            get {
                return this.cONTACTField;
            }
            set {
                this.cONTACTField = value;
            }
        }
    }
}
