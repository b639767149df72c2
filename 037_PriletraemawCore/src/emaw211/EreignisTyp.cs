using Priletra.emaw.Core.emaw212;
using AGHAbsageAATyp = Priletra.emaw.Core.emaw214.AGHAbsageAATyp;
using AGHAbsageTraegerTyp = Priletra.emaw.Core.emaw214.AGHAbsageTraegerTyp;
using AGHAenderungAnsprechpartnerBetreuerteamTyp = Priletra.emaw.Core.emaw214.AGHAenderungAnsprechpartnerBetreuerteamTyp;
using AGHAustrittVorzeitigVonJCTyp = Priletra.emaw.Core.emaw214.AGHAustrittVorzeitigVonJCTyp;
using AGHZusageAATyp = Priletra.emaw.Core.emaw214.AGHZusageAATyp;
using AblehnungTyp = Priletra.emaw.Core.emaw214.AblehnungTyp;
using AenderungAnsprechpartnerBATyp = Priletra.emaw.Core.emaw214.AenderungAnsprechpartnerBATyp;
using AenderungTeilnehmerdatenTyp = Priletra.emaw.Core.emaw214.AenderungTeilnehmerdatenTyp;
using AnmeldungABHTyp = Priletra.emaw.Core.emaw214.AnmeldungABHTyp;
using AnmeldungAMPTyp = Priletra.emaw.Core.emaw214.AnmeldungAMPTyp;
using AnmeldungBAETyp = Priletra.emaw.Core.emaw214.AnmeldungBAETyp;
using AnmeldungBVBTyp = Priletra.emaw.Core.emaw214.AnmeldungBVBTyp;
using AnmeldungKontaktTyp = Priletra.emaw.Core.emaw214.AnmeldungKontaktTyp;
using AnmeldungREHATyp = Priletra.emaw.Core.emaw214.AnmeldungREHATyp;
using AusbildungsvertragVonTraegerTyp = Priletra.emaw.Core.emaw214.AusbildungsvertragVonTraegerTyp;
using EintrittTyp = Priletra.emaw.Core.emaw214.EintrittTyp;
using FeststellungFoerderbedarfABHTyp = Priletra.emaw.Core.emaw214.FeststellungFoerderbedarfABHTyp;
using MitteilungAufstockungPlatzkapazitaetTyp = Priletra.emaw.Core.emaw214.MitteilungAufstockungPlatzkapazitaetTyp;
using MitteilungPraktikumsverguetungTyp = Priletra.emaw.Core.emaw214.MitteilungPraktikumsverguetungTyp;
using NichtantrittTyp = Priletra.emaw.Core.emaw214.NichtantrittTyp;
using PhaseIEndeTyp = Priletra.emaw.Core.emaw214.PhaseIEndeTyp;
using SVAnmeldungTyp = Priletra.emaw.Core.emaw214.SVAnmeldungTyp;
using WochenFehlzeitTyp = Priletra.emaw.Core.emaw214.WochenFehlzeitTyp;
using ZustimmungTyp = Priletra.emaw.Core.emaw214.ZustimmungTyp;
namespace Priletra.emaw.Core.emaw211 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EreignismitBezugTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BestaetigungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIAblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIZustimmungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EreignisOhneReaktionTyp))]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EreignisMitReaktionTyp))]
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
    public class EreignisTyp : EreignisTypViewBase {
        
        private EreignisArtTyp artField;
        
        private DatumTyp datumField;
        
        private string ereignisidField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EreignisArtTyp art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ereignisid {
            get {
                return this.ereignisidField;
            }
            set {
                this.ereignisidField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public BooleanStringTyp erfordertreaktion2  {
            get {
                return (this is EreignisMitReaktionTyp) ? 
                    BooleanStringTyp.J : BooleanStringTyp.N;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string BemerkungSimple {
            get {
                if (this is EreignisMitReaktionTyp) return ((EreignisMitReaktionTyp)this).bemerkung;
                else if (this is EreignisOhneReaktionTyp) return ((EreignisOhneReaktionTyp)this).bemerkung;
                else if (this is EreignismitBezugTyp) return ((EreignismitBezugTyp)this).bemerkung;
                else return null;
            }
            set {
                if (this is EreignisMitReaktionTyp) ((EreignisMitReaktionTyp)this).bemerkung=value;
                else if (this is EreignisOhneReaktionTyp) ((EreignisOhneReaktionTyp)this).bemerkung=value;
                else if (this is EreignismitBezugTyp) ((EreignismitBezugTyp)this).bemerkung=value;
                else throw new System.Exception("The type of value must be EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignismitBezugTyp.");
            }
        }
    }
}
