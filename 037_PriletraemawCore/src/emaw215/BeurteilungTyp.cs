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
    public class BeurteilungTyp : EreignisMitReaktionTyp {

        private AnlassTyp anlassField;

        private DatumsbereichTyp zeitraumField;

        private string entscheidungsvorschlagField;

        public override EreignisArtTyp Art => EreignisArtTyp.Beurteilung;

        [XmlElement(Order=0)]
        public AnlassTyp anlass {
            get => this.anlassField;
            set => this.anlassField = value;
        }

        [XmlElement(Order=1)]
        public DatumsbereichTyp zeitraum {
            get => this.zeitraumField;
            set => this.zeitraumField = value;
        }

        [XmlElement(Order=2)]
        public string entscheidungsvorschlag {
            get => this.entscheidungsvorschlagField;
            set => this.entscheidungsvorschlagField = value;
        }
    }
}
