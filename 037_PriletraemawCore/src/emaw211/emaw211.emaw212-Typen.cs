// Written for this project: the event classes of 2.12 that 053's 2.11 import (WizardData, EmawWizard) reads
// but emaw211 lacks, copied from emaw212 so that they refer to emaw211's own types.
namespace Priletra.emaw.Core.emaw211
{
[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHAblehnungAustrittTyp : EreignisOhneReaktionTyp {
    
    private AustrittAblehnungAGHTyp begruendungField;
    
    private EreignisTyp ereignisField;
    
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

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHAblehnungTyp : EreignisOhneReaktionTyp {
    
    private EreignisTyp ereignisField;
    
    private AGHAblehnungGrundTyp begruendungField;
    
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
    public partial class AGHAnforderungMassnahmeberichtTyp : EreignisMitReaktionTyp {
        
        private AGHBerichtTyp berichttypField;
        
        private DatumTyp terminbisField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AGHBerichtTyp berichttyp {
            get {
                return this.berichttypField;
            }
            set {
                this.berichttypField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp terminbis {
            get {
                return this.terminbisField;
            }
            set {
                this.terminbisField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAnmeldungTyp : EreignisMitReaktionTyp {
        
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

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHBestaetigungAustrittTyp : EreignisOhneReaktionTyp {
    
    private EreignisTyp ereignisField;
    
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

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class AGHBestaetigungTyp : EreignisOhneReaktionTyp {
    
    private EreignisTyp ereignisField;
    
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
    public partial class AGHNichtantrittVonTraegerTyp : EreignisMitReaktionTyp {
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
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AnwesenheitMonat28Oder29Typ
        {
        private AnwesenheitTagTyp[] tagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tag", Order = 0)]
        public AnwesenheitTagTyp[] tag
            {
            get
                {
                return this.tagField;
                }
            set
                {
                this.tagField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AnwesenheitMonat30Typ
        {
        private AnwesenheitTagTyp[] tagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tag", Order = 0)]
        public AnwesenheitTagTyp[] tag
            {
            get
                {
                return this.tagField;
                }
            set
                {
                this.tagField = value;
                }
            }
        }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AnwesenheitMonat31Typ
        {
        private AnwesenheitTagTyp[] tagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tag", Order = 0)]
        public AnwesenheitTagTyp[] tag
            {
            get
                {
                return this.tagField;
                }
            set
                {
                this.tagField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KorrekturTyp : EreignisOhneReaktionTyp {
        
        private EreignisTyp ereignisneuField;
        
        private EreignisTyp ereignisaltField;
        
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
    public partial class MitteilungTyp : EreignisOhneReaktionTyp {
        
        private string anlassField;
        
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

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class PhaseIAblehnungTyp : EreignismitBezugTyp {
    
    private string begruendungField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string begruendung {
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
    public partial class PhaseIVerlaengerungTyp : EreignisMitReaktionTyp {
        
        private PhaseIGrundTyp grundField;
        
        private System.DateTime bisField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PhaseIGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
            }
        }
    }

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
public class PhaseIZustimmungTyp : EreignismitBezugTyp {
    
    private string begruendungField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string begruendung {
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
    public partial class VerlaengerungTyp : EreignisMitReaktionTyp {
        
        private GrundTyp grundField;
        
        private DatumTyp bisField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp bis {
            get {
                return this.bisField;
            }
            set {
                this.bisField = value;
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class AnwesenheitTagTyp
        {
        private AnwesenheitAuspraegungTyp auspraegungField;

        private AbwesenheitGrundDetailTyp detailField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public AnwesenheitAuspraegungTyp auspraegung
            {
            get
                {
                return this.auspraegungField;
                }
            set
                {
                this.auspraegungField = value;
                }
            }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public AbwesenheitGrundDetailTyp detail
            {
            get
                {
                return this.detailField;
                }
            set
                {
                this.detailField = value;
                }
            }
        }
}
