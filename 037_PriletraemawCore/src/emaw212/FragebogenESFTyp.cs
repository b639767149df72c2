#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class FragebogenESFTyp : EreignisMitReaktionTyp {
        
        private BooleanStringTyp arbeitssuchendField;
        
        private BooleanStringTyp bildungField;
        
        private BooleanStringTyp qualifizierungField;
        
        private BooleanStringTyp arbeitField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BooleanStringTyp arbeitssuchend {
            get {
                return this.arbeitssuchendField;
            }
            set {
                this.arbeitssuchendField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BooleanStringTyp bildung {
            get {
                return this.bildungField;
            }
            set {
                this.bildungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BooleanStringTyp qualifizierung {
            get {
                return this.qualifizierungField;
            }
            set {
                this.qualifizierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BooleanStringTyp arbeit {
            get {
                return this.arbeitField;
            }
            set {
                this.arbeitField = value;
            }
        }
    }
}

#pragma warning restore 1591
