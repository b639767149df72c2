#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAnforderungMassnahmeberichtTyp : EreignisMitReaktionTyp {
        
        private AGHBerichtTyp berichttypField;
        
        private DatumTyp terminbisField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AGHBerichtTyp berichttyp {
            get {
                return this.berichttypField;
            }
            set {
                this.berichttypField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp terminbis {
            get {
                return this.terminbisField;
            }
            set {
                this.terminbisField = value;
            }
        }
    }
}

#pragma warning restore 1591
