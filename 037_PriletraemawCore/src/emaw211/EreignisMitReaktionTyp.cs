using Priletra.emaw.Core.emaw212;
using AblehnungTyp = Priletra.emaw.Core.emaw214.AblehnungTyp;
using AnmeldungABHTyp = Priletra.emaw.Core.emaw214.AnmeldungABHTyp;
using AnmeldungAMPTyp = Priletra.emaw.Core.emaw214.AnmeldungAMPTyp;
using AnmeldungBAETyp = Priletra.emaw.Core.emaw214.AnmeldungBAETyp;
using AnmeldungBVBTyp = Priletra.emaw.Core.emaw214.AnmeldungBVBTyp;
using AnmeldungKontaktTyp = Priletra.emaw.Core.emaw214.AnmeldungKontaktTyp;
using AnmeldungREHATyp = Priletra.emaw.Core.emaw214.AnmeldungREHATyp;
using FeststellungFoerderbedarfABHTyp = Priletra.emaw.Core.emaw214.FeststellungFoerderbedarfABHTyp;
namespace Priletra.emaw.Core.emaw211
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbrechnungAGHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMassnahmeberichtTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNichtantrittVonTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHZusageTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FragebogenESFTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIVerlaengerungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VerlaengerungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeurteilungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungKontaktTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class EreignisMitReaktionTyp : EreignisTyp
    {

        private string bezugsidField;

        private string bemerkungField;

        private JaTyp erfordertreaktionField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezugsid
        {
            get
            {
                return this.bezugsidField;
            }
            set
            {
                this.bezugsidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bemerkung
        {
            get
            {
                return this.bemerkungField;
            }
            set
            {
                this.bemerkungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public JaTyp erfordertreaktion
        {
            get
            {
                return this.erfordertreaktionField;
            }
            set
            {
                this.erfordertreaktionField = value;
            }
        }
        public EreignisMitReaktionTyp()
        {
            this.erfordertreaktion = JaTyp.J;
        }
    }
}
