namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAustrittVorzeitigVonTraegerTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;
        
        private DatumTyp austrittsdatumField;
        
        private AustrittsgrundAGHTyp austrittsgrundField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAustrittVorzeitigVonTraeger;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-bisher", Order=0)]
        public DatumsbereichTyp foerderdauerbisher {
            get {
                return this.foerderdauerbisherField;
            }
            set {
                this.foerderdauerbisherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austrittsdatum {
            get {
                return this.austrittsdatumField;
            }
            set {
                this.austrittsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AustrittsgrundAGHTyp austrittsgrund {
            get {
                return this.austrittsgrundField;
            }
            set {
                this.austrittsgrundField = value;
            }
        }
    }
}
