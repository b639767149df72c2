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
    public class AsAAufforderungBegleitungsstundenTyp : BegleitungsstundenTyp {

        private TnBegleitungsstundenTyp[] teilnehmerField;

        public override EreignisArtTyp Art => EreignisArtTyp.AsAAufforderungBegleitungsstunden;

        [XmlElement("teilnehmer", Order=0)]
        public TnBegleitungsstundenTyp[] teilnehmer {
            get => this.teilnehmerField;
            set => this.teilnehmerField = value;
        }
    }
}
