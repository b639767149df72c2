namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnahmeEinschraenkung/2.3")]
    public partial class TeilnahmeEinschränkung {
        
        private string wochentagField;
        
        private string[] zeitlicheEinschraenkungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string wochentag {
            get {
                return this.wochentagField;
            }
            set {
                this.wochentagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("zeitlicheEinschraenkung", Order=1)]
        public string[] zeitlicheEinschraenkung {
            get {
                return this.zeitlicheEinschraenkungField;
            }
            set {
                this.zeitlicheEinschraenkungField = value;
            }
        }
    }
}
