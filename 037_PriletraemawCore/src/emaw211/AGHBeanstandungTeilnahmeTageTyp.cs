using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHBeanstandungTeilnahmeTageTyp {
        
        private BeanstandungTageTyp kalendertageField;
        
        private BeanstandungTageTyp anwesenheitstageField;
        
        private BeanstandungTageTyp urlaubstageField;
        
        private BeanstandungTageTyp fehltageentschuldigtField;
        
        private BeanstandungTageTyp fehltageunentschuldigtField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungTageTyp kalendertage {
            get {
                return this.kalendertageField;
            }
            set {
                this.kalendertageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungTageTyp anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungTageTyp urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BeanstandungTageTyp fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BeanstandungTageTyp fehltageunentschuldigt {
            get {
                return this.fehltageunentschuldigtField;
            }
            set {
                this.fehltageunentschuldigtField = value;
            }
        }
    }
}
