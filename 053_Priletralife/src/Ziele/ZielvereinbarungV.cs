/*
 * Maps a task kind, an order type and a participant role to the short German heading shown for a
 * block of tasks in the view, and loads this agreement's support-need texts from the database as
 * one display string. GetAufgabenText is static and uses no instance state. It switches on the
 * task kind first, then tests the order type in a fixed sequence where the first match returns.
 * LoadAufgabenText opens its own data context, reads the texts without tracking, and joins the
 * non-blank ones with a blank line between them.
 */
using Microsoft.EntityFrameworkCore;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Raldero.Components.UI;
using Ql.Globalization;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.Gui;
using Priletra.life.data.EntityClasses;
using Priletra.life.Token;
using System.Data;
using System.Linq;

namespace Priletra.life.Ziele
{
    public partial class Zielvereinbarung : ViewModelBase, Content.Doku.Zielzuordnung.Models.IZuordnungableItem
    {
        /// <summary>    
        /// Artabhängige Kurzbeschreibung als LF für Anzeige im View
        /// </summary>
        public static string GetAufgabenText(AufgabenArten Art, Auftragstyp Typ, LuvTypen LuvTyp)
        {
            // Each case ends in an unconditional return, so no case can fall through to another.
            // Task kinds without a case get an empty string from the default branch.
            switch (Art)
            {                
                case AufgabenArten.Ausbilder:
                    
                    // Within a case the checks run top to bottom and the first matching order type
                    // wins. For example, Ausbilder with BBGundDP stops here with "Ausbilder/-in"
                    // and never reaches a later check.
                    if (Typ == Auftragstyp.Beschaeftigungsangebote || Typ == Auftragstyp.dualeAusbildung || Typ == Auftragstyp.AllgemeineAusbildung || Typ == Auftragstyp.BBG || Typ == Auftragstyp.BBGundDP)
                        return "Ausbilder/-in";

                    if (Typ == Auftragstyp.W3 || Typ == Auftragstyp.BaE3 || Typ == Auftragstyp.Unterstützung)
                        return "Ausbilderin/ Ausbilder";

                    if (Typ == Auftragstyp.Berufsorientierung)
                        return "Ausbilder/-in";

                    // All four abH-style types get the same label, including the note about the
                    // integrative variant, not only BaE_integrativ.
                    if (Typ == Auftragstyp.abH || Typ == Auftragstyp.abH_mBE || Typ == Auftragstyp.abH_oBE || Typ == Auftragstyp.BaE_integrativ)
                        return "Ausbilder/-in\r\n(nur bei BaE integrativ)";

                    if (Typ == Auftragstyp.EQ)
                        return "Aufgaben der/des betrieblichen Ansprechpartnerin/-s";

                    if (Typ == Auftragstyp.QVL)
                        return "Ausbilder/-in (nur bei Reha-Ausbildung integrativ)";

                    if (Typ == Auftragstyp.SGB3 || Typ == Auftragstyp.SBP)
                        return "Ausbilder/Ausbilderin";

                    // Order types not matched above get this generic Ausbilder heading rather than
                    // an empty string.
                    return "Aufgaben der Ausbilder";


                // For Betreuer the heading depends strongly on the order type. For example, SBP
                // yields the case-manager label, while SGB3 and QVL yield a heading about
                // support-lesson subjects.
                case AufgabenArten.Betreuer:
                    if (Typ == Auftragstyp.AusbildungsbegleitendeHilfen)
                        return "Aufgaben des BerEb";

                    if (Typ == Auftragstyp.Coaching)
                        return "Integrationsbegleiterin/ Integrationsbegleiter";

                    if (Typ == Auftragstyp.EQ)
                        return "Aufgaben der/des Qualifizierungstrainerin/-s";

                    if (Typ == Auftragstyp.BaE)
                        return "Ausbildungsbegleiter";

                    if (Typ == Auftragstyp.Reha)
                        return "Ausbildungsbegleitung";

                    if (Typ == Auftragstyp.Reha1)
                        return "Ausbildungsbegleitung";

                    if (Typ == Auftragstyp.RehaAbH)
                        return "Ausbildungsbegleitung";

                    if (Typ == Auftragstyp.BBGundDP)
                        return "Bildungsbegleiter/-in";

                    if (Typ == Auftragstyp.BBG)
                        return "Bildungsbegleiter/-in";

                    if (Typ == Auftragstyp.Beschaeftigungsangebote)
                        return "Bildungsbegleiter/-in";

                    if (Typ == Auftragstyp.W3 || Typ == Auftragstyp.BaE3 || Typ == Auftragstyp.Unterstützung)
                        return "Bildungsbegleiterin/ Bildungsbegleiter bzw. Case-Management";

                    if (Typ == Auftragstyp.SBP)
                        return "Case Managerin/ Case Manager";

                    if (Typ == Auftragstyp.SGB3 || Typ == Auftragstyp.QVL)
                        return "Fächer und Unterrichtszeiten des Stütz- und Förderunterrichts";

                    return "Aufgaben des Betreuers";


                // Almost every listed order type yields lower-case "gemeinsame Aufgaben". Types
                // not listed fall through to the capitalised "Gemeinsame Aufgaben" below, so the
                // two spellings tell which path was taken.
                case AufgabenArten.Netzwerk:

                    if (Typ == Auftragstyp.AusbildungsbegleitendeHilfen)
                        return "Aufgaben der Netzwerkpartner";

                    if (Typ == Auftragstyp.BaE)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Reha)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Reha1)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.RehaAbH)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Coaching)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.RPG)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Aktivierungskurs)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.InfoPoint)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.abH || Typ == Auftragstyp.abH_mBE || Typ == Auftragstyp.abH_oBE || Typ == Auftragstyp.BaE_integrativ)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.dualeAusbildung)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.BBGundDP)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.BBG)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.SBP)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Berufsvorbereitung)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.AllgemeineAusbildung)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Abgabe_Ersatzbestätigung)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Abgabe_AZAV_Bestätigung)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Abgabe_Umlage)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Abgabe_Sonstige)
                        return "gemeinsame Aufgaben";

                    if (Typ == Auftragstyp.Beschaeftigungsangebote)
                        return "gemeinsame Aufgaben";

                    // Fallback for Netzwerk when no listed order type matched.
                    return "Gemeinsame Aufgaben";

                    
                case AufgabenArten.Lehrkraft:

                    // One combined condition gives the singular "Lehrkraft" for many order types.
                    // The BaE and Reha family below get the plural form instead.
                    if (Typ == Auftragstyp.Beschaeftigungsangebote || Typ == Auftragstyp.abH || Typ == Auftragstyp.Berufsvorbereitung || Typ == Auftragstyp.SGB3 || Typ == Auftragstyp.dualeAusbildung ||
                        Typ == Auftragstyp.Aktivierungskurs || Typ == Auftragstyp.RPG || Typ == Auftragstyp.Berufsorientierung || Typ == Auftragstyp.AllgemeineAusbildung || Typ == Auftragstyp.InfoPoint ||
                        Typ == Auftragstyp.BBG || Typ == Auftragstyp.BBGundDP || Typ == Auftragstyp.SBP || Typ == Auftragstyp.W3 || Typ == Auftragstyp.BaE3 || Typ == Auftragstyp.Unterstützung ||
                        Typ == Auftragstyp.abH_mBE || Typ == Auftragstyp.abH_oBE || Typ == Auftragstyp.BaE_integrativ)
                        return "Lehrkraft";

                    if (Typ == Auftragstyp.BaE || Typ == Auftragstyp.RehaAbH || Typ == Auftragstyp.Reha || Typ == Auftragstyp.Reha1)
                        return "Lehrkräfte";

                    return "Aufgaben der Lehrkräfte";

                    
                case AufgabenArten.Psychologe:
                    if (Typ == Auftragstyp.Coaching || Typ == Auftragstyp.W3 || Typ == Auftragstyp.BaE3 || Typ == Auftragstyp.Unterstützung)
                        return "Psychologin/ Psychologe";

                    if (Typ == Auftragstyp.InfoPoint)
                        return "Fachdienste";

                    if (Typ == Auftragstyp.SGB3 || Typ == Auftragstyp.QVL)
                        return "weiteres Fachpersonal";

                    if (Typ == Auftragstyp.BBG || Typ == Auftragstyp.BBGundDP || Typ == Auftragstyp.SBP)
                        return "Weiteres Fachpersonal";

                    // Besides the two named types, any order type contained in ThbTypes gets the
                    // psychologist label. This check is reached only after the earlier Psychologe
                    // checks have not matched.
                    if (Typ == Auftragstyp.Aktivierungskurs || Typ == Auftragstyp.RPG || ThbTypes.Contains(Typ))
                        return "Psychologin/ Psychologe";

                    return "Aufgaben der Psychologen";


                case AufgabenArten.Sozialpaedagoge:
                    if (Typ == Auftragstyp.abH || Typ == Auftragstyp.Berufsvorbereitung || Typ == Auftragstyp.SGB3 || Typ == Auftragstyp.dualeAusbildung ||
                        Typ == Auftragstyp.Berufsorientierung || Typ == Auftragstyp.AllgemeineAusbildung || Typ == Auftragstyp.BBG || Typ == Auftragstyp.BBGundDP || Typ == Auftragstyp.SBP ||
                        Typ == Auftragstyp.abH_mBE || Typ == Auftragstyp.abH_oBE || Typ == Auftragstyp.BaE_integrativ || ThbTypes.Contains(Typ) || Typ == Auftragstyp.Beschaeftigungsangebote)
                        return "Sozialpädagoge/ Sozialpädagogin";

                    if (Typ == Auftragstyp.Aktivierungskurs || Typ == Auftragstyp.Coaching || Typ == Auftragstyp.RPG || Typ == Auftragstyp.InfoPoint ||
                        Typ == Auftragstyp.W3 || Typ == Auftragstyp.BaE3 || Typ == Auftragstyp.Unterstützung)
                        return "Sozialpädagogin/ Sozialpädagoge";

                    if (Typ == Auftragstyp.BaE)
                        return "Sozialpädagoge";

                    if (Typ == Auftragstyp.RehaAbH || Typ == Auftragstyp.Reha || Typ == Auftragstyp.Reha1)
                        return "Sozialpädagogische Begleitung";

                    return "Aufgaben der Sozialpädagogen";


                // Only four order types get a specific Lernort-Wohnen label here, and SBP gets a
                // longer variant. Every other type falls through to the last return.
                case AufgabenArten.LernortWohnen:
                    if (Typ == Auftragstyp.SGB3 || Typ == Auftragstyp.BBG || Typ == Auftragstyp.BBGundDP || Typ == Auftragstyp.Unterstützung)
                        return "Päd. Mitarbeiter/in Lernort Wohnen";

                    if (Typ == Auftragstyp.SBP)
                        return "Pädagogischer Mitarbeiter/ Pädagogische Mitarbeiterin Lernort Wohnen";

                    return "Aufgaben der Therapeuten";

                    
                // Therapeut yields a heading only for Unterstützung. For any other type the empty
                // string is returned, as for an unhandled task kind.
                case AufgabenArten.Therapeut:
                    if (Typ == Auftragstyp.Unterstützung)
                        return "Weiteres Fachpersonal";

                    return string.Empty;
                    
                    
                // This is the only case in which LuvTyp affects the result, and only for
                // Berufsorientierung.
                case AufgabenArten.Teilnehmer:
                    // Berufsorientierung with a Teilnehmer role returns "Teilnehmer/-in".
                    // dualeAusbildung and AllgemeineAusbildung return it regardless of the role.
                    if ((Typ == Auftragstyp.Berufsorientierung && LuvTyp == LuvTypen.Teilnehmer) || Typ == Auftragstyp.dualeAusbildung || Typ == Auftragstyp.AllgemeineAusbildung)
                        return "Teilnehmer/-in";

                    // Berufsorientierung with a Praktikant role returns the task heading here.
                    // With any other role it skips both branches and reaches a later check or the
                    // generic fallback.
                    if ((Typ == Auftragstyp.Berufsorientierung && LuvTyp == LuvTypen.Praktikant) || Typ == Auftragstyp.Beschaeftigungsangebote || Typ == Auftragstyp.abH ||
                        Typ == Auftragstyp.Berufsvorbereitung || Typ == Auftragstyp.BBG || Typ == Auftragstyp.BBGundDP || Typ == Auftragstyp.QVL || 
                        Typ == Auftragstyp.abH_mBE || Typ == Auftragstyp.abH_oBE || Typ == Auftragstyp.BaE_integrativ)
                        return "Aufgaben des/der Teilnehmers/in";

                    if (Typ == Auftragstyp.SGB3 || Typ == Auftragstyp.SBP)
                        return "Aufgaben des Teilnehmers/ der Teilnehmerin";

                    if (Typ == Auftragstyp.BaE)
                        return "Aufgaben des/der Teilnehmers/in (ohne Lern- und Austauschangebote)";

                    if (Typ == Auftragstyp.RehaAbH || Typ == Auftragstyp.Reha || Typ == Auftragstyp.Reha1)
                        return "Aufgaben der teilnehmenden Person (ohne Lern- und Austauschangebote)";

                    if (Typ == Auftragstyp.W3 || Typ == Auftragstyp.BaE3 || Typ == Auftragstyp.Unterstützung)
                        return "Aufgaben der teilnehmenden Person";

                    if (Typ == Auftragstyp.Aktivierungskurs || Typ == Auftragstyp.RPG || ThbTypes.Contains(Typ))
                        return "Aufgaben der Teilnehmerin/ des Teilnehmers";

                    if (Typ == Auftragstyp.Coaching || Typ == Auftragstyp.InfoPoint)
                        return "Aufgaben des Teilnehmenden";

                    if (Typ == Auftragstyp.EQ)
                        return "Aufgaben der/des Teilnehmenden";

                    return "Aufgaben des Teilnehmers";


                // Task kinds not handled above, for example Hauptinhalt, produce an empty heading.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Lädt die Aufgaben dieser Zielvereinbarung als zusammengefügten Text
        /// </summary>
        private string LoadAufgabenText()
        {
            // The using declaration disposes the context when the method returns. For that reason
            // the query below is materialised with ToArray before the aggregation runs.
            using var db = ConnectionManager.NewDataContext("ConfigureAndBuildAufgaben");
            // The query selects the Förderbedarf texts of this agreement only if the agreement has
            // no non-deleted Hauptinhalt entry whose trimmed value is non-empty. A single such
            // entry makes the whole result empty. No ordering is applied, so the texts come in
            // whatever order the database returns them.
            var foeZvb = db.ZielvereinbarungenFoerderbedarf.AsNoTracking().Where(Foerderbedarf => Foerderbedarf.Inhaltstyp == (int)LuvTextTypen.Förderbedarf && Foerderbedarf.ZielvereinbarungID == this.ID
                            && !db.ZielvereinbarungenInhalte.Any(x => x.ZielvereinbarungID == Foerderbedarf.ZielvereinbarungID && x.TechDaten.Geloescht == false && x.Art == (int)AufgabenArten.Hauptinhalt && x.Wert != null && !string.IsNullOrEmpty(x.Wert.Trim()))).Select(Foerderbedarf => Foerderbedarf.Inhalt).ToArray();

            // The StringBuilder is the accumulator. The final selector turns it into the returned
            // string, so an empty array yields an empty string.
            return foeZvb.Aggregate(new System.Text.StringBuilder(), (sb, s) =>
                                                {
                                                    // Entries that are null, empty or whitespace are
                                                    // skipped entirely, so they add neither text nor a
                                                    // separator.
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        // A separator goes before every kept text except the
                                                        // first. The two AppendLine("") calls write two line
                                                        // breaks, which leaves a blank line between texts.
                                                        // For example, "A", " ", "B" becomes "A", newline,
                                                        // newline, "B".
                                                        if (sb.Length > 0) // falls nicht erster
                                                        {
                                                            sb.AppendLine("");
                                                            sb.AppendLine("");
                                                        }
                                                        sb.Append(s);
                                                    }
                                                    // The same builder instance is returned at every
                                                    // step, so all appends collect in one buffer.
                                                    return sb;
                                                }, sb => sb.ToString());
        }
    }
}
