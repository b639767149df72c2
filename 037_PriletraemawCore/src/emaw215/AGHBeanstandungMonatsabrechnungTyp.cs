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
    public class AGHBeanstandungMonatsabrechnungTyp : AbrechnungAGHTyp {

        private TnAbrechnungBeanstandungTyp[] teilnehmerField;

        public override EreignisArtTyp Art => EreignisArtTyp.AGHBeanstandungMonatsabrechnung;

        [XmlElement("teilnehmer", Order=0)]
        public TnAbrechnungBeanstandungTyp[] teilnehmer {
            get => this.teilnehmerField;
            set => this.teilnehmerField = value;
        }
    }
}
