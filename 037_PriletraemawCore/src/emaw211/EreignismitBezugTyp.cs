using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BestaetigungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIAblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIZustimmungTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class EreignismitBezugTyp : EreignisTyp {
        
        private string bezugsidField;
        
        private string bemerkungField;
        
        private NeinTyp erfordertreaktionField;

        private bool erfordertreaktionFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezugsid {
            get {
                return this.bezugsidField;
            }
            set {
                this.bezugsidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NeinTyp erfordertreaktion {
            get {
                return this.erfordertreaktionField;
            }
            set {
                this.erfordertreaktionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool erfordertreaktionSpecified {
            get {
                return this.erfordertreaktionFieldSpecified;
            }
            set {
                this.erfordertreaktionFieldSpecified = value;
            }
        }
    }
}
