namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
    public class QualifikationsTyp {
        
        private string schulabschlussField;
        
        private string notenField;
        
        private string berufsausbildungField;
        
        private string qualifikationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string schulabschluss {
            get {
                return this.schulabschlussField;
            }
            set {
                this.schulabschlussField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string noten {
            get {
                return this.notenField;
            }
            set {
                this.notenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string berufsausbildung {
            get {
                return this.berufsausbildungField;
            }
            set {
                this.berufsausbildungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string qualifikation {
            get {
                return this.qualifikationField;
            }
            set {
                this.qualifikationField = value;
            }
        }
    }
}
