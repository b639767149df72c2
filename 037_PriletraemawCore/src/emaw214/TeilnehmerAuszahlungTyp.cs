namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TeilnehmerAuszahlungTyp {
        
        private string nameField;
        
        private string vornameField;
        
        private string kundennummerField;
        
        private string cosachidField;
        
        private string tntField;
        
        private VorkommaNachkommaTyp tnstundenField;
        
        private VorkommaNachkommaTyp mkpField;
        
        private VorkommaNachkommaTyp maeField;
        
        private VorkommaNachkommaTyp fkField;
        
        private VorkommaNachkommaTyp gesamtField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp tnstunden {
            get {
                return this.tnstundenField;
            }
            set {
                this.tnstundenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public VorkommaNachkommaTyp mkp {
            get {
                return this.mkpField;
            }
            set {
                this.mkpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public VorkommaNachkommaTyp mae {
            get {
                return this.maeField;
            }
            set {
                this.maeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public VorkommaNachkommaTyp fk {
            get {
                return this.fkField;
            }
            set {
                this.fkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkommaTyp gesamt {
            get {
                return this.gesamtField;
            }
            set {
                this.gesamtField = value;
            }
        }
    }
}
