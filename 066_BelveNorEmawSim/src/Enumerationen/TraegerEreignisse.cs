/*
 * Lists the event kinds a Träger can report. Each member is tagged with the marker attributes
 * BezugEreignis, TnEreignis and KorrekturMöglich in varying combinations. Most members also carry
 * an EmawTyp attribute holding a label and, for a few members, an element name and a qualified
 * type name. The enum itself holds no logic: its meaning lies wholly in the members and the
 * attributes on them.
 */
using System;

namespace BelveNor.EmawSim.Enumerationen
{
    /// <summary>
    /// No member has an explicit value, so each takes its position in declaration order starting at
    /// zero (AGHAbsageTraeger is 0, AGHAustrittVorzeitigVonTraeger is 1). Inserting or reordering
    /// members shifts every later value, which matters wherever the numbers rather than the names
    /// are kept.
    /// </summary>
    public enum TraegerEreignisse
    {
        /// <summary>
        /// EmawTyp takes a label first, then two values. These are either both null or, as on
        /// AGHNeuKorrekturMonatsabrechnung, an element name and a type name written as
        /// {namespace}local-name.
        /// </summary>
        [HelperClasses.BezugEreignis]
        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("AGH - Absage vom Träger", null, null)]
        AGHAbsageTraeger,

        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("AGH - Austritt vorzeitig von Träger", null, null)]
        AGHAustrittVorzeitigVonTraeger,

        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AGH - Korrektur Monatsabrechnung", null, null)]
        AGHKorrekturMonatsabrechnung,

        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AGH - Maßnahmebericht", null, null)]
        AGHMassnahmebericht,

        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AGH - Monatsabrechnung", null, null)]
        AGHMonatsabrechnung,

        /// <summary>
        /// Shares its label with AGHKorrekturMonatsabrechnung, so only the second and third EmawTyp
        /// arguments tell the two apart. The same holds for AGHNeuMonatsabrechnung and
        /// AGHMonatsabrechnung.
        /// </summary>
        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AGH - Korrektur Monatsabrechnung", "AGH-Neu-KorrekturMonatsabrechnung", "{http://ba.emaw.types}AGH-Neu-KorrekturMonatsabrechnungTyp")]
        AGHNeuKorrekturMonatsabrechnung,

        /// <summary>
        /// Unlike AGHMonatsabrechnung, this member carries no BezugEreignis marker, only the
        /// EmawTyp attribute.
        /// </summary>
        [HelperClasses.EmawTyp("AGH - Monatsabrechnung", "AGH-Neu-Monatsabrechnung", "{http://ba.emaw.types}AGH-Neu-MonatsabrechnungTyp")]
        AGHNeuMonatsabrechnung,

        [HelperClasses.BezugEreignis]
        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("AGH - Nichtantritt beim Träger", null, null)]
        AGHNichtantrittVonTraeger,

        [HelperClasses.BezugEreignis]
        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("AGH - Zusage vom Träger", null, null)]
        AGHZusageTraeger,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Anwesenheit Monat", null, null)]
        AnwesenheitMonat,

        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("Ausbildungsvertrag", null, null)]
        AusbildungsvertragVonTraeger,

        /// <summary>
        /// Austritt, like Beurteilung, Eintritt, Korrektur, Mitteilung and Nichtantritt, has no
        /// EmawTyp attribute, so a reflection lookup of that attribute on these members returns
        /// null rather than a label.
        /// </summary>
        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        Austritt,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Austritt BNF", null, null)]
        AustrittBNF,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Austritt BvB", null, null)]
        AustrittBVB,

        /// <summary>
        /// Obsolete() without arguments turns any use of this member into a compiler warning, not
        /// an error. The member keeps its numeric value and its EmawTyp label.
        /// </summary>
        [Obsolete()]
        [HelperClasses.EmawTyp("Austritt BAE", null, null)]
        AustrittBAE,

        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("Bestätigung Aufstockung Platzkapazität", null, null)]
        BestaetigungAufstockungPlatzkapazitaet,

        [HelperClasses.TnEreignis]
        Beurteilung,

        [HelperClasses.BezugEreignis]
        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        Eintritt,

        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("Feststellung Förderbedarf abH", null, null)]
        FeststellungFoerderbedarfABH,

        [Obsolete()]
        [HelperClasses.EmawTyp("Feststellung Förderbedarf Aktivierungshilfen", null, null)]
        FeststellungFoerderbedarfAktivierungshilfen,

        [Obsolete()]
        [HelperClasses.EmawTyp("Feststellung Förderbedarf Soz.-päd. Begleitung", null, null)]
        FeststellungFoerderbedarfSozpaedBegleitung,

        [Obsolete()]
        [HelperClasses.EmawTyp("Vermittlungsrelevante Daten", null, null)]
        VermittlungsrelevanteDaten,

        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("Fragebogen ESF", null, null)]
        FragebogenESF,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Meldung eines Kooperationsbetriebes", null, null)]
        KooperationBetrieb,

        /// <summary>
        /// Korrektur carries only BezugEreignis: it has neither TnEreignis nor KorrekturMöglich,
        /// and no EmawTyp label.
        /// </summary>
        [HelperClasses.BezugEreignis]
        Korrektur,

        [HelperClasses.TnEreignis]
        Mitteilung,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Mitteilung Praktikumsvergütung", null, null)]
        MitteilungPraktikumsverguetung,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        Nichtantritt,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Ende AsA Phase I", null, null)]
        PhaseIEnde,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Verlängerung AsA Phase I", null, null)]
        PhaseIVerlaengerung,

        /// <summary>
        /// Although marked obsolete, Planungs is one of only three members with a full EmawTyp
        /// triple (element name Planung), and it still carries the TnEreignis and KorrekturMöglich
        /// markers.
        /// </summary>
        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [Obsolete()]
        [HelperClasses.EmawTyp("Anwesenheitsplanung", "Planung", "{http://ba.emaw.types}PlanungsTyp")]
        Planungs,

        [HelperClasses.TnEreignis]
        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("Rückmeldung Kontakt", null, null)]
        RueckmeldungKontakt,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Verlängerung", null, null)]
        Verlaengerung,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Meldung eines Ausbildungsformwechsels", null, null)]
        WechselAusbildungsform,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Wochenfehlzeiten", null, null)]
        WochenFehlzeit,

        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("Übermittlung eines Teilnehmerdokuments", null, null)]
        UebermittlungTeilnehmerDokumente,

        /// <summary>
        /// Has neither TnEreignis nor BezugEreignis, unlike UebermittlungTeilnehmerDokumente just
        /// above, which carries TnEreignis.
        /// </summary>
        [HelperClasses.EmawTyp("Übermittlung eines Maßnahmedokuments", null, null)]
        UebermittlungMassnahmeDokumente,

        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AsA - Begleitungsstunden", null, null)]
        AsABegleitungsstunden,

        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AsA - Zustimmung zur Stundenanzahländerung", null, null)]
        AsAZustimmungAenderungStundenanzahl,

        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AsA - Ablehnung zur Stundenanzahländerung", null, null)]
        AsAAblehnungAenderungStundenanzahl,

        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("Ablehnung der aufgestockten Platzkapazität", null, null)]
        AblehnungAufstockungPlatzkapazitaet,

        [HelperClasses.TnEreignis]
        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AsA - Zustimmung zur Meldung der Begleitungsstunden", null, null)]
        AsAZustimmungMeldungBegleitungsstunden,

        [HelperClasses.TnEreignis]
        [HelperClasses.BezugEreignis]
        [HelperClasses.EmawTyp("AsA - Ablehnung zur Meldung der Begleitungsstunden", null, null)]
        AsAAblehnungMeldungBegleitungsstunden,

        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("AsA - Änderung der Stundenanzahl oder Förderdauer", null, null)]
        AsAAenderungStundenFoerderdauer,


        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("Übermittlung vom Nachweis im Förderzielbereich", null, null)]
        NachweisFoerderzielbereich,

        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("Unterbrechung", null, null)]
        Unterbrechungszeitraum,


        /// <summary>
        /// The V2 members repeat the markers of their earlier counterparts. KooperationBetriebV2
        /// and AusbildungsvertragVonTraegerV2 also repeat the label, while WechselAusbildungsformV2
        /// has its own, so a label alone does not identify a single member.
        /// </summary>
        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Meldung eines Kooperationsbetriebes", null, null)]
        KooperationBetriebV2,

        [HelperClasses.TnEreignis]
        [HelperClasses.KorrekturMöglich]
        [HelperClasses.EmawTyp("Antrag Wechsel Ausbildungsform", null, null)]
        WechselAusbildungsformV2,

        [HelperClasses.TnEreignis]
        [HelperClasses.EmawTyp("Ausbildungsvertrag", null, null)]
        AusbildungsvertragVonTraegerV2,
    }
}
