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
    public class AnmeldungBVBTyp : AnmeldungBeiTraegerTyp {
        private BVBDatenTyp bvbdatenField;

        public override EreignisArtTyp Art => EreignisArtTyp.AnmeldungBVB;

        [XmlElement(Order=0)]
        public BVBDatenTyp bvbdaten {
            get => this.bvbdatenField;
            set => this.bvbdatenField = value;
        }
    }
}
