#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UebermittlungMassnahmeDokumenteTyp : EreignisOhneReaktionTyp {
        
        private string beschreibungField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.UebermittlungMassnahmeDokumente;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
    }
}

#pragma warning restore 1591
