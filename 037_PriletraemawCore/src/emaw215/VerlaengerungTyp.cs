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
    public class VerlaengerungTyp : EreignisMitReaktionTyp {

        private GrundTyp grundField;

        private DatumTyp bisField;

        public override EreignisArtTyp Art => EreignisArtTyp.Verlaengerung;

        [XmlElement(Order=0)]
        public GrundTyp grund {
            get => this.grundField;
            set => this.grundField = value;
        }

        [XmlElement(Order=1)]
        public DatumTyp bis {
            get => this.bisField;
            set => this.bisField = value;
        }
    }
}
