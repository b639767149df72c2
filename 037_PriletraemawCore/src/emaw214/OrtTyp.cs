namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class OrtTyp {

        private string plzField;

        private string postortField;

        public override string ToString()
        {
        	string s = "";
        	if (plz != null)
        		s += plz + " ";
        	if (postort != null)
        		s += postort;
            return s.Trim();
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string postort {
            get {
                return this.postortField;
            }
            set {
                this.postortField = value;
            }
        }
    }
}
