namespace Priletra.openQcat.Models.V1_1 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class typeSUPPLIEREXTENDED_INFOBANKING {
        
        private string aCCOUNT_NUMBERField;
        
        private string bANK_CODEField;
        
        /// <remarks/>
        public string ACCOUNT_NUMBER {
            get {
                return this.aCCOUNT_NUMBERField;
            }
            set {
                this.aCCOUNT_NUMBERField = value;
            }
        }
        
        /// <remarks/>
        public string BANK_CODE {
            get {
                return this.bANK_CODEField;
            }
            set {
                this.bANK_CODEField = value;
            }
        }
    }
}
