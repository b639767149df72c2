namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KalendertagAnwesenheitZusatzTyp {
        
        private DatumTyp erstbescheinigungbisField;
        
        private DatumTyp folgebescheinigungbisField;
        
        private DatumTyp kindkrankbisField;
        
        private string namekindField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp erstbescheinigungbis {
            get {
                return this.erstbescheinigungbisField;
            }
            set {
                this.erstbescheinigungbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp folgebescheinigungbis {
            get {
                return this.folgebescheinigungbisField;
            }
            set {
                this.folgebescheinigungbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DatumTyp kindkrankbis {
            get {
                return this.kindkrankbisField;
            }
            set {
                this.kindkrankbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string namekind {
            get {
                return this.namekindField;
            }
            set {
                this.namekindField = value;
            }
        }
    }
}
