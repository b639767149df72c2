namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAbsageTraegerTyp : EreignisOhneReaktionTyp {
        
        private TraegerAbsageGrundTyp absagegrundField;
        
        private DatumsbereichTyp foerderdauerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAbsageTraeger;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TraegerAbsageGrundTyp absagegrund {
            get {
                return this.absagegrundField;
            }
            set {
                this.absagegrundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
    }
}
