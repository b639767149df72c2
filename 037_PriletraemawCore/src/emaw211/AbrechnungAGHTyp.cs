using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AbrechnungAGHTyp : EreignisMitReaktionTyp
    {

        private string jahrField;

        private string monatField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string jahr
        {
            get
            {
                return this.jahrField;
            }
            set
            {
                this.jahrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string monat
        {
            get
            {
                return this.monatField;
            }
            set
            {
                this.monatField = value;
            }
        }
    }
}
