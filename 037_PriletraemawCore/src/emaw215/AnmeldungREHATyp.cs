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
    public class AnmeldungREHATyp : AnmeldungBeiTraegerTyp {
        private BAEDatenTyp rehadatenField;

        public override EreignisArtTyp Art => EreignisArtTyp.AnmeldungREHA;

        [XmlElement(Order=0)]
        public BAEDatenTyp rehadaten {
            get => this.rehadatenField;
            set => this.rehadatenField = value;
        }
    }
}
