namespace Priletra.emaw.Core.emaw214 {
    using System;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHTeilnehmerAbrechnungTyp : TnAbrechnungBasisTyp {
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenmonatlichField;
        
        private AGHTeilnehmerTageTyp tntField;
        
        private string teilnehmerplatz_anerkanntField;
        
        private VorkommaNachkommaTyp fahrkostenmonatlichField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHTeilnehmerTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string teilnehmerplatz_anerkannt {
            get {
                return this.teilnehmerplatz_anerkanntField;
            }
            set {
                this.teilnehmerplatz_anerkanntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TnAbrechnungKorrekturTyp : TnAbrechnungBasisTyp {
        private KorrekturDatumTyp eintrittField;
        
        private KorrekturDatumTyp austrittField;
        
        private KorrekturVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private KorrekturTeilnahmeTageTyp tntField;
        
        private KorrekturVorkommaNachkommaTyp fahrkostenmonatlichField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KorrekturDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KorrekturDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KorrekturVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KorrekturTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KorrekturVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TnAbrechnungBeanstandungTyp : TnAbrechnungBasisTyp {
        private BeanstandungDatumTyp eintrittField;
        
        private BeanstandungDatumTyp austrittField;
        
        private BeanstandungVorkommaNachkommaTyp tnstundenmonatlichField;
        
        private BeanstandungTeilnahmeTageTyp tntField;
        
        private BeanstandungVorkommaNachkommaTyp fahrkostenmonatlichField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BeanstandungDatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public BeanstandungDatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BeanstandungVorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BeanstandungTeilnahmeTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public BeanstandungVorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TnAbrechnungTyp : TnAbrechnungBasisTyp {
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenmonatlichField;
        
        private TnTageTyp tntField;
        
        private VorkommaNachkommaTyp fahrkostenmonatlichField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp tnstundenmonatlich {
            get {
                return this.tnstundenmonatlichField;
            }
            set {
                this.tnstundenmonatlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public TnTageTyp tnt {
            get {
                return this.tntField;
            }
            set {
                this.tntField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp fahrkostenmonatlich {
            get {
                return this.fahrkostenmonatlichField;
            }
            set {
                this.fahrkostenmonatlichField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AGHTeilnehmerAnforderungAbrechnungTyp : TnAbrechnungBasisTyp {
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenwoechentlichField;
        
        private string kalendertageField;
        
        private VorkommaNachkommaTyp maeprostundeField;
        
        private VorkommaNachkommaTyp fahrkostenindividuellField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp tnstundenwoechentlich {
            get {
                return this.tnstundenwoechentlichField;
            }
            set {
                this.tnstundenwoechentlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string kalendertage {
            get {
                return this.kalendertageField;
            }
            set {
                this.kalendertageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp maeprostunde {
            get {
                return this.maeprostundeField;
            }
            set {
                this.maeprostundeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp fahrkostenindividuell {
            get {
                return this.fahrkostenindividuellField;
            }
            set {
                this.fahrkostenindividuellField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TnAnforderungAbrechnungTyp : TnAbrechnungBasisTyp {
        private DatumTyp eintrittField;
        
        private DatumTyp austrittField;
        
        private VorkommaNachkommaTyp tnstundenwoechentlichField;
        
        private string tntageField;
        
        private VorkommaNachkommaTyp maeprostundeField;
        
        private VorkommaNachkommaTyp fahrkostenindividuellField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumTyp eintritt {
            get {
                return this.eintrittField;
            }
            set {
                this.eintrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumTyp austritt {
            get {
                return this.austrittField;
            }
            set {
                this.austrittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public VorkommaNachkommaTyp tnstundenwoechentlich {
            get {
                return this.tnstundenwoechentlichField;
            }
            set {
                this.tnstundenwoechentlichField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string tntage {
            get {
                return this.tntageField;
            }
            set {
                this.tntageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp maeprostunde {
            get {
                return this.maeprostundeField;
            }
            set {
                this.maeprostundeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public VorkommaNachkommaTyp fahrkostenindividuell {
            get {
                return this.fahrkostenindividuellField;
            }
            set {
                this.fahrkostenindividuellField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UhrzeitTyp {
        
        private string stundeField;
        
        private string minuteField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string stunde {
            get {
                return this.stundeField;
            }
            set {
                this.stundeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string minute {
            get {
                return this.minuteField;
            }
            set {
                this.minuteField = value;
            }
        }
        
        public UhrzeitTyp() {
        }

        public UhrzeitTyp(UhrzeitTyp Zeit)
        {
            stunde = Zeit.stunde;
            minute = Zeit.minute;
        }

        public UhrzeitTyp(System.DateTime Zeit)
        {
            stunde = Zeit.ToString("HH");
            minute = Zeit.ToString("mm");
        }


        public override string ToString()
        {
            return stunde + ":" + int.Parse(minute).ToString("00") + " Uhr";
        }

        public System.DateTime ToDate()
        {
            return new System.DateTime(2000, 1, 1, int.Parse(stunde), int.Parse(minute), 0);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class ZeitbereichTyp {
        
        private UhrzeitTyp zeitvonField;
        
        private UhrzeitTyp zeitbisField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UhrzeitTyp zeitvon {
            get {
                return this.zeitvonField;
            }
            set {
                this.zeitvonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public UhrzeitTyp zeitbis {
            get {
                return this.zeitbisField;
            }
            set {
                this.zeitbisField = value;
            }
        }
        
        public ZeitbereichTyp()
        {
        }

        public ZeitbereichTyp(ZeitbereichTyp Bereich)
        {
            zeitvon = new UhrzeitTyp(Bereich.zeitvon);
            zeitbis = new UhrzeitTyp(Bereich.zeitbis);
        }

        public ZeitbereichTyp(System.DateTime From, System.DateTime To)
        {
            zeitvon = new UhrzeitTyp(From);
            zeitbis = new UhrzeitTyp(To);
        }

        public override string ToString()
        {
            return zeitvon.ToDate().ToShortTimeString() + "-" + zeitbis.ToDate().ToShortTimeString() + " Uhr";
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class DurchfuehrendeStelleTyp {
        
        private ArtDurchfuehrendeStelleTyp ausgeuebtbeiField;
        
        private string bezeichnungField;
        
        private AdresseTyp adresseField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ArtDurchfuehrendeStelleTyp ausgeuebtbei {
            get {
                return this.ausgeuebtbeiField;
            }
            set {
                this.ausgeuebtbeiField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class EinsatzTyp {
        
        private BerufsbezeichnungTyp berufsbezeichnungField;
        
        private DatumsbereichTyp dkzzeitraumField;
        
        private DurchfuehrendeStelleTyp einsatzstelleField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BerufsbezeichnungTyp berufsbezeichnung {
            get {
                return this.berufsbezeichnungField;
            }
            set {
                this.berufsbezeichnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DatumsbereichTyp dkzzeitraum {
            get {
                return this.dkzzeitraumField;
            }
            set {
                this.dkzzeitraumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public DurchfuehrendeStelleTyp einsatzstelle {
            get {
                return this.einsatzstelleField;
            }
            set {
                this.einsatzstelleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BerufsbezeichnungTyp {
        
        private string dkzField;
        
        private string berufField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string dkz {
            get {
                return this.dkzField;
            }
            set {
                this.dkzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beruf {
            get {
                return this.berufField;
            }
            set {
                this.berufField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KundendatenAGHTyp {
        
        private GeburtsDatumTyp geburtsdatumField;
        
        private AdresseTyp adresseField;
        
        private BetreuerdatenTyp betreuerdatenField;
        
        private EinsatzTyp teilnahmeField;
        
        private VorkommaNachkommaTyp individuellewochenstundenField;
        
        private KundeZeitverteilungTyp zeitverteilungField;
        
        private ArbeitszeitFormTyp arbeitszeitformField;
        
        private bool arbeitszeitformFieldSpecified;
        
        private ZeitbereichTyp regelmaessigearbeitszeitField;
        
        private WochentagTyp[] regelmaessigearbeitstageField;
        
        private VorkommaNachkommaTyp individuellemaeField;
        
        private VorkommaNachkommaTyp individuellefahrkostenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AdresseTyp adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BetreuerdatenTyp betreuerdaten {
            get {
                return this.betreuerdatenField;
            }
            set {
                this.betreuerdatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public EinsatzTyp teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp individuellewochenstunden {
            get {
                return this.individuellewochenstundenField;
            }
            set {
                this.individuellewochenstundenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public KundeZeitverteilungTyp zeitverteilung {
            get {
                return this.zeitverteilungField;
            }
            set {
                this.zeitverteilungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ArbeitszeitFormTyp arbeitszeitform {
            get {
                return this.arbeitszeitformField;
            }
            set {
                this.arbeitszeitformField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool arbeitszeitformSpecified {
            get {
                return this.arbeitszeitformFieldSpecified;
            }
            set {
                this.arbeitszeitformFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ZeitbereichTyp regelmaessigearbeitszeit {
            get {
                return this.regelmaessigearbeitszeitField;
            }
            set {
                this.regelmaessigearbeitszeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("arbeitstag", IsNullable=false)]
        public WochentagTyp[] regelmaessigearbeitstage {
            get {
                return this.regelmaessigearbeitstageField;
            }
            set {
                this.regelmaessigearbeitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkommaTyp individuellemae {
            get {
                return this.individuellemaeField;
            }
            set {
                this.individuellemaeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public VorkommaNachkommaTyp individuellefahrkosten {
            get {
                return this.individuellefahrkostenField;
            }
            set {
                this.individuellefahrkostenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AnmeldedatenAGHTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private KundendatenAGHTyp kundendatenField;
        
        private AGHKontaktTyp kontaktagtraegerteamField;
        
        private AGHKontaktTyp kontaktbetreuerteamField;
        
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
        public KundendatenAGHTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AGHKontaktTyp kontaktagtraegerteam {
            get {
                return this.kontaktagtraegerteamField;
            }
            set {
                this.kontaktagtraegerteamField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
    public class KontaktOptionalTyp {
        
        private AnredeTyp anredeField;
        
        private bool anredeFieldSpecified;
        
        private string nameField;
        
        private string vornameField;
        
        private KommunikationswegeTyp kommunikationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnredeTyp anrede {
            get {
                return this.anredeField;
            }
            set {
                this.anredeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anredeSpecified {
            get {
                return this.anredeFieldSpecified;
            }
            set {
                this.anredeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public KommunikationswegeTyp kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class BegleitungsstundenMonatTyp {
        private string monatField;
        
        private string jahrField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class VorkommaNachkomma025SchritteTyp {
        private string vorkommaField;
        
        private string nachkommaField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string vorkomma {
            get {
                return this.vorkommaField;
            }
            set {
                this.vorkommaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string nachkomma {
            get {
                return this.nachkommaField;
            }
            set {
                this.nachkommaField = value;
            }
        }

        public VorkommaNachkomma025SchritteTyp()
        {
        }

        public VorkommaNachkomma025SchritteTyp(VorkommaNachkomma025SchritteTyp Value)
        {
            vorkomma = Value.vorkomma;
            nachkomma = Value.nachkomma;
        }

        public VorkommaNachkomma025SchritteTyp(decimal Value)
        {
            Value = decimal.Round(Value, 2);
            vorkomma = Math.Max(0, decimal.Floor(Value)).ToString();
            nachkomma = Math.Max(0, decimal.Floor(Value * 100 % 100)).ToString("00");
        }

        public VorkommaNachkomma025SchritteTyp(double Value)
        {
            Value = Math.Round(Value, 2);
            vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
            nachkomma = Math.Max(0, Math.Round(Value * 100) % 100).ToString("00");
        }

        public override string ToString()
        {
            return vorkomma + "," + (nachkomma.Length == 0 ? "00" :
                nachkomma.Length == 1 ? "0" + nachkomma : nachkomma);
        }

        public decimal ToDecimal()
        {
            return decimal.Parse(ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class TnBegleitungsstundenTyp {
        
        private string lfdnrField;
        
        private string kundennummerField;
        
        private string cosachidField;
        
        private string nameField;
        
        private string vornameField;
        
        private GeburtsDatumTyp geburtsdatumField;
        
        private VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterrichtField;
        
        private VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildungField;
        
        private VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungField;
        
        private VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomagField;
        
        private VorkommaNachkomma025SchritteTyp davonsozpaedbegleitungField;
        
        private VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomagField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string lfdnr {
            get {
                return this.lfdnrField;
            }
            set {
                this.lfdnrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public GeburtsDatumTyp geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterricht {
            get {
                return this.teilnahmeanstuetzufoerderunterrichtField;
            }
            set {
                this.teilnahmeanstuetzufoerderunterrichtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildung {
            get {
                return this.stabilisierungbetrieblberufsausbildungField;
            }
            set {
                this.stabilisierungbetrieblberufsausbildungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public VorkommaNachkomma025SchritteTyp davonausbildungsbegleitung {
            get {
                return this.davonausbildungsbegleitungField;
            }
            set {
                this.davonausbildungsbegleitungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomag {
            get {
                return this.ausbildungsbegleitungvomagField;
            }
            set {
                this.ausbildungsbegleitungvomagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public VorkommaNachkomma025SchritteTyp davonsozpaedbegleitung {
            get {
                return this.davonsozpaedbegleitungField;
            }
            set {
                this.davonsozpaedbegleitungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomag {
            get {
                return this.sozpaedbegleitungvomagField;
            }
            set {
                this.sozpaedbegleitungvomagField = value;
            }
        }
    }
}
