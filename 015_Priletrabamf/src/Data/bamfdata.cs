#pragma warning disable 1591

namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbschlussAuskunft/1.0")]
    public class AbschlussAuskunft {
        
        private SprachtestergebnisAuskunft[] sprachtestField;
        
        private NachweisB1Auskunft[] b1NachweisField;
        
        private OKurstestergebnisAuskunft[] oKurstestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sprachtest", Order=0)]
        public SprachtestergebnisAuskunft[] sprachtest {
            get {
                return this.sprachtestField;
            }
            set {
                this.sprachtestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("b1Nachweis", Order=1)]
        public NachweisB1Auskunft[] b1Nachweis {
            get {
                return this.b1NachweisField;
            }
            set {
                this.b1NachweisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("oKurstest", Order=2)]
        public OKurstestergebnisAuskunft[] oKurstest {
            get {
                return this.oKurstestField;
            }
            set {
                this.oKurstestField = value;
            }
        }
    }
    
    /// <remarks/>
    public class Adresse {
        
        private string strasseField;
        
        private string hausnummerField;
        
        private string postfachField;
        
        private string careOfField;
        
        private string plzField;
        
        private string ortField;
        
        private string adresszusatzField;
        
        private string bundeslandField;
        
        private Staat staatField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string postfach {
            get {
                return this.postfachField;
            }
            set {
                this.postfachField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string careOf {
            get {
                return this.careOfField;
            }
            set {
                this.careOfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string adresszusatz {
            get {
                return this.adresszusatzField;
            }
            set {
                this.adresszusatzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string bundesland {
            get {
                return this.bundeslandField;
            }
            set {
                this.bundeslandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public Staat staat {
            get {
                return this.staatField;
            }
            set {
                this.staatField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/AdresseAuskunft/1.0")]
    public class AdresseAuskunft {
        
        private string bevollmaechtigterField;
        
        private string strasseField;
        
        private string hausnummerField;
        
        private string postfachField;
        
        private string careOfField;
        
        private string plzField;
        
        private string ortField;
        
        private string adresszusatzField;
        
        private string bundeslandField;
        
        private Staat staatField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bevollmaechtigter {
            get {
                return this.bevollmaechtigterField;
            }
            set {
                this.bevollmaechtigterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string hausnummer {
            get {
                return this.hausnummerField;
            }
            set {
                this.hausnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string postfach {
            get {
                return this.postfachField;
            }
            set {
                this.postfachField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string careOf {
            get {
                return this.careOfField;
            }
            set {
                this.careOfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string adresszusatz {
            get {
                return this.adresszusatzField;
            }
            set {
                this.adresszusatzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string bundesland {
            get {
                return this.bundeslandField;
            }
            set {
                this.bundeslandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public Staat staat {
            get {
                return this.staatField;
            }
            set {
                this.staatField = value;
            }
        }
    }
    
    /// <remarks/>
    public class BehördeAuskunft {
        
        private string artField;
        
        private string kennungField;
        
        private string bezeichnungField;
        
        private AdresseAuskunft anschriftField;
        
        private KontaktAuskunft[] kontaktField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AdresseAuskunft anschrift {
            get {
                return this.anschriftField;
            }
            set {
                this.anschriftField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kontakt", Order=4)]
        public KontaktAuskunft[] kontakt {
            get {
                return this.kontaktField;
            }
            set {
                this.kontaktField = value;
            }
        }
    }
    
    /// <remarks/>
    public class Einstufungstest {
        
        private KursträgerIdentifikation traegerField;
        
        private System.DateTime testdatumField;
        
        private string empfohleneKursartField;
        
        private string empfohlenerKursabschnittField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursträgerIdentifikation traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime testdatum {
            get {
                return this.testdatumField;
            }
            set {
                this.testdatumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string empfohleneKursart {
            get {
                return this.empfohleneKursartField;
            }
            set {
                this.empfohleneKursartField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string empfohlenerKursabschnitt {
            get {
                return this.empfohlenerKursabschnittField;
            }
            set {
                this.empfohlenerKursabschnittField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/EinstufungstestAuskunft/1.0")]
    public class EinstufungstestAuskunft {
        
        private KursträgerAuskunft traegerField;
        
        private System.DateTime testdatumField;
        
        private string empfohleneKursartField;
        
        private string empfohlenerKursabschnittField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursträgerAuskunft traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime testdatum {
            get {
                return this.testdatumField;
            }
            set {
                this.testdatumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string empfohleneKursart {
            get {
                return this.empfohleneKursartField;
            }
            set {
                this.empfohleneKursartField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string empfohlenerKursabschnitt
        {
            get
            {
                return this.empfohlenerKursabschnittField;
            }
            set
            {
                this.empfohlenerKursabschnittField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/FruehererName/1.0")]
    public class FrühererName {
        
        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    public class KontaktAuskunft {
        
        private string artField;
        
        private string informationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KontingentAuskunft/1.0")]
    public class KontingentAuskunft {
        
        private int sprachstundenVerfuegbarErstverfahrenField;
        
        private bool sprachstundenVerfuegbarErstverfahrenFieldSpecified;
        
        private int sprachstundenVerbrauchtErstverfahrenField;
        
        private bool sprachstundenVerbrauchtErstverfahrenFieldSpecified;
        
        private int sprachstundenVerfuegbarWhVerfahrenField;
        
        private bool sprachstundenVerfuegbarWhVerfahrenFieldSpecified;
        
        private int sprachstundenVerbrauchtWhVerfahrenField;
        
        private bool sprachstundenVerbrauchtWhVerfahrenFieldSpecified;
        
        private bool oKursStundenVerbrauchtField;
        
        private bool oKursStundenVerbrauchtFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int sprachstundenVerfuegbarErstverfahren {
            get {
                return this.sprachstundenVerfuegbarErstverfahrenField;
            }
            set {
                this.sprachstundenVerfuegbarErstverfahrenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerfuegbarErstverfahrenSpecified {
            get {
                return this.sprachstundenVerfuegbarErstverfahrenFieldSpecified;
            }
            set {
                this.sprachstundenVerfuegbarErstverfahrenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int sprachstundenVerbrauchtErstverfahren {
            get {
                return this.sprachstundenVerbrauchtErstverfahrenField;
            }
            set {
                this.sprachstundenVerbrauchtErstverfahrenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerbrauchtErstverfahrenSpecified {
            get {
                return this.sprachstundenVerbrauchtErstverfahrenFieldSpecified;
            }
            set {
                this.sprachstundenVerbrauchtErstverfahrenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int sprachstundenVerfuegbarWhVerfahren {
            get {
                return this.sprachstundenVerfuegbarWhVerfahrenField;
            }
            set {
                this.sprachstundenVerfuegbarWhVerfahrenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerfuegbarWhVerfahrenSpecified {
            get {
                return this.sprachstundenVerfuegbarWhVerfahrenFieldSpecified;
            }
            set {
                this.sprachstundenVerfuegbarWhVerfahrenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int sprachstundenVerbrauchtWhVerfahren {
            get {
                return this.sprachstundenVerbrauchtWhVerfahrenField;
            }
            set {
                this.sprachstundenVerbrauchtWhVerfahrenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerbrauchtWhVerfahrenSpecified {
            get {
                return this.sprachstundenVerbrauchtWhVerfahrenFieldSpecified;
            }
            set {
                this.sprachstundenVerbrauchtWhVerfahrenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool oKursStundenVerbraucht {
            get {
                return this.oKursStundenVerbrauchtField;
            }
            set {
                this.oKursStundenVerbrauchtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oKursStundenVerbrauchtSpecified {
            get {
                return this.oKursStundenVerbrauchtFieldSpecified;
            }
            set {
                this.oKursStundenVerbrauchtFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittBesuchAuskunft/1.0")]
    public class KursabschnittBesuchAuskunft {
        
        private string kursabschnittField;
        
        private System.DateTime kursabschnittBeginnField;
        
        private System.DateTime kursabschnittEndeField;
        
        private bool kursabschnittEndeFieldSpecified;

        private bool abgerechnetField;
        
        private int stundenAnwesendField;
        
        private bool stundenAnwesendFieldSpecified;
        
        private int fehlstundenEntschuldigtField;
        
        private bool fehlstundenEntschuldigtFieldSpecified;
        
        private int fehlstundenUnentschuldigtField;
        
        private bool fehlstundenUnentschuldigtFieldSpecified;
        
        private string fehlstundenWechselField;
        
        private bool fehlstundenWechselFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursabschnitt {
            get {
                return this.kursabschnittField;
            }
            set {
                this.kursabschnittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
        public System.DateTime kursabschnittBeginn {
            get {
                return this.kursabschnittBeginnField;
            }
            set {
                this.kursabschnittBeginnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime kursabschnittEnde {
            get {
                return this.kursabschnittEndeField;
            }
            set {
                this.kursabschnittEndeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kursabschnittEndeSpecified {
            get {
                return this.kursabschnittEndeFieldSpecified;
            }
            set {
                this.kursabschnittEndeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool abgerechnet {
            get {
                return this.abgerechnetField;
            }
            set {
                this.abgerechnetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int stundenAnwesend {
            get {
                return this.stundenAnwesendField;
            }
            set {
                this.stundenAnwesendField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stundenAnwesendSpecified {
            get {
                return this.stundenAnwesendFieldSpecified;
            }
            set {
                this.stundenAnwesendFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int fehlstundenEntschuldigt {
            get {
                return this.fehlstundenEntschuldigtField;
            }
            set {
                this.fehlstundenEntschuldigtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenEntschuldigtSpecified {
            get {
                return this.fehlstundenEntschuldigtFieldSpecified;
            }
            set {
                this.fehlstundenEntschuldigtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int fehlstundenUnentschuldigt {
            get {
                return this.fehlstundenUnentschuldigtField;
            }
            set {
                this.fehlstundenUnentschuldigtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenUnentschuldigtSpecified {
            get {
                return this.fehlstundenUnentschuldigtFieldSpecified;
            }
            set {
                this.fehlstundenUnentschuldigtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string fehlstundenWechsel {
            get {
                return this.fehlstundenWechselField;
            }
            set {
                this.fehlstundenWechselField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenWechselSpecified {
            get {
                return this.fehlstundenWechselFieldSpecified;
            }
            set {
                this.fehlstundenWechselFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool abrechnungKostenbefreit {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool abrechnungKostenbefreitSpecified {
            get;
            set;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Kursbeginn))]
    public class Kursabschnittsbeginn {
        
        private KursVerlauf kursdurchfuehrungField;
        
        private KursortÄnderung[] kursortAenderungenField;
        
        private Abschnitt aktuellerKursabschnittField;
        
        private LehrkraftIdentifikation[] kursleiterField;
        
        private LehrmittelIdentifikation[] lehrmittelField;
        
        private int gesamteAnzahlTNField;
        
        private string vorzeitigesKursendeField;
        
        private Exkursion[] exkursionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KursVerlauf kursdurchfuehrung {
            get {
                return this.kursdurchfuehrungField;
            }
            set {
                this.kursdurchfuehrungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kursortAenderungen", Order=1)]
        public KursortÄnderung[] kursortAenderungen {
            get {
                return this.kursortAenderungenField;
            }
            set {
                this.kursortAenderungenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Abschnitt aktuellerKursabschnitt {
            get {
                return this.aktuellerKursabschnittField;
            }
            set {
                this.aktuellerKursabschnittField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kursleiter", Order=3)]
        public LehrkraftIdentifikation[] kursleiter {
            get {
                return this.kursleiterField;
            }
            set {
                this.kursleiterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lehrmittel", Order=4)]
        public LehrmittelIdentifikation[] lehrmittel {
            get {
                return this.lehrmittelField;
            }
            set {
                this.lehrmittelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int gesamteAnzahlTN {
            get {
                return this.gesamteAnzahlTNField;
            }
            set {
                this.gesamteAnzahlTNField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string vorzeitigesKursende {
            get {
                return this.vorzeitigesKursendeField;
            }
            set {
                this.vorzeitigesKursendeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("exkursion", Order=7)]
        public Exkursion[] exkursion {
            get {
                return this.exkursionField;
            }
            set {
                this.exkursionField = value;
            }
        }
    }
}
#pragma warning restore 1591
