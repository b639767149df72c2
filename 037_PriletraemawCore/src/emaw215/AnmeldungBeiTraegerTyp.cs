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
    [XmlInclude(typeof(AnmeldungBeiTraegerTyp))]
    [XmlInclude(typeof(AnmeldungREHATyp))]
    [XmlInclude(typeof(AnmeldungAMPTyp))]
    [XmlInclude(typeof(AnmeldungABHTyp))]
    [XmlInclude(typeof(AnmeldungBVBTyp))]
    [XmlInclude(typeof(AnmeldungBAETyp))]
    [XmlType(Namespace="http://ba.emaw.types")]
    public abstract class AnmeldungTyp : EreignisMitReaktionTyp {
        private DatumsbereichTyp foerderdauerField;
        private string massnahmezielField;
        private FoerderzielABHTyp foerderzielABHField;
        private bool foerderzielABHFieldSpecified;
        private string bemerkungcosachField;
        private KundendatenTyp kundendatenField;

        [XmlElement(Order=0)]
        public DatumsbereichTyp foerderdauer {
            get => this.foerderdauerField;
            set => this.foerderdauerField = value;
        }

        [XmlElement(Order=1)]
        public string massnahmeziel {
            get => this.massnahmezielField;
            set => this.massnahmezielField = value;
        }

        [XmlElement(Order=2)]
        public FoerderzielABHTyp foerderzielABH {
            get => this.foerderzielABHField;
            set => this.foerderzielABHField = value;
        }

        [XmlIgnore]
        public bool foerderzielABHSpecified {
            get => this.foerderzielABHFieldSpecified;
            set => this.foerderzielABHFieldSpecified = value;
        }

        [XmlElement(Order=3)]
        public string bemerkungcosach {
            get => this.bemerkungcosachField;
            set => this.bemerkungcosachField = value;
        }

        [XmlElement(Order=4)]
        public KundendatenTyp kundendaten {
            get => this.kundendatenField;
            set => this.kundendatenField = value;
        }
    }

    [Serializable]
    [GeneratedCode("xsd", "4.8.3928.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(AnmeldungREHATyp))]
    [XmlInclude(typeof(AnmeldungAMPTyp))]
    [XmlInclude(typeof(AnmeldungABHTyp))]
    [XmlInclude(typeof(AnmeldungBVBTyp))]
    [XmlInclude(typeof(AnmeldungBAETyp))]
    [XmlType(Namespace="http://ba.emaw.types")]
    public abstract class AnmeldungBeiTraegerTyp : AnmeldungTyp {

        private KontaktTyp ansprechpartnerbaField;

        [XmlElement(Order=0)]
        public KontaktTyp ansprechpartnerba {
            get => this.ansprechpartnerbaField;
            set => this.ansprechpartnerbaField = value;
        }
    }
}
