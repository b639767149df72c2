#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KorrekturTyp : EreignisOhneReaktionTyp {
        
        private EreignisTyp ereignisneuField;
        
        private EreignisTyp ereignisaltField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Korrektur;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EreignisTyp ereignisneu {
            get {
                return this.ereignisneuField;
            }
            set {
                this.ereignisneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignisalt {
            get {
                return this.ereignisaltField;
            }
            set {
                this.ereignisaltField = value;
            }
        }
    }
}

#pragma warning restore 1591
