using Priletra.emaw.Core.emaw214;
using AGHAblehnungAustrittTyp = Priletra.emaw.Core.emaw212.AGHAblehnungAustrittTyp;
using AGHAblehnungTyp = Priletra.emaw.Core.emaw212.AGHAblehnungTyp;
using AGHAenderungAnsprechpartnerTraegerteamTyp = Priletra.emaw.Core.emaw212.AGHAenderungAnsprechpartnerTraegerteamTyp;
using AGHBestaetigungAustrittTyp = Priletra.emaw.Core.emaw212.AGHBestaetigungAustrittTyp;
using AGHBestaetigungTyp = Priletra.emaw.Core.emaw212.AGHBestaetigungTyp;
using AGHErledigungMassnahmeberichtTyp = Priletra.emaw.Core.emaw212.AGHErledigungMassnahmeberichtTyp;
using AGHMassnahmeberichtTyp = Priletra.emaw.Core.emaw212.AGHMassnahmeberichtTyp;
using AGHMitteilungLoeschungTeilnehmerTyp = Priletra.emaw.Core.emaw212.AGHMitteilungLoeschungTeilnehmerTyp;
using KorrekturTyp = Priletra.emaw.Core.emaw212.KorrekturTyp;
using MitteilungTyp = Priletra.emaw.Core.emaw212.MitteilungTyp;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMitteilungLoeschungTeilnehmerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAuszahlungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungOhneBeanstandungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHErledigungMassnahmeberichtTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMassnahmeberichtTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAenderungAnsprechpartnerTraegerteamTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBestaetigungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAblehnungAustrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBestaetigungAustrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAustrittVorzeitigVonTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAustrittVorzeitigVonJCTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHVerlaengerungTeilnahmeTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAenderungTeilnehmerdatenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAenderungAnsprechpartnerBetreuerteamTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAbsageAATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHZusageAATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAbsageTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KooperationBetriebTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WechselAusbildungsformTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MitteilungPraktikumsverguetungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittBNFTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIEndeTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WochenFehlzeitTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AusbildungsvertragVonTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnwesenheitMonatTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlanungsTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NichtantrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EintrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RueckmeldungKontaktTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MitteilungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ZustimmungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AenderungTeilnehmerdatenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AenderungAnsprechpartnerBATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SVAnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MitteilungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KorrekturTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class EreignisOhneReaktionTyp : EreignisTyp {
        
        private string bezugsidField;
        
        private string bemerkungField;
        
        private NeinTyp erfordertreaktionField;

        private bool erfordertreaktionFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezugsid {
            get {
                return this.bezugsidField;
            }
            set {
                this.bezugsidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NeinTyp erfordertreaktion {
            get {
                return this.erfordertreaktionField;
            }
            set {
                this.erfordertreaktionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool erfordertreaktionSpecified {
            get {
                return this.erfordertreaktionFieldSpecified;
            }
            set {
                this.erfordertreaktionFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public EreignisOhneReaktionTyp() {
            this.erfordertreaktion = NeinTyp.N;
            this.erfordertreaktionSpecified = true;
        }
    }
}
