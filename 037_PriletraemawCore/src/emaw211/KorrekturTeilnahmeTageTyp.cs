using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KorrekturTeilnahmeTageTyp {
        private KorrekturTageTyp teilnahmetageField;
        private KorrekturTageTyp anwesenheitstageField;
        private KorrekturTageTyp anerkannteteilnahmetageField;
        private KorrekturTageTyp qualifizierungstageField;
        private KorrekturTageTyp praktikumstageField;
        private KorrekturTageTyp urlaubstageField;
        private KorrekturTageTyp fehltageentschuldigtField;
        private KorrekturTageTyp fehltageunentschuldigtField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KorrekturTageTyp teilnahmetage {
            get { return teilnahmetageField; }
            set { teilnahmetageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KorrekturTageTyp anwesenheitstage {
            get { return anwesenheitstageField; }
            set { anwesenheitstageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KorrekturTageTyp anerkannteteilnahmetage {
            get { return anerkannteteilnahmetageField; }
            set { anerkannteteilnahmetageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KorrekturTageTyp qualifizierungstage {
            get { return qualifizierungstageField; }
            set { qualifizierungstageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KorrekturTageTyp praktikumstage {
            get { return praktikumstageField; }
            set { praktikumstageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KorrekturTageTyp urlaubstage {
            get { return urlaubstageField; }
            set { urlaubstageField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public KorrekturTageTyp fehltageentschuldigt {
            get { return fehltageentschuldigtField; }
            set { fehltageentschuldigtField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public KorrekturTageTyp fehltageunentschuldigt {
            get { return fehltageunentschuldigtField; }
            set { fehltageunentschuldigtField = value; }
        }
    }
}
