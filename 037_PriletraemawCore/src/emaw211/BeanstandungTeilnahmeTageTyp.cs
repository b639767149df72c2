using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BeanstandungTeilnahmeTageTyp {
        private BeanstandungTageTyp teilnahmetageField;
        private BeanstandungTageTyp anwesenheitstageField;
        private BeanstandungTageTyp urlaubstageField;
        private BeanstandungTageTyp anerkannteteilnahmetageField;
        private BeanstandungTageTyp qualifizierungstageField;
        private BeanstandungTageTyp praktikumstageField;
        private BeanstandungTageTyp fehltageentschuldigtField;
        private BeanstandungTageTyp fehltageunentschuldigtField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungTageTyp teilnahmetage {
            get { return teilnahmetageField; }
            set { teilnahmetageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungTageTyp anwesenheitstage {
            get { return anwesenheitstageField; }
            set { anwesenheitstageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungTageTyp urlaubstage {
            get { return urlaubstageField; }
            set { urlaubstageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BeanstandungTageTyp anerkannteteilnahmetage {
            get { return anerkannteteilnahmetageField; }
            set { anerkannteteilnahmetageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BeanstandungTageTyp qualifizierungstage {
            get { return qualifizierungstageField; }
            set { qualifizierungstageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public BeanstandungTageTyp praktikumstage {
            get { return praktikumstageField; }
            set { praktikumstageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public BeanstandungTageTyp fehltageentschuldigt {
            get { return fehltageentschuldigtField; }
            set { fehltageentschuldigtField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public BeanstandungTageTyp fehltageunentschuldigt {
            get { return fehltageunentschuldigtField; }
            set { fehltageunentschuldigtField = value; }
        }
    }
}
