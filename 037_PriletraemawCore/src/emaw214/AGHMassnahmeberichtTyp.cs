namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHMassnahmeberichtTyp : EreignisOhneReaktionTyp {
        
        private AGHBerichtTyp berichttypField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHMassnahmebericht;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AGHBerichtTyp berichttyp {
            get {
                return this.berichttypField;
            }
            set {
                this.berichttypField = value;
            }
        }
    }
}
