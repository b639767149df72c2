/*
 * Turns a form field kind, order type, report stage and a selected option into the German caption
 * shown for that field, using one static method built from nested switch expressions. The outer
 * switch picks the field kind. Inner switches pick the caption by order type, and `when` guards or
 * ternaries refine it by report stage, with Maßnahmebeginn being the default. Nothing is stored or
 * changed, so the method can be called at any time. For the ZielvereinbarungAenderungsbegruendung
 * field, an unknown option makes the method call itself to name the checkbox field.
 */
using System;
using System.Linq;
using System.Windows.Threading;
using Ql.Connect.Core;
using Ql.Connect.Core.CoreWindowCommands;
using Ql.Connect.Core.ViewNavigator.LaunchPad;
using Ql.Connect.Core.ViewNavigator.Navigation;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.Events;
using static Priletra.life.Ziele.Zielvereinbarung;
using Priletra.life.Ziele.Ziele;
using Raldero.Components.UI;
using DevExpress.Utils.Filtering.Internal;
using Raldero.Types.Enums;
using Raldero.Types.Enums.Service;
using static Raldero.Types.Enums.LuvInhaltTypen;
using static System.Math;
using DevExpress.Xpf.Grid.LookUp;
using DevExpress.Xpf.Bars;
using Ql.Connect.Core.ViewNavigator.Controller;
using Priletra.life.Types.Texts;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Windows.Controls;
using PriletraLife_Desktop.lsaver.V24._2._6._1008.APF.Trunk.PriletraLifeTrunk.FirstLevel;
using Priletra.life.Content.Schule.Models;
using DevExpress.Data.Async.Helpers;
using Priletra.life.Content.Schule.SupportEditors.Ausbildungsbaustein.Models;
using Priletra.life.FirstLevel.Services;

namespace Priletra.life.Ziele
{
    public partial class Zielvereinbarung : ViewModelBase, IZuordnungableItem
    {
        /// <summary>
        /// Returns the caption for field kind Inhalt, or string.Empty when no arm applies. Callers
        /// that omit the arguments get Auftragstyp.Unbekannt, Maßnahmebeginn, option 0 and no
        /// current agreement, which usually leads to the inner defaults. ZielErreichbar only
        /// matters for a few fields: EmpfehlungWeitereMaßnahmebeendigungUnzureichend,
        /// Verlaengertbis and ZielvereinbarungAenderungsbegruendung. CurrentZielvereinbarung is
        /// read only for Bummmit2025 under ZielvereinbarungZielErreichtnotiz, where a null value
        /// falls through to string.Empty. For Bummmit2025 with CurrentAbschnittPosition 1, the
        /// caption is the text about introduction to training.
        /// </summary>
        public static string GetInhaltText(LuvInhaltTypen Inhalt, Auftragstyp Auftragstyp = Auftragstyp.Unbekannt, LuvTypen LuvTyp = LuvTypen.Maßnahmebeginn, int ZielErreichbar = 0, Zielvereinbarung CurrentZielvereinbarung = null)
        {

            // Arms are tried from top to bottom, so a guarded arm must stay above the unguarded
            // arm for the same order type. For example, Einstiegsqualifizierung at Maßnahmebeginn
            // gets the "vor Ausbildungsaufnahme" wording before the general arm is reached.
            // Multi-line captions use \r\n. Under Interventionszentrum_2025, only options 0, 1 and
            // 2 have an arm, and any other value matches nothing, so the switch expression throws.
            // In the "Ungültige Auswahl in" arms, the recursive call uses the checkbox field,
            // whose branch does not recurse. With Interventionszentrum and option 7, the result is
            // "Ungültige Auswahl in Maßnahmeziel im vorgesehenen Zeitraum erreichbar?".
            // Verlaengertbis returns "Vorzeitige Beendigung am:" only for
            // BerufsVorbereitungHandwerklich with option 3 or 4.
            return Inhalt switch
            {
                LuvInhaltTypen.StundenplanerStundenStrings => Auftragstyp switch
                {
                    Auftragstyp.Einstiegsqualifizierung when LuvTyp == LuvTypen.Maßnahmebeginn => "Wochenstunden des Stütz- und Förderunterrichts vor Ausbildungsaufnahme\r\n(wenn leer, wird der Text aus den geplanten Unterrichten im o.g. Zeitraum generiert)",
                    Auftragstyp.Einstiegsqualifizierung => "Wochenstunden des Stütz- und Förderunterrichts\r\n(wenn leer, wird der Text aus den geplanten Unterrichten im o.g. Zeitraum generiert)",
                    Auftragstyp.TeilnahmeAmThbStationaer2 or Auftragstyp.TeilnahmeAmThbTagesbildungsstaette => "Fächer und Unterrichtsstunden/-zeiten des Stütz- und Förderunterrichts\r\n(wenn leer, wird der Text aus den geplanten Unterrichten im o.g. Zeitraum generiert)",
                    Auftragstyp.AbhSchulischeVorbereitungsmassnahme => "Darstellung der aktuellen Entwicklung beim Umschulungsbetrieb/Träger",
                    _ => "Wochenstunden des Stütz- und Förderunterrichts\r\n(wenn leer, wird der Text aus den geplanten Unterrichten im o.g. Zeitraum generiert)"
                },
                LuvInhaltTypen.StundenplanerFaecherStrings => Auftragstyp switch
                {
                    Auftragstyp.Einstiegsqualifizierung when LuvTyp == LuvTypen.Maßnahmebeginn => "Fächer des Stütz- und Förderunterrichts vor Ausbildungsaufnahme\r\n(frei lassen, wenn Wochenstunden oder Unterrichtsort/-zeiten automatisch generiert werden)",
                    Auftragstyp.Einstiegsqualifizierung => "Fächer des Stütz- und Förderunterrichts\r\n(frei lassen, wenn Wochenstunden oder Unterrichtsort/-zeiten automatisch generiert werden)",
                    (Auftragstyp.EinstiegsqualifizierungVorphase) or (Auftragstyp.EinstiegsqualifizierungNachtraeglich) or Auftragstyp.EinstiegsqualifizierungUntern12Mon => "Fächer des Stütz- und Förderunterrichts",
                    Auftragstyp.BerufsvorbereitungsjahrforderbedarfMigranten => "Fächer und Unterrichtszeiten des Stütz- und Förderunterrichts",
                    Auftragstyp.InbeQ or Auftragstyp.ABHabilitationsmassnahmeinbetrieblichebetreuung or Auftragstyp.ABHMassnahmeInBetrieblicherBetreuungNEu => "(Berufsschul-)Unterricht\r\n(Wenn diese Sequenz durchgeführt wird)",
                    _ => "Fächer und Unterrichtsstunden/-zeiten des Stütz- und Förderunterrichts\r\n(wenn leer, wird der Text aus den geplanten Unterrichten im o.g. Zeitraum generiert)"
                },
                LuvInhaltTypen.StundenplanerZeitenStrings => Auftragstyp switch
                {
                    Auftragstyp.Einstiegsqualifizierung when LuvTyp == LuvTypen.Maßnahmebeginn => "Unterrichtszeiten des Stütz- und Förderunterrichts vor Ausbildungsaufnahme\r\n(wenn leer, wird der Text aus den geplanten Unterrichten im o.g. Zeitraum generiert)",
                    Auftragstyp.Einstiegsqualifizierung => "Unterrichtszeiten des Stütz- und Förderunterrichts\r\n(wenn leer, wird der Text aus den geplanten Unterrichten im o.g. Zeitraum generiert)",
                    Auftragstyp.EinstiegsqualifizierungVorphase or Auftragstyp.EinstiegsqualifizierungNachtraeglich or Auftragstyp.EinstiegsqualifizierungUntern12Mon => "Bedarf, Bedarfszeitraum und Unterrichtszeiten des Stütz- und Förderunterrichts³",
                    (Auftragstyp.TeilnahmeAmThbStationaer2) or (Auftragstyp.TeilnahmeAmThbTagesbildungsstaette) when LuvTyp == LuvTypen.Maßnahmebeginn => "Erfolgte ein individueller Einsatz von maßnahmespezifisch eingekauften Fachdiensten?",
                    (Auftragstyp.TeilnahmeAmThbStationaer2) or (Auftragstyp.TeilnahmeAmThbTagesbildungsstaette) => "Erfolgte ein individueller Einsatz eines maßnahmespezifisch eingekauften Psychologen?",
                    var x when ThbTypes.Contains(x) => "Erfolgte ein individueller Einsatz eines maßnahmespezifisch eingekauften Psychologen?",
                    Auftragstyp.AbhSchulischeVorbereitungsmassnahme when (LuvTyp == LuvTypen.Maßnahmebeginn) => "Erfolgte ein individueller Einsatz von maßnahmespezifisch eingekauften Fachdiensten?",
                    Auftragstyp.AbhSchulischeVorbereitungsmassnahme => "Erfolgte ein individueller Einsatz eines maßnahmespezifisch eingekauften Psychologen?",
                    Auftragstyp.ArbeitsErprobung => "Erfolgte ein individueller Einsatz des Psychologen?",
                    _ => "Unterrichtsort/-zeit des Stütz- und Förderunterrichts\r\n(wenn leer, wird der Text aus den geplanten Unterrichten im o.g. Zeitraum generiert)"
                },
                LuvInhaltTypen.StundenplanerText => "Begründung für die neue Qualifizierungsebene",
                LuvInhaltTypen.ZielvereinbarungAbweichungsgrundPruefschritt => Auftragstyp switch
                {
                    var x when x == Auftragstyp.Arbeitsmarktintegrationscoaching || x == Auftragstyp.InnovationsstelleHandwerk || x == Auftragstyp.Aufnahmebescheid => "Begründung bei abweichendem Ziel",
                    Auftragstyp.InbeQ or Auftragstyp.ABHabilitationsmassnahmeinbetrieblichebetreuung or Auftragstyp.ABHMassnahmeInBetrieblicherBetreuungNEu => "Erläuterung bei Zielsetzung \"Beschäftigung\"",
                    _ => "Notiz zum Maßnahmeziel"
                },
                LuvInhaltTypen.ZielvereinbarungErlaeuterung => Auftragstyp switch
                {
                    Auftragstyp.InbeQ or Auftragstyp.ABHabilitationsmassnahmeinbetrieblichebetreuung or Auftragstyp.ABHMassnahmeInBetrieblicherBetreuungNEu => "Ergänzende Erläuterungen (z.B. Umweltfaktoren)",
                    Auftragstyp.Interventionszentrum => "Schritte zur Zielerreichung (geplante Fördereinheiten, Projektansätze)",
                    Auftragstyp.BerufsVorbereitungHandwerklich => "Schritte zur Zielerreichung\r\n(geplante Fördereinheiten, Projektansätze unter Berücksichtigung festgestellter individueller Kompetenzen/ Förderbedarfe s. Ziffer 2)",
                    Auftragstyp.TeilnahmeAmThbStationaer2 or Auftragstyp.ArbeitsErprobung or Auftragstyp.TeilnahmeAmThbTagesbildungsstaette or Auftragstyp.AbhSchulischeVorbereitungsmassnahme => "ergänzende Erläuterungen",
                    Auftragstyp.BerufsvorbereitungsjahrforderbedarfMigranten or Auftragstyp.BerufsvorbereitungForderbedarfKindeswohlgefaehrdung when LuvTyp == LuvTypen.Maßnahmebeginn => "Ergänzende Erläuterungen z.B. Umweltfaktoren",
                    Auftragstyp.BerufsvorbereitungsjahrforderbedarfMigranten or Auftragstyp.BerufsvorbereitungForderbedarfKindeswohlgefaehrdung => "Ergänzende Erläuterungen",
                    Auftragstyp.BerufsvorbereitungsjahrForderbedarfLegastheniker when LuvTyp == LuvTypen.Maßnahmebeginn => "Ergänzende Erläuterungen\r\n(z.B. Umweltfaktoren)",
                    Auftragstyp.BerufsvorbereitungsjahrForderbedarfLegastheniker when LuvTyp == LuvTypen.Zwischengespraech => "Ergänzende Erläuterungen\r\n(z.B. Angaben zu digital durchgeführten Ausbildungssequenzen, erworbenen digitalen Kompetenzen, Umgang mit digitalen Technologien/Lernmitteln; Angaben zu Umweltfaktoren)",
                    Auftragstyp.BerufsvorbereitungsjahrForderbedarfLegastheniker when LuvTyp == LuvTypen.Massnahmeende => "Ergänzende Erläuterungen\r\n(z.B. individuelle Entwicklungsfortschritte oder Veränderungen im Vergleich zur letzten LuV)",
                    Auftragstyp.InnovationsstelleHandwerk or Auftragstyp.Aufnahmebescheid => "Empfehlung",
                    _ => "Ergänzende Erläuterungen"
                },
                LuvInhaltTypen.EmpfehlungMassnahmeBeendigung => Auftragstyp switch
                {
                    Auftragstyp.InbeQ or Auftragstyp.ABHabilitationsmassnahmeinbetrieblichebetreuung or Auftragstyp.ABHMassnahmeInBetrieblicherBetreuungNEu => "Ergänzende Erläuterungen\r\n(z.B. Umweltfaktoren, Zusatzqualifikationen, Qualifizierungs-/Ausbildungsbausteine, Hinweise zu einem notwendigen Maßnahmewechsel)",
                    _ => string.Empty
                },
                LuvInhaltTypen.ZielvereinbarungZielErreichtnotiz => Auftragstyp switch
                {
                    Auftragstyp.Arbeitsmarktintegrationscoaching or
                    Auftragstyp.Arbeitsassistenz or
                    Auftragstyp.InnovationsstelleHandwerk or
                    Auftragstyp.Aufnahmebescheid => "Berufseignung für folgende Berufe",
                    Auftragstyp.InbeQ or
                    Auftragstyp.ABHabilitationsmassnahmeinbetrieblichebetreuung or
                    Auftragstyp.ABHMassnahmeInBetrieblicherBetreuungNEu => "Berufseignung (Qualifikationsniveau) für folgende Berufe",
                    Auftragstyp.ReExamen => "Zusammenfassende Aussage zur Arbeitsmarktfähigkeit und weitere empfohlene Schritte (z.B. Betreuung, Therapie)",
                    Auftragstyp.Reha or Auftragstyp.Interventionszentrum or Auftragstyp.BerufsVorbereitungHandwerklich => "Darstellung der individuellen Entwicklung während der Maßnahme gegenüber der letzten Beurteilung",
                    Auftragstyp.ABH => LuvTyp == LuvTypen.Maßnahmebeginn ? "Ergebnis betrieblicher Erprobung(en) (soweit durchgeführt)" :
                        (LuvTyp == LuvTypen.Massnahmeende ? "Ergebnis der Maßnahme (zusammenfassende Darstellung des Verlaufs der InbeQ, inkl. Aussagen zu den Entwicklungsfortschritten)" :
                            "Ergebnis der Maßnahme"),
                    Auftragstyp.AbhSchulischeVorbereitungsmassnahme => "Ergebnis der Maßnahme, ggf. Ergebnis der Abschlussprüfung",
                    (Auftragstyp.BerufsvorbereitendeMassnahme) or (Auftragstyp.BerufsvorbereitungForderbedarfLegastheniker) or
                    Auftragstyp.BerufsvorbereitungForderbedarfKindeswohlgefaehrdung => "Ergebnis der Maßnahme",
                    Auftragstyp.Ausbildungsvorbereitung or Auftragstyp.Abfinden or Auftragstyp.Coaching or Auftragstyp.Massnahmeverlaengerung or
                    Auftragstyp.Ausbildung or Auftragstyp.Arbeitsuchend or Auftragstyp.Interventionszentrum_2025 or Auftragstyp.ExperimentierphaseSt175FoerderbedarfReha => "Ergebnis der Ausbildung",
                    Auftragstyp.BerufsvorbereitungsjahrForderbedarfLegastheniker or Auftragstyp.BerufsvorbereitungsjahrforderbedarfMigranten => "Ergänzende Erläuterungen zum Ergebnis der Ausbildung",
                    Auftragstyp.TeilnahmeAmThbStationaer2 or Auftragstyp.TeilnahmeAmThbTagesbildungsstaette => "Ergebnis der Ausbildung, ggf. weitere Unterstützungs- und Begleitungsbedarfe",
                    Auftragstyp.ArbeitsweltnaheQualifizierungPhase1 => "Ergebnis der beruflichen Orientierung",
                    Auftragstyp.ArbeitsweltnaheQualifizierungPhase2 => "Ergebnis der Heranführung an die Ausbildung-/ Umschulungs- oder Beschäftigungsaufnahme",
                    Auftragstyp.ArbeitsweltnaheQualifizierungPhase3 => "Ergebnis der Ausbildungs-/ Umschulungs-/ oder Beschäftigungs-stabilisierung",
                    Auftragstyp.Bummmit2025 when CurrentZielvereinbarung != null => CurrentZielvereinbarung switch
                    {
                        {CurrentAbschnittPosition: 0} => "Ergebnis der beruflichen Orientierung",
                        {CurrentAbschnittPosition: 1} => "Ergebnis der Heranführung an die Ausbildung-/ Umschulungs- oder Beschäftigungsaufnahme",
                        {CurrentAbschnittPosition: 2} => "Ergebnis der Ausbildungs-/ Umschulungs-/ oder Beschäftigungs-stabilisierung",
                        _ => "Ergebnis"
                    },
                    (Auftragstyp.Integrationszentral) => "Für folgende Berufe liegt Berufseignung vor",
                    Auftragstyp.Einstiegsqualifizierung => "Ergebnis der Ausbildung / Weitere Unterstützungs- und Begleitungsbedarfe",
                    var x when x == Auftragstyp.EinstiegsqualifizierungVorphase || 
                        x == Auftragstyp.EinstiegsqualifizierungNachtraeglich ||
                        x == Auftragstyp.EinstiegsqualifizierungUntern12Mon => 
                        "Ergebnis der Vorphase / der Ausbildung / der Einstiegsqualifizierung / Weitere Unterstützungs- und Begleitungsbedarfe / Weiterer Unterstützungs- und Begleitungsbedarf für eine Nachbetreuung mit Angabe des Umfangs der Stabilisierung der betrieblichen Berufsausbildung unter Angabe des Schwerpunktes der Unterstützung",
                    Auftragstyp.ArbeitsErprobung => LuvTyp == LuvTypen.Maßnahmebeginn ? "Ergebnis ggfs. durchgeführter Praktika" : "Ergebnisse von Praktika",
                    _ => string.Empty
                },
                LuvInhaltTypen.NachkontrolleFoerderbedarf => Auftragstyp switch
                {
                    Auftragstyp.Arbeitsmarktintegrationscoaching or
                    Auftragstyp.Arbeitsassistenz => LuvTyp == LuvTypen.Massnahmeende ? "Aussagen zum Förderbedarf abH" : "Förderbedarf",
                    Auftragstyp.InnovationsstelleHandwerk or
                    Auftragstyp.Aufnahmebescheid => LuvTyp == LuvTypen.Massnahmeende ? "Aussagen zum Förderbedarf (Qualifikationsniveau)" : "Förderbedarf",
                    _ => "Förderbedarf"
                },
                LuvInhaltTypen.EmpfehlungWeitereMaßnahmebeendigungUnzureichend => Auftragstyp switch
                {
                    Auftragstyp.Integrationszentral => "Bei Eingliederung in betriebliche Ausbildung Aussage zum Förderbedarf:",
                    Auftragstyp.Reha => "Darstellung der individuellen Entwicklung während der Maßnahme (ggf. gegenüber der vorherigen LuV)",
                    Auftragstyp.Interventionszentrum_2025 => ZielErreichbar switch
                    {
                        0 => "Begründung",
                        1 => "Angaben zu konkreten und perspektivischen Eingliederungschancen im Praktikums- bzw. Kooperationsbetrieb und unabhängig davon auf dem allgemeinen Ausbildungsmarkt, sofern bekannt mit Betrieb und Zeitpunkt:",
                        2 => "Angaben zu konkreten und perspektivischen Eingliederungschancen im Praktikums- bzw. Kooperationsbetrieb und unabhängig davon auf dem allgemeinen Ausbildungsmarkt, sofern bekannt mit Betrieb und Zeitpunkt sowie der weitere Förderbedarf:"
                    },
                    Auftragstyp.Ausbildungsvorbereitung or Auftragstyp.BerufsvorbereitungForderbedarfLegastheniker or Auftragstyp.Abfinden or Auftragstyp.Coaching => ZielErreichbar switch
                        {
                            0 => "Begründung",
                            _ => "Sachstand zum Übergang in betriebliche Ausbildung"
                        },
                    Auftragstyp.BerufsvorbereitendeMassnahme => ZielErreichbar switch
                        {
                            0 => "Begründung",
                            _ => "Sachstand zur Vermittlung in Arbeitsgelegenheiten"
                        },
                    Auftragstyp.BerufsvorbereitungsjahrforderbedarfMigranten or Auftragstyp.BerufsvorbereitungsjahrForderbedarfLegastheniker or Auftragstyp.BerufsvorbereitungForderbedarfKindeswohlgefaehrdung => LuvTyp == LuvTypen.Maßnahmebeginn ? "Erläuterungen bzgl. der nicht bestandenen Probezeit" : "Begründung",
                    Auftragstyp.TeilnahmeAmThbStationaer2 or Auftragstyp.TeilnahmeAmThbTagesbildungsstaette or Auftragstyp.AbhSchulischeVorbereitungsmassnahme => "Absprachen zur Nachbetreuung/Stabilisierung der Beschäftigung:",
                    Auftragstyp.Einstiegsqualifizierung or Auftragstyp.EinstiegsqualifizierungVorphase or Auftragstyp.EinstiegsqualifizierungNachtraeglich or Auftragstyp.EinstiegsqualifizierungUntern12Mon => "Lern- und Austauschangebote (ohne Stütz- und Förderunterricht)",
                    Auftragstyp.ABH => LuvTyp == LuvTypen.Maßnahmebeginn ? 
                        "Aussagen zum erarbeiteten Tätigkeitsprofil (festgelegte(s)Berufsfeld(er), herausgearbeitete Qualifizierungsinhalte)" :
                        "Sachstand im aktuellen Qualifizierungsprozess (inkl. Aussagen zur Perspektive)",
                    Auftragstyp.ArbeitsErprobung => LuvTyp == LuvTypen.Maßnahmebeginn ?
                        "angestrebtes Eingliederungsziel (erarbeitete berufliche Perspektive)" :
                        LuvTyp == LuvTypen.Zwischengespraech ? 
                        "Sachstand zum angestrebten Eingliederungsziel" :
                        "Ergebnis der Maßnahme",
                    _ => "Sachstand zum Übergang in betriebliche Ausbildung"
                },
                LuvInhaltTypen.EbenenUebergaenge => Auftragstyp switch
                {
                    (Auftragstyp.BerufsvorbereitungsjahrforderbedarfMigranten) or (Auftragstyp.BerufsvorbereitungForderbedarfKindeswohlgefaehrdung) => "Sachstand zu betrieblichen Ausbildungsphasen (u.a. Zeitraum, Betrieb)",
                    Auftragstyp.BerufsvorbereitungsjahrForderbedarfLegastheniker => "Sachstand zu betrieblichen Ausbildungsphasen (u.a. VAmB, Praktika)",
                    _ => "Ebenenübergang"
                },
                LuvInhaltTypen.NaechsterQualifizierungsschritt => "Vorgesehener Zeitraum",

                LuvInhaltTypen.NachfolgeschritteBerufsvorbereitungHandwerk => Auftragstyp switch
                {
                    Auftragstyp.Interventionszentrum => "Es bestehen weiterhin folgende Förderbedarfe",
                    Auftragstyp.BerufsVorbereitungHandwerklich => LuvTyp == LuvTypen.Massnahmeende ? "Empfehlung für eine Teilnahme an der Maßnahme Berufsorientierung für Flüchtlinge (BOF)" : "Im Anschluss von PerjuF-H wird die Teilnahme an BOF empfohlen",
                    _ => "Angezeigte stützende/fördernde Gegebenheiten wie Arbeitsassistenz, Arbeitshilfen und Hilfsmittel"
                },
                LuvInhaltTypen.Verlaengertbis => (Auftragstyp == Auftragstyp.BerufsVorbereitungHandwerklich) && (ZielErreichbar == 2) ? "Verlängerung bis zum:" :
                    ((Auftragstyp == Auftragstyp.BerufsVorbereitungHandwerklich) && ((ZielErreichbar == 3) || (ZielErreichbar == 4)) ? "Vorzeitige Beendigung am:" : "Verlängerung bis zum:"),
                LuvInhaltTypen.ZielvereinbarungAenderungsbegruendung => Auftragstyp switch
                {
                    Auftragstyp.Interventionszentrum => ZielErreichbar switch
                    {
                        1 => "Empfehlung für anschließende Qualifizierungs- und Eingliederungsschritte",
                        2 => "Folgende Schritte zur Zielerreichung sind vorgesehen",
                        3 => "Begründung",
                        4 => "Begründung (einschließlich der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden)",
                        _ => "Ungültige Auswahl in " + GetInhaltText(ZielvereinbarungZielErreichtnotizpruefschrittCheckboxText, Auftragstyp, LuvTyp)
                    },
                    Auftragstyp.BerufsVorbereitungHandwerklich => ZielErreichbar switch
                    {
                        1 => string.Empty,
                        3 => string.Empty,
                        4 => string.Empty,
                        2 => "Begründung",
                        5 => "Begründung (einschließlich der bisher erfolgten Aktivitäten, um das Maßnahmeziel zu erreichen)",
                        _ => "Ungültige Auswahl in " + GetInhaltText(ZielvereinbarungZielErreichtnotizpruefschrittCheckboxText, Auftragstyp, LuvTyp)
                    },
                    Auftragstyp.Reha or Auftragstyp.Arbeitsassistenz or Auftragstyp.Einstiegsqualifizierung
                        or Auftragstyp.EinstiegsqualifizierungVorphase or Auftragstyp.EinstiegsqualifizierungNachtraeglich or Auftragstyp.EinstiegsqualifizierungUntern12Mon => "Begründung",
                    Auftragstyp.ReExamen => LuvTyp == LuvTypen.Massnahmeende ? 
                        ZielErreichbar switch
                        {
                            1 => "Konkret realisierbare Beschäftigungsmöglichkeiten",
                            2 => "Konkret realisierbare Beschäftigungsmöglichkeiten",
                            3 => "Zielperspektiven für weiteren Förderverlauf",
                            _ => "Ungültige Auswahl in " + GetInhaltText(ZielvereinbarungZielErreichtnotizpruefschrittCheckboxText, Auftragstyp, LuvTyp)
                        } : 
                        ZielErreichbar switch
                        {
                            1 => "Feststellungen und Empfehlungen zur Weiterentwicklung des Potentials",
                            2 => "Begründung",
                            _ => "Ungültige Auswahl in " + GetInhaltText(ZielvereinbarungZielErreichtnotizpruefschrittCheckboxText, Auftragstyp, LuvTyp)
                        },
                    _ => "Begründung"
                },
                LuvInhaltTypen.ZielvereinbarungErgaenzung => Auftragstyp switch
                {
                    Auftragstyp.BerufsvorbereitungsjahrForderbedarfLegastheniker => "Notwendige Abstimmungsbedarfe, die einer Entscheidung bedürfen",
                    Auftragstyp.BerufsvorbereitungForderbedarfLegastheniker => "Empfehlungen zum Erreichen des Reha-Ziels",
                    Auftragstyp.ABH => LuvTyp == LuvTypen.Massnahmeende ?
                        "Sicherung der Beschäftigung (Aussagen zum individuellen Unterstützungsbedarf; in Anlehnung an die Ausführungen in der \"Gemeinsamen Empfehlung nach § 38a Abs. 6 SGB IX\"- siehe § 5 Abs. 6)" :
                        "Vorschlag (inkl. Begründung)",
                    Auftragstyp.ArbeitsErprobung => LuvTyp == LuvTypen.Maßnahmebeginn ? "Sonstige Aspekte, die einer Entscheidung bedürfen inkl. Begründung" : "Begründung",
                    Auftragstyp.AbhSchulischeVorbereitungsmassnahme => "Sonstige Aspekte, die einer Entscheidung bedürfen inkl. Begründung",
                    Auftragstyp.TeilnahmeAmThbStationaer2 or Auftragstyp.TeilnahmeAmThbTagesbildungsstaette => "Begründung",
                    Auftragstyp.Arbeitsmarktintegrationscoaching or Auftragstyp.Integrationszentral or Auftragstyp.Arbeitsassistenz => LuvTyp != LuvTypen.Massnahmeende ?
                        "Ergänzende Erläuterungen (insbesondere bei drohendem Abbruch) - einschließlich der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden / Maßnahmeverlängerung" :
                        "Ergänzende Erläuterungen",
                    Auftragstyp.InbeQ or Auftragstyp.ABHabilitationsmassnahmeinbetrieblichebetreuung or Auftragstyp.ABHMassnahmeInBetrieblicherBetreuungNEu => LuvTyp == LuvTypen.Maßnahmebeginn ?
                        "Andere Aspekte, die einer Entscheidung bedürfen\r\n(inkl. Begründung, insbesondere bei drohendem Abbruch – einschl. der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden)" :
                        "Andere Aspekte, die einer Entscheidung bedürfen\r\n(inkl. Begründung, insbesondere bei drohendem Abbruch – einschl. der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden, Teilzeit oder Maßnahmeverlängerung)",
                    Auftragstyp.Aufnahmebescheid => LuvTyp != LuvTypen.Zwischengespraech ?
                        "Ergänzende Erläuterungen z.B. Umweltfaktoren" :
                        "Ergänzende Erläuterungen z.B. Umweltfaktoren\r\n(insbes. bei drohendem Abbruch - einschließlich der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden/ Maßnahmeverlängerung. Teilnahme an Praktika, Zusatzqualifikationen, Qualifizierungsbausteine):",
                    Auftragstyp.InnovationsstelleHandwerk => LuvTyp == LuvTypen.Zwischengespraech ?
                        "Ergänzende Erläuterungen\r\n(insbes. bei drohendem Abbruch - einschließlich der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden/ Maßnahmeverlängerung. Teilnahme an Praktika, Zusatzqualifikationen, Qualifizierungsbausteine):" :
                        "Ergänzende Erläuterungen",
                    Auftragstyp.BerufsvorbereitungsjahrforderbedarfMigranten => LuvTyp == LuvTypen.Maßnahmebeginn ?
                        "Andere Aspekte, die einer Entscheidung bedürfen (inkl. Begründung, insbesondere bei drohendem Abbruch - einschl. der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden)" :
                        "Andere Aspekte, die einer Entscheidung bedürfen (inkl. Begründung, insbesondere bei drohendem Abbruch – einschl. der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden)",
                    Auftragstyp.Reha => "Themenstellungen (sofern bereits feststehend):",
                    Auftragstyp.Interventionszentrum => LuvTyp == LuvTypen.Maßnahmebeginn ?
                        "Darstellung der individuellen Ausgangssituation (insbesondere Auswertung der Informationen zur persönlichen Lern- und Arbeitsbiographie)" :
                        "Darstellung der individuellen Entwicklung während der Maßnahme (gegenüber der vorherigen LuV)",
                    Auftragstyp.BerufsVorbereitungHandwerklich => LuvTyp == LuvTypen.Maßnahmebeginn ?
                        "Darstellung der individuellen Ausgangssituation\r\n(insbesondere Auswertung der Informationen zur persönlichen Lern- und Arbeitsbiographie, ggf. berufliche Ausbildung, berufliche Erfahrungen, erworbener Schulabschluss im Herkunftsland, Bedarf der Anerkennung von Zeugnissen, weitere Informationen, Einschätzungen/ individuelle Förderbedarfe, deutsche Sprachkenntnisse)" :
                        LuvTyp == LuvTypen.Massnahmeende ?
                        "Empfehlung für mindestens einen konkreten Beruf im Handwerk für die BOF (max. drei)" :
                        "Darstellung der individuellen Entwicklung während der Maßnahme (gegenüber der vorherigen LuV)",
                    Auftragstyp.EinstiegsqualifizierungVorphase or Auftragstyp.EinstiegsqualifizierungUntern12Mon => LuvTyp == LuvTypen.Maßnahmebeginn ? 
                        "Bedarfseinschätzung AsA liegt vor" : 
                        "Ergänzende Erläuterungen: (insbes. bei drohendem Abbruch – einschl. der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden)",
                    Auftragstyp.Einstiegsqualifizierung or Auftragstyp.EinstiegsqualifizierungNachtraeglich => "Ergänzende Erläuterungen: (insbes. bei drohendem Abbruch – einschl. der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden)",
                    _ => string.Empty
                },
                LuvInhaltTypen.ZielvereinbarungZiel => "Ziel (Bedarfsträger)",
                LuvInhaltTypen.ZielvereinbarungTraegerziel => Auftragstyp switch
                {
                    Auftragstyp.InbeQ or Auftragstyp.ABHabilitationsmassnahmeinbetrieblichebetreuung or Auftragstyp.ABHMassnahmeInBetrieblicherBetreuungNEu  => "Eingliederungsziel ((Ausbildungs-)Zielberuf und ggf. Alternativen)",
                    _ => "Ziel (Bildungsträger)"
                } ,
                LuvInhaltTypen.ZielvereinbarungZielErreichtnotizpruefschrittCheckboxText => Auftragstyp switch
                {
                    Auftragstyp.Interventionszentrum => "Maßnahmeziel im vorgesehenen Zeitraum erreichbar?",
                    Auftragstyp.Reha or Auftragstyp.ABH => "Vorschlag für das weitere Vorgehen",
                    Auftragstyp.BerufsVorbereitungHandwerklich => LuvTyp == LuvTypen.Massnahmeende ? "Aussagen zum Verbleib des Teilnehmers/ der Teilnehmerin" : "Vorschlag für das weitere Vorgehen",
                    Auftragstyp.Einstiegsqualifizierung => "Verlängerung",
                    Auftragstyp.EinstiegsqualifizierungVorphase 
                        or Auftragstyp.EinstiegsqualifizierungNachtraeglich or Auftragstyp.EinstiegsqualifizierungUntern12Mon => "Vorschlag für das weitere Vorgehen",
                    Auftragstyp.ArbeitsErprobung => "Vorschlag für weiteres Vorgehen",
                    Auftragstyp.Arbeitsassistenz => LuvTyp == LuvTypen.Massnahmeende ? "Aussagen zum Eingliederungsergebnis" : "Vorschlag für das weitere Vorgehen",
                    Auftragstyp.Arbeitsmarktintegrationscoaching or Auftragstyp.InnovationsstelleHandwerk or Auftragstyp.Aufnahmebescheid => "Aussagen zum Eingliederungsergebnis",
                    Auftragstyp.TeilnahmeAmThbTagesbildungsstaette or Auftragstyp.AbhSchulischeVorbereitungsmassnahme => LuvTyp == LuvTypen.Massnahmeende ? "Aussagen zum Eingliederungsergebnis" : "Vorschlag für das weitere Vorgehen",
                    Auftragstyp.BerufsvorbereitendeMassnahme => "Voraussetzungen für Vermittlung in Arbeitsgelegenheiten",
                    Auftragstyp.Ausbildungsvorbereitung or Auftragstyp.BerufsvorbereitungForderbedarfLegastheniker or Auftragstyp.Abfinden or Auftragstyp.Coaching => "Voraussetzungen für Ausbildung bzw. kooperative Form",
                    Auftragstyp.Interventionszentrum_2025 => "Sachstand zum angestrebten vorzeitigen Übergang in betriebliche Ausbildung",
                    Auftragstyp.BerufsvorbereitungsjahrforderbedarfMigranten or Auftragstyp.BerufsvorbereitungForderbedarfKindeswohlgefaehrdung => LuvTyp switch
                    {
                        LuvTypen.Maßnahmebeginn => "Probezeit",
                        LuvTypen.Zwischengespraech => "Voraussetzungen für den vorzeitigen Übergang in die kooperative bzw. betriebliche Ausbildung",
                        _ => "Ergebnis der Ausbildung"
                    },
                    Auftragstyp.BerufsvorbereitungsjahrForderbedarfLegastheniker => LuvTyp switch
                    {
                        LuvTypen.Maßnahmebeginn => "Probezeit",
                        LuvTypen.Zwischengespraech => "Voraussetzungen für die Ausbildung, die kooperative Form bzw. VAmB",
                        _ => "Ergebnis der Ausbildung"
                    },
                    Auftragstyp.ReExamen => LuvTyp == LuvTypen.Massnahmeende ? 
                        "Potential für einfachste Tätigkeiten auf dem Arbeitsmarkt" : 
                        "Aussagen zur Arbeitsmarktfähigkeit / Beschäftigungsaussicht",
                    _ => string.Empty
                },
                LuvInhaltTypen.ErweiterteHSAbschluesse => "Erweiterte/ qualifizierte Hauptschulabschlüsse\r\n(Wenn diese Sequenz durchgeführt wird)",
                LuvInhaltTypen.HauptschulabschluesseTexte => "Vorbereitung auf den Hauptschulabschluss oder gleichwertigen Schulabschluss\r\n(Wenn diese Sequenz durchgeführt wird)",

                LuvInhaltTypen.StundenplanerFragenStuetzUnterricht => "Wird Stütz- und Förderunterricht benötigt?",
                LuvInhaltTypen.StundenplanerFragenStuetzStunden => "Voraussichtlicher Stundenumfang für den Stütz- und Förderunterricht pro Monat",
                LuvInhaltTypen.StundenplanerStuetzuntericht => "Erläuterung zum Bedarf an Stützunterricht",
                LuvInhaltTypen.StundenplanerFoerderunterricht => "Erläuterung zum Bedarf an Förderunterricht",

                LuvInhaltTypen.StundenplanerFragenBeschaeftigbarkeitEntwickeln => "Wird sozialpädagogische Begleitung benötigt?",
                LuvInhaltTypen.StundenplanerFragenEntwicklungStunden => "Voraussichtlicher Stundenumfang für die sozialpädagogische Begleitung pro Monat",
                LuvInhaltTypen.StundenplanerEntwicklungSozialpäd => "Erläuterung zum Bedarf an sozialpädagogischer Begleitung",

                LuvInhaltTypen.StundenplanerFragenAbhBegleitung => "Unterstützungsbedarf in Stunden für die Ausbildungsbegleitung ohne Angebote für den Ausbildungsbetrieb gemäß gesetzlicher Vorgabe pro Monat",
                LuvInhaltTypen.StundenplanerAbhBegleitung => "Erläuterung zum Unterstützungsbedarf an Ausbildungsbegleitung",

                LuvInhaltTypen.StundenplanerFragenAngebotAusbildungsbetrieb => "Werden Angebote für den Ausbildungsbetrieb benötigt?",
                LuvInhaltTypen.StundenplanerFragenAngebotAusbildungsbetriebStunden => "Voraussichtlicher Stundenumfang für Angebote für den Ausbildungsbetrieb pro Monat",
                LuvInhaltTypen.StundenplanerAngebotAusbildungsbetrieb => "Erläuterung zum Bedarf an Angeboten für den Ausbildungsbetrieb",

                _ => string.Empty,
            };
        }
    }
}
