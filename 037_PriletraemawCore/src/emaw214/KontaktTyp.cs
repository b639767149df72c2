namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKontaktTyp))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KontaktTyp {
        
        private AnredeTyp anredeField;
        
        private string nameField;
        
        private string vornameField;
        
        private KommunikationswegeTyp kommunikationField;
        
        public override string ToString()
        {
            if (anrede == AnredeTyp.Herr)
                return "Herr " + (vorname + " " + name).Trim();
            else
                if (anrede == AnredeTyp.Frau)
                    return "Frau " + (vorname + " " + name).Trim();
                else
                    return (vorname + " " + name).Trim();
        }

        public string ToStringOhneAnrede()
        {
            return (vorname + " " + name).Trim();
        }

        public string ToStringNurAnrede()
        {
            if (anrede == AnredeTyp.Herr)
                return "Herr";
            else
                if (anrede == AnredeTyp.Frau)
                    return "Frau";
                else
                    return "";
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnredeTyp anrede {
            get {
                return this.anredeField;
            }
            set {
                this.anredeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
    }
}
