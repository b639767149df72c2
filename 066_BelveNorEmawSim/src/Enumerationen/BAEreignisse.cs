/*
 * Lists the kinds of BA events as an enum with explicit, gap-free values 0 to 44, and tags each
 * member with attributes. The attributes are the markers TnEreignis, BezugEreignis and
 * KorrekturMöglich, a German task text in AblaufDescription, and the German type name in EmawTyp.
 * Four members (11 to 13 and 22) give EmawTyp two more arguments, a name and a namespace-qualified
 * type, and two of them share their first text with the obsolete members 41 and 42. Members 38 to
 * 42 are Obsolete and carry only EmawTyp, while 43 and 44 carry only the two markers. Seven
 * members are marked KorrekturMöglich: 14, 16 to 20 and 37.
 */
using System;
using BelveNor.EmawSim.HelperClasses;
using System.Xml.Serialization;

namespace BelveNor.EmawSim.Enumerationen;

/// <summary>
/// BA Ereignisse
/// </summary>
public enum BAEreignisse
{
    [BezugEreignis]
    [TnEreignis]
    [AblaufDescription("Zustimmung für Beurteilung, Verlängerung oder FragebogenESF erstellen.")]
    Zustimmung = 0,

    /// <summary>
    /// The two markers stand in the opposite order to Zustimmung, which does not change the set of
    /// attributes the member has. Six members lack EmawTyp: this one, Zustimmung, Mitteilung,
    /// Korrektur and the two AGHBeendet members, so reading that attribute yields nothing for them.
    /// </summary>
    [TnEreignis]
    [BezugEreignis]
    [AblaufDescription("Ablehnung für Beurteilung, Verlängerung oder FragebogenESF erstellen.")]
    Ablehnung = 1,

    /// <summary>
    /// First of four AGH answers (values 2 to 5) that each carry both markers plus a task text and
    /// a type name; this pair answers an early exit, the next pair a non-start.
    /// </summary>
    [BezugEreignis]
    [TnEreignis]
    [AblaufDescription("Bestätigung für einen vorzeitigen Austritt eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Bestätigung des Austritts")]
    AGHBestaetigungAustritt = 2,

    /// <summary>
    /// Rejection counterpart to value 2; the two differ only in the Bestätigung/Ablehnung wording
    /// of their texts and in their value.
    /// </summary>
    [BezugEreignis]
    [TnEreignis]
    [AblaufDescription("Ablehnung für einen vorzeitigen Austritt eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Ablehnung des Austritts")]
    AGHAblehnungAustritt = 3,

    /// <summary>
    /// Its type text 'AGH - Bestätigung' is the start of value 2's text 'AGH - Bestätigung des
    /// Austritts', so a prefix comparison cannot tell the two apart, only an exact one can.
    /// </summary>
    [BezugEreignis]
    [TnEreignis]
    [AblaufDescription("Bestätigung für den Nichtantritt eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Bestätigung")]
    AGHBestaetigung = 4,

    /// <summary>
    /// Same relation as above: 'AGH - Ablehnung' is the start of value 3's type text 'AGH -
    /// Ablehnung des Austritts'.
    /// </summary>
    [BezugEreignis]
    [TnEreignis]
    [AblaufDescription("Ablehnung für den Nichtantritt eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Ablehnung")]
    AGHAblehnung = 5,

    /// <summary>
    /// Unlike the AGH answers 2 to 5, this member and value 7 carry TnEreignis without
    /// BezugEreignis. The name ends in AA while the type text names the gE; the two strings are
    /// independent, so renaming the member leaves the text untouched.
    /// </summary>
    [TnEreignis]
    [AblaufDescription("Zusage für den Eintritt eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Zusage von der gE")]
    AGHZusageAA = 6,

    /// <summary>
    /// Refusal counterpart to value 6 with the same single marker; only the texts and the value
    /// differ.
    /// </summary>
    [TnEreignis]
    [AblaufDescription("Absage für den Eintritt eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Absage von der gE")]
    AGHAbsageAA = 7,

    //Ablehnung zur Verlängerung der Phase I
    [BezugEreignis]
    [TnEreignis]
    [AblaufDescription("Ablehnung für die Verlängerung der Phase I eines AsA-Tn erstellen.")]
    [EmawTyp("Ablehnung zur Verlängerung AsA Phase I")]
    PhaseIAblehnung = 8,

    //<!-- Zustimmung zur Verlängerung der Phase I -->
    [BezugEreignis]
    [TnEreignis]
    [AblaufDescription("Zustimmung für die Verlängerung der Phase I eines AsA-Tn erstellen.")]
    [EmawTyp("Zustimmung zur Verlängerung AsA Phase I")]
    PhaseIZustimmung = 9,


    //<!-- AGH Erledigung des Maßnahmeberichts -->
    [BezugEreignis]
    [AblaufDescription("Erledigung für einen Maßnahmebericht erstellen.")]
    [EmawTyp("AGH - Erledigung des Maßnahmeberichts")]
    AGHErledigungMassnahmebericht = 10,


    //<!-- AGH Beanstandung Monatsabrechnung (NEU) -->
    [AblaufDescription("Beanstandung für eine Monatsabrechnung erstellen.")]
    [EmawTyp("AGH - Beanstandung Monatsabrechnung", "AGH-Neu-BeanstandungMonatsabrechnung", "{http://ba.emaw.types}AGH-Neu-BeanstandungMonatsabrechnungTyp")]
    AGHNeuBeanstandungMonatsabrechnung = 11,


    //<!-- AGH Monatsabrechnung ohne Beanstandung (NEU) -->
    [AblaufDescription("Meldung für keine (weitere) Beanstandung einer Monatsabrechnung erstellen.")]
    [EmawTyp("AGH - Monatsabrechnung ohne Beanstandung", "AGH-Neu-MonatsabrechnungOhneBeanstandung", "{http://ba.emaw.types}AGH-Neu-MonatsabrechnungOhneBeanstandungTyp")]
    AGHNeuMonatsabrechnungOhneBeanstandung = 12,


    //<!-- AGH Auszahlung Monatsabrechnung (NEU) -->
    [AblaufDescription("Meldung der Auszahlung für eine Monatsabrechnung erstellen.")]
    [EmawTyp("AGH - Auszahlung Monatsabrechnung", "AGH-Neu-AuszahlungMonatsabrechnung", "{http://ba.emaw.types}AGH-Neu-AuszahlungMonatsabrechnungTyp")]
    AGHNeuAuszahlungMonatsabrechnung = 13,


    //<!-- Anmeldung einer sv pflichtigen Tn -->
    [TnEreignis]
    [AblaufDescription("SV-Anmeldung erstellen.")]
    [EmawTyp("SV-Anmeldung")]
    [KorrekturMöglich]
    SVAnmeldung = 14,


    //<!-- AsA Meldung Begleitungsstunden -->
    [TnEreignis]
    [AblaufDescription("Meldung der Begleitungsstunden für AsA-Tn erstellen.")]
    [EmawTyp("AsA - Meldung von Begleitungsstunden")]
    AsAMeldungBegleitungsstunden = 15,


    //<!-- Anmeldung abH -->
    [TnEreignis]
    [AblaufDescription("Anmeldung für abH-Tn erstellen.")]
    [EmawTyp("Anmeldung abH")]
    [KorrekturMöglich]
    AnmeldungABH = 16,


    //<!-- Anmeldung AMP -->
    [TnEreignis]
    [AblaufDescription("Anmeldung für Tn erstellen.")]
    [EmawTyp("Anmeldung AMP")]
    [KorrekturMöglich]
    AnmeldungAMP = 17,


    //<!-- Anmeldung BaE -->
    [TnEreignis]
    [AblaufDescription("Anmeldung für BaE-Tn erstellen.")]
    [EmawTyp("Anmeldung BaE")]
    [KorrekturMöglich]
    AnmeldungBAE = 18,

    //<!-- Anmeldung BvB -->
    [TnEreignis]
    [AblaufDescription("Anmeldung für BvB-Tn erstellen.")]
    [EmawTyp("Anmeldung BvB")]
    [KorrekturMöglich]
    AnmeldungBVB = 19,


    //<!-- Anmeldung Reha -->
    [TnEreignis]
    [AblaufDescription("Anmeldung für Reha-Tn erstellen.")]
    [EmawTyp("Anmeldung Reha")]
    [KorrekturMöglich]
    AnmeldungREHA = 20,

    //<!-- Anforderung von Begleitungsstunden einer AsA-Maßnahme -->
    [AblaufDescription("Aufforderung zum Senden der Begleitungsstunden der AsA-Tn erstellen.")]
    [EmawTyp("AsA - Aufforderung Begleitungsstunden")]
    AsAAufforderungBegleitungsstunden = 21,


    //<!-- AGH Anforderung Monatsabrechnung (NEU) -->
    [AblaufDescription("Anforderung zum Übermitteln einer Monatsabrechnung erstellen.")]
    [EmawTyp("AGH - Anforderung Monatsabrechnung", "AGH-Neu-AnforderungMonatsabrechnung", "{http://ba.emaw.types}AGH-Neu-AnforderungMonatsabrechnungTyp")]

    AGHNeuAnforderungMonatsabrechnung = 22,


    //<!-- AGH Anforderung Maßnahmebericht -->
    [AblaufDescription("Anforderung zum Übermitteln eines Maßnahmeberichts erstellen.")]
    [EmawTyp("AGH - Anforderung eines Maßnahmeberichts")]
    AGHAnforderungMassnahmebericht = 23,


    //<!-- AGH Verlängerung der Teilnahme -->
    [TnEreignis]
    [AblaufDescription("Verlängerung der Teilnahme für einen AGH-Tn erstellen.")]
    [EmawTyp("AGH - Verlängerung der Teilnahme")]
    AGHVerlaengerungTeilnahme = 24,

    //<!-- AGH Austritt vorzeitig von gE -->
    [TnEreignis]
    [AblaufDescription("Vorzeitigen Austritt für einen AGH-Tn erstellen.")]
    [EmawTyp("AGH - Austritt vorzeitig von gE")]
    AGHAustrittVorzeitigVonJC = 25,


    //<!-- AGH - Mitteilung Löschung des Tn  -->
    [TnEreignis]
    [AblaufDescription("Mitteilung über die Löschung eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Löschung des Tn aus EMAW")]
    AGHMitteilungLoeschungTeilnehmer = 26,

    //<!-- Mitteilung -->
    [TnEreignis]
    [AblaufDescription("Mitteilung zu einen Tn erstellen.")]
    Mitteilung = 27,

    //<!-- AsA Mitteilung zur Änderung der Stundenanzahl -->
    [AblaufDescription("Mitteilung über eine Änderung der Stundenzahl für die Maßnahme erstellen.")]
    [EmawTyp("AsA - Mitteilung zur Änderung der Stundenanzahl")]
    AsAMitteilungAenderungStundenanzahl = 28,

    //<!-- Mitteilung zur Aufstockung der Platzkapazität -->
    [AblaufDescription("Mitteilung über die Aufstockung der Platzkapazität erstellen.")]
    [EmawTyp("Mitteilung Aufstockung Platzkapazität")]
    MitteilungAufstockungPlatzkapazitaet = 29,

    //<!-- Änderung des Ansprechpartners BA -->
    [TnEreignis]
    [AblaufDescription("Änderung des Ansprechpartners bei der BA für einen Tn erstellen.")]
    [EmawTyp("Änderung Ansprechpartner BA")]
    AenderungAnsprechpartnerBA = 30,

    //<!-- Änderung der Teilnehmerdaten -->
    [TnEreignis]
    [AblaufDescription("Änderung der Teilnehmerdaten eines Tn erstellen.")]
    [EmawTyp("Änderung Teilnehmerdaten")]
    AenderungTeilnehmerdaten = 31,


    //<!-- AGH Änderung der Teilnehmerdaten -->
    [TnEreignis]
    [AblaufDescription("Änderung der Teilnehmerdaten eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Änderung der Teilnehmerdaten")]
    AGHAenderungTeilnehmerdaten = 32,


    /// <summary>
    /// The XML-style comment below sits between the attributes and the name, but the attributes
    /// still apply to this member. The Trägerteam counterpart, 34, has no TnEreignis, so only this
    /// one of the two carries that marker.
    /// </summary>
    [TnEreignis]
    [AblaufDescription("Änderung des Ansprechpartners eines AGH-Tn erstellen.")]
    [EmawTyp("AGH - Änderung Ansprechpartner Betreuerteam")]
    //<!-- AGH Änderung Ansprechpartner Betreuerteam-->
    AGHAenderungAnsprechpartnerBetreuerteam = 33,

    //<!-- AGH Änderung Ansprechpartner Träger -->
    [AblaufDescription("Änderung des Ansprechpartners einer AGH-Maßnahme erstellen.")]
    [EmawTyp("AGH - Änderung Ansprechpartner Trägerteam")]
    AGHAenderungAnsprechpartnerTraegerteam = 34,

    //<!-- Korrektur -->
    [TnEreignis]
    [BezugEreignis]
    [AblaufDescription("Korrektur für eine gesendete Nachricht erstellen.")]
    Korrektur = 35,


    //<!-- Anmeldung AGH-Teilnehmer -->
    [TnEreignis]
    [AblaufDescription("Anmeldung für einen AGH-Tn erstellen.")]
    [EmawTyp("Anmeldung AGH")]
    AGHAnmeldung = 36,

    //<!-- Anmeldung Kontaktperson -->
    [TnEreignis]
    [AblaufDescription("Kontaktanmeldung für einen Tn erstellen.")]
    [EmawTyp("Anmeldung Kontakt")]
    [KorrekturMöglich]
    AnmeldungKontakt = 37,

    //<!-- Anmeldung beim Träger -->
    [Obsolete]
    [EmawTyp("Anmeldung beim Träger")]
    AnmeldungBeiTraeger = 38,

    //<!-- Löschung -->
    [Obsolete]
    [EmawTyp("Löschung")]
    Loeschung = 39,

    //<!-- Anmeldung Übergangshilfe -->
    [Obsolete]
    [EmawTyp("Anmeldung Übergangshilfe")]
    AnmeldungUebergangshilfe = 40,

    //<!-- AGH Anforderung Monatsabrechnung -->
    [Obsolete]
    [EmawTyp("AGH - Anforderung Monatsabrechnung")]
    AGHAnforderungMonatsabrechnung = 41,

    //<!-- AGH Beanstandung Monatsabrechnung -->
    [Obsolete]
    [EmawTyp("AGH - Beanstandung Monatsabrechnung")]
    AGHBeanstandungMonatsabrechnung = 42,

    //<!-- AGH Beendigung: aller Tn / des nächsten Tn -->
    [TnEreignis]
    [BezugEreignis]
    AGHBeendetAlle = 43,

    /// <summary>
    /// Shares the comment above value 43 and, like it, has only the two markers, with no
    /// AblaufDescription or EmawTyp. It holds the highest value, so a member appended after it
    /// would take 45.
    /// </summary>
    [TnEreignis]
    [BezugEreignis]
    AGHBeendetNaechsten = 44,
}
