namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHTeilnehmerTageTyp {
        
        private string kalendertageField;
        
        private string anwesenheitstageField;
        
        private string urlaubstageField;
        
        private string fehltageentschuldigtField;
        
        private string fehltageunentschuldigtField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string kalendertage {
            get {
                return this.kalendertageField;
            }
            set {
                this.kalendertageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string fehltageunentschuldigt {
            get {
                return this.fehltageunentschuldigtField;
            }
            set {
                this.fehltageunentschuldigtField = value;
            }
        }
    }
}
