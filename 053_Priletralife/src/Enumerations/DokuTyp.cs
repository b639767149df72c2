/*
 * Registers 31 documentation kinds, each tagged with a DokuTyp attribute that ties it to a
 * Raldero.Types.Enums.DokuCategories category, an entity type, a German label, the member itself
 * and a page type. Values are implicit, from AnwesenheitAUB = 0 to MedDatTBetreuung = 30, so
 * inserting a member shifts every later value. Categories are spread as Planung 15, Journal 7,
 * MedDat 4, AnwesenheitRemote 3, and Aufgaben and Unterrichte one each. The category does not
 * follow the member's name prefix.
 */
using Priletra.life.Attributes;
using Priletra.life.Content.Doku.Feinziele.Views;
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.Content.Doku.Testergebnisse.Views;
using Priletra.life.Content.Doku.Unterrichte;
using Priletra.life.Content.MedDat;
using Priletra.life.Content.Orga.Aufgaben;
using Priletra.life.Content.Personen;
using Priletra.life.Content.Personen.Au.Views;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.Ziele;
using Priletra.life.Ziele;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Enumerations;

/// <summary>
/// Every attribute below passes, as its fourth argument, the same member it decorates; for example,
/// Feinziele carries DokuTyp.Feinziele. A new member follows the same pairing.
/// </summary>
public enum DokuTyp {
   /// <summary>
   /// AnwesenheitRemote is used by this member and by the two Zeugnis members further down.
   /// </summary>
   [DokuTyp(Raldero.Types.Enums.DokuCategories.AnwesenheitRemote, typeof(AnwesenheitAUB), "AU-Bescheinigungen", DokuTyp.AnwesenheitAUB, Page: typeof(AuBescheinigungenPage))]
   AnwesenheitAUB,

   [DokuTyp(Raldero.Types.Enums.DokuCategories.Aufgaben, typeof(Aufgaben), "Manuell erstellte Aufgabe", DokuTyp.Aufgaben, Page: typeof(AufgabenPage))]
   Aufgaben,

   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(Feinziele), "Feinziele", DokuTyp.Feinziele, Page: typeof(FeinzielePage))]
   Feinziele,

   /// <summary>
   /// This is the only member filed under Unterrichte; the two Unterricht members further down use
   /// Planung. Its label differs from EintraegeGespraechsnotizen only by the suffix "(Kontakte)"
   /// versus "(Tn)".
   /// </summary>
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Unterrichte, typeof(KontakteGesprächsnotizen), "Gesprächsnotizen (Kontakte)", DokuTyp.KontakteGesprächsnotizen, Page: typeof(SdKontaktPage))]
   KontakteGesprächsnotizen,
   /// <summary>
   /// Page types are not unique. ZielePage serves two members, MedDatPage four, ProfilingPage five
   /// and EintraegePage seven, so looking up by page type returns several DokuTyp values.
   /// </summary>
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(MassnahmeplanungTn), "Ablaufplanung / Ziele", DokuTyp.MassnahmeplanungTn, Page: typeof(ZielePage))]
   MassnahmeplanungTn,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(MassnahmeplanungTnSchritte), "Ablaufplanung (Schritte)", DokuTyp.MassnahmeplanungTnSchritte, Page: typeof(ZielePage))]
   MassnahmeplanungTnSchritte,

   /// <summary>
   /// These four members form the whole MedDat category, all on MedDatPage, with values 6 to 9.
   /// </summary>
   [DokuTyp(Raldero.Types.Enums.DokuCategories.MedDat, typeof(MedDatDiagnosen), "Medizinische Diagnosen", DokuTyp.MedDatDiagnosen, Page: typeof(MedDatPage))]
   MedDatDiagnosen,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.MedDat, typeof(MedDatImpfungen), "Impfungen", DokuTyp.MedDatImpfungen, Page: typeof(MedDatPage))]
   MedDatImpfungen,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.MedDat, typeof(MedDatMedikation), "Medikationen", DokuTyp.MedDatMedikation, Page: typeof(MedDatPage))]
   MedDatMedikation,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.MedDat, typeof(MedDatUntersuchungen), "Medizinische Untersuchungen", DokuTyp.MedDatUntersuchungen, Page: typeof(MedDatPage))]
   MedDatUntersuchungen,

   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(Praktika), "Praktische Tätigkeiten", DokuTyp.Praktika, Page: typeof(TätigkeitenPage))]
   Praktika,

   /// <summary>
   /// Five Profiling members, values 11 to 15, share the Planung category and ProfilingPage, and
   /// only their labels and entity types tell them apart.
   /// </summary>
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(ProfilingTn), "Stärken-/Schwächenanalyse", DokuTyp.ProfilingTn, Page: typeof(ProfilingPage))]
   ProfilingTn,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(ProfilingTnErgebnisse1), "Stärken-/Schwächenanalyse (Formularergebnisse)", DokuTyp.ProfilingTnErgebnisse1, Page: typeof(ProfilingPage))]
   ProfilingTnErgebnisse1,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(ProfilingTnErgebnisse2), "Stärken-/Schwächenanalyse (Analysergebnisse)", DokuTyp.ProfilingTnErgebnisse2, Page: typeof(ProfilingPage))]
   ProfilingTnErgebnisse2,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(ProfilingTnFormulare), "Stärken-/Schwächenanalyse (Formular)", DokuTyp.ProfilingTnFormulare, Page: typeof(ProfilingPage))]
   ProfilingTnFormulare,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(ProfilingTnWerte), "Stärken-/Schwächenanalyse (Werte)", DokuTyp.ProfilingTnWerte, Page: typeof(ProfilingPage))]
   ProfilingTnWerte,

   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(Pruefungsergebnisse), "Prüfungsergebnisse", DokuTyp.Pruefungsergebnisse, Page: typeof(ErgebnissePage))]
   Pruefungsergebnisse,

   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(SozialanalyseTnProfile), "Sozialanalyse", DokuTyp.SozialanalyseTnProfile, Page: typeof(SozialanalysePage))]
   SozialanalyseTnProfile,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(SozialanalyseTnProfileAntworten), "Sozialanalyse (Antworten)", DokuTyp.SozialanalyseTnProfileAntworten, Page: typeof(SozialanalysePage))]
   SozialanalyseTnProfileAntworten,

   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(Testergebnisse), "Testergebnisse", DokuTyp.Testergebnisse, Page: typeof(TestergebnissePage))]
   Testergebnisse,

   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(Unterrichtsdurchführung), "Durchgeführte Unterrichte", DokuTyp.Unterrichtsdurchführung, Page: typeof(TnUnterrichtePage))]
   Unterrichtsdurchführung,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Planung, typeof(Unterrichtsplanung), "Unterrichtsplanung", DokuTyp.Unterrichtsplanung, Page: typeof(TnUnterrichtePage))]
   Unterrichtsplanung,

   /// <summary>
   /// Zeugnisse and ZeugnisseEintraege share ZeugnisPage and the AnwesenheitRemote category, with
   /// values 22 and 23.
   /// </summary>
   [DokuTyp(Raldero.Types.Enums.DokuCategories.AnwesenheitRemote, typeof(Zeugnisse), "Zeugnisse", DokuTyp.Zeugnisse, Page: typeof(ZeugnisPage))]
   Zeugnisse,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.AnwesenheitRemote, typeof(ZeugnisseEintraege), "Zeugniseinträge", DokuTyp.ZeugnisseEintraege, Page: typeof(ZeugnisPage))]
   ZeugnisseEintraege,

   /// <summary>
   /// The seven Journal members start here with EintraegeAusbildungsdoku = 24, and all of them use
   /// EintraegePage.
   /// </summary>
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Journal, typeof(EintraegeAusbildungsdoku), "Ausbildungsdokumentation", DokuTyp.EintraegeAusbildungsdoku, Page: typeof(EintraegePage))]
   EintraegeAusbildungsdoku,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Journal, typeof(EintraegeGespraechsnotizen), "Gesprächsnotizen (Tn)", DokuTyp.EintraegeGespraechsnotizen, Page: typeof(EintraegePage))]
   EintraegeGespraechsnotizen,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Journal, typeof(EintraegeNotizen), "Notizen", DokuTyp.EintraegeNotizen, Page: typeof(EintraegePage))]
   EintraegeNotizen,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Journal, typeof(EintraegeSozpaedBetreuung), "Sozialpädagogische Betreuung", DokuTyp.EintraegeSozpaedBetreuung, Page: typeof(EintraegePage))] 
   EintraegeSozpaedBetreuung,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Journal, typeof(EintraegeVerlaufsErfolgskontrolle), "Verlaufs- und Erfolgskontrolle", DokuTyp.EintraegeVerlaufsErfolgskontrolle, Page: typeof(EintraegePage))]
   EintraegeVerlaufsErfolgskontrolle,
   /// <summary>
   /// MedDatPBetreuung and MedDatTBetreuung share the MedDat name prefix, but they use the Journal
   /// category and EintraegePage rather than MedDat and MedDatPage.
   /// </summary>
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Journal, typeof(MedDatPBetreuung), "Psychologische Betreuung", DokuTyp.MedDatPBetreuung, Page: typeof(EintraegePage))]
   MedDatPBetreuung,
   [DokuTyp(Raldero.Types.Enums.DokuCategories.Journal, typeof(MedDatTBetreuung), "Therapeutische Betreuung", DokuTyp.MedDatTBetreuung, Page: typeof(EintraegePage))]
   MedDatTBetreuung,
}
