#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UnterbrechungszeitraumTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp zeitraumField;
        
        private UnterbrechungGrundTyp grundField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Unterbrechungszeitraum;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public UnterbrechungGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
    }
}

#pragma warning restore 1591
