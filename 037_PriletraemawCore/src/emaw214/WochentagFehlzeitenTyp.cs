namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class WochentagFehlzeitenTyp {
        
        private WochentagTyp tagkurzField;
        
        private string tagField;
        
        private WochentagFehlzeitenTypTyp typField;
        
        private KalendertagAnwesenheitZusatzTyp zusatzField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WochentagTyp tagkurz {
            get {
                return this.tagkurzField;
            }
            set {
                this.tagkurzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public WochentagFehlzeitenTypTyp typ {
            get {
                return this.typField;
            }
            set {
                this.typField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KalendertagAnwesenheitZusatzTyp zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
    }
}
