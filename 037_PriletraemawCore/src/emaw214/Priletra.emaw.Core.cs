namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KorrekturTyp : EreignisOhneReaktionTyp {
        
        private EreignisTyp ereignisneuField;
        
        private EreignisTyp ereignisaltField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Korrektur;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EreignisTyp ereignisneu {
            get {
                return this.ereignisneuField;
            }
            set {
                this.ereignisneuField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignisalt {
            get {
                return this.ereignisaltField;
            }
            set {
                this.ereignisaltField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MitteilungAufstockungPlatzkapazitaetTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp fuerzeitraumvonbisField;
        
        private string gesamtanzahlneuField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.MitteilungAufstockungPlatzkapazitaet;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp fuerzeitraumvonbis {
            get {
                return this.fuerzeitraumvonbisField;
            }
            set {
                this.fuerzeitraumvonbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string gesamtanzahlneu {
            get {
                return this.gesamtanzahlneuField;
            }
            set {
                this.gesamtanzahlneuField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MitteilungPraktikumsverguetungTyp : EreignisOhneReaktionTyp {
        
        private string praktikumsverguetungField;
        
        private DatumsbereichTyp fuerzeitraumvonbisField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.MitteilungPraktikumsverguetung;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string praktikumsverguetung {
            get {
                return this.praktikumsverguetungField;
            }
            set {
                this.praktikumsverguetungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumsbereichTyp fuerzeitraumvonbis {
            get {
                return this.fuerzeitraumvonbisField;
            }
            set {
                this.fuerzeitraumvonbisField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MitteilungTyp : EreignisOhneReaktionTyp {
        
        private string anlassField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Mitteilung;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string anlass {
            get {
                return this.anlassField;
            }
            set {
                this.anlassField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class NachweisFoerderzielbereichTyp : EreignisOhneReaktionTyp {
        
        private string beschreibungField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.NachweisFoerderzielbereich;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class NichtantrittTyp : EreignisOhneReaktionTyp {
        
        private NichtantrittGrundTyp grundField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Nichtantritt;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public NichtantrittGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class PhaseIEndeTyp : EreignisOhneReaktionTyp {
        
        private System.DateTime letztertagField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.PhaseIEnde;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class RueckmeldungKontaktTyp : EreignisOhneReaktionTyp {
        
        private ZusageAbsageTyp teilnahmeField;
        
        private NichtantrittGrundTyp grundField;
        
        private bool grundFieldSpecified;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.RueckmeldungKontakt;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ZusageAbsageTyp teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public NichtantrittGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool grundSpecified {
            get {
                return this.grundFieldSpecified;
            }
            set {
                this.grundFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class SVAnmeldungTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp abField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.SVAnmeldung;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp ab {
            get {
                return this.abField;
            }
            set {
                this.abField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UebermittlungMassnahmeDokumenteTyp : EreignisOhneReaktionTyp {
        
        private string beschreibungField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.UebermittlungMassnahmeDokumente;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UebermittlungTeilnehmerDokumenteTyp : EreignisOhneReaktionTyp {
        
        private string beschreibungField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.UebermittlungTeilnehmerDokumente;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UnterbrechungszeitraumTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp zeitraumField;
        
        private UnterbrechungGrundTyp grundField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Unterbrechungszeitraum;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public UnterbrechungGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class WechselAusbildungsformTyp : EreignisOhneReaktionTyp {
        
        private string betriebField;
        
        private string betriebsnummerField;
        
        private KontaktTyp ansprechpartnerField;
        
        private AusbildungsformTyp ausbildungsformField;
        
        private DatumsbereichTyp zeitraumField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.WechselAusbildungsform;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KontaktTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AusbildungsformTyp ausbildungsform {
            get {
                return this.ausbildungsformField;
            }
            set {
                this.ausbildungsformField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class WochenFehlzeitTyp : EreignisOhneReaktionTyp {
        
        private FehlzeitKalenderwochenTyp wocheField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.WochenFehlzeit;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FehlzeitKalenderwochenTyp woche {
            get {
                return this.wocheField;
            }
            set {
                this.wocheField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class ZustimmungTyp : EreignisOhneReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Zustimmung;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NachweisFoerderzielbereichTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UnterbrechungszeitraumTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAZustimmungMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAZustimmungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UebermittlungMassnahmeDokumenteTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UebermittlungTeilnehmerDokumenteTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KooperationBetriebV2Typ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(KooperationBetriebTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WechselAusbildungsformTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MitteilungPraktikumsverguetungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittBNFTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AustrittTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIEndeTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WochenFehlzeitTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AusbildungsvertragVonTraegerV2Typ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AusbildungsvertragVonTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnwesenheitMonatTyp))]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAenderungStundenFoerderdauerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAblehnungMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AblehnungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAblehnungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FragebogenESFTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WechselAusbildungsformV2Typ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIVerlaengerungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VerlaengerungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeurteilungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeststellungFoerderbedarfABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAMeldungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAMitteilungAenderungStundenanzahlTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsABegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAufforderungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungKontaktTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    public class EreignisTyp : EreignisTypViewBase {
        
        private DatumTyp datumField;
        
        private EreignisArtTyp artField;
        
        private string ereignisidField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual EreignisArtTyp Art {
            get {
                return this.art;
            }
        }

        protected EreignisTyp() {
            this.art = this.Art;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string BemerkungUntyped {
            get {
                EreignisMitReaktionTyp EreignisMitReaktionTyp = this as EreignisMitReaktionTyp;
                if ((EreignisMitReaktionTyp != null)) {
                    return EreignisMitReaktionTyp.bemerkung;
                }
                EreignisOhneReaktionTyp EreignisOhneReaktionTyp = this as EreignisOhneReaktionTyp;
                if ((EreignisOhneReaktionTyp != null)) {
                    return EreignisOhneReaktionTyp.bemerkung;
                }
                EreignismitBezugTyp EreignismitBezugTyp = this as EreignismitBezugTyp;
                if ((EreignismitBezugTyp != null)) {
                    return EreignismitBezugTyp.bemerkung;
                }
                return null;
            }
            set {
                EreignisMitReaktionTyp EreignisMitReaktionTyp = this as EreignisMitReaktionTyp;
                if ((EreignisMitReaktionTyp != null)) {
                    EreignisMitReaktionTyp.bemerkung = value;
                    return;
                }
                EreignisOhneReaktionTyp EreignisOhneReaktionTyp = this as EreignisOhneReaktionTyp;
                if ((EreignisOhneReaktionTyp != null)) {
                    EreignisOhneReaktionTyp.bemerkung = value;
                    return;
                }
                EreignismitBezugTyp EreignismitBezugTyp = this as EreignismitBezugTyp;
                if ((EreignismitBezugTyp != null)) {
                    EreignismitBezugTyp.bemerkung = value;
                    return;
                }
                throw new System.Exception("The type of value must be from type EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignisMitBezugTyp.");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string BezugIdUntyped {
            get {
                EreignisMitReaktionTyp EreignisMitReaktionTyp = this as EreignisMitReaktionTyp;
                if ((EreignisMitReaktionTyp != null)) {
                    return EreignisMitReaktionTyp.bezugsid;
                }
                EreignisOhneReaktionTyp EreignisOhneReaktionTyp = this as EreignisOhneReaktionTyp;
                if ((EreignisOhneReaktionTyp != null)) {
                    return EreignisOhneReaktionTyp.bezugsid;
                }
                EreignismitBezugTyp EreignismitBezugTyp = this as EreignismitBezugTyp;
                if ((EreignismitBezugTyp != null)) {
                    return EreignismitBezugTyp.bezugsid;
                }
                return null;
            }
            set {
                EreignisMitReaktionTyp EreignisMitReaktionTyp = this as EreignisMitReaktionTyp;
                if ((EreignisMitReaktionTyp != null)) {
                    EreignisMitReaktionTyp.bezugsid = value;
                    return;
                }
                EreignisOhneReaktionTyp EreignisOhneReaktionTyp = this as EreignisOhneReaktionTyp;
                if ((EreignisOhneReaktionTyp != null)) {
                    EreignisOhneReaktionTyp.bezugsid = value;
                    return;
                }
                EreignismitBezugTyp EreignismitBezugTyp = this as EreignismitBezugTyp;
                if ((EreignismitBezugTyp != null)) {
                    EreignismitBezugTyp.bezugsid = value;
                    return;
                }
                throw new System.Exception("The type of value must be from type EreignisMitReaktionTyp, EreignisMitReaktionTyp or EreignisMitBezugTyp.");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EreignisArtTyp art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ereignisid {
            get {
                return this.ereignisidField;
            }
            set {
                this.ereignisidField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class GeburtsDatumTyp {
        
        private string tagField;
        
        private string monatField;
        
        private string jahrField;

        public GeburtsDatumTyp() {
        }

        public GeburtsDatumTyp(System.DateTime RealDate) {
            this.jahr = RealDate.Year.ToString();
            this.monat = RealDate.Month.ToString();
            this.tag = RealDate.Day.ToString();
        }

        public override string ToString() {
            var date = this.ToDate();
            if (date != null) {
                return date.ToShortDateString();
            }
            return null;
        }

        public System.DateTime ToDate() {
            int __jahr;
            if (!int.TryParse(jahr, out __jahr)) {
                return new System.DateTime();
            }

            int __monat;
            if (!int.TryParse(monat, out __monat)) {
                return new System.DateTime();
            }

            int __tag;
            if (!int.TryParse(tag, out __tag)) {
                return new System.DateTime();
            }

            if (__jahr == 0 || __monat == 0 || __tag == 0) {
                return new System.DateTime();
            }

            return new System.DateTime(__jahr, __monat, __tag);
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }

    public static class Info {

        public static readonly System.DateTime Day18112023 = new System.DateTime(2023, 11, 18);

        public static System.Version EmawVersion = new System.Version("2.14");
        
        public static System.Version QuittungVersion = new System.Version("1.00");
    }
}
