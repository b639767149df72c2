namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHErledigungMassnahmeberichtTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp erledigungsdatumField;
        
        private EreignisTyp ereignisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHErledigungMassnahmebericht;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp erledigungsdatum {
            get {
                return this.erledigungsdatumField;
            }
            set {
                this.erledigungsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
    }
}
