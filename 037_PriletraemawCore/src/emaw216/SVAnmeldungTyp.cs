#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class SVAnmeldungTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp abField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.SVAnmeldung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp ab {
            get {
                return this.abField;
            }
            set {
                this.abField = value;
            }
        }
    }
}

#pragma warning restore 1591
