/*
 * Turns integer codes into fixed German display texts. A level code becomes either a transition
 * phrase or a bare level name. A goal-reachability choice becomes a sentence whose wording depends
 * on the order type, and for some order types also on the LuvTypen category. All three methods are
 * static, keep no state and only switch on their arguments. An unlisted order type yields an empty
 * string, while an unlisted reachability code for a listed order type yields an "Ungültige Auswahl
 * in" message built with GetInhaltText.
 */
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Ziele
{
    public partial class Zielvereinbarung : ViewModelBase, IZuordnungableItem
    {
        #region ZETex/Ergebnis/ZielErreicht


        /// <summary>
        /// Gibt den Stufename für Gesamteinschätzung Übergansqualifizierung
        /// </summary>
        /// <param name="stufe"> 0=STANDARD, 1=GRUNDSTUFE, 2=FOERDERSTUFE, 3=UEQ, 4=STABILISIERUNGSSTUFE </param>
        public static string GetStufeValue(int stufe)
        {
            // Codes outside 0–4, including negatives, return an empty string rather than throwing.
            // Code 0 gives the same text here as in GetStufeName, while codes 1–4 add "Übergang
            // in" in front of the level name.
            switch (stufe)
            {
                case 0: return "kein Ebenenübergang";
                case 1: return "Übergang in Grundstufe";
                case 2: return "Übergang in Förderstufe";
                case 3: return "Übergang in Übergangsqualifizierung";
                case 4: return "Übergang in Stabilisierungsstufe";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same 0–4 codes as GetStufeValue but returns only the level name, for example 2
        /// gives "Förderstufe" where GetStufeValue gives "Übergang in Förderstufe". A new level
        /// therefore needs a case in both methods.
        /// </summary>
        public static string GetStufeName(int stufe)
        {
            switch (stufe)
            {
                case 0: return "kein Ebenenübergang";
                case 1: return "Grundstufe";
                case 2: return "Förderstufe";
                case 3: return "Übergangsqualifizierung";
                case 4: return "Stabilisierungsstufe";
                default: return string.Empty;
            }
        }



        /// <summary>
        /// The outer switch on Typ picks a table and the inner switch on ZielErreichbar picks the
        /// sentence. Every inner branch returns, so no outer case continues into the next. Most
        /// tables number their choices from 1, but the Entw_Gesamtplan group and the Probezeit
        /// group also accept 0. The same code means different things per type, so a stored value
        /// can only be read together with Typ and LuvTyp.
        /// </summary>
        public static string GetZielErreichbarValue(Auftragstyp Typ, LuvTypen LuvTyp, int ZielErreichbar)
        {
            switch (Typ)
            {
                case Auftragstyp.Neubegründung:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Ja";
                        case 2: return "Nein, eine Verlängerung wird vorgeschlagen.";
                        case 3: return "Nein, eine Verlängerung wird nicht vorgeschlagen.";
                        case 4: return "Nein, eine vorzeitige Beendigung wird vorgeschlagen.";
                        default:
                            {
                                // The error text appends whatever GetInhaltText returns for the
                                // Vermittlungsfoerderbedarf content type under the current Typ and
                                // LuvTyp, always passing 0 and null as the last two arguments.
                                // Every other table ends with this same default.
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Five choices: 1 continues as planned, 2 proposes an extension, and 3 to 5 each
                // name a different reason for ending.
                case Auftragstyp.Überleitung_SGB_III:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Maßnahme wird wie geplant fortgesetzt";
                        case 2: return "Eine Verlängerung wird vorgeschlagen";
                        case 3: return "Beendigung: vorzeitige Aufnahme einer Ausbildung";
                        case 4: return "Beendigung: frühzeitiger Übergang in eine weiterführende Maßnahme";
                        case 5: return "Beendigung: Maßnahmeziel im Teilnahmezeitraum nicht erreichbar";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Here code 1 means no extension is proposed, whereas for Neubegründung code 1 is
                // a plain "Ja". Codes 4 and above fall to the error text.
                case Auftragstyp.RückmeldungMaßn:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Eine Verlängerung wird nicht vorgeschlagen.";
                        case 2: return "Eine Verlängerung wird vorgeschlagen.";
                        case 3: return "Eine vorzeitige Beendigung wird vorgeschlagen.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Three choices: no proposal, early termination, or other points that need a
                // decision.
                case Auftragstyp.RückmeldungKeineGrundlage:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Kein Vorschlag.";
                        case 2: return "Eine vorzeitige Beendigung wird vorgeschlagen.";
                        case 3: return "Vorschlag für andere Aspekte, die einer Entscheidung bedürfen.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Same meanings as the RückmeldungMaßn table, code for code, but with different
                // wording.
                case Auftragstyp.RückmeldungPhasenwechsel:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Eine Verlängerung wird nicht vorgeschlagen.";
                        case 2: return "Es wird eine Verlängerung der Teilnahme vorgeschlagen.";
                        case 3: return "Die Teilnahme an der Maßnahme soll vorzeitig beendet werden.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Five choices. Code 2 applies to the preliminary phase, and code 4's text asks
                // for the need and time frame of follow-up care to be justified.
                case Auftragstyp.StellungnahmeBAMF:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Kein weiteres Vorgehen.";
                        case 2: return "Vorphase: Es wird ein Übergang in die begleitende Phase vorgeschlagen.";
                        case 3: return "Es wird eine Verlängerung der Teilnahme vorgeschlagen.";
                        case 4: return "Nachgehende Betreuung einschließlich der Begründung des Bedarfes und des zeitlichen Rahmens";
                        case 5: return "Die Teilnahme an der Maßnahme soll vorzeitig beendet werden.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Two stacked case labels share one six-choice table. Code 6, a change of need
                // during participation, is accepted only in this table.
                case Auftragstyp.RückmeldungPerspektive:
                case Auftragstyp.RückmeldungBAMF:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Kein weiteres Vorgehen";
                        case 2: return "Vorphase: Teilnahme an der begleitenden Phase";
                        case 3: return "Verlängerung der Teilnahme";
                        case 4: return "Nachgehende Betreuung";
                        case 5: return "Vorzeitige Beendigung der Teilnahme";
                        case 6: return "Bedarfsänderung während der Teilnahme";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Four choices. Code 3 names an unreachable goal as the reason for proposing early
                // termination.
                case Auftragstyp.Rückmeldung_nach3monatigem_Berufsorientierung:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Es gibt keinen Entscheidungsvorschlag.";
                        case 2: return "Es wird eine Verlängerung der Teilnahme vorgeschlagen.";
                        case 3: return "Es wird eine vorzeitige Beendigung der Teilnahme vorgeschlagen, da das Maßnahmeziel nicht erreicht werden kann.";
                        case 4: return "andere Aspekte, die einer Entscheidung bedürfen";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Two order types share this block. For LggOptionKfm_Kaufmännisches only codes 1
                // and 2 are valid, and the inner switch returns in every branch. For that category
                // code 3 gives the error text, even though the general table below accepts it.
                case Auftragstyp.Rückmeldung_nach6monatigem_Eingliederungsmaßnahme13Abs:
                case Auftragstyp.Rückmeldung_nach9monatigem_Eingliederungsmaßnahme14Abs:
                    if (LuvTyp == LuvTypen.LggOptionKfm_Kaufmännisches)
                    {
                        switch (ZielErreichbar)
                        {
                            case 1: return "Eingliederung ist erfolgt.";
                            case 2: return "Eingliederung bisher nicht erfolgt.";
                            default:
                                {
                                    return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                                }
                        }
                    }
                    // Reached only when LuvTyp is not LggOptionKfm_Kaufmännisches. Codes 1 to 3
                    // are accepted.
                    switch (ZielErreichbar)
                    {
                        case 1: return "Es gibt keinen Entscheidungsvorschlag.";
                        case 2: return "Es wird eine Verlängerung der Teilnahme vorgeschlagen.";
                        case 3: return "Es wird eine vorzeitige Beendigung der Teilnahme vorgeschlagen, da das Maßnahmeziel nicht erreicht werden kann.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Same structure as the block above: LggOptionKfm_Kaufmännisches gets the two
                // integration choices and returns there.
                case Auftragstyp.RueckMe_Rentenantrag:
                    if (LuvTyp == LuvTypen.LggOptionKfm_Kaufmännisches)
                    {
                        switch (ZielErreichbar)
                        {
                            case 1: return "Eingliederung ist erfolgt.";
                            case 2: return "Eingliederung bisher nicht erfolgt.";
                            default:
                                {
                                    return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                                }
                        }
                    }
                    // Other categories get a four-choice table; code 4 is the extra case compared
                    // with the general table of the two preceding order types.
                    switch (ZielErreichbar)
                    {
                        case 1: return "Es gibt keinen Entscheidungsvorschlag.";
                        case 2: return "Es wird eine Verlängerung der Teilnahme vorgeschlagen.";
                        case 3: return "Es wird eine vorzeitige Beendigung der Teilnahme vorgeschlagen, da das Maßnahmeziel nicht erreicht werden kann.";
                        case 4: return "Sonstige Aspekte, die einer Entscheidung bedürfen.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Three order types share a two-choice table with no LuvTyp distinction: 1 means
                // integration happened, 2 means it is still being pursued.
                case Auftragstyp.Teilnehmerbericht:
                case Auftragstyp.Eintritt:
                case Auftragstyp.EintrRufen:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Eingliederung ist erfolgt.";
                        case 2: return "Eingliederung in Ausbildung wird weiter angestrebt.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Six order types share this table. The accepted codes are 0, 1 and 2, with 0
                // meaning "no". For example, Fortschreibung with 0 yields "Nein, die
                // Voraussetzungen liegen nicht vor.", while 3 yields the error text.
                case Auftragstyp.Entw_Gesamtplan:
                case Auftragstyp.BildungAusbildungsstand:
                case Auftragstyp.BAJugendA:
                case Auftragstyp.Fortschreibung:
                case Auftragstyp.Fortschreib_Gesamtplan:
                case Auftragstyp.hat_Unterstuetzung:
                    switch (ZielErreichbar)
                    {
                        case 1: return "Ja, die Voraussetzungen liegen vor.";
                        case 2: return "Ja, die Voraussetzungen liegen bei fortgeführter Betreuung vor.";
                        case 0: return "Nein, die Voraussetzungen liegen nicht vor.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Three order types pick one of three 0/1 tables by LuvTyp. Kaufmännisch_besondere
                // asks whether the probation period was passed, and Gewerblich_besondere whether
                // the requirements are met.
                case Auftragstyp.Rueckmeldung_Probezeit:
                case Auftragstyp.P04_Bildungsbegleitung:
                case Auftragstyp.P05_Bildungsbegleitung_mit_LE:
                    if (LuvTyp == LuvTypen.Kaufmännisch_besondere)
                    {
                        switch (ZielErreichbar)
                        {
                            case 0: return "Nein, die Probezeit wurde nicht bestanden.";
                            case 1: return "Ja, die Probezeit wurde bestanden."; 
                            default:
                                {
                                    return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                                }
                        }
                    }
                    else
                    if (LuvTyp == LuvTypen.Gewerblich_besondere)
                    {
                        switch (ZielErreichbar)
                        {
                            case 0: return "Nein, die Voraussetzungen liegen nicht vor.";
                            case 1: return "Ja, die Voraussetzungen liegen vor.";
                            default:
                                {
                                    return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                                }
                        }
                    }
                    else
                    switch (ZielErreichbar)
                    {
                        // Reached for any LuvTyp other than the two checked above. Here 0 and 1
                        // mean the training was failed or passed.
                        case 0: return "Nein, die Ausbildung wurde nicht bestanden.";
                        case 1: return "Ja, die Ausbildung wurde bestanden.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }

                // The check is inverted compared with the other blocks. Every category except
                // LggOptionKfm_Kaufmännisches gets the three-choice table, and the unbraced switch
                // returns in all of its branches.
                case Auftragstyp.ZFO:
                    if (LuvTyp != LuvTypen.LggOptionKfm_Kaufmännisches)
                        switch (ZielErreichbar)
                        {
                            case 1: return "Maßnahme wird wie geplant fortgesetzt.";
                            case 2: return "Es wird eine Verlängerung der Teilnahme vorgeschlagen.";
                            case 3: return "Eine vorzeitige Beendigung der Teilnahme wird vorgeschlagen.";
                            default:
                                {
                                    return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                                }
                        }
                    // Reached only for LggOptionKfm_Kaufmännisches, which gets the two integration
                    // choices instead.
                    switch (ZielErreichbar)
                    {
                        case 1: return "Eingliederung ist erfolgt.";
                        case 2: return "Eingliederung in Ausbildung/Arbeit wird weiter angestrebt.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // LggOptionKfm_Kaufmännisches gets a three-level scale of labour-market readiness
                // and returns inside the block.
                case Auftragstyp.BAMF_DesTeilnehmersVorhandenseinPotentialeErei:
                    if (LuvTyp == LuvTypen.LggOptionKfm_Kaufmännisches)
                    {
                        switch (ZielErreichbar)
                        {
                            case 1: return "Arbeitsmarktfähigkeit ist vorhanden.";
                            case 2: return "Arbeitsmarktfähigkeit ist mit Unterstützung vorhanden.";
                            case 3: return "Arbeitsmarktfähigkeit ist nicht vorhanden.";
                            default:
                                {
                                    return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                                }
                        }
                    }
                    // All other categories get two choices: the potential exists, or it does not
                    // and a need for a workshop is stated.
                    switch (ZielErreichbar)
                    {
                        case 1: return "Das Potential ist vorhanden.";
                        case 2: return "Das Potential ist nicht vorhanden, Werkstattbedürftigkeit ist gegeben.";
                        default:
                            {
                                return "Ungültige Auswahl in " + GetInhaltText(LuvInhaltTypen.Vermittlungsfoerderbedarf, Typ, LuvTyp, 0, null);
                            }
                    }
                // Order types not listed above return an empty string without calling
                // GetInhaltText. Callers therefore get no error text for them, unlike an unknown
                // choice code.
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}
