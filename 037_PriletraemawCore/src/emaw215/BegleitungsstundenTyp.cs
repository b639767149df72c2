using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw215 {

    [Serializable]
    [GeneratedCode("xsd", "4.8.3928.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(AsAAufforderungBegleitungsstundenTyp))]
    [XmlInclude(typeof(AsABegleitungsstundenTyp))]
    [XmlType(Namespace="http://ba.emaw.types")]
    public abstract class BegleitungsstundenTyp : EreignisMitReaktionTyp {

        private string massnahmejahrField;

        private string begleitungsjahrField;

        private string begleitungsmonatField;

        private VorkommaNachkommaTyp stuetzufoerderunterrichtstundenField;

        private VorkommaNachkommaTyp unterstuetzungsbudgetvontraegerField;

        [XmlElement(Order=0)]
        public string massnahmejahr {
            get => this.massnahmejahrField;
            set => this.massnahmejahrField = value;
        }

        [XmlElement(DataType="nonNegativeInteger", Order=1)]
        public string begleitungsjahr {
            get => this.begleitungsjahrField;
            set => this.begleitungsjahrField = value;
        }

        [XmlElement(DataType="nonNegativeInteger", Order=2)]
        public string begleitungsmonat {
            get => this.begleitungsmonatField;
            set => this.begleitungsmonatField = value;
        }

        [XmlElement(Order=3)]
        public VorkommaNachkommaTyp stuetzufoerderunterrichtstunden {
            get => this.stuetzufoerderunterrichtstundenField;
            set => this.stuetzufoerderunterrichtstundenField = value;
        }

        [XmlElement(Order=4)]
        public VorkommaNachkommaTyp unterstuetzungsbudgetvontraeger {
            get => this.unterstuetzungsbudgetvontraegerField;
            set => this.unterstuetzungsbudgetvontraegerField = value;
        }
    }
}
