namespace Raldero.bamf.inge.AbrechnungAbschnittMeldenService23 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbrechnungAbschnittMeldenSchema/2.3")]
    public class AbrechnungsrelevanteKursdatenUebermittelnInputMessage {
        
        private Transaktionssteuerung transaktionssteuerungField;
        
        private KursabschnittIdentifikation kursabschnittField;
        
        private KursabschnittAktualisierung kursabschnittAktualisierungField;
        
        private AbrechnungsrelevanteKursabschnittsdaten abrechnungsrelevanteKursabschnittsdatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung {
            get {
                return this.transaktionssteuerungField;
            }
            set {
                this.transaktionssteuerungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursabschnittIdentifikation kursabschnitt {
            get {
                return this.kursabschnittField;
            }
            set {
                this.kursabschnittField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KursabschnittAktualisierung kursabschnittAktualisierung {
            get {
                return this.kursabschnittAktualisierungField;
            }
            set {
                this.kursabschnittAktualisierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AbrechnungsrelevanteKursabschnittsdaten abrechnungsrelevanteKursabschnittsdaten {
            get {
                return this.abrechnungsrelevanteKursabschnittsdatenField;
            }
            set {
                this.abrechnungsrelevanteKursabschnittsdatenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionssteuerung/2.0")]
    public class Transaktionssteuerung {
        
        private string herstellerField;
        
        private string produktField;
        
        private string versionField;
        
        private string benutzerField;
        
        private string mandantField;

        private string fortzusetzendeTransaktionField;
        
        private bool nurSynchronField;
        
        private bool nurSynchronFieldSpecified;
        
        private bool nurValidierenField;
        
        private bool nurValidierenFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string hersteller {
            get {
                return this.herstellerField;
            }
            set {
                this.herstellerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string produkt {
            get {
                return this.produktField;
            }
            set {
                this.produktField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string benutzer {
            get {
                return this.benutzerField;
            }
            set {
                this.benutzerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string mandant {
            get {
                return this.mandantField;
            }
            set {
                this.mandantField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string fortzusetzendeTransaktion {
            get {
                return this.fortzusetzendeTransaktionField;
            }
            set {
                this.fortzusetzendeTransaktionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool nurSynchron {
            get {
                return this.nurSynchronField;
            }
            set {
                this.nurSynchronField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronSpecified {
            get {
                return this.nurSynchronFieldSpecified;
            }
            set {
                this.nurSynchronFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool nurValidieren {
            get {
                return this.nurValidierenField;
            }
            set {
                this.nurValidierenField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenSpecified {
            get {
                return this.nurValidierenFieldSpecified;
            }
            set {
                this.nurValidierenFieldSpecified = value;
            }
        }
    }
    
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Meldung/2.0")]
    public class Meldung {
        
        private string kennungField;
        
        private string meldungField;
        
        private string beschreibungField;
        
        private long sequenzField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string meldung {
            get {
                return this.meldungField;
            }
            set {
                this.meldungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz {
            get {
                return this.sequenzField;
            }
            set {
                this.sequenzField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionsdaten/2.0")]
    public class Transaktionsdaten {
        
        private string kennungField;
        
        private Meldung[] meldungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung {
            get {
                return this.meldungField;
            }
            set {
                this.meldungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbrechnungAbschnittMeldenSchema/2.3")]
    public class AbrechnungsrelevanteKursdatenUebermittelnOutputMessage {
        
        private Transaktionsdaten transaktionsdatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionsdaten transaktionsdaten {
            get {
                return this.transaktionsdatenField;
            }
            set {
                this.transaktionsdatenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerIdentifikation/2.0")]
    public class TeilnehmerIdentifikation {
        
        private string aktenzeichenField;
        
        private string geburtsdatumField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen {
            get {
                return this.aktenzeichenField;
            }
            set {
                this.aktenzeichenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbrechnungsrelevanteTNDaten/2.3")]
    public class AbrechnungsrelevanteTNDaten {
        
        private TeilnehmerIdentifikation identifikationField;
        
        private string anwesenheitErsterTagField;

        private int anzahlUEUnentschuldigtFehlendField;
        
        private bool anzahlUEUnentschuldigtFehlendFieldSpecified;
        
        private int anzahlUEEntschuldigtFehlendField;
        
        private bool anzahlUEEntschuldigtFehlendFieldSpecified;
        
        private int anzahlUEFehlendParagraph14Absatz4Field;
        
        private bool anzahlUEFehlendParagraph14Absatz4FieldSpecified;
        
        private int anzahlTagePraesentOderEntschuldigtField;
        
        private bool anzahlTagePraesentOderEntschuldigtFieldSpecified;
        
        private System.DateTime datumEinstufungstestField;
        
        private bool datumEinstufungstestFieldSpecified;
        
        private System.DateTime datumAbschlusstestSpracheField;
        
        private bool datumAbschlusstestSpracheFieldSpecified;
        
        private System.DateTime datumAbschlusstestOrientierungskursField;
        
        private bool datumAbschlusstestOrientierungskursFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TeilnehmerIdentifikation identifikation {
            get {
                return this.identifikationField;
            }
            set {
                this.identifikationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string anwesenheitErsterTag {
            get {
                return this.anwesenheitErsterTagField;
            }
            set {
                this.anwesenheitErsterTagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int anzahlUEUnentschuldigtFehlend {
            get {
                return this.anzahlUEUnentschuldigtFehlendField;
            }
            set {
                this.anzahlUEUnentschuldigtFehlendField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlUEUnentschuldigtFehlendSpecified {
            get {
                return this.anzahlUEUnentschuldigtFehlendFieldSpecified;
            }
            set {
                this.anzahlUEUnentschuldigtFehlendFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int anzahlUEEntschuldigtFehlend {
            get {
                return this.anzahlUEEntschuldigtFehlendField;
            }
            set {
                this.anzahlUEEntschuldigtFehlendField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlUEEntschuldigtFehlendSpecified {
            get {
                return this.anzahlUEEntschuldigtFehlendFieldSpecified;
            }
            set {
                this.anzahlUEEntschuldigtFehlendFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int anzahlUEFehlendParagraph14Absatz4 {
            get {
                return this.anzahlUEFehlendParagraph14Absatz4Field;
            }
            set {
                this.anzahlUEFehlendParagraph14Absatz4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlUEFehlendParagraph14Absatz4Specified {
            get {
                return this.anzahlUEFehlendParagraph14Absatz4FieldSpecified;
            }
            set {
                this.anzahlUEFehlendParagraph14Absatz4FieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int anzahlTagePraesentOderEntschuldigt {
            get {
                return this.anzahlTagePraesentOderEntschuldigtField;
            }
            set {
                this.anzahlTagePraesentOderEntschuldigtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlTagePraesentOderEntschuldigtSpecified {
            get {
                return this.anzahlTagePraesentOderEntschuldigtFieldSpecified;
            }
            set {
                this.anzahlTagePraesentOderEntschuldigtFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=6)]
        public System.DateTime datumEinstufungstest {
            get {
                return this.datumEinstufungstestField;
            }
            set {
                this.datumEinstufungstestField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumEinstufungstestSpecified {
            get {
                return this.datumEinstufungstestFieldSpecified;
            }
            set {
                this.datumEinstufungstestFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=7)]
        public System.DateTime datumAbschlusstestSprache {
            get {
                return this.datumAbschlusstestSpracheField;
            }
            set {
                this.datumAbschlusstestSpracheField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumAbschlusstestSpracheSpecified {
            get {
                return this.datumAbschlusstestSpracheFieldSpecified;
            }
            set {
                this.datumAbschlusstestSpracheFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=8)]
        public System.DateTime datumAbschlusstestOrientierungskurs {
            get {
                return this.datumAbschlusstestOrientierungskursField;
            }
            set {
                this.datumAbschlusstestOrientierungskursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumAbschlusstestOrientierungskursSpecified {
            get {
                return this.datumAbschlusstestOrientierungskursFieldSpecified;
            }
            set {
                this.datumAbschlusstestOrientierungskursFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Sonderausgaben/2.3")]
    public class Sonderausgaben {
        
        private string artField;
        
        private string begruendungField;
        
        private decimal betragField;
        
        private bool betragFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal betrag {
            get {
                return this.betragField;
            }
            set {
                this.betragField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool betragSpecified {
            get {
                return this.betragFieldSpecified;
            }
            set {
                this.betragFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbrechnungsrelevanteKursabschnittsdaten/2.3")]
    public class AbrechnungsrelevanteKursabschnittsdaten {
        
        private decimal vergabeErstattungssatzField;
        
        private bool vergabeErstattungssatzFieldSpecified;
        
        private int anzahlUETeamteachingField;
        
        private bool anzahlUETeamteachingFieldSpecified;
        
        private int anzahlUETeamteachingPraxisphaseField;
        
        private bool anzahlUETeamteachingPraxisphaseFieldSpecified;
        
        private Sonderausgaben[] sonderausgabenField;
        
        private string anzahlKurstageProWocheField;
        
        private string ibanField;
        
        private AbrechnungsrelevanteTNDaten[] teilnehmendeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal vergabeErstattungssatz {
            get {
                return this.vergabeErstattungssatzField;
            }
            set {
                this.vergabeErstattungssatzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vergabeErstattungssatzSpecified {
            get {
                return this.vergabeErstattungssatzFieldSpecified;
            }
            set {
                this.vergabeErstattungssatzFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int anzahlUETeamteaching {
            get {
                return this.anzahlUETeamteachingField;
            }
            set {
                this.anzahlUETeamteachingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlUETeamteachingSpecified {
            get {
                return this.anzahlUETeamteachingFieldSpecified;
            }
            set {
                this.anzahlUETeamteachingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int anzahlUETeamteachingPraxisphase {
            get {
                return this.anzahlUETeamteachingPraxisphaseField;
            }
            set {
                this.anzahlUETeamteachingPraxisphaseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlUETeamteachingPraxisphaseSpecified {
            get {
                return this.anzahlUETeamteachingPraxisphaseFieldSpecified;
            }
            set {
                this.anzahlUETeamteachingPraxisphaseFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sonderausgaben", Order=3)]
        public Sonderausgaben[] sonderausgaben {
            get {
                return this.sonderausgabenField;
            }
            set {
                this.sonderausgabenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string anzahlKurstageProWoche {
            get {
                return this.anzahlKurstageProWocheField;
            }
            set {
                this.anzahlKurstageProWocheField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string iban {
            get {
                return this.ibanField;
            }
            set {
                this.ibanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmende", Order=6)]
        public AbrechnungsrelevanteTNDaten[] teilnehmende {
            get {
                return this.teilnehmendeField;
            }
            set {
                this.teilnehmendeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderung/2.0")]
    public class KursortAenderung {
        
        private System.DateTime gueltigAbField;
        
        private KursortIdentifikation kursortField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
        public System.DateTime gueltigAb {
            get {
                return this.gueltigAbField;
            }
            set {
                this.gueltigAbField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KursortIdentifikation kursort {
            get {
                return this.kursortField;
            }
            set {
                this.kursortField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortIdentifikation/2.0")]
    public class KursortIdentifikation {
        
        private string kennungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisierung/1.0")]
    public class KursabschnittAktualisierung {
        
        private string kursabschnittField;
        
        private System.DateTime kursabschnittEndeField;
        
        private KursortIdentifikation kursortField;
        
        private KursortAenderung[] kursortAenderungField;

        private string angabeKursformField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursabschnitt {
            get {
                return this.kursabschnittField;
            }
            set {
                this.kursabschnittField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime kursabschnittEnde {
            get {
                return this.kursabschnittEndeField;
            }
            set {
                this.kursabschnittEndeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public KursortIdentifikation kursort {
            get {
                return this.kursortField;
            }
            set {
                this.kursortField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("kursortAenderung", Order=3)]
        public KursortAenderung[] kursortAenderung {
            get {
                return this.kursortAenderungField;
            }
            set {
                this.kursortAenderungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string angabeKursform {
            get {
                return this.angabeKursformField;
            }
            set {
                this.angabeKursformField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursIdentifikation/2.0")]
    public class KursIdentifikation {
        
        private string kennungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittIdentifikation/1.0")]
    public class KursabschnittIdentifikation {
        
        private KursIdentifikation kursField;
        
        private System.DateTime beginnField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursIdentifikation kurs {
            get {
                return this.kursField;
            }
            set {
                this.kursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime beginn {
            get {
                return this.beginnField;
            }
            set {
                this.beginnField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AbrechnungAbschnittMelden_abrechnungAbschnittMeldenElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AbrechnungAbschnittMeldenSchema/2.3", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class abrechnungAbschnittMeldenRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbrechnungAbschnittMeldenSchema/2.3", Order=0)]
        public AbrechnungsrelevanteKursdatenUebermittelnInputMessage abrechnungAbschnitt;
        
        public abrechnungAbschnittMeldenRequest() {
        }
        
        public abrechnungAbschnittMeldenRequest(AbrechnungsrelevanteKursdatenUebermittelnInputMessage abrechnungAbschnitt) {
            this.abrechnungAbschnitt = abrechnungAbschnitt;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AbrechnungAbschnittMelden_abrechnungAbschnittMeldenResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/AbrechnungAbschnittMeldenSchema/2.3", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class abrechnungAbschnittMeldenResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbrechnungAbschnittMeldenSchema/2.3", Order=0)]
        public AbrechnungsrelevanteKursdatenUebermittelnOutputMessage result;
        
        public abrechnungAbschnittMeldenResponse() {
        }
        
        public abrechnungAbschnittMeldenResponse(AbrechnungsrelevanteKursdatenUebermittelnOutputMessage result) {
            this.result = result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    public class AbrechnungAbschnittMeldenClient : System.ServiceModel.ClientBase<AbrechnungAbschnittMelden>, AbrechnungAbschnittMelden {
        
        public AbrechnungAbschnittMeldenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        abrechnungAbschnittMeldenResponse AbrechnungAbschnittMelden.abrechnungAbschnittMelden(abrechnungAbschnittMeldenRequest request) {
            return base.Channel.abrechnungAbschnittMelden(request);
        }
        
        public AbrechnungsrelevanteKursdatenUebermittelnOutputMessage abrechnungAbschnittMelden(AbrechnungsrelevanteKursdatenUebermittelnInputMessage abrechnungAbschnitt) {
            abrechnungAbschnittMeldenRequest inValue = new abrechnungAbschnittMeldenRequest();
            inValue.abrechnungAbschnitt = abrechnungAbschnitt;
            abrechnungAbschnittMeldenResponse retVal = ((AbrechnungAbschnittMelden)(this)).abrechnungAbschnittMelden(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<abrechnungAbschnittMeldenResponse> AbrechnungAbschnittMelden.abrechnungAbschnittMeldenAsync(abrechnungAbschnittMeldenRequest request) {
            return base.Channel.abrechnungAbschnittMeldenAsync(request);
        }
        
        public System.Threading.Tasks.Task<abrechnungAbschnittMeldenResponse> abrechnungAbschnittMeldenAsync(AbrechnungsrelevanteKursdatenUebermittelnInputMessage abrechnungAbschnitt) {
            abrechnungAbschnittMeldenRequest inValue = new abrechnungAbschnittMeldenRequest();
            inValue.abrechnungAbschnitt = abrechnungAbschnitt;
            return ((AbrechnungAbschnittMelden)(this)).abrechnungAbschnittMeldenAsync(inValue);
        }

        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
    }
}

namespace Raldero.bamf.inge.OutputMessages {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursortAenderungenMeldenSchema/2.0")]
    public class KursortAenderungenMelden : OutputMessageBase {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public class Kursabschnitt : OutputMessageBase {

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursbeginnMeldenSchema/1.0")]
    public class KursbeginnMelden : OutputMessageBase {
    }

    public class AbrechnungAbschnittMelden : OutputMessageBase {
    }

    public class AnmeldungBeimTrägerErstverfahren : OutputMessageBase {
        private string bamfAktenzeichenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bamfAktenzeichen {
            get {
                return this.bamfAktenzeichenField;
            }
            set {
                this.bamfAktenzeichenField = value;
            }
        }
    }
    
    public class AnmeldungBeimTrägerWiederholerverfahren : OutputMessageBase {
        private string bamfAktenzeichenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bamfAktenzeichen {
            get {
                return this.bamfAktenzeichenField;
            }
            set {
                this.bamfAktenzeichenField = value;
            }
        }
    }

    public class Kursauskunft : OutputMessageBase {
        private Raldero.bamf.inge.Data.Kursplanung kursplanungField;
        
        private Raldero.bamf.inge.Data.Kursabschnittsbeginn kursabschnittsbeginnField;
        
        private Raldero.bamf.inge.Data.KursGesamtAuskunft kursDatenField;

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Raldero.bamf.inge.Data.Kursplanung kursplanung {
            get {
                return this.kursplanungField;
            }
            set {
                this.kursplanungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Raldero.bamf.inge.Data.Kursabschnittsbeginn kursabschnittsbeginn {
            get {
                return this.kursabschnittsbeginnField;
            }
            set {
                this.kursabschnittsbeginnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Raldero.bamf.inge.Data.KursGesamtAuskunft kursDaten {
            get {
                return this.kursDatenField;
            }
            set {
                this.kursDatenField = value;
            }
        }
    }
}
