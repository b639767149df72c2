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
    public class AnmeldungBAETyp : AnmeldungBeiTraegerTyp {
        private BAEDatenTyp baedatenField;

        private BerufsbezeichnungTyp berufsbezeichnungField;
        public override EreignisArtTyp Art => EreignisArtTyp.AnmeldungBAE;

        [XmlElement(Order=0)]
        public BAEDatenTyp baedaten {
            get => this.baedatenField;
            set => this.baedatenField = value;
        }

        [XmlElement(Order=1)]
        public BerufsbezeichnungTyp berufsbezeichnung {
            get => this.berufsbezeichnungField;
            set => this.berufsbezeichnungField = value;
        }
    }
}
