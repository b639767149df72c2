namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/PersonendatenAuskunft/1.0")]
    public partial class PersonendatenAuskunft {
        
        private string familiennameField;
        
        private string vornameField;
        
        private string geburtsdatumField;
        
        private string geschlechtField;
        
        private AdresseAuskunft wohnadresseField;
        
        private AdresseAuskunft postadresseField;
        
        private string geburtsortField;
        
        private Staat[] staatsangehoerigkeitField;
        
        private FrühererName[] fruehererNameField;
        
        private string zustaendigeRSTField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string familienname {
            get {
                return this.familiennameField;
            }
            set {
                this.familiennameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AdresseAuskunft wohnadresse {
            get {
                return this.wohnadresseField;
            }
            set {
                this.wohnadresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AdresseAuskunft postadresse {
            get {
                return this.postadresseField;
            }
            set {
                this.postadresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string geburtsort {
            get {
                return this.geburtsortField;
            }
            set {
                this.geburtsortField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit", Order=7)]
        public Staat[] staatsangehoerigkeit {
            get {
                return this.staatsangehoerigkeitField;
            }
            set {
                this.staatsangehoerigkeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("fruehererName", Order=8)]
        public FrühererName[] fruehererName {
            get {
                return this.fruehererNameField;
            }
            set {
                this.fruehererNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string zustaendigeRST {
            get {
                return this.zustaendigeRSTField;
            }
            set {
                this.zustaendigeRSTField = value;
            }
        }
    }
}
