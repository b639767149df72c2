namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestdetailsDTZ/1.0")]
    public partial class SprachtestdetailsDTZ {
        
        private string ergebnisHoerenField;
        
        private string ergebnisSchreibenField;
        
        private string ergebnisSprechenField;
        
        private decimal fertigkeitHoerenField;
        
        private decimal fertigkeitSchreibenField;
        
        private decimal fertigkeitSprechenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ergebnisHoeren {
            get {
                return this.ergebnisHoerenField;
            }
            set {
                this.ergebnisHoerenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ergebnisSchreiben {
            get {
                return this.ergebnisSchreibenField;
            }
            set {
                this.ergebnisSchreibenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ergebnisSprechen {
            get {
                return this.ergebnisSprechenField;
            }
            set {
                this.ergebnisSprechenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal fertigkeitHoeren {
            get {
                return this.fertigkeitHoerenField;
            }
            set {
                this.fertigkeitHoerenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal fertigkeitSchreiben {
            get {
                return this.fertigkeitSchreibenField;
            }
            set {
                this.fertigkeitSchreibenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal fertigkeitSprechen {
            get {
                return this.fertigkeitSprechenField;
            }
            set {
                this.fertigkeitSprechenField = value;
            }
        }
    }
}
