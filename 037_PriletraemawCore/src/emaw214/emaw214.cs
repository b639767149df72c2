namespace Priletra.emaw.Core.emaw214 {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsABegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAufforderungBegleitungsstundenTyp))]
    public abstract class BegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string massnahmejahrField;
        
        private string begleitungsjahrField;
        
        private string begleitungsmonatField;
        
        private VorkommaNachkommaTyp stuetzufoerderunterrichtstundenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string massnahmejahr {
            get {
                return this.massnahmejahrField;
            }
            set {
                this.massnahmejahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string begleitungsjahr {
            get {
                return this.begleitungsjahrField;
            }
            set {
                this.begleitungsjahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string begleitungsmonat {
            get {
                return this.begleitungsmonatField;
            }
            set {
                this.begleitungsmonatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VorkommaNachkommaTyp stuetzufoerderunterrichtstunden {
            get {
                return this.stuetzufoerderunterrichtstundenField;
            }
            set {
                this.stuetzufoerderunterrichtstundenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AsAAufforderungBegleitungsstundenTyp : BegleitungsstundenTyp {
        
        private TnBegleitungsstundenTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAAufforderungBegleitungsstunden;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnBegleitungsstundenTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AsABegleitungsstundenTyp : BegleitungsstundenTyp {
        
        private TnBegleitungsstundenTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsABegleitungsstunden;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnBegleitungsstundenTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    public abstract class AnmeldungTyp : EreignisMitReaktionTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private string massnahmezielField;
        
        private FoerderzielABHTyp foerderzielABHField;
        
        private bool foerderzielABHFieldSpecified;
        
        private string bemerkungcosachField;
        
        private KundendatenTyp kundendatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string massnahmeziel {
            get {
                return this.massnahmezielField;
            }
            set {
                this.massnahmezielField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FoerderzielABHTyp foerderzielABH {
            get {
                return this.foerderzielABHField;
            }
            set {
                this.foerderzielABHField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool foerderzielABHSpecified {
            get {
                return this.foerderzielABHFieldSpecified;
            }
            set {
                this.foerderzielABHFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string bemerkungcosach {
            get {
                return this.bemerkungcosachField;
            }
            set {
                this.bemerkungcosachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KundendatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    public abstract class AnmeldungBeiTraegerTyp : AnmeldungTyp {
        
        private KontaktTyp ansprechpartnerbaField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KontaktTyp ansprechpartnerba {
            get {
                return this.ansprechpartnerbaField;
            }
            set {
                this.ansprechpartnerbaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldungABHTyp : AnmeldungBeiTraegerTyp {
        
        private ABHDatenTyp abhdatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AnmeldungABH;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ABHDatenTyp abhdaten {
            get {
                return this.abhdatenField;
            }
            set {
                this.abhdatenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldungAMPTyp : AnmeldungBeiTraegerTyp {
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AnmeldungAMP;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldungBAETyp : AnmeldungBeiTraegerTyp {
        
        private BAEDatenTyp baedatenField;
        
        private BerufsbezeichnungTyp berufsbezeichnungField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AnmeldungBAE;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BAEDatenTyp baedaten {
            get {
                return this.baedatenField;
            }
            set {
                this.baedatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BerufsbezeichnungTyp berufsbezeichnung {
            get {
                return this.berufsbezeichnungField;
            }
            set {
                this.berufsbezeichnungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldungBVBTyp : AnmeldungBeiTraegerTyp {
        
        private BVBDatenTyp bvbdatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AnmeldungBVB;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BVBDatenTyp bvbdaten {
            get {
                return this.bvbdatenField;
            }
            set {
                this.bvbdatenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldungREHATyp : AnmeldungBeiTraegerTyp {
        
        private BAEDatenTyp rehadatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AnmeldungREHA;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BAEDatenTyp rehadaten {
            get {
                return this.rehadatenField;
            }
            set {
                this.rehadatenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMonatsabrechnungTyp))]
    public abstract class AbrechnungAGHTyp : EreignisMitReaktionTyp {
        
        private string jahrField;
        
        private string monatField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private TnAnforderungAbrechnungTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAnforderungMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAnforderungAbrechnungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHBeanstandungMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private TnAbrechnungBeanstandungTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHBeanstandungMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAbrechnungBeanstandungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHKorrekturMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private TnAbrechnungKorrekturTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHKorrekturMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAbrechnungKorrekturTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private TnAbrechnungTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAbrechnungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-AnforderungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public class AGHNeuAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private AnforderungsArtTyp anforderungsartField;
        
        private AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNeuAnforderungMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnforderungsArtTyp anforderungsart {
            get {
                return this.anforderungsartField;
            }
            set {
                this.anforderungsartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=1)]
        public AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-BeanstandungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public class AGHNeuBeanstandungMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private AGHTeilnehmerAbrechnungBeanstandungTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNeuBeanstandungMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public AGHTeilnehmerAbrechnungBeanstandungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-KorrekturMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public class AGHNeuKorrekturMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private AGHTeilnehmerAbrechnungKorrekturTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNeuKorrekturMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public AGHTeilnehmerAbrechnungKorrekturTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-MonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public class AGHNeuMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private AGHTeilnehmerAbrechnungTyp[] teilnehmerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNeuMonatsabrechnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public AGHTeilnehmerAbrechnungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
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
    public abstract class EreignisOhneReaktionTyp : EreignisTyp {
        
        private string bezugsidField;
        
        private string bemerkungField;
        
        private NeinTyp erfordertreaktionField;
        
        private bool erfordertreaktionFieldSpecified;
        
        public EreignisOhneReaktionTyp() {
            this.erfordertreaktion = NeinTyp.N;
            this.erfordertreaktionSpecified = true;
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezugsid {
            get {
                return this.bezugsidField;
            }
            set {
                this.bezugsidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NeinTyp erfordertreaktion {
            get {
                return this.erfordertreaktionField;
            }
            set {
                this.erfordertreaktionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool erfordertreaktionSpecified {
            get {
                return this.erfordertreaktionFieldSpecified;
            }
            set {
                this.erfordertreaktionFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AenderungAnsprechpartnerBATyp : EreignisOhneReaktionTyp {
        
        private KontaktTyp ansprechpartnerbaField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AenderungAnsprechpartnerBA;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KontaktTyp ansprechpartnerba {
            get {
                return this.ansprechpartnerbaField;
            }
            set {
                this.ansprechpartnerbaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AenderungTeilnehmerdatenTyp : EreignisOhneReaktionTyp {
        
        private TeilnehmerdatenTyp teilnehmerdatenField;
        
        private KontaktTyp ansprechpartnerbaField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AenderungTeilnehmerdaten;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TeilnehmerdatenTyp teilnehmerdaten {
            get {
                return this.teilnehmerdatenField;
            }
            set {
                this.teilnehmerdatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KontaktTyp ansprechpartnerba {
            get {
                return this.ansprechpartnerbaField;
            }
            set {
                this.ansprechpartnerbaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHAblehnungAustrittTyp : EreignisOhneReaktionTyp {
        
        private AustrittAblehnungAGHTyp begruendungField;
        
        private EreignisTyp ereignisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAblehnungAustritt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AustrittAblehnungAGHTyp begruendung {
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
    public class AGHAblehnungTyp : EreignisOhneReaktionTyp {
        
        private EreignisTyp ereignisField;
        
        private AGHAblehnungGrundTyp begruendungField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAblehnung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public EreignisTyp ereignis {
            get {
                return this.ereignisField;
            }
            set {
                this.ereignisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AGHAblehnungGrundTyp begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
    }
}
