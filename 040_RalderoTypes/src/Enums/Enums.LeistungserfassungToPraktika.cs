/*
 * Declares the enumerations that other code uses for statuses, kinds and options around service
 * recording, LuV assessments, user locking, memberships, orders, page-right scopes, password
 * generation, person duplicate checks, exam placeholders, mailboxes and internships. The types
 * hold no logic. Members carry attributes (Display2, Display, Description, EnumIcon, EnumExclude,
 * PrüfungTyp) that supply display names, short names, descriptions, icon keys and exam mappings to
 * the code that reads them. A member with an explicit number keeps that value wherever it stands.
 * A member without one takes the previous member's value plus one, so inserting or moving such
 * members renumbers those after them. Several enums give two names the same value, or use names
 * that differ only in case.
 */
using System;
using Raldero.Types.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Raldero.Types.Enums
{

    // Typ für Leistungserfassungsstati
    // Niemals Werte ändern oder löschen, da die Werte in der Datenbank gespeichert werden
    [Flags]
    public enum LeistungserfassungStatus
    {
        /// <summary>
        /// Erfasst is 0, so it is the value of a record with no flag set. Because a [Flags] value
        /// of 0 has no bits, Enum.HasFlag(Erfasst) returns true for every value. A check for
        /// Erfasst therefore works only by comparing the whole value with 0.
        /// </summary>
        [Display2(ShortName = "E", Name = "Erfasst"),
            Description("Der Eintrag wurde erfasst und befindet sichin Bearbeitung."),
            EnumExclude]
        Erfasst =            0b00000,
        /// <summary>
        /// Auto and Manual occupy the two lowest bits and combine with the later stages. For
        /// example, Manual | Festgeschrieben is 0b00010 | 0b00100 = 0b00110 = 6, and ToString on
        /// this [Flags] enum renders it as "Manual, Festgeschrieben". Erfasst, Auto and Manual
        /// carry EnumExclude and no EnumIcon, while the next three carry EnumIcon with a brush
        /// resource key.
        /// </summary>
        [Display2(ShortName = "A", Name = "Automatisch"),
            Description("Der Eintrag wurde durch eine Automatik erstellt."),
            EnumExclude]
        Auto =               0b00001,
        [Display2(ShortName = "M", Name = "Manuell"),
            Description("Der Eintrag wurde durch einen Benutzer erstellt."),
            EnumExclude]
        Manual =             0b00010,

        /// <summary>
        /// Festgeschrieben, Abgerechnet and Storniert are bits 2, 3 and 4 (4, 8, 16). A value such
        /// as Auto | Abgerechnet | Storniert = 1 + 8 + 16 = 25 is valid and holds all three
        /// meanings at once, since nothing in the type makes these bits mutually exclusive.
        /// </summary>
        [Display2(ShortName = "F", Name = "Festgeschrieben"),
            Description("Die Erfassung wurde beendet. Der Eintrag ist unveränderbar."),
            EnumIcon("padlock-filled-small", IconBrushRessourceKey = "QlBlueDark")]
        Festgeschrieben =    0b00100,
        [Display2(ShortName = "AR", Name = "Abgerechnet"),
            Description("Der Eintrag wurde in einer Abrechnung berücksichtigt."),
            EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlAzure")]
        Abgerechnet =        0b01000,
        [Display2(ShortName = "ST", Name = "Storniert"),
            Description("Der Eintrag wurde storniert."),
            EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlMagenta")]
        Storniert =          0b10000,
        /// <summary>
        /// The numbers from 32 to 1024 continue the powers of two (bits 5 to 10), so each of these
        /// members also owns a single bit and combines with the earlier ones without overlap; for
        /// example, Offen | Festgeschrieben = 512 + 4 = 516. They carry no attributes, so no
        /// display name, description or icon is attached to them.
        /// </summary>
        Angelegt = 32,
        Erledigt = 64,
        Fehlerhaft = 128,
        InBearbeitung = 256,
        Offen = 512,
        Widerrufen = 1024
    }

    /// <summary>
    /// Typ der Verlinkungen
    /// </summary>
    public enum LinkArten
    {
        [Description("keine Verknüpfung")]
        Kein,
        /// <summary>
        /// Members take implicit values 0 to 3 in order. The enum has no [Flags], yet the last
        /// member's value 3 equals VerlaufErfolgKontrolle | SozPädBetreuung (1 | 2). OR-ing the two
        /// single members therefore yields that defined member, and ToString returns its name.
        /// </summary>
        [Description("Verlaufs- und Erfolgskontrolle")]
        VerlaufErfolgKontrolle,
        [Description("Sozialpädagogische Betreuung")]
        SozPädBetreuung,
        [Description("Verlaufs-/Erfolgskontrolle und Sozialpädagogische Betreuung")]
        VerlaufErfolgKontrolleSozPädBetreuung
    }

    /// <summary>
    /// Values 0 to 9 are all explicit. The six attributed members put their long text into
    /// Display2's Description property and carry no System.ComponentModel Description attribute,
    /// unlike the Leistungserfassung status above. All six share ShortName "W", so the short name
    /// does not tell them apart.
    /// </summary>
    public enum LockReason
    {
        /// <summary>
        /// Aktiv and AktivAuto use the security-ok-small icon, while each lock reason and Waiting
        /// use security-danger-small. The icon separates active from not active; only the Name text
        /// separates the individual causes.
        /// </summary>
        [Display2(Name = "Aktiv", ShortName = "W", Description = "Der Benutzer ist aktiviert."),
         EnumIcon("security-ok-small")]
        Aktiv = 0,

        [Display2(Name = "Aktiv - Automatisch", ShortName = "W", Description = "Die Aktivierung des Benutzers erfolgte aufgrund einer Aktivierungsbedingung, wie z.B. Gültigkeitsbeginn."),
         EnumIcon("security-ok-small")]
        AktivAuto = 1,

        [Display2(Name = "Durch Admin gesperrt", ShortName = "W", Description = "Der Benutzer wurde manuell durch einen Administrator gesperrt."),
         EnumIcon("security-danger-small")]
        AdminLock = 2,

        [Display2(Name = "Gesperrt - Automatisch", ShortName = "W", Description = "Der Benutzer wurde aufgrund eine Sperrbedingung, wie z.B. das Gültigskeitsende, gesperrt."),
         EnumIcon("security-danger-small")]
        AutoLock = 3,

        [Display2(ShortName = "W", Name = "Gesperrt - Fehlgeschlagene Logins", Description = "Der Benutzer wurde aufgrund zu vieler fehlerhafter Anmeldeversuche gesperrt."),
         EnumIcon("security-danger-small")]
        FaildPasswordLock = 4,

        [Display2(ShortName = "W", Name = "Freigabe ausstehend", Description = "Der Benutzer wird erst aktiviert, wenn der Gültigkeitszeitrasum erreicht wurde."),
         EnumIcon("security-danger-small")]
        Waiting = 5,
        /// <summary>
        /// AdminLockedOut (6) through UserLock (9) have no attributes, so no name, short name,
        /// description or icon is attached to them.
        /// </summary>
        AdminLockedOut = 6,
        Protokolliert = 7,
        Unlocked = 8,
        UserLock = 9
    }

    // Leistungs- und Verlaufseinschätzung für xml & EMAW
    public enum LuVStatus
    {
        /// <summary>
        /// Angelegt is 0, so a default-initialised LuVStatus is Angelegt. Ungültig, Gesendet and
        /// Abgeschlossen take 1, 2 and 3 implicitly, and Beantragt's explicit 4 equals the next
        /// implicit value.
        /// </summary>
        Angelegt = 0,
        Ungültig,
        Gesendet,
        Abgeschlossen,
        Beantragt = 4
    }

    // Leistungs- und Verlaufseinschätzung für xml & EMAW
    public enum LuvInhaltTypen
    {
        /// <summary>
        /// Numbering starts at 2 with Ziel1, and Förderbedarf is 3. The following members count on
        /// from there, so Ziel2 is 4 and SachstandGrund is 7. No member has 0 or 1, so
        /// default(LuvInhaltTypen) has no name.
        /// </summary>
        Ziel1 = 2,
        Förderbedarf = 3,
        Ziel2,
        BegründungZiel2,
        Sachstand,
        SachstandGrund,
        /// <summary>
        /// The explicit 9 leaves 8 without a name. Counting on, VerlängerungUnterstützung is 10 and
        /// Bemerkungen is 16, after which AbschnittZeitraum's explicit 18 leaves 17 without a name.
        /// </summary>
        VerlängerungBis = 9,
        VerlängerungUnterstützung,
        VerlängerungText,
        SachstandVermittlung,
        Vorschlag,
        ZielErreichbar,
        Ergebnis,
        Bemerkungen,
        /// <summary>
        /// From 18 the values run without gaps: Wochenstunden is 19, Fächer 20, and so on up to
        /// Abschnitt at 28. FörderzielbereichArt's explicit 29 equals the next implicit value.
        /// </summary>
        AbschnittZeitraum = 18,
        Wochenstunden,
        Fächer,
        Unterrichtsort,
        Bedarfseinschätzung,
        EmpfehlungDauer,
        EmpfehlungText,
        Bemerkungen2,
        VorbereitungAbschluss,
        ErweiterteAbschlüsse,
        Abschnitt, //Abschnitt bei Modulblöcken

        FörderzielbereichArt = 29,

        /// <summary>
        /// A new block starts at 100, leaving 30 to 99 without names. SufUnterrichtUmfang is 101
        /// and AngeboteAusbildungsbetriebErläuterungBedarf reaches 111, so the explicit 112 on the
        /// next member continues the count without a gap or a clash.
        /// </summary>
        SufUnterrichtBenötigt = 100,
        SufUnterrichtUmfang,
        StützunterrichtErläuterungBedarf,
        FörderunterrichtErläuterungBedarf,
        SozPädBegleitungBenötigt,
        SozPädBegleitungUmfang,
        SozPädBegleitungErläuterungBedarf,
        AusbildungBegleitungUmfang,
        AusbildungBegleitungErläuterungBedarf,
        AngeboteAusbildungsbetriebBenötigt,
        AngeboteAusbildungsbetriebUmfang,
        AngeboteAusbildungsbetriebErläuterungBedarf,
        /// <summary>
        /// From here every member has an explicit number, 112 to 226 in steps of one, and a member
        /// appended after ZvAbschnitt without a number would take 227. Similar-looking names are
        /// separate members with separate values: VerlängerungBis (9) and VerlaengerungBis (209),
        /// Förderbedarf (3) and Foerderbedarf (153), and MaßnahmenZiel, Massnahmeziel and
        /// Maßnahmeziel (169, 170, 171).
        /// </summary>
        AbschlussZusammenfassungErgebnis = 112,
        AbschlussZV_AusblickNeuesJahr = 113,
        Abweichung_vom_Zielvorschlag = 114,
        AfgFöSchule = 115,
        AfgFöUnterricht = 116,
        AndereAspekte = 117,
        AufgabenExtern = 118,
        Ausbildungsbegleitung = 119,
        AussagenVerbleib_Fix = 120,
        AussagenVerbleib_Vermerk = 121,
        Basiskompetenz = 122,
        Bedarf = 123,
        BedarfEinschaetzungBildungsberatung = 124,
        BedarfstraegerZiel = 125,
        Bedarfsträger = 126,
        BedarfundUnterrichtszeiten = 127,
        Begruendung = 128,
        BegruendungFortsetzung = 129,
        BegründungStufe = 130,
        BeiBeschaefitgungArtBegruendung = 131,
        Beratungsinhalte = 132,
        BeschreibungMaßnahmeziel = 133,
        BestehendeFoerderbedarfe = 134,
        BeurteilungAusbilder = 135,
        BeurteilungSonderpaedagoge = 136,
        BezugTrp = 137,
        BildungstraegerZiel = 138,
        BildungsträgerZiel = 139,
        CheckBox = 140,
        Datumsangabe2 = 141,
        DatumVon = 142,
        EbenenUebergaenge = 143,
        EmpfehlungMassnahmeBeendigung = 144,
        EmpfehlungWeitereMaßnahmebeendigungUnzureichend = 145,
        EntwicklungsbedarfeGesamt = 146,
        ErgänzendeErläuterungen = 147,
        Ergänzungstext = 148,
        ErgebnisderMaßnahme = 149,
        Erlaeuterungen = 150,
        Erreichbar = 151,
        ErweiterteHSAbschluesse = 152,
        Foerderbedarf = 153,
        Foerderstunden = 154,
        FoerderungVonDatum = 155,
        Förderzielbereiche_Modus = 156,
        Freitextfeld1 = 157,
        Freitextfeld2 = 158,
        Freitextfeld3 = 159,
        Freitextfeld4 = 160,
        Freitextfeld5 = 161,
        Freitextfeld6 = 162,
        Freitextfeld7 = 163,
        HauptschulabschluesseTexte = 164,
        IndividuelleUnterrichtsfaecher = 165,
        Information = 166,
        LuA = 167,
        MassnahmeNotiz = 168,
        MaßnahmenZiel = 169,
        Massnahmeziel = 170,
        Maßnahmeziel = 171,
        MassnahmezielNotiz = 172,
        NachfolgeschritteBerufsvorbereitungHandwerk = 173,
        NachkontrolleFoerderbedarf = 174,
        NaechsterQualifizierungsschritt = 175,
        Notiz = 176,
        Notizfeld1 = 177,
        Notizfeld2 = 178,
        Notizfeld3 = 179,
        NotizZiel = 180,
        NotizZumZiel = 181,
        PraktischeErprobung = 182,
        Probezeit = 183,
        Stufe = 184,
        StufeZeitraum = 185,
        StundenplanerAbhBegleitung = 186,
        StundenplanerAngebotAusbildungsbetrieb = 187,
        StundenplanerEntwicklungSozialpäd = 188,
        StundenplanerFaecherStrings = 189,
        StundenplanerFoerderunterricht = 190,
        StundenplanerFragenAbhBegleitung = 191,
        StundenplanerFragenAngebotAusbildungsbetrieb = 192,
        StundenplanerFragenAngebotAusbildungsbetriebStunden = 193,
        StundenplanerFragenBeschaeftigbarkeitEntwickeln = 194,
        StundenplanerFragenEntwicklungStunden = 195,
        StundenplanerFragenStuetzStunden = 196,
        StundenplanerFragenStuetzUnterricht = 197,
        StundenplanerStuetzuntericht = 198,
        StundenplanerStundenStrings = 199,
        StundenplanerText = 200,
        StundenplanerZeitenStrings = 201,
        Taetigkeit = 202,
        Teilnahme = 203,
        TeilnahmeAlternativeErläuterung = 204,
        Übergang = 205,
        ÜbergangAlternativeErläuterung = 206,
        VereinbarteUnterrichtsfaecher = 207,
        Verlaengertbis = 208,
        VerlaengerungBis = 209,
        Vermittlungsfoerderbedarf = 210,
        WeiterePlanung = 211,
        WeiterePlanungErläuterung = 212,
        Ziel = 213,
        Ziel_Vereinbarung = 214,
        Zielbeschreibung = 215,
        ZielNotiz = 216,
        ZielvereinbarungAbweichungsgrundPruefschritt = 217,
        ZielvereinbarungAenderungsbegruendung = 218,
        ZielvereinbarungErgaenzung = 219,
        ZielvereinbarungErlaeuterung = 220,
        ZielvereinbarungTraegerziel = 221,
        ZielvereinbarungZiel = 222,
        ZielvereinbarungZielErreichtnotiz = 223,
        ZielvereinbarungZielErreichtnotizpruefschrittCheckboxText = 224,
        ZuvFoerderangebotAngebote = 225,
        ZvAbschnitt = 226
    }

    // Typen von Textbereichen
    public enum LuvTextTypen
    {
        /// <summary>
        /// Einschätzung, Förderbedarf and Abschlussbeurteilung take 1 to 3. No member has 0, 4 or
        /// 6, so the default value 0 has no name.
        /// </summary>
        Einschätzung = 1,
        Förderbedarf = 2,
        Abschlussbeurteilung = 3,
        // The spellings the competence builders write (StartklarMnType, AhjMnType, AsaMnType) for
        // the two members that the tokens and the LuV read.
        Einschaetzung = Einschätzung,
        /// <summary>
        /// The aliases share values 1 and 2 with their umlaut spellings, so parsing either spelling
        /// gives the same number, and a stored number cannot show which spelling was used. Without
        /// its explicit 5, Flexibel would follow the alias Einschaetzung (1 + 1 = 2) and share
        /// Förderbedarf's value. Likewise, Überschrift would become 3 after Foerderbedarf and share
        /// Abschlussbeurteilung's value.
        /// </summary>
        Flexibel = 5,
        Foerderbedarf = Förderbedarf,
        Überschrift = 7,
        Unterstützung = 8
    }

    /// <summary>
    /// Leistungs- und Verlaufseinschätzung - Arten
    /// </summary>
    public enum LuvTypen
    {
        /// <summary>
        /// Values run from Start = 1 to Zwischengespraech = 37 without gaps. Only Start, Verlauf
        /// and Abschluss carry a Description. default(LuvTypen) is 0, which has no name and is
        /// neither None (25) nor Undefined (31).
        /// </summary>
        [Description("Start-LuV")]
        Start = 1,
        [Description("Verlauf-LuV")]
        Verlauf = 2,
        [Description("Abschluss-LuV")]
        Abschluss = 3,
        Abschlussbericht = 4,
        Abschlussgespräch = 5,
        APR_ST = 6,
        Aufgabe = 7,
        Aufnahme = 8,
        bildung = 9,
        Einsehen = 10,
        Ende = 11,
        Gewerblich_besondere = 12,
        Halbjahresgespräch = 13,
        JMD_St = 14,
        JMW_Gz = 15,
        Kaufmännisch_besondere = 16,
        LEV = 17,
        LggOptionKfm_Kaufmännisches = 18,
        /// <summary>
        /// LuV_Abschluss, LuV_Start and LuV_Verlauf (19, 20, 21) are separate values from
        /// Abschluss, Start and Verlauf (3, 1, 2), so a comparison against one never matches the
        /// other.
        /// </summary>
        LuV_Abschluss = 19,
        LuV_Start = 20,
        LuV_Verlauf = 21,
        LuvBeiZuweisung = 22,
        Maßnahmebeginn = 23,
        Massnahmeende = 24,
        None = 25,
        Normal0815 = 26,
        Praktikant = 27,
        Regular = 28,
        Teilnehmer = 29,
        ThB_Assessment = 30,
        Undefined = 31,
        ZeugnisBA = 32,
        Zwischen = 33,
        Zwischenbericht = 34,
        Zwischenbeurteilung_1 = 35,
        Zwischenbeurteilung_2 = 36,
        Zwischengespraech = 37
    }

    /// <summary>
    /// KeinVersand is 0 and therefore the default. The four described ways take 0 to 3, and
    /// Ausdruck (4) has no Description attribute.
    /// </summary>
    public enum LuvVersandarten
    {
        [Description("kein Versand")]
        KeinVersand = 0,
        [Description("elektronischer Versand an die BA (EMAW)")]
        EMAW = 1,
        [Description("postalischer Versand an das JobCenter")]
        JC = 2,
        [Description("postalischer Versand an andere Empfänger")]
        Post = 3,
        Ausdruck = 4
    }


    /// <summary>
    /// Status der Maßnahme
    /// </summary>
    public enum MassnahmePlanungStatus
    {
        /// <summary>
        /// These members use the DataAnnotations Display attribute rather than Display2, together
        /// with Description and EnumIcon. Waiting is 0, so a default-initialised value is Waiting.
        /// Progress, Finished, Cancled and NotRelevant take 1 to 4 implicitly.
        /// </summary>
        [Description("Nicht begonnen"),
         EnumIcon("button-help-small", IconBrushRessourceKey = "QlBlueDark"),
         Display(ShortName = "W", Name = "Nicht begonnen")]
        Waiting = 0,

        [Description("In Prozess"),
         EnumIcon("button-on-off-orange-small"),
         Display(ShortName = "P", Name = "In Prozess")]
        Progress,

        [Description("Beendet"),
         EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark"),
         Display(ShortName = "OK", Name = "Beendet")]
        Finished,

        [Description("Abgebrochen"),
         EnumIcon("button-cancel-small", IconBrushRessourceKey = "QlRedDark"),
         Display(ShortName = "NOK", Name = "Abgebrochen")]
        Cancled,

        [Description("Nicht relevant"),
         EnumIcon("button-remove-gray-small"),
         Display(ShortName = "-", Name = "Nicht relevant")]
        NotRelevant,
        /// <summary>
        /// The explicit numbers 5 to 9 continue straight after NotRelevant (4). These members have
        /// no attributes, and None is 9, not the default 0.
        /// </summary>
        Beantragt = 5,
        Bewilligt = 6,
        Frei = 7,
        Neu = 8,
        None = 9
    }

    /// <summary>
    /// Zusatz für Maßnahmetypenn für Berechner
    /// </summary>
    public enum MassnahmetypenZusätze
    {
        /// <summary>
        /// keiner is 0 and the default; integrativ, kooperativ and reha take 1, 2 and 3 in
        /// declaration order.
        /// </summary>
        keiner,          //für die genannten Beiträge
        integrativ,      //diverse Beiträge, da integrativ
        kooperativ,      //Betreuungsbeitrag voll, sonstige Terminbeiträge anteilig
        reha             //Betreuungsbeitrag anteilig, sonstige Terminbeiträge voll
    }

    /// <summary>
    /// definiert die Zuordnungsart des Materials
    /// </summary>
    public enum Materialzuordnungsart
    {
        /// <summary>
        /// Values 0 to 2 follow declaration order, so Einmalig is the default. The Description
        /// strings write the names with spaces, so pro_Gruppe shows as "pro Gruppe".
        /// </summary>
        [Description("Einmalig")]
        Einmalig,
        [Description("pro Gruppe")]
        pro_Gruppe,
        [Description("pro Teilnehmer")]
        pro_Teilnehmer
    }

    /// <summary>
    /// Status von Mitgliedsbeiträgen
    /// </summary>
    public enum MitgliedsbeiträgeStatus
    {
        /// <summary>
        /// Berechnet (0) and Korrigiert (1) share the symbol-update-small icon and differ only in
        /// brush key, QlGrayMedium versus QlYellowDark. Sollstellung then jumps to an explicit 10,
        /// leaving 2 to 9 without names.
        /// </summary>
        [EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlGrayMedium"),
         Display(ShortName = "W", Name = "Beitrag berechnet")]
        Berechnet = 0,

        [EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlYellowDark"),
         Display(ShortName = "W", Name = "Beitrag manuell korrigiert")]
        Korrigiert,

        [EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark"),
         Display(ShortName = "W", Name = "Beitrag in Soll gestellt")]
        Sollstellung = 10,
        /// <summary>
        /// BerechnenOK, Geändert and SollstellungÜbergeben continue at 11 to 13 with no attributes.
        /// </summary>
        BerechnenOK = 11,
        Geändert = 12,
        SollstellungÜbergeben = 13
    }

    /// <summary>
    /// Die verschiedenene Ausprägungen der Mitgliedsschaft
    /// </summary>
    public enum Mitgliedschaftsarten
    {
        /// <summary>
        /// Each of the first five members carries both a Description and a Display2 whose first
        /// argument repeats the same text. Display2's ShortName is "???" for Unbekannt, and for
        /// Ehrenmitglied and Fördermitglied it equals the full text.
        /// </summary>
        [Description("unbekannt")]
        [Display2("unbekannt", ShortName = "???")]
        Unbekannt = 0,
        [Description("Aktives Mitglied")]
        [Display2("Aktives Mitglied", ShortName = "Aktiv")]
        Aktiv = 1,
        [Description("Passives Mitglied")]
        [Display2("Passives Mitglied", ShortName = "Passiv")]
        Passiv = 2,
        [Description("Ehrenmitglied")]
        [Display2("Ehrenmitglied", ShortName = "Ehrenmitglied")]
        Ehrenmitglied = 3,
        [Description("Fördermitglied")]
        [Display2("Fördermitglied", ShortName = "Fördermitglied")]
        Fördermitglied = 4,
        MitFA = 5,
        MitStA = 6,
        Pate = 7,
        Pflegeeltern = 8,
        /// <summary>
        /// unbekannt (9) differs from Unbekannt (0) only in case. Enum.Parse without ignoreCase
        /// keeps the two apart, and Undefiniert (10) is yet another separate value.
        /// </summary>
        unbekannt = 9,
        Undefiniert = 10
    }

    /// <summary>
    /// Status einer Bestellung
    /// </summary>
    public enum OrderStates
    {
        /// <summary>
        /// Without explicit numbers, the states take 0 to 8 in declaration order: None 0, Created
        /// 1, Processing 2, Shipped 3, InvoiceCreated 4, Paid 5, Retoure 6, PayBack 7, Canceled 8.
        /// Moving a member changes its number. Icons repeat across states (symbol-ok-small for
        /// InvoiceCreated and Paid, symbol-cancel-small for three states), so only the brush key
        /// and the Name tell them apart.
        /// </summary>
        [Display(Name = "keine Angabe"),
         EnumIcon("symbol-question-mark", IconBrushRessourceKey = "QlRedDark")]
        None,
        [Display(Name = "eingereicht"),
         EnumIcon("symbol-add-small", IconBrushRessourceKey = "QlRedDark")]
        Created,
        [Display(Name = "in Bearbeitung"),
         EnumIcon("symbol-update-small", IconBrushRessourceKey = "QlYellowDark")]
        Processing,
        [Display(Name = "versendet"),
         EnumIcon("mail-small", IconBrushRessourceKey = "QlGreenDark")]
        Shipped,
        [Display(Name = "Rechnung erstellt"),
         EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlYellowDark")]
        InvoiceCreated,
        [Display(Name = "bezahlt"),
         EnumIcon("symbol-ok-small", IconBrushRessourceKey = "QlGreenDark")]
        Paid,
        [Display(Name = "zurückgeschickt"),
         EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlRedDark")]
        Retoure,
        [Display(Name = "rückerstattet"),
         EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlYellowDark")]
        PayBack,
        [Display(Name = "storniert"),
         EnumIcon("symbol-cancel-small", IconBrushRessourceKey = "QlGreenDark")]
        Canceled,
    }

    /// <summary>
    /// Die Zuständigkeitsarten für die Filterlogik.
    /// </summary>
    public enum PageRightZuständigkeitart
    {
        /// <summary>
        /// KeineZuständigkeit is 0 and therefore the default. The values then run without gaps up
        /// to SelbstSachbearbeiter at 158.
        /// </summary>
        KeineZuständigkeit = 0,
        /// <summary>
        /// für die Suche nach TN am JC, die die gleiche AuftraggeberOId haben
        /// </summary>
        TeilnehmerAuftragZuständigkeit = 1,

        /// <summary>
        /// für die Suche nach TN am JC, die die gleiche AuftraggeberOId haben
        /// und den Eintrag 'Medizinische Weiterzuweisung' enthalten
        /// </summary>
        TeilnehmerMedizinischeAuftragszuständigkeit = 2,
        /// <summary>
        /// für die Suche nach aktiven FB-MN, die die gleiche AuftraggeberOId haben
        /// </summary>
        AktivAuftragszuständigkeit =3,
        /// <summary>
        /// From AbhängigVonGruppenzuständigkeit on, members have no summary and no attributes. Each
        /// has an explicit number, so reordering them does not change any value.
        /// </summary>
        AbhängigVonGruppenzuständigkeit = 4,
        AbTeilnahmeverlaufEbene = 5,
        Abteilung = 6,
        Admin = 7,
        Adressbuchbezogen = 8,
        /// <summary>
        /// alle (9) and Alle (10), like keine (62) and Keine (63), differ only in case and are
        /// distinct values. Enum.Parse without ignoreCase matches only the exact spelling.
        /// </summary>
        alle = 9,
        Alle = 10,
        Allgemein = 11,
        AmmTn = 12,
        Andere = 13,
        Anlage = 14,
        Aufgabenbereich = 15,
        Auftrag = 16,
        AuftragBezogen = 17,
        Auftragsart = 18,
        AuftragsID = 19,
        Auftragsseite = 20,
        Auftragstyp = 21,
        Ausgeschlossen = 22,
        AutostartPageGlobal = 23,
        Benutzer = 24,
        Beteiligter = 25,
        BezogenAufRollenID = 26,
        BildungsträgerUndAuftraggeber = 27,
        ByLehrveranstaltung = 28,
        Controlling = 29,
        Das_Gast_Fenster_ist_nur_das_Anzeigen_der_Gast_Daten = 30,
        Datensatz = 31,
        Deny = 32,
        Dienststelle = 33,
        Eigene = 34,
        EigeneAbteilung = 35,
        EigeneDaten = 36,
        eigenerAuftrag = 37,
        Einrichtung = 38,
        Enabled_Disabled_WriteOwn = 39,
        Ererbt_Nutzung = 40,
        ERP = 41,
        ExplizitNurZuständige = 42,
        Extern = 43,
        Feld = 44,
        FirmaLogo = 45,
        Forschung = 46,
        ganzeAkademie = 47,
        GeladenOhneMenü = 48,
        geschlossen = 49,
        Global = 50,
        Gruppe = 51,
        Identität = 52,
        Ig = 53,
        Immerverfügbar = 54,
        Independent = 55,
        Intern = 56,
        Janein = 57,
        Kartenherstellung = 58,
        Kein = 59,
        KEIN_AUFTRAG = 60,
        KeinBearbeitungsrecht = 61,
        keine = 62,
        Keine = 63,
        KeineRechte = 64,
        KeinZuständiger = 65,
        Kursbezogen = 66,
        Lage = 67,
        Länder = 68,
        Leistungsbereich = 69,
        Lesen = 70,
        LeseZugriff = 71,
        LifeZiele = 72,
        Mandant = 73,
        Mandanten = 74,
        Maßnahme = 75,
        MedBereich = 76,
        Mitarbeiter = 77,
        MitarbeiterAlsBearbeiterZuVerknupftemAuftrag = 78,
        MitarbeiterUndVerwaltungundGruppen = 79,
        Mitgliederverwaltung = 80,
        Moderator = 81,
        ModulRolle = 82,
        näher = 83,
        Nicht_Zuständig = 84,
        NichtGeprüft = 85,
        NichtRelevant = 86,
        nichts = 87,
        NichtZugeordneteDaten = 88,
        NichtZuständig = 89,
        No = 90,
        NoConnectionRequired = 91,
        /// <summary>
        /// None (92), Null (94), Kein (59), keine (62), Keine (63) and KeineRechte (64) are all
        /// separate values, and none of them equals KeineZuständigkeit, the default 0.
        /// </summary>
        None = 92,
        Normal = 93,
        Null = 94,
        Nur_eigene_Aufträge = 95,
        Nur_selbst_angelegte = 96,
        Nur_selbst_angelegte_anhand_primäre_betreuer = 97,
        Ohne = 98,
        Operationsbezogen = 99,
        Org = 100,
        Org_Bereich_Klärung = 101,
        PageConfigurator = 102,
        PageUndTeilnehmer = 103,
        Person = 104,
        Personal = 105,
        PersonBezogen = 106,
        Pflicht = 107,
        PraktischeTätigkeit = 108,
        PRZart_nicht_zugelassen = 109,
        Read = 110,
        rzNone = 111,
        Selbst = 112,
        Self = 113,
        Staff = 114,
        Stammdaten = 115,
        Standard = 116,
        Standardberechtigung = 117,
        Systembetrieb = 118,
        SystemKRITIS = 119,
        Team = 120,
        TechnikGlobal = 121,
        Teilnahmeverlauf = 122,
        Teilnehmer = 123,
        TeilnehmerBezogen = 124,
        TeilnehmerEinzeln = 125,
        TeilnehmerGeführtePage = 126,
        TeilnehmerReadWriteRight = 127,
        TeilnehmerSachbearbeit = 128,
        Tn = 129,
        TN_Fälle = 130,
        TnEigene = 131,
        tnID = 132,
        tnvID = 133,
        Träger = 134,
        TrefferEinrichtung = 135,
        Unbekannt = 136,
        Unbenutzbar = 137,
        Undefiniert = 138,
        Union = 139,
        Unverändert = 140,
        User = 141,
        UserControl = 142,
        UserdataTnAdd = 143,
        Verein = 144,
        Verwaltung = 145,
        voll = 146,
        Vorgang = 147,
        Welcome = 148,
        Worker = 149,
        ZuAuftragKursnetListeWithAusbilder = 150,
        ZÜD = 151,
        Zugriff = 152,
        Zuständigkeit_es_gibt_keine = 153,
        Zuständigkeiten_7K = 154,
        // the scopes that further 053 pages give
        Enabled = 155,
        GrundsätzlichNamentlich = 156,
        RZ_Personen = 157,
        SelbstSachbearbeiter = 158
    }

    public enum PasswordGenerationStrategies
    {
        /// <summary>
        /// The values do not follow declaration order. Office365 is 0 as the first member and
        /// Office365_2019 is set to 5. Numeric resets the count at 1, so Alpha is 2, AlphaNumeric 3
        /// and AlphaNumericEnhanced 4. All and Mixed take 6 and 7, so the members cover 0 to 7 with
        /// no duplicates.
        /// </summary>
        [Display(Name = "Benutzerfreundlich (8-stellig, z.B. Wabe8569)")]
        Office365,
        [Display(Name = "Benutzerfreundlich (9-stellig, z.B. Wabe97456, empfohlen)")]
        Office365_2019 = 5,
        [Display(Name = "Numerisch (z.B. 5612364")]
        Numeric = 1,
        [Display(Name = "Alphabetisch (z.B. Hbsifnbs)")]
        Alpha,
        [Display(Name = "Alphanumerisch (z.B. 5fU962e)")]
        AlphaNumeric,
        [Display(Name = "Alphanumerisch mit Sonderzeichen (z.B. d96-tr7?7r)")]
        AlphaNumericEnhanced,
        /// <summary>
        /// All and Mixed have no Display attribute, so no name text is attached to them.
        /// </summary>
        All = 6,
        Mixed = 7
    }

    /// <summary>
    /// Umfang der Ähnlichkeitsprüfung bei der Neuerfassung
    /// </summary>
    public enum PersonSimilarityCheckScope
    {
        /// <summary>
        /// Deactivated is 0, so a default-initialised value selects it. The three attributed
        /// members put their explanation into Display2's Description property rather than a
        /// separate Description attribute.
        /// </summary>
        [Display2(ShortName = "D", Name = "Ähnlichkeitsprüfung deaktivieren",
            Description = "Es wird keine Dublettenprüfung durchgeführt. Die Erfassung erfolgt ohne automatische Prüfung auf ähnliche Personen.")]
        Deactivated = 0,
        [Display2(ShortName = "M", Name = "Innerhalb des Mandanten prüfen",
            Description = "Es wird nur im aktuellen Mandanten nach ähnlichen Personen gesucht. Dies ist die empfohlene Standardeinstellung für die Dublettenprüfung.")]
        Mandantenweit = 1,
        [Display2(ShortName = "G", Name = "Datenbestandsweit prüfen",
            Description = "Es wird mandantenübergreifend im gesamten Datenbestand nach ähnlichen Personen gesucht. Dies liefert die umfassendste Prüfung, kann jedoch mehr Zeit in Anspruch nehmen.")]
        Datenbestandsweit = 2,
        /// <summary>
        /// AbsoluteSetMandant, DatabaseWide and Nothing (3 to 5) carry no attributes. DatabaseWide
        /// is a different value from Datenbestandsweit (2).
        /// </summary>
        AbsoluteSetMandant = 3,
        DatabaseWide = 4,
        Nothing = 5
    }


    /// <summary>
    /// NotSet is 0 and the default. Teilnehmer to Fälle take 1 to 4 implicitly before the explicit
    /// numbers start at 5.
    /// </summary>
    public enum PersonenFilterMode
    {
        NotSet = 0,
        Teilnehmer,
        Mitarbeiter,
        Mitglieder,
        Fälle,
        Abgänger = 5,
        Alle = 6,
        AlleMeine = 7,
        AllePersonen = 8,
        Benutzerdefiniert = 9,
        BetriebsLeiter = 10,
        Bewerber = 11,
        Both = 12,
        Egal = 13,
        /// <summary>
        /// Faelle and Fall are aliases of Fälle and share its value 4. The explicit numbers around
        /// them skip 14 and 15, so those two numbers have no name. Fälle1 (16) is a separate value
        /// and does not match Fälle.
        /// </summary>
        Faelle = Fälle,
        Fall = Fälle,
        Fälle1 = 16,
        Förderlehrgänge = 17,
        ImGanzenMandant = 18,
        ImMeinStandort = 19,
        Interessenten = 20,
        Kontakte = 21,
        Laufende = 22,
        MA = 23,
        Massnahmen = 24,
        MaßnahmenRaus = 25,
        MG = 26,
        Mitarbeiter1 = 27,
        /// <summary>
        /// Mitglied is an alias of Mitglieder (3), and Tn further down is an alias of Teilnehmer
        /// (1). The numbers 28 and 35 between their neighbours have no name. Since two names share
        /// each of these values, a stored number cannot show which spelling was chosen.
        /// Mitarbeiter1 (27) and Mitglieder1 (29) are separate values.
        /// </summary>
        Mitglied = Mitglieder,
        Mitglieder1 = 29,
        Patienten = 30,
        Personal = 31,
        Personen1 = 32,
        Praktikanten = 33,
        RV = 34,
        Tn = Teilnehmer,
        TV = 36,
        Unbekannt = 37,
        Zuschauer = 38
    }

    /// <summary>
    /// Pflegegrade
    /// </summary>
    public enum Pflegegrad
    {
        /// <summary>
        /// Stored values are one less than the grade shown: Pflegegrad1 is 0 and Pflegegrad3 is 2.
        /// Converting a grade number to this enum therefore means subtracting 1, and
        /// default(Pflegegrad) is Pflegegrad1.
        /// </summary>
        [Display2(Name = "Pflegegrad 1")]
        Pflegegrad1 = 0,
        [Display2(Name = "Pflegegrad 2")]
        Pflegegrad2 = 1,
        [Display2(Name = "Pflegegrad 3")]
        Pflegegrad3 = 2,
        [Display2(Name = "Pflegegrad 4")]
        Pflegegrad4 = 3,
        [Display2(Name = "Pflegegrad 5")]
        Pflegegrad5 = 4,
    }

    /// <summary>
    /// Art der Plattformsarchitektur
    /// </summary>
    public enum PlatformArchitektur
    {
        /// <summary>
        /// Numbering starts at 1, so default(PlatformArchitektur) is 0 and has no name.
        /// </summary>
        [Display2(ShortName = "X86", Name = "x86 (32 Bit)")]
        X86       = 1,

        [Display2(ShortName = "X64", Name = "x64 (64 Bit)")]
        X64       = 2,

        [Display2(ShortName = "ARM64", Name = "ARM64 (64 Bit)")]
        Arm64     = 3,
        /// <summary>
        /// ARM64 (4) differs from Arm64 (3) only in case, and x64 (6) from X64 (2). Each pair holds
        /// two distinct values, and only the attributed spellings carry a display name.
        /// </summary>
        ARM64 = 4,
        Both = 5,
        x64 = 6
    }



    /// <summary>
    /// Platzhalter für die Auswahl von Prüfungstypen im Hinblick auf Bescheinigungen und LVs
    /// </summary>
    public enum Platzhalter_PrüfungTyp
    {
        /// <summary>
        /// Each group of three follows one pattern. The "- intelligent" member passes both the
        /// first-attempt and the repeat Prüfungsarten value to PrüfungTyp. The member with a
        /// leading p, such as pHSA, passes only the first-attempt value, and the one with a leading
        /// w, such as wHSA, only the repeat value. Values are implicit, from 0 for HSA to 23 for
        /// SP, so inserting a member renumbers every member after it.
        /// </summary>
        [PrüfungTyp(Name: "Hauptschulabschlussprüfung - intelligent", Prüfungsarten.HSAPrüfung, Prüfungsarten.HSAPrüfungWdh)]
        HSA = 0,
        [PrüfungTyp(Name: "Primäre Hauptschulabschlussprüfung", Prüfungsarten.HSAPrüfung)]
        pHSA,
        [PrüfungTyp(Name: "Wiederholung der Hauptschulabschlussprüfung", Prüfungsarten.HSAPrüfungWdh)]
        wHSA,
        /// <summary>
        /// Probe (3) maps to a single Prüfungsarten value and has no p or w counterpart.
        /// </summary>
        [PrüfungTyp(Name: "Probezeit", Prüfungsarten.Probezeit)]
        Probe,

        [PrüfungTyp(Name: "Gestreckte Abschlussprüfung Teil 1 - intelligent", Prüfungsarten.AbschlussTeil1, Prüfungsarten.AbschlussTeil1Wdh)]
        gAP1,
        [PrüfungTyp(Name: "Primäre gestreckte Abschlussprüfung Teil 1", Prüfungsarten.AbschlussTeil1)]
        pgAP1,
        [PrüfungTyp(Name: "Wiederholung der gestreckten Abschlussprüfung Teil 1", Prüfungsarten.AbschlussTeil1Wdh)]
        wgAP1,

        [PrüfungTyp(Name: "Gestreckte Abschlussprüfung Teil 2 - intelligent", Prüfungsarten.AbschlussTeil2, Prüfungsarten.AbschlussTeil2Wdh)]
        gAP2,
        [PrüfungTyp(Name: "Primäre gestreckte Abschlussprüfung Teil 2", Prüfungsarten.AbschlussTeil2)]
        pgAP2,
        [PrüfungTyp(Name: "Wiederholung der gestreckten Abschlussprüfung Teil 2", Prüfungsarten.AbschlussTeil2Wdh)]
        wgAP2,

        [PrüfungTyp(Name: "Zwischenprüfung - intelligent", Prüfungsarten.Zwischenprüfung, Prüfungsarten.ZwischenprüfungWdh)]
        ZP,
        [PrüfungTyp(Name: "Primäre Zwischenprüfung", Prüfungsarten.Zwischenprüfung)]
        pZP,
        [PrüfungTyp(Name: "Wiederholung der Zwischenprüfung", Prüfungsarten.ZwischenprüfungWdh)]
        wZP,

        [PrüfungTyp(Name: "Abschlussprüfung - intelligent", Prüfungsarten.Abschlussprüfung, Prüfungsarten.AbschlussprüfungWdh)]
        AP,
        [PrüfungTyp(Name: "Primäre Abschlussprüfung", Prüfungsarten.Abschlussprüfung)]
        pAP,
        [PrüfungTyp(Name: "Wiederholung der Abschlussprüfung", Prüfungsarten.AbschlussprüfungWdh)]
        wAP,

        [PrüfungTyp(Name: "Gesellenprüfung - intelligent", Prüfungsarten.Gesellenprüfung, Prüfungsarten.GesellenprüfungWdh)]
        GP,
        [PrüfungTyp(Name: "Primäre Gesellenprüfung", Prüfungsarten.Gesellenprüfung)]
        pGP,
        [PrüfungTyp(Name: "Wiederholung der Gesellenprüfung", Prüfungsarten.GesellenprüfungWdh)]
        wGP,

        /// <summary>
        /// DTZ (19) and LiD (20) each map to a single Prüfungsarten value.
        /// </summary>
        [PrüfungTyp(Name: "Deutschtest", Prüfungsarten.IntkDTZ)]
        DTZ,
        [PrüfungTyp(Name: "Leben in Deutschland", Prüfungsarten.IntkLiD)]
        LiD,

        /// <summary>
        /// The last three members, sSP, mSP and SP (21 to 23), set HasSonstigeArt = true, unlike
        /// every other member of this enum.
        /// </summary>
        [PrüfungTyp(Name: "schriftliche, sonstige Prüfung", Prüfungsarten.SonstigeSchriftlich, HasSonstigeArt = true)]
        sSP,
        [PrüfungTyp(Name: "mündliche, sonstige Prüfung", Prüfungsarten.SonstigeMündlich, HasSonstigeArt = true)]
        mSP,
        [PrüfungTyp(Name: "sonstige Prüfung", Prüfungsarten.Sonstige, HasSonstigeArt = true)]
        SP
    }

    /// <summary>
    /// Arten der Wirkung des Übergangsbericht auf den Vermittlungsstatus eines Eintrittes
    /// </summary>
    public enum PostVermittlungsstatus
    {
        /// <summary>
        /// Each member carries the same text in Description and Display2. KeineÄnderung is 0 and
        /// therefore the default.
        /// </summary>
        [Description("keine Änderung"),
            Display2("keine Änderung")]
        KeineÄnderung = 0,
        [Description("Abbruch der Ausbildung/Arbeit"),
            Display2("Abbruch der Ausbildung/Arbeit")]
        Abbruch = 1,
        [Description("Übergang in (andere) Arbeit"),
            Display2("Übergang in (andere) Arbeit")]
        Arbeit = 2,
        [Description("Übergang in (andere) Ausbildung"),
            Display2("Übergang in (andere) Ausbildung")]
        Ausbildung = 3,
        [Description("Übergang in andere Maßnahme"),
            Display2("Übergang in andere Maßnahme")]
        Maßnahme = 4,
    }


    /// <summary>
    /// Bezeicnhung Postfächer für die Menüeinträge und die entsprechenden Meldungen, wenn kein Eintrag im Postfach ist.
    /// </summary>
    public enum Postfachtyp
    {
        /// <summary>
        /// Values 0 to 6 follow declaration order, with keinPostfach as the default. The explicit
        /// numbers from Ausgehend on continue at 7 without a gap.
        /// </summary>
        [Description("Kein Postfach ausgewählt.")]
        keinPostfach,
        [Description("Keine EMAW-Nachrichten für den aktuellen Teilnehmer vorhanden.")]
        TeilnehmerPostfach,
        [Description("Keine EMAW-Nachrichten zu dieser Massnahme vorhanden.")]
        MassnahmePostfach,
        [Description("Keine unbearbeiteten EMAW-Nachrichten vorhanden.")]
        Unbearbeitet,
        [Description("Keine EMAW-Nachrichten im Postausgang.")]
        Postausgang,
        [Description("Keine EMAW-Nachrichten ohne Rückmeldung im Postausgang.")]
        PostausgangOhneStatus,
        [Description("Keine fehlerhaften oder unsignierten EMAW-Nachrichten vorhanden.")]
        Fehler,
        /// <summary>
        /// Ausgehend to Unverarbeitet (7 to 13) have no Description attribute, so no text is
        /// attached to them.
        /// </summary>
        Ausgehend = 7,
        EmawMassnahme = 8,
        EmawTn = 9,
        Mn = 10,
        Nachrichtentyp = 11,
        Tn = 12,
        Unverarbeitet = 13
    }

    /// <summary>
    /// Die verschiedenen Arten von Praktika
    /// </summary>
    public enum PraktikaArtEnum
    {
        /// <summary>
        /// none is 0 and is displayed as "Allgemeines Praktikum", so the default value stands for
        /// the general internship rather than for no kind. Values 1 to 11 are explicit and match
        /// declaration order.
        /// </summary>
        [Description("Allgemeines Praktikum"),
            Display2(ShortName = "N", Name = "Allgemeines Praktikum")]
        none = 0,
        [Description("Kurs/Lehrgang"),
            Display2(ShortName = "K", Name = "Kurs/Lehrgang")]
        KursLehrgang = 1,
        [Description("Arbeits-/Ausbildungsplatzbezogene Einarbeitung"),
            Display2(ShortName = "E", Name = "Arbeits-/Ausbildungsplatzbezogene Einarbeitung")]
        ArbeitAusbildung = 2,
        [Description("Orientierungspraktikum"),
            Display2(ShortName = "O", Name = "Orientierungspraktikum")]
        Orientierung = 3,
        [Description("Qualifizierungspraktikum"),
            Display2(ShortName = "Q", Name = "Qualifizierungspraktikum")]
        Qualifizierung = 4,
        [Description("Integrationspraktikum"),
            Display2(ShortName = "I", Name = "Integrationspraktikum")]
        Integration = 5,
        [Description("Betriebliche Ausbildungsphase"),
            Display2(ShortName = "BA", Name = "Betriebliche Ausbildungsphase")]
        BetriebAusbildung = 6,
        [Description("Arbeitsgelegenheit (AGH)"),
            Display2(ShortName = "AGH", Name = "Arbeitsgelegenheit (AGH)")]
        Arbeitsgelegenheit = 7,
        [Description("Allgemeine Tätigkeit"),
            Display2(ShortName = "AT", Name = "Allgemeine Tätigkeit")]
        AllgemeineTätigkeit = 8,
        [Description("Berufsfelderprobung"),
            Display2(ShortName = "BP", Name = "Berufsfelderprobung")]
        Berufsfelderprobung = 9,
        [Description("Aufbaupraktikum"),
            Display2(ShortName = "AP", Name = "Aufbaupraktikum")]
        Aufbau = 10,
        [Description("Festigungspraktikum"),
            Display2(ShortName = "FP", Name = "Festigungspraktikum")]
        Festigung = 11,
        /// <summary>
        /// Anlernen (12) and Arbeitspraktikum (13) carry no Description or Display2.
        /// </summary>
        Anlernen = 12,
        Arbeitspraktikum = 13
    }


}
