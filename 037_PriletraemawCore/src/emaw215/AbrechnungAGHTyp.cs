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
    [XmlInclude(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [XmlInclude(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [XmlInclude(typeof(AGHNeuMonatsabrechnungTyp))]
    [XmlInclude(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [XmlInclude(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [XmlInclude(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [XmlInclude(typeof(AGHMonatsabrechnungTyp))]
    [XmlInclude(typeof(AGHAnforderungMonatsabrechnungTyp))]
    [XmlType(Namespace="http://ba.emaw.types")]
    public abstract class AbrechnungAGHTyp : EreignisMitReaktionTyp {

        private string jahrField;

        private string monatField;

        [XmlElement(DataType="nonNegativeInteger", Order=0)]
        public string jahr {
            get => this.jahrField;
            set => this.jahrField = value;
        }

        [XmlElement(DataType="nonNegativeInteger", Order=1)]
        public string monat {
            get => this.monatField;
            set => this.monatField = value;
        }
    }
}
