// Proxy for the InGe web service TeilnehmerAuskunftService12, written from the calls its message class makes (the WSDL is not in the repo).
namespace Raldero.bamf.inge.TeilnehmerAuskunftService12
{
    /// <summary>
    /// Abschluss holds three arrays that XmlSerializer maps to runs of repeated sibling elements:
    /// all b1Nachweis elements first, then oKurstest, then sprachtest, following Orders 0 to 2. Two
    /// sprachtest elements in a reply give a two-item sprachtest array.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Abschluss
    {
        [System.Xml.Serialization.XmlElementAttribute("b1Nachweis", Order=0)]
        public B1Nachweis[] b1Nachweis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("oKurstest", Order=1)]
        public OKurstest[] oKurstest { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("sprachtest", Order=2)]
        public Sprachtest[] sprachtest { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class B1Nachweis
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ausweisnummer { get; set; }
        /// <summary>
        /// erfassungsdatum has no Specified companion, so it is always written and, if missing from
        /// a reply, keeps DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public global::System.DateTime erfassungsdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Traeger traeger { get; set; }
    }

    /// <summary>
    /// The three ergebnis strings may be absent on the wire, while the three decimal fertigkeit
    /// values are always written. A missing decimal element reads back as 0.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class DetailsDTZ
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ergebnisHoeren { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ergebnisSchreiben { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ergebnisSprechen { get; set; }
        /// <summary>
        /// Decimal values are written and parsed in invariant format with a dot separator, so 12.5
        /// travels as 12.5 whatever the current thread culture is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal fertigkeitHoeren { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal fertigkeitSchreiben { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal fertigkeitSprechen { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Einstufungstestdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string empfohleneKursart { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string empfohlenerKursabschnitt { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public global::System.DateTime testdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Traeger traeger { get; set; }
    }

    /// <summary>
    /// FehlstundenWechsel has no members, so it serializes as an empty element, and any child
    /// content the service sends inside it is skipped as unknown XML.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class FehlstundenWechsel
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class KontingentInfo
    {
        /// <summary>
        /// Every value in KontingentInfo has a Specified flag that reading sets only when the
        /// element was present. sprachstundenVerfuegbarErstverfahren = 0 with its flag false means
        /// the reply omitted it, while 0 with the flag true means the service sent 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool oKursStundenVerbraucht { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oKursStundenVerbrauchtSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int sprachstundenVerbrauchtErstverfahren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerbrauchtErstverfahrenSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int sprachstundenVerbrauchtWhVerfahren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerbrauchtWhVerfahrenSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int sprachstundenVerfuegbarErstverfahren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerfuegbarErstverfahrenSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int sprachstundenVerfuegbarWhVerfahren { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sprachstundenVerfuegbarWhVerfahrenSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class KursabschnittBesuch
    {
        /// <summary>
        /// abgerechnet has no Specified flag, so a reply without it reads as false, exactly like an
        /// explicit false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool abgerechnet { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool abrechnungKostenbefreit { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool abrechnungKostenbefreitSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int fehlstundenEntschuldigt { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenEntschuldigtSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int fehlstundenUnentschuldigt { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenUnentschuldigtSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public FehlstundenWechsel fehlstundenWechsel { get; set; }
        /// <summary>
        /// The Specified convention also covers this class-typed member. On writing, a non-null
        /// fehlstundenWechsel is still left out while the flag is false, and on reading the flag
        /// turns true when the element is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fehlstundenWechselSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string kursabschnitt { get; set; }
        /// <summary>
        /// kursabschnittBeginn is always expected. kursabschnittEnde below carries a value only
        /// when kursabschnittEndeSpecified is true, and otherwise holds DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public global::System.DateTime kursabschnittBeginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public global::System.DateTime kursabschnittEnde { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kursabschnittEndeSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int stundenAnwesend { get; set; }
        /// <summary>
        /// stundenAnwesend, like both fehlstunden counts, reads as 0 when absent, so only its
        /// Specified flag separates an absent count from a zero.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stundenAnwesendSpecified { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Kursbesuch
    {
        /// <summary>
        /// kursabschnittBesuch comes first in Kursbesuch as repeated elements ahead of kursart,
        /// with each occurrence adding one array item in reply order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("kursabschnittBesuch", Order=0)]
        public KursabschnittBesuch[] kursabschnittBesuch { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kursart { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public global::System.DateTime kursbeginn { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string kurskennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Traeger traeger { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Meldung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string beschreibung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string meldung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public long sequenz { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class OKurstest
    {
        /// <summary>
        /// bestanden and testdatum are always present, while punktzahl counts only when
        /// punktzahlSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool bestanden { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ergebnis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int punktzahl { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool punktzahlSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public global::System.DateTime testdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Traeger traeger { get; set; }
    }

    /// <summary>
    /// Postadresse and Wohnadresse declare the same nine elements in the same order but are
    /// separate types. An instance of one cannot be assigned to the other, so values have to be
    /// copied member by member.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Postadresse
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string adresszusatz { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bundesland { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string careOf { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string hausnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string plz { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string postfach { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string strasse { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public Staat staat { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Sprachtest
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ausweisnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string art { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string gesamtergebnis { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public global::System.DateTime testdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Traeger traeger { get; set; }
        /// <summary>
        /// detailsDTZ is the last child of Sprachtest and stays null when the reply has no such
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public DetailsDTZ detailsDTZ { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Staatsangehoerigkeit
    {
        /// <summary>
        /// Staatsangehoerigkeit carries a single code string and is the item type of
        /// Teilnehmerdaten.staatsangehoerigkeit.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Teilnahme
    {
        /// <summary>
        /// kontingentInfo comes before the run of kursbesuch elements, and either can be absent
        /// from a reply.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KontingentInfo kontingentInfo { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("kursbesuch", Order=1)]
        public Kursbesuch[] kursbesuch { get; set; }
    }

    /// <summary>
    /// In Teilnahmeberechtigung, bestaetigungVom and giltUnbefristet have no Specified flag. After
    /// reading they always hold a value, DateTime.MinValue or false if the reply omitted them.
    /// berechtigungBis, stornierungsdatum and the other flagged values are meaningful only while
    /// their flag is true.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Teilnahmeberechtigung
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string art { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ausstellendeBehoerde { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool automatischeKostenbefreiung { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool automatischeKostenbefreiungSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string bamfAktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public global::System.DateTime berechtigungBis { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool berechtigungBisSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool berechtigungNurOKurs { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool berechtigungNurOKursSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public global::System.DateTime bestaetigungVom { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string externesAktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool giltUnbefristet { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public global::System.DateTime stornierungsdatum { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stornierungsdatumSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool verpflichtungNurSprachkurs { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verpflichtungNurSprachkursSpecified { get; set; }
    }

    /// <summary>
    /// IsWrapped true puts nachricht as the only child of one wrapper element with this name and
    /// namespace.
    /// </summary>
    [System.ServiceModel.MessageContractAttribute(WrapperName="TeilnehmerAuskunft_teilnehmerAuskunftAnfordernElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2", IsWrapped=true)]
    public class teilnehmerAuskunftAnfordernRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2", Order=0)]
        public TeilnehmerAuskunftInputMessage nachricht;
        public teilnehmerAuskunftAnfordernRequest() { }
        /// <summary>
        /// The parameterless constructor lets WCF create the message; the second overload only
        /// assigns nachricht.
        /// </summary>
        public teilnehmerAuskunftAnfordernRequest(TeilnehmerAuskunftInputMessage nachricht) { this.nachricht = nachricht; }
    }

    [System.ServiceModel.MessageContractAttribute(WrapperName="TeilnehmerAuskunft_teilnehmerAuskunftAnfordernResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2", IsWrapped=true)]
    public class teilnehmerAuskunftAnfordernResponse
    {
        /// <summary>
        /// WCF fills result from the matching child of the response wrapper, and it stays null when
        /// the reply lacks that element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2", Order=0)]
        public TeilnehmerAuskunftOutputMessage result;
        public teilnehmerAuskunftAnfordernResponse() { }
        public teilnehmerAuskunftAnfordernResponse(TeilnehmerAuskunftOutputMessage result) { this.result = result; }
    }

    /// <summary>
    /// TeilnehmerAuskunftDaten groups the reply's sections in a fixed order: abschluss, teilnahme,
    /// the repeated teilnahmeberechtigung elements, teilnehmerdaten, and the two Traegeranmeldung
    /// sections. Any class-typed section is null when the reply omits it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class TeilnehmerAuskunftDaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Abschluss abschluss { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Teilnahme teilnahme { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("teilnahmeberechtigung", Order=2)]
        public Teilnahmeberechtigung[] teilnahmeberechtigung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Teilnehmerdaten teilnehmerdaten { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TraegeranmeldungErstverfahren traegeranmeldungErstverfahren { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public TraegeranmeldungWiederholerVerfahren traegeranmeldungWiederholerVerfahren { get; set; }
    }

    /// <summary>
    /// The data section comes first and transaktionsdaten second. Each is read independently, so
    /// either can be null if its element is missing.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class TeilnehmerAuskunftOutputMessage
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TeilnehmerAuskunftDaten teilnehmerAuskunftDaten { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transaktionsdaten transaktionsdaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Teilnehmerdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string familienname { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname { get; set; }
        /// <summary>
        /// geburtsdatum is text here, so no date parsing happens on reading and the value reaches
        /// the caller exactly as sent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string geburtsdatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geburtsort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string geschlecht { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string zustaendigeRST { get; set; }
        /// <summary>
        /// fruehererName, like staatsangehoerigkeit below, is a flat run of repeated elements
        /// placed between zustaendigeRST and postadresse.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("fruehererName", Order=6)]
        public FruehererName[] fruehererName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Postadresse postadresse { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit", Order=8)]
        public Staatsangehoerigkeit[] staatsangehoerigkeit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public Wohnadresse wohnadresse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class TeilnehmerIdentifikation
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string aktenzeichen { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string geburtsdatum { get; set; }
    }

    /// <summary>
    /// Traeger is the kennung and name pair reused by B1Nachweis, Einstufungstestdaten, Kursbesuch,
    /// OKurstest, Sprachtest and both Traegeranmeldung classes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Traeger
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string name { get; set; }
    }

    /// <summary>
    /// In TraegeranmeldungErstverfahren, anmeldedatum and the two einstufungstest booleans are
    /// always written, and anzahlSchuljahre is written only with anzahlSchuljahreSpecified. The
    /// nested einstufungstestdaten comes last at Order 7.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class TraegeranmeldungErstverfahren
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime anmeldedatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int anzahlSchuljahre { get; set; }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSchuljahreSpecified { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string bildungsstand { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool einstufungstestVerzichtbar { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool einstufungstestZentralisiert { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string schreibkundigkeit { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public Traeger traeger { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public Einstufungstestdaten einstufungstestdaten { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class TraegeranmeldungWiederholerVerfahren
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public global::System.DateTime anmeldedatum { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Traeger traeger { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Transaktionsdaten
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kennung { get; set; }
        /// <summary>
        /// Each meldung element in the reply becomes one array item, in the order received.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meldung", Order=1)]
        public Meldung[] meldung { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/1.2")]
    public class Wohnadresse
    {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string adresszusatz { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bundesland { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string careOf { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string hausnummer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ort { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string plz { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string postfach { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string strasse { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public Staat staat { get; set; }
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunft/1.2", ConfigurationName="TeilnehmerAuskunftService12.TeilnehmerAuskunft")]
    public interface TeilnehmerAuskunft
    {
        /// <summary>
        /// Action sets the SOAP action sent with each request, and ReplyAction "*" accepts any
        /// reply action. XmlSerializerFormat with SupportFaults routes both messages and fault
        /// details through XmlSerializer, which is what makes the attributes on the data classes
        /// take effect.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAuskunftAnfordern", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        teilnehmerAuskunftAnfordernResponse teilnehmerAuskunftAnfordern(teilnehmerAuskunftAnfordernRequest request);

        /// <summary>
        /// Sharing the name stem and Action with the synchronous method while returning a Task lets
        /// WCF treat this as the same operation invoked asynchronously.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAuskunftAnfordern", ReplyAction="*")]
        System.Threading.Tasks.Task<teilnehmerAuskunftAnfordernResponse> teilnehmerAuskunftAnfordernAsync(teilnehmerAuskunftAnfordernRequest request);
    }

    /// <summary>
    /// The request-typed members are explicit interface implementations forwarding to the channel,
    /// and the public method adds the unwrapped form.
    /// </summary>
    public class TeilnehmerAuskunftClient : System.ServiceModel.ClientBase<TeilnehmerAuskunft>, TeilnehmerAuskunft
    {
        /// <summary>
        /// Binding and endpoint address are both supplied by the caller.
        /// </summary>
        public TeilnehmerAuskunftClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        teilnehmerAuskunftAnfordernResponse TeilnehmerAuskunft.teilnehmerAuskunftAnfordern(teilnehmerAuskunftAnfordernRequest request)
        {
            // ClientBase opens the channel on first access to Channel. The call waits for the
            // reply, and a SOAP fault from the service is thrown here as an exception.
            return base.Channel.teilnehmerAuskunftAnfordern(request);
        }

        /// <summary>
        /// The method wraps nachricht in a request, sends it and returns the body, from which
        /// callers read teilnehmerAuskunftDaten and transaktionsdaten.
        /// </summary>
        public TeilnehmerAuskunftOutputMessage teilnehmerAuskunftAnfordern(TeilnehmerAuskunftInputMessage nachricht)
        {
            teilnehmerAuskunftAnfordernRequest inValue = new teilnehmerAuskunftAnfordernRequest();
            inValue.nachricht = nachricht;
            // The cast reaches the explicit implementation, which is not visible as a member of
            // the class.
            teilnehmerAuskunftAnfordernResponse retVal = ((TeilnehmerAuskunft)(this)).teilnehmerAuskunftAnfordern(inValue);
            // This is null when the reply had no result element.
            return retVal.result;
        }

        System.Threading.Tasks.Task<teilnehmerAuskunftAnfordernResponse> TeilnehmerAuskunft.teilnehmerAuskunftAnfordernAsync(teilnehmerAuskunftAnfordernRequest request)
        {
            // The asynchronous form is available only through a TeilnehmerAuskunft reference, and
            // callers build the request and unwrap result themselves.
            return base.Channel.teilnehmerAuskunftAnfordernAsync(request);
        }
    }
}
