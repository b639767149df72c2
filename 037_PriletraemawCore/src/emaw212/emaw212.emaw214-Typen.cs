// Written for this project: the classes of emaw214 that 2.12 uses but lacks, copied into emaw212's namespace so that they refer to emaw212's own types;
// joined to emaw214 itself they bring emaw214's own types along, which XmlSerializer refuses beside emaw212's types of the same XML name.
// emaw212's EreignisTyp carries art as an element and has no Art to override: the copies leave out their Art override.
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw212
{
    using Priletra.emaw.Core.emaw214;

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAbsageAATyp : EreignisOhneReaktionTyp {
        
        private AAAbsageGrundTyp absagegrundField;
        
        private AnmeldedatenAGHTyp anmeldedatenField;
        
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
    public partial class AGHAustrittVorzeitigVonJCTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp foerderdauerbisherField;
        
        private DatumTyp austrittsdatumField;
        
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
    public partial class AGHZusageAATyp : EreignisOhneReaktionTyp {
        
        private AnmeldedatenAGHTyp anmeldedatenField;
        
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

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AblehnungTyp : EreignisMitReaktionTyp {
        
        private string begruendungField;
        
        private EreignisTyp ereignisField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        /// <remarks/>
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
    public class AenderungAnsprechpartnerBATyp : EreignisOhneReaktionTyp {
        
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
    public class AenderungTeilnehmerdatenTyp : EreignisOhneReaktionTyp {
        
        private TeilnehmerdatenTyp teilnehmerdatenField;
        
        private KontaktTyp ansprechpartnerbaField;
        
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
    public class AnmeldungABHTyp : AnmeldungBeiTraegerTyp {
        
        private ABHDatenTyp abhdatenField;
        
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
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldungBAETyp : AnmeldungBeiTraegerTyp {
        
        private BAEDatenTyp baedatenField;
        
        private BerufsbezeichnungTyp berufsbezeichnungField;
        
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

    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AnmeldungKontaktTyp : EreignisMitReaktionTyp {
        
        private KundeKontaktdatenTyp kundendatenField;
        
        private KontaktTyp ansprechpartnerbaField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KundeKontaktdatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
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
    public class AnmeldungREHATyp : AnmeldungBeiTraegerTyp {
        
        private BAEDatenTyp rehadatenField;
        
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
    public class AsAAufforderungBegleitungsstundenTyp : BegleitungsstundenTyp {
        
        private TnBegleitungsstundenTyp[] teilnehmerField;
        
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

    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AsAMeldungBegleitungsstundenTyp : EreignisMitReaktionTyp {
        
        private string cosachidField;
        
        private string mnjahrField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatvonField;
        
        private BegleitungsstundenMonatTyp begleitungsmonatbisField;
        
        private UnterstuetzungsElementTyp begleitungselementField;
        
        private string begleitungsstundenmonatField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string mnjahr {
            get {
                return this.mnjahrField;
            }
            set {
                this.mnjahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public BegleitungsstundenMonatTyp begleitungsmonatvon {
            get {
                return this.begleitungsmonatvonField;
            }
            set {
                this.begleitungsmonatvonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public BegleitungsstundenMonatTyp begleitungsmonatbis {
            get {
                return this.begleitungsmonatbisField;
            }
            set {
                this.begleitungsmonatbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public UnterstuetzungsElementTyp begleitungselement {
            get {
                return this.begleitungselementField;
            }
            set {
                this.begleitungselementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order = 5)]
        public string begleitungsstundenmonat {
            get {
                return this.begleitungsstundenmonatField;
            }
            set {
                this.begleitungsstundenmonatField = value;
            }
        }
    }

    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public partial class AsAMitteilungAenderungStundenanzahlTyp : EreignisMitReaktionTyp {
        
        private string stuetzfoerderunterrichtmnjahrField;
        
        private AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierungField;
        
        private bool stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahlField;
        
        private string stabilisierungberufmnjahrField;
        
        private AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierungField;
        
        private bool stabilisierungberufaufstockungreduzierungFieldSpecified;
        
        private VorkommaNachkommaTyp stabilisierungberufstundenanzahlField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string stuetzfoerderunterrichtmnjahr {
            get {
                return this.stuetzfoerderunterrichtmnjahrField;
            }
            set {
                this.stuetzfoerderunterrichtmnjahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public AufstockungReduzierungTyp stuetzfoerderunterrichtaufstockungreduzierung {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungField;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stuetzfoerderunterrichtaufstockungreduzierungSpecified {
            get {
                return this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stuetzfoerderunterrichtaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public VorkommaNachkommaTyp stuetzfoerderunterrichtstundenanzahl {
            get {
                return this.stuetzfoerderunterrichtstundenanzahlField;
            }
            set {
                this.stuetzfoerderunterrichtstundenanzahlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string stabilisierungberufmnjahr {
            get {
                return this.stabilisierungberufmnjahrField;
            }
            set {
                this.stabilisierungberufmnjahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public AufstockungReduzierungTyp stabilisierungberufaufstockungreduzierung {
            get {
                return this.stabilisierungberufaufstockungreduzierungField;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stabilisierungberufaufstockungreduzierungSpecified {
            get {
                return this.stabilisierungberufaufstockungreduzierungFieldSpecified;
            }
            set {
                this.stabilisierungberufaufstockungreduzierungFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public VorkommaNachkommaTyp stabilisierungberufstundenanzahl {
            get {
                return this.stabilisierungberufstundenanzahlField;
            }
            set {
                this.stabilisierungberufstundenanzahlField = value;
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
    }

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
    public partial class EintrittTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp beginnField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp beginn {
            get {
                return this.beginnField;
            }
            set {
                this.beginnField = value;
            }
        }
    }

    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    public abstract partial class FeststellungFoerderbedarfABHTyp : FeststellungFoerderbedarfTyp {
        
        private ABHDatenTyp abhdatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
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
    public class MitteilungAufstockungPlatzkapazitaetTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp fuerzeitraumvonbisField;
        
        private string gesamtanzahlneuField;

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
    public class NichtantrittTyp : EreignisOhneReaktionTyp {
        
        private NichtantrittGrundTyp grundField;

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
    public class SVAnmeldungTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp abField;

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
    public class WochenFehlzeitTyp : EreignisOhneReaktionTyp {
        
        private FehlzeitKalenderwochenTyp wocheField;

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
}
