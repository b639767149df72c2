namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class DatenaustauschTyp {
        
        private TraegerTyp traegerField;
        
        private MassnahmeTyp massnahmeField;
        
        private KundeTyp kundeField;
        
        private string verfahrenszweigField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TraegerTyp traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmeTyp massnahme {
            get {
                return this.massnahmeField;
            }
            set {
                this.massnahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KundeTyp kunde {
            get {
                return this.kundeField;
            }
            set {
                this.kundeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string verfahrenszweig {
            get {
                return this.verfahrenszweigField;
            }
            set {
                this.verfahrenszweigField = value;
            }
        }
    }
}
