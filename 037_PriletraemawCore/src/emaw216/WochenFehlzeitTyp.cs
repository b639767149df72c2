#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class WochenFehlzeitTyp : EreignisOhneReaktionTyp {
        
        private FehlzeitKalenderwochenTyp wocheField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.WochenFehlzeit;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FehlzeitKalenderwochenTyp woche {
            get {
                return this.wocheField;
            }
            set {
                this.wocheField = value;
            }
        }
    }
}

#pragma warning restore 1591
