#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MitteilungPraktikumsverguetungTyp : EreignisOhneReaktionTyp {
        
        private string praktikumsverguetungField;
        
        private DatumsbereichTyp fuerzeitraumvonbisField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.MitteilungPraktikumsverguetung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string praktikumsverguetung {
            get {
                return this.praktikumsverguetungField;
            }
            set {
                this.praktikumsverguetungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumsbereichTyp fuerzeitraumvonbis {
            get {
                return this.fuerzeitraumvonbisField;
            }
            set {
                this.fuerzeitraumvonbisField = value;
            }
        }
    }
}

#pragma warning restore 1591
