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
    public class AnmeldungABHTyp : AnmeldungBeiTraegerTyp {
        private ABHDatenTyp abhdatenField;

        public override EreignisArtTyp Art => EreignisArtTyp.AnmeldungABH;

        [XmlElement(Order=0)]
        public ABHDatenTyp abhdaten {
            get => this.abhdatenField;
            set => this.abhdatenField = value;
        }
    }
}
