/*
 * Defines the integer-backed enumerations for the codes used in DATEV data: address and addressee
 * kinds, booking types, data categories, format names, direct-debit and payment-carrier keys,
 * languages, and flags such as debit/credit or lock markers. Many members carry a Description
 * attribute with a German label. EnumToEnumDescriptionConverter shows that label in place of the
 * member name and reads it back to a member. Members without a label fall back to their name.
 * Several enums give one value two names, so look values up by number, not by spelling.
 */
using System.ComponentModel;

namespace Priletra.DATEV
{
    #region Enumeration "AdressartTyp"

    /// <summary>
    /// The short codes are the member names, while the converter shows the label, so 2 reads as
    /// Großkunde and reading Großkunde back gives GK.
    /// </summary>
    public enum AdressartTyp : int
    {
        [Description("Straße")]
        STR = 0,
        [Description("Postfach")]
        PF = 1,
        [Description("Großkunde")]
        GK = 2
    }

    #endregion

    #region Enumeration "Adressattypen"

    /// <summary>
    /// None of these members has a Description, so the converter shows the member name itself; for
    /// example, 2 becomes Firma.
    /// </summary>
    public enum Adressattypen : int
    {
        Ohne = 0,
        Person = 1,
        Firma = 2
    }

    #endregion

    #region Enumeration "BuchungBuchungstypen"

    /// <summary>
    /// Codes run 0 to 6 in declaration order. ConvertBack matches only the exact label text, so
    /// Schlussrechnung gives SR, while SU needs the full Schlussrechnung (Umbuchung).
    /// </summary>
    public enum BuchungBuchungstypen : int
    {
        [Description("Angeforderte Anzahlung/Abschlagsrechnung")]
        AA = 0,
        [Description("Erhaltene Anzahlung (Geldeingang)")]
        AG = 1,
        [Description("Erhaltene Anzahlung (Verbindlichkeit)")]
        AV = 2,
        [Description("Schlussrechnung")]
        SR = 3,
        [Description("Schlussrechnung (Umbuchung)")]
        SU = 4,
        [Description("Schlussrechnung (Geldeingang)")]
        SG = 5,
        [Description("Sonstige")]
        SO = 6
    }

    #endregion

    #region Enumeration "Buchungstypen"

    /// <summary>
    /// Numbering starts at 1, so 0 matches no member and the converter returns null for it.
    /// </summary>
    public enum Buchungstypen : int
    {
        Finanzbuchführung = 1,
        Jahresabschluss = 2
    }

    #endregion

    #region Enumeration "DatenSachverhalte"

    /// <summary>
    /// Only two values, and they are not contiguous; any other number converted with this type
    /// yields null.
    /// </summary>
    public enum DatenSachverhalte : int
    {
        Mahnzins = 31,
        Mahngebühr = 40
    }

    #endregion

    #region Enumeration "Datenkategorien"
   
    /// <summary>
    /// These numbers are independent of Formatnamen: Buchungsstapel is 21 here but 0 there, so
    /// convert a value with the enum it belongs to.
    /// </summary>
    public enum Datenkategorien : int
    {
        [Description("Buchungsstapel")]
        Buchungsstapel = 21,
        [Description("Wiederkehrende Buchungen")]
        WiederkehrendeBuchungen = 65,
        [Description("Buchungstextkonstanten")]
        Buchungstextkonstanten = 67,
        [Description("Sachkontenbeschriftungen")]
        Sachkontenbeschriftungen = 20,
        [Description("Konto-Notizen")]
        KontoNotizen = 47,
        [Description("Debitoren/Kreditoren")]
        DebitorenKreditoren = 16,
        [Description("Textschlüssel")]
        Textschlüssel = 44,
        [Description("Zahlungsbedingungen")]
        Zahlungsbedingungen = 46,
        [Description("Diverse Adressen")]
        DiverseAdressen = 48,
        [Description("Buchungssätze der Anlagenbuchführung")]
        BuchungssätzeAnlagenbuchführung = 63,
        [Description("Filialen der Anlagenbuchführung")]
        FilialenAnlagenbuchführung = 62
    }

    #endregion

    #region Enumeration "FestschreibungTyp"

    public enum FestschreibungTyp : int
    {
        Keine = 0,
        Festschreibung = 1
    }

    #endregion

    #region Enumeration "FormatKennzeichen"

    /// <summary>
    /// The member names are the marks themselves, and the labels render DTVF as DATEV and EXTF as
    /// Externes Programm, so ConvertBack of DATEV yields DTVF.
    /// </summary>
    public enum FormatKennzeichen : int
    {
        [Description("DATEV")]
        DTVF = 0,
        [Description("Externes Programm")]
        EXTF = 1
    }

    #endregion

    #region Enumeration "Formatnamen"

    public enum Formatnamen : int
    {
        /// <summary>
        /// None sits at 100, outside the 0 to 9 run of formats, so it cannot collide with them;
        /// GetEnumValues sorts by value, so None comes last in converter loops.
        /// </summary>
        [Description("unvollständiger Export")]
        None = 100,
        [Description("Buchungsstapel")]
        Buchungsstapel = 0,
        [Description("Wiederkehrende Buchungen")]
        WiederkehrendeBuchungen = 1,
        [Description("Buchungstextkonstanten")]
        Buchungstextkonstanten = 2,
        [Description("Kontenbeschriftungen")]
        Kontenbeschriftungen = 3,
        [Description("Debitoren/Kreditoren")]
        DebitorenKreditoren = 4,
        [Description("Textschlüssel")]
        Textschlüssel = 5,
        [Description("Zahlungsbedingungen")]
        Zahlungsbedingungen = 6,
        [Description("Diverse Adressen")]
        DiverseAdressen = 7,
        [Description("Anlagenbuchführung - Buchungssätze")]
        AnlagenbuchführungBuchungssätze = 8,
        [Description("Anlagenbuchführung - Filialen")]
        AnlagenbuchführungFilialen = 9,
        // Names the wizards use; each is the same value (and label) as the format it names.
        [Description("Buchungsstapel")]
        EXTF_0 = Buchungsstapel,
        /// <summary>
        /// EXTF_92 is 4 and EXTF_125 is 3. Their labels equal those of the base members, so Convert
        /// on 4 returns Debitoren/Kreditoren whichever name the runtime picks for that value.
        /// </summary>
        [Description("Debitoren/Kreditoren")]
        EXTF_92 = DebitorenKreditoren,
        [Description("Kontenbeschriftungen")]
        EXTF_125 = Kontenbeschriftungen,
        /// <summary>
        /// This is a third name for value 3. ConvertBack of Kontenbeschriftungen stops at the first
        /// value 3 it meets, and all three names give the same boxed value.
        /// </summary>
        [Description("Kontenbeschriftungen")]
        KONTENBESCHR = Kontenbeschriftungen
    }

    #endregion

    #region Enumeration "GeneralumkehrTyp"

    /// <summary>
    /// The nonzero member is declared first, but GetEnumValues returns values sorted, so
    /// KeineGeneralumkehr at 0 comes first in a converter loop.
    /// </summary>
    public enum GeneralumkehrTyp : int
    {
        Generalumkehr = 1,
        KeineGeneralumkehr = 0
    }

    #endregion

    #region Enumeration "HsModus"

    /// <summary>
    /// These values are neither sequential nor in declaration order, so store and compare the
    /// numbers, never positions.
    /// </summary>
    public enum HsModus : int
    {
        Überschreiben = 69,
        NeuAnlegen = 87,
        Löschen = 76
    }

    #endregion

    #region Enumeration "LastschriftTyp"

    /// <summary>
    /// Values run 0 to 9: per the labels, 0 defers to the MPD-Schlüsselung and 9 marks no
    /// direct-debit procedure.
    /// </summary>
    public enum LastschriftTyp : int
    {
        [Description("es gilt die MPD-Schlüsselung")]
        KeineAngabe = 0,
        [Description("Einzellastschrift mit einer Rechnung")]
        EinzellastschriftEineRechnung = 1,
        [Description("Einzellastschrift mit mehreren Rechnungen")]
        EinzellastschriftMehrereRechnungen = 2,
        [Description("Sammellastschrift mit einer Rechnung")]
        SammellastschriftEineRechnung = 3,
        [Description("Sammellastschrift mit mehreren Rechnungen")]
        SammellastschriftMehrereRechnungen = 4,
        [Description("Datenträgeraustausch mit einer Rechnung")]
        DatenträgeraustauschEineRechnung = 5,
        [Description("Datenträgeraustausch mit mehreren Rechnungen")]
        DatenträgeraustauschMehrereRechnungen = 6,
        [Description("SEPA-Lastschrift mit einer Rechnung")]
        SepaLastschriftEineRechnung = 7,
        [Description("SEPA-Lastschrift mit mehreren Rechnungen")]
        SepaLastschriftMehrereRechnungen = 8,
        [Description("kein Lastschriftverfahren")]
        KeinLastschriftverfahren = 9
    }

    #endregion

    #region Enumeration "Provider"

    /// <summary>
    /// Datev and Hamburger are aliases of 1 and 2. With no labels, the converter returns
    /// Enum.GetName, which for a shared value may give either spelling, so compare by number.
    /// </summary>
    public enum Provider : int
    {
        DATEV = 1,
        HS = 2,
        Datev = DATEV,
        Hamburger = HS
    }

    #endregion

    #region "Rechnungslegungstypen"

    /// <summary>
    /// The values are scattered codes, not an ordering; 0 is unabhängig.
    /// </summary>
    public enum Rechnungslegungstypen : int
    {
        unabhängig = 0,
        Handelsrecht = 50,
        Steuerrecht = 30,
        IFRS = 64,
        Kalkulatorik = 40,
        Reserviert1 = 11,
        Reserviert2 = 12
    }

    #endregion

    #region Enumeration "SkontoSperreTypen"

    public enum SkontoSperreTypen : int
    {
        SkontoSperre = 1,
        KeineSkontoSperre = 0
    }

    #endregion

    #region Enumeration "SoBilBuchungTyp"

    public enum SoBilBuchungTyp : int
    {
        Erzeugt = 1,
        NichtErzeugt = 0
    }

    #endregion

    #region Enumeration "SollHaben"

    /// <summary>
    /// S is 0 and H is 1; a file carries the mark as the letter S or H.
    /// </summary>
    public enum SollHaben : int
    {
        S = 0,
        H = 1,
        /// <summary>
        /// Soll is an alias of 0, so a name lookup of 0 may return either S or Soll.
        /// </summary>
        Soll = S
    }

    #endregion

    #region Sprachen

    /// <summary>
    /// The codes have gaps (1, 4, 5, 10, 19), so check a value by membership, not by range.
    /// </summary>
    public enum SpracheTyp : int
    {
        deutsch = 1,
        französisch = 4,
        englisch = 5,
        spanisch = 10,
        italienisch = 19
    }

    #endregion

    #region Enumeration "VerfahrenTyp"

    /// <summary>
    /// Each label equals its member name, so the converter gives the same text either way.
    /// </summary>
    public enum VerfahrenTyp : int
    {
        [Description("Einzugsermächtigung")]
        Einzugsermächtigung = 0,
        [Description("Abbuchungsverfahren")]
        Abbuchungsverfahren = 1
    }

    #endregion

    #region Enumeration "ZahlungsträgerTyp"

    /// <summary>
    /// Same 0 to 9 layout as LastschriftTyp, but the types are separate, so 7 yields a SEPA
    /// transfer label here and a SEPA direct-debit label there.
    /// </summary>
    public enum ZahlungsträgerTyp : int
    {
        [Description("es gilt die MPD-Schlüsselung")]
        KeineAngabe = 0,
        [Description("Einzelüberweisung mit einer Rechnung")]
        EinzelüberweisungEineRechnung = 1,
        [Description("Einzelüberweisung mit mehreren Rechnungen")]
        EinzelüberweisungMehrereRechnungen = 2,
        [Description("Sammelüberweisung mit einer Rechnung")]
        SammelüberweisungEineRechnung = 3,
        [Description("Sammelüberweisung mit mehreren Rechnungen")]
        SammelüberweisungMehrereRechnungen = 4,
        [Description("Einzelscheck")]
        Einzelscheck = 5,
        [Description("Sammelscheck")]
        Sammelscheck = 6,
        [Description("SEPA-/Auslandsüberweisung mit einer Rechnung")]
        SepaAuslandsüberweisungEineRechnung = 7,
        [Description("SEPA-/Auslandsüberweisung mit mehreren Rechnungen")]
        SepaAuslandsüberweisungMehrereRechnungen = 8,
        [Description("keine Überweisungen, Schecks")]
        KeineÜberweisungSchecks = 9
    }

    #endregion
}
