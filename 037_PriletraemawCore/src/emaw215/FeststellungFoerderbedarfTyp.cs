using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw215 {
    using System;
    
    [Serializable]
    [GeneratedCode("xsd", "4.8.3928.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlInclude(typeof(FeststellungFoerderbedarfABHTyp))]
    [XmlType(Namespace="http://ba.emaw.types")]
    public class FeststellungFoerderbedarfTyp : EreignisMitReaktionTyp {

        private DatumsbereichTyp foerderdauerField;

        private DatumTyp antragstellungbeiagenturField;

        private string massnahmezielField;

        private string bemerkungcosachField;

        private KundendatenTyp kundendatenField;

        public override EreignisArtTyp Art { get => EreignisArtTyp.FeststellungFoerderbedarfABH; }

        [XmlElement(Order=0)]
        public DatumsbereichTyp foerderdauer {
            get => this.foerderdauerField;
            set => this.foerderdauerField = value;
        }

        [XmlElement(Order=1)]
        public DatumTyp antragstellungbeiagentur {
            get => this.antragstellungbeiagenturField;
            set => this.antragstellungbeiagenturField = value;
        }

        [XmlElement(Order=2)]
        public string massnahmeziel {
            get => this.massnahmezielField;
            set => this.massnahmezielField = value;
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
}
