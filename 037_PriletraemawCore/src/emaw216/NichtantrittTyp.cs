#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class NichtantrittTyp : EreignisOhneReaktionTyp {
        
        private NichtantrittGrundTyp grundField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Nichtantritt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public NichtantrittGrundTyp grund {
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
