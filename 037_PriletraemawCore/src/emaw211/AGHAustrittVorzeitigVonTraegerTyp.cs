namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHAustrittVorzeitigVonTraegerTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;

        private DatumTyp austrittsdatumField;

        private AustrittsgrundAGHTyp austrittsgrundField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-bisher", Order=0)]
        public DatumsbereichTyp foerderdauerbisher {
            get {
                return this.foerderdauerbisherField;
            }
            set {
                this.foerderdauerbisherField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austrittsdatum {
            get {
                return this.austrittsdatumField;
            }
            set {
                this.austrittsdatumField = value;
            }
        }

        /// <remarks/>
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
