#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class RueckmeldungKontaktTyp : EreignisOhneReaktionTyp {
        
        private ZusageAbsageTyp teilnahmeField;
        
        private NichtantrittGrundTyp grundField;
        
        private bool grundFieldSpecified;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.RueckmeldungKontakt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ZusageAbsageTyp teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public NichtantrittGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool grundSpecified {
            get {
                return this.grundFieldSpecified;
            }
            set {
                this.grundFieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
