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
    public class PhaseIVerlaengerungTyp : EreignisMitReaktionTyp {

        private PhaseIGrundTyp grundField;

        private System.DateTime bisField;

        public override EreignisArtTyp Art => EreignisArtTyp.PhaseIVerlaengerung;

        [XmlElement(Order=0)]
        public PhaseIGrundTyp grund {
            get => this.grundField;
            set => this.grundField = value;
        }

        [XmlElement(DataType="date", Order=1)]
        public System.DateTime bis {
            get => this.bisField;
            set => this.bisField = value;
        }
    }
}
