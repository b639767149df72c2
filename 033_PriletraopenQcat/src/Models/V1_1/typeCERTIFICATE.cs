#pragma warning disable 1591

namespace Priletra.openQcat.Models.V1_1 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class typeCERTIFICATE {
        
        private typeCERTIFICATECERTIFICATE_STATUS cERTIFICATE_STATUSField;
        
        private bool cERTIFICATE_STATUSFieldSpecified;
        
        private string cERTIFIER_NUMBERField;
        
        private string cERTIFICATE_NUMBERField;
        
        private typePERIOD_DATE cERT_VALIDITYField;
        
        private string cERT_DESCRIPTIONField;
        
        public typeCERTIFICATECERTIFICATE_STATUS CERTIFICATE_STATUS {
            get {
                return this.cERTIFICATE_STATUSField;
            }
            set {
                this.cERTIFICATE_STATUSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CERTIFICATE_STATUSSpecified {
            get {
                return this.cERTIFICATE_STATUSFieldSpecified;
            }
            set {
                this.cERTIFICATE_STATUSFieldSpecified = value;
            }
        }
        
        public string CERTIFIER_NUMBER {
            get {
                return this.cERTIFIER_NUMBERField;
            }
            set {
                this.cERTIFIER_NUMBERField = value;
            }
        }
        
        public string CERTIFICATE_NUMBER {
            get {
                return this.cERTIFICATE_NUMBERField;
            }
            set {
                this.cERTIFICATE_NUMBERField = value;
            }
        }
        
        public typePERIOD_DATE CERT_VALIDITY {
            get {
                return this.cERT_VALIDITYField;
            }
            set {
                this.cERT_VALIDITYField = value;
            }
        }
        
        public string CERT_DESCRIPTION {
            get {
                return this.cERT_DESCRIPTIONField;
            }
            set {
                this.cERT_DESCRIPTIONField = value;
            }
        }
    }
}

#pragma warning restore 1591
