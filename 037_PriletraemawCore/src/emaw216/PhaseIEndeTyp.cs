#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class PhaseIEndeTyp : EreignisOhneReaktionTyp {
        
        private System.DateTime letztertagField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.PhaseIEnde;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }
    }
}

#pragma warning restore 1591
