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
    public class FragebogenESFTyp : EreignisMitReaktionTyp {

        private BooleanStringTyp arbeitssuchendField;

        private BooleanStringTyp bildungField;

        private BooleanStringTyp qualifizierungField;

        private BooleanStringTyp arbeitField;

        public override EreignisArtTyp Art => EreignisArtTyp.FragebogenESF;

        [XmlElement(Order=0)]
        public BooleanStringTyp arbeitssuchend {
            get => this.arbeitssuchendField;
            set => this.arbeitssuchendField = value;
        }

        [XmlElement(Order=1)]
        public BooleanStringTyp bildung {
            get => this.bildungField;
            set => this.bildungField = value;
        }

        [XmlElement(Order=2)]
        public BooleanStringTyp qualifizierung {
            get => this.qualifizierungField;
            set => this.qualifizierungField = value;
        }

        [XmlElement(Order=3)]
        public BooleanStringTyp arbeit {
            get => this.arbeitField;
            set => this.arbeitField = value;
        }
    }
}
