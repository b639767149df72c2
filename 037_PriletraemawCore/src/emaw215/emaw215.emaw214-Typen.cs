// Written for this project: the classes of emaw214 that 2.15 uses but lacks, copied into emaw215's namespace so that they refer to emaw215's own types;
// joined to emaw214 itself they bring emaw214's own types along, which XmlSerializer refuses beside emaw215's types of the same XML name.
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw215
{
    using Priletra.emaw.Core.emaw214;

    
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

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAbsageAATyp : EreignisOhneReaktionTyp {
        
        private AAAbsageGrundTyp absagegrundField;
        
        private AnmeldedatenAGHTyp anmeldedatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAbsageAA;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AAAbsageGrundTyp absagegrund {
            get {
                return this.absagegrundField;
            }
            set {
                this.absagegrundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AnmeldedatenAGHTyp anmeldedaten {
            get {
                return this.anmeldedatenField;
            }
            set {
                this.anmeldedatenField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAbsageTraegerTyp : EreignisOhneReaktionTyp {
        
        private TraegerAbsageGrundTyp absagegrundField;
        
        private DatumsbereichTyp foerderdauerField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAbsageTraeger;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TraegerAbsageGrundTyp absagegrund {
            get {
                return this.absagegrundField;
            }
            set {
                this.absagegrundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAenderungAnsprechpartnerBetreuerteamTyp : EreignisOhneReaktionTyp {
        
        private AGHKontaktTyp kontaktbetreuerteamField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAenderungAnsprechpartnerBetreuerteam;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AGHKontaktTyp kontaktbetreuerteam {
            get {
                return this.kontaktbetreuerteamField;
            }
            set {
                this.kontaktbetreuerteamField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAenderungAnsprechpartnerTraegerteamTyp : EreignisOhneReaktionTyp {
        
        private AGHKontaktTyp kontaktagtraegerteamField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAenderungAnsprechpartnerTraegerteam;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AGHKontaktTyp kontaktagtraegerteam {
            get {
                return this.kontaktagtraegerteamField;
            }
            set {
                this.kontaktagtraegerteamField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAenderungTeilnehmerdatenTyp : EreignisOhneReaktionTyp {
        
        private string nameField;
        
        private string vornameField;
        
        private AdresseTyp adresseField;
        
        private string adressezusatzField;
        
        private BetreuerdatenTyp betreuerdatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAenderungTeilnehmerdaten;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string adressezusatz {
            get {
                return this.adressezusatzField;
            }
            set {
                this.adressezusatzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAustrittVorzeitigVonJCTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;
        
        private DatumTyp austrittsdatumField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAustrittVorzeitigVonJC;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-bisher", Order=0)]
        public DatumsbereichTyp foerderdauerbisher {
            get {
                return this.foerderdauerbisherField;
            }
            set {
                this.foerderdauerbisherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austrittsdatum {
            get {
                return this.austrittsdatumField;
            }
            set {
                this.austrittsdatumField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAustrittVorzeitigVonTraegerTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;
        
        private DatumTyp austrittsdatumField;
        
        private AustrittsgrundAGHTyp austrittsgrundField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHAustrittVorzeitigVonTraeger;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-bisher", Order=0)]
        public DatumsbereichTyp foerderdauerbisher {
            get {
                return this.foerderdauerbisherField;
            }
            set {
                this.foerderdauerbisherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austrittsdatum {
            get {
                return this.austrittsdatumField;
            }
            set {
                this.austrittsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AustrittsgrundAGHTyp austrittsgrund {
            get {
                return this.austrittsgrundField;
            }
            set {
                this.austrittsgrundField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHBestaetigungAustrittTyp : EreignisOhneReaktionTyp {
        
        private EreignisTyp ereignisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHBestaetigungAustritt;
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
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHBestaetigungTyp : EreignisOhneReaktionTyp {
        
        private EreignisTyp ereignisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHBestaetigung;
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
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHErledigungMassnahmeberichtTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp erledigungsdatumField;
        
        private EreignisTyp ereignisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHErledigungMassnahmebericht;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp erledigungsdatum {
            get {
                return this.erledigungsdatumField;
            }
            set {
                this.erledigungsdatumField = value;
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
    public partial class AGHMassnahmeberichtTyp : EreignisOhneReaktionTyp {
        
        private AGHBerichtTyp berichttypField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHMassnahmebericht;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AGHBerichtTyp berichttyp {
            get {
                return this.berichttypField;
            }
            set {
                this.berichttypField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHMitteilungLoeschungTeilnehmerTyp : EreignisOhneReaktionTyp {
        
        private HinweisTyp hinweisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHMitteilungLoeschungTeilnehmer;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public HinweisTyp hinweis {
            get {
                return this.hinweisField;
            }
            set {
                this.hinweisField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-AuszahlungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuAuszahlungMonatsabrechnungTyp : EreignisOhneReaktionTyp {
        
        private string jahrField;
        
        private string monatField;
        
        private TeilnehmerAuszahlungTyp[] teilnehmerField;
        
        private AuszahlungSummenTyp summenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNeuAuszahlungMonatsabrechnung;
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=2)]
        public TeilnehmerAuszahlungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AuszahlungSummenTyp summen {
            get {
                return this.summenField;
            }
            set {
                this.summenField = value;
            }
        }
    }

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-MonatsabrechnungOhneBeanstandungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuMonatsabrechnungOhneBeanstandungTyp : EreignisOhneReaktionTyp {
        
        private string jahrField;
        
        private string monatField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHNeuMonatsabrechnungOhneBeanstandung;
            }
        }
        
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
    public partial class AGHVerlaengerungTeilnahmeTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;
        
        private DatumTyp verlaengerungbisField;
        
        private KundendatenAGHTyp kundendatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHVerlaengerungTeilnahme;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("foerderdauer-bisher", Order=0)]
        public DatumsbereichTyp foerderdauerbisher {
            get {
                return this.foerderdauerbisherField;
            }
            set {
                this.foerderdauerbisherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("verlaengerung-bis", Order=1)]
        public DatumTyp verlaengerungbis {
            get {
                return this.verlaengerungbisField;
            }
            set {
                this.verlaengerungbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KundendatenAGHTyp kundendaten {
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
    public partial class AGHZusageAATyp : EreignisOhneReaktionTyp {
        
        private AnmeldedatenAGHTyp anmeldedatenField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AGHZusageAA;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnmeldedatenAGHTyp anmeldedaten {
            get {
                return this.anmeldedatenField;
            }
            set {
                this.anmeldedatenField = value;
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
    public partial class AsAZustimmungAenderungStundenanzahlTyp : EreignisOhneReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAZustimmungAenderungStundenanzahl;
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
    public partial class AsAZustimmungMeldungBegleitungsstundenTyp : EreignisOhneReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AsAZustimmungMeldungBegleitungsstunden;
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
    public partial class AusbildungsvertragVonTraegerTyp : EreignisOhneReaktionTyp {
        
        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AusbildungsvertragVonTraeger;
            }
        }
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TeilnehmerAuszahlungTyp {
        
        private string nameField;
        
        private string vornameField;
        
        private string kundennummerField;
        
        private string cosachidField;
        
        private string tntField;
        
        private VorkommaNachkommaTyp tnstundenField;
        
        private VorkommaNachkommaTyp mkpField;
        
        private VorkommaNachkommaTyp maeField;
        
        private VorkommaNachkommaTyp fkField;
        
        private VorkommaNachkommaTyp gesamtField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp tnstunden {
            get {
                return this.tnstundenField;
            }
            set {
                this.tnstundenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public VorkommaNachkommaTyp mkp {
            get {
                return this.mkpField;
            }
            set {
                this.mkpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public VorkommaNachkommaTyp mae {
            get {
                return this.maeField;
            }
            set {
                this.maeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public VorkommaNachkommaTyp fk {
            get {
                return this.fkField;
            }
            set {
                this.fkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkommaTyp gesamt {
            get {
                return this.gesamtField;
            }
            set {
                this.gesamtField = value;
            }
        }
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TeilnehmerdatenTyp {
        
        private string nameField;
        
        private string vornameField;
        
        private AdresseTyp adresseField;
        
        private string adressezusatzField;
        
        private KommunikationswegeTyp kommunikationField;
        
        private BetreuerdatenTyp betreuerdatenField;
        
        private string sozialversicherungsnummerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string adressezusatz {
            get {
                return this.adressezusatzField;
            }
            set {
                this.adressezusatzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string sozialversicherungsnummer {
            get {
                return this.sozialversicherungsnummerField;
            }
            set {
                this.sozialversicherungsnummerField = value;
            }
        }
    }
}
