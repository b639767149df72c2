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
    [XmlType(Namespace="http://ba.emaw.types")]
    public class AsAMitteilungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {

        private string stuetzfoerderunterrichtmnjahrField;

        private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;

        private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;

        private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;

        private string stabilisierungberufmnjahrField;

        private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;

        private bool stabilisierungberufaufstockungreduzierungFieldSpecified;

        private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;

        private string unterstuetzungsbudgetmnjahrField;

        private AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierungField;

        private bool unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;

        private VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahlField;

        public override EreignisArtTyp Art => EreignisArtTyp.AsAMitteilungAenderungStundenanzahl;

        [XmlElement(Order=0)]
        public string stuetzfoerderunterrichtmnjahr {
            get => this.stuetzfoerderunterrichtmnjahrField;
            set => this.stuetzfoerderunterrichtmnjahrField = value;
        }

        [XmlElement(Order=1)]
        public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
            get => this.stuetzfoerderunterrichtaufstockungreduzierungField;
            set => this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
        }

        [XmlIgnore]
        public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
            get => this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
            set => this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
        }

        [XmlElement(Order=2)]
        public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
            get => this.stuetzfoerderunterrichtstundenanzahlField;
            set => this.stuetzfoerderunterrichtstundenanzahlField = value;
        }

        [XmlElement(Order=3)]
        public string stabilisierungberufmnjahr {
            get => this.stabilisierungberufmnjahrField;
            set => this.stabilisierungberufmnjahrField = value;
        }

        [XmlElement(Order=4)]
        public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
            get => this.stabilisierungberufaufstockungreduzierungField;
            set => this.stabilisierungberufaufstockungreduzierungField = value;
        }

        [XmlIgnore]
        public bool stabilisierungberufaufstockungreduzierungSpecified {
            get => this.stabilisierungberufaufstockungreduzierungFieldSpecified;
            set => this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
        }

        [XmlElement(Order=5)]
        public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
            get => this.stabilisierungberufstundenanzahlField;
            set => this.stabilisierungberufstundenanzahlField = value;
        }

        [XmlElement(Order=6)]
        public string unterstuetzungsbudgetmnjahr {
            get => this.unterstuetzungsbudgetmnjahrField;
            set => this.unterstuetzungsbudgetmnjahrField = value;
        }

        [XmlElement(Order=7)]
        public AufstockungReduzierungTyp unterstuetzungsbudgetaufstockungreduzierung {
            get => this.unterstuetzungsbudgetaufstockungreduzierungField;
            set => this.unterstuetzungsbudgetaufstockungreduzierungField = value;
        }

        [XmlIgnore]
        public bool unterstuetzungsbudgetaufstockungreduzierungSpecified {
            get => this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified;
            set => this.unterstuetzungsbudgetaufstockungreduzierungFieldSpecified = value;
        }

        [XmlElement(Order=8)]
        public VorkommaNachkommaTyp unterstuetzungsbudgetstundenanzahl {
            get => this.unterstuetzungsbudgetstundenanzahlField;
            set => this.unterstuetzungsbudgetstundenanzahlField = value;
        }
    }
}
