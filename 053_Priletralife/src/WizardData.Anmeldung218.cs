/*
 * Applies a registration message to an import customer and that customer's registration, changing
 * both objects in place instead of returning a result. IntegrateEmawAnmeldung218 marks the event
 * done and fetches the registration through GetRegistrierung, passing Aufträge by ref. It then
 * writes the shared fields (funding period, goal, addresses, birth date, qualifications, legal
 * area, insurance number) and branches on the message's concrete type for the ABH, BAE, BVB, REHA
 * and AMP extras. GeburtsdatumOderVorgabe turns the message's text date parts into a DateTime.
 * IntegrateAghZusagedaten218 applies a separate AGH commitment to a registration, taking each
 * "neu" field over its older counterpart, and brings the working-day list in line with the
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Drawing;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.emawUi;
using Priletra.life.Extensions;

namespace Priletra.life;

public partial class WizardData
{
    /// <summary>
    /// Every later step writes into the single registration returned by the first GetRegistrierung
    /// call, so the order of steps decides which value wins where two of them touch the same field.
    /// </summary>
    private static void IntegrateEmawAnmeldung218(
        IEmawData emaw,
        AnmeldungTyp anmeldung,
        ImportTnClass customer,
        Ereignisse NeuesEreignis,
        ref List<Auftraege> Aufträge)
    {
        NeuesEreignis.Status = 2;
        customer.Anmeldung = true;
        customer.AnmeldungAm = emaw.EreignisDatum;

        // Registrierung anlegen
        var reg = customer
            .GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

        // The registration becomes active as of the event date of the emaw data, regardless of the
        // status it held before.
        reg.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
        reg.StatusSeit = emaw.EreignisDatum;
        // Indexing with [0] needs at least one EmawDaten entry on the registration. The stored
        // Ereignis copies the new event's date and ID and is marked done.
        var ed = reg.EmawDaten[0];
        ed.Anmeldung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        ed.BemerkungCoSach = anmeldung.bemerkungcosach;

        // Fördändauer berichtigen
        if (anmeldung.foerderdauer != null)
        {
            // The funding period and the planned period of the first qualification stage get the
            // same bounds. Stage [0] must exist.
            reg.FoerderZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
            reg.FoerderZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
            reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
            reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
        }

        // Ziel anlegen
        if (!string.IsNullOrEmpty(anmeldung.massnahmeziel))
        {
            // A general goal set here can still be replaced further down by the ABH goal mapping.
            reg.Massnahmeziele.Ziel = anmeldung.massnahmeziel;
        }

        // Kundendaten importieren
        if (anmeldung.kundendaten != null)
        {
            if (anmeldung.kundendaten.adresse != null || anmeldung.kundendaten.kommunikation != null)
            {
                // The address is built when either the postal part or the communication part is
                // present. Its fifth flag is true only when betreuer is N.
                AddAdresse(customer.Teilnehmer.Adressen,
                    CreateAdresse(anmeldung.kundendaten.adresse,
                        anmeldung.kundendaten.kommunikation,
                        NeuesEreignis.EreignisDatum,
                        true,
                        anmeldung.kundendaten.betreuer == BooleanStringTyp.N,
                        "Wohnort",
                        null));

                if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                {
                    // The delivery note goes onto whichever entry is last in Adressen once
                    // AddAdresse has run.
                    var adr = customer.Teilnehmer.Adressen.Last();
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                    {
                        adr.Anschrift.Zustellzusatz = anmeldung.kundendaten.adressezusatz;
                    }
                }
            }

            // Any value other than J, including an unset one, gives true. After this line RehaFall
            // is never null, which the BvB branch depends on when it chooses its type.
            customer.Teilnehmer.Zusatzinfos.RehaFall = !(anmeldung.kundendaten.allgemeinerteilnehmer == BooleanStringTyp.J);
            // A guardian address is added only for Item0, the value that makes the main address
            // below be created with its fourth flag false. betreuerkontakt is optional.
            if (anmeldung.kundendaten.betreuer == BooleanStringTyp.J
                && anmeldung.kundendaten.betreuerdaten is not null)
            {
                AddAdresse(customer.Teilnehmer.Adressen,
                    CreateAdresse(anmeldung.kundendaten.betreuerdaten.adresse,
                        anmeldung.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation,
                        NeuesEreignis.EreignisDatum,
                        false, 
                        true,
                        "Betreuer/Vormund",
                        anmeldung.kundendaten.betreuerdaten.betreuerkontakt));
            }

            // Geburtsdaten
            if (anmeldung.kundendaten.geburtsdatum != null)
            {
                // Missing or unparsable parts fall back to 2000, 1 and 1, so a birth date with
                // only the year "1985" becomes 1 Jan 1985. Numbers that parse but lie out of
                // range, such as month 13 or day 0, fall back to the same defaults.
                customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(anmeldung.kundendaten.geburtsdatum.jahr, anmeldung.kundendaten.geburtsdatum.monat, anmeldung.kundendaten.geburtsdatum.tag);
            }

            if (anmeldung.kundendaten.qualifikation != null)
            {
                if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.berufsausbildung))
                {
                    var niAus = new BerufsdatenAusbildungen
                    {
                        Ausbildungsberuf = anmeldung.kundendaten.qualifikation.berufsausbildung,
                        Bemerkungen = "Import über EMAW",
                    };
                    customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(niAus);
                }

                if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.qualifikation))
                {
                    var nuPriletra = new BerufsdatenQualifikationen
                    {
                        Bezeichnung = anmeldung.kundendaten.qualifikation.qualifikation,
                        Bemerkungen = "Import über EMAW",
                    };
                    customer.Teilnehmer.Berufsdaten.Qualifikationen.Add(nuPriletra);
                }

                if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.schulabschluss))
                {
                    var nuSchuldaten = new SchuldatenAllgemein
                    {
                        Bezeichnung = "Allgemeiner Abschluss",
                        Bemerkungen = "Import über EMAW",
                    };
                    // Matches the school leaving code without regard to case, and only among
                    // internal entries. If nothing matches, the record is still added with its
                    // fixed label and no SchulabschlussID.
                    var Abschluss = Schulabschlüsse
                        .Where(x => x.EmawBildungsabschluss is not null
                                 && x.EmawBildungsabschluss.ToLower() == anmeldung.kundendaten.qualifikation.schulabschluss.ToLower()
                                 && x.IstIntern).FirstOrDefault();
                    if (Abschluss is not null)
                    {
                        nuSchuldaten.SchulabschlussID = Abschluss.ID;
                    }
                    customer.Teilnehmer.Schuldaten.Allgemein.Add(nuSchuldaten);
                }
            }

            if (anmeldung.kundendaten.rechtskreisSpecified)
            {
                // Only SGBII maps to "SGB II"; every other value of a specified rechtskreis gives
                // "SGB III".
                customer.Teilnehmer.Zusatzinfos.Rechtskreis = 
                    anmeldung.kundendaten.rechtskreis == RechtskreisTyp.SGBII ? "SGB II" : "SGB III"; // RechtskreisTyp: 0 = SGB II, 1 = SGB III
            }

            if (!string.IsNullOrEmpty(anmeldung.kundendaten.svnummer))
            {
                // The same number is written into both the social insurance field and the pension
                // insurance field.
                customer.Teilnehmer.Infos.SVNr = anmeldung.kundendaten.svnummer!;
                customer.Teilnehmer.Infos.Rentenversicherungsnummer = anmeldung.kundendaten.svnummer!;
            }
        }

        // Tingelisierung nach Klassentyp
        if (anmeldung is AnmeldungABHTyp abh)
        {
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.abH);

            if (abh.ansprechpartnerba is not null)
            {
                // The BA contact person is attached to reg, the registration from the first
                // lookup.
                IntegrateKontaktTyp218(reg, abh.ansprechpartnerba);
            }

            if (abh.foerderzielABHSpecified)
            {
                // Item clears the goal to an empty string. A value not listed keeps whatever goal
                // is already there, for example one set from massnahmeziel above.
                reg.Massnahmeziele.Ziel = abh.foerderzielABH switch
                {
                    FoerderzielABHTyp.Item => string.Empty,
                    FoerderzielABHTyp.Item1IntegrationinAusbildung => "Integration in Ausbildung",
                    FoerderzielABHTyp.Item2VerbleibinAusbildung => "Verbleib in Ausbildung",
                    FoerderzielABHTyp.Item3WiederaufnahmederAusbildung => "Wiederaufnahme der Ausbildung",
                    FoerderzielABHTyp.Item4FestigungdesArbeitsverhältnisses => "Festigung des Arbeitsverhältnisses",
                    FoerderzielABHTyp.Item5ErfolgreicherVerlaufEinstiegsqualifizierung => "Erfolgreicher Verlauf der Einstiegsqualifizierung",
                    _ => reg.Massnahmeziele.Ziel,
                };
            }
            if (abh.abhdaten is not null)
            {
                // A blank occupation becomes "keine Angabe". The training company goes under the
                // remark after a blank line, e.g. "Import über EMAW", an empty line, then
                // "Ausbildungsbetrieb: X".
                var nuAusbildung = new BerufsdatenAusbildungen()
                {
                    Ausbildungsberuf = string.IsNullOrWhiteSpace(abh.abhdaten.ausbildungsberuf) ? "keine Angabe" : abh.abhdaten.ausbildungsberuf,
                    Bemerkungen = "Import über EMAW",
                };
                if (!string.IsNullOrEmpty(abh.abhdaten.ausbildungsbetrieb))
                {
                    nuAusbildung.Bemerkungen += Environment.NewLine + Environment.NewLine + "Ausbildungsbetrieb: " + abh.abhdaten.ausbildungsbetrieb;
                }
                customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(nuAusbildung);

                // Assigns a new object, so every Maßnahmedaten value the registration had before
                // is dropped, not merged.
                reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten
                {
                    AbhBerufspraktischeInhalte = abh.abhdaten.berufspraktische_inhalte == BooleanStringTyp.J,
                    AbhSozPädBetreuung = abh.abhdaten.soz_paed_betreuung == BooleanStringTyp.J,
                    AbhStundenFörderbereich = abh.abhdaten.stunden_foerderbereich,
                    AbhStundenGesamt = abh.abhdaten.stunden_gesamt,
                    AbhStundenLageVerteilung = abh.abhdaten.stunden_lage_verteilung
                };
            }
        }
        else if (anmeldung is AnmeldungBAETyp bae)
        {
            customer
                .GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.BaE);
            if (bae.ansprechpartnerba is not null)
            {
                IntegrateKontaktTyp218(reg, bae.ansprechpartnerba);
            }
            if (bae.baedaten is not null)
            {
                if (!string.IsNullOrEmpty(bae.baedaten.foerderbedarf))
                {
                    // The support need is changed only when the message supplies a non-empty
                    // value, so an existing one survives an empty field.
                    reg.Massnahmeziele.Foerderbedarf = bae.baedaten.foerderbedarf;
                }
            }
            if (bae.berufsbezeichnung is not null)
            {
                // Unlike the ABH branch, this one also stores the DKZ and leaves out any company
                // note.
                var nuAusbildung = new BerufsdatenAusbildungen()
                {
                    Ausbildungsberuf = string.IsNullOrWhiteSpace(bae.berufsbezeichnung.beruf) ? "keine Angabe" : bae.berufsbezeichnung.beruf,
                    DKZ = bae.berufsbezeichnung.dkz,
                    Bemerkungen = "Import über EMAW",
                };

                customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(nuAusbildung);
            }
        }
        else if (anmeldung is AnmeldungBVBTyp bvb)
        {
            // The Reha variant is picked when RehaFall is true. For example, allgemeinerteilnehmer
            // J sets RehaFall false, which gives BvB; without kundendaten an unset RehaFall counts
            // as false.
            customer
                .GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, customer.Teilnehmer.Zusatzinfos.RehaFall ?? false ? DefinedTypes.BvBReha : DefinedTypes.BvB);
            if (bvb.ansprechpartnerba is not null)
            {
                IntegrateKontaktTyp218(reg, bvb.ansprechpartnerba);
            }
            if (bvb.bvbdaten is not null)
            {
                if (!string.IsNullOrEmpty(bvb.bvbdaten.foerderbedarf))
                {
                    // KomplexerFoerderbedarf is written only when a non-empty support need is
                    // present and its own flag is specified.
                    reg.Massnahmeziele.Foerderbedarf = bvb.bvbdaten.foerderbedarf;
                    if (bvb.bvbdaten.komplexerfoerderbedarfSpecified)
                    {
                        reg.Massnahmeziele.KomplexerFoerderbedarf = bvb.bvbdaten.komplexerfoerderbedarf == BooleanStringTyp.J;
                    }
                }

                // Qualifiziererstufe anmelden
                if (!reg.Qualifizierungsstufen.Any(s => s.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Vorgemerkt))
                {
                    var neu = new TeilnahmeverlaufsStufen() { Status = (int)Raldero.Types.Enums.Teilnahmestatus.Vorgemerkt, 
                                                              GeplanterZeitraum = new ZeitraumType(reg.Zeitraum.Von) };
                    AuftraegeStufen? NeueStufe = null;
                    switch (bvb.bvbdaten.massnahmeeinstieg)
                    {
                        case MassnahmeEinstiegTyp.EA: // Eignungsanalyse
                            // First throws when the order has no stage with this abbreviation. The
                            // same holds for GS and ÜQ below.
                            NeueStufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                            break;
                        case MassnahmeEinstiegTyp.GS: // Grundstufe
                            NeueStufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                            break;
                        case MassnahmeEinstiegTyp.UQ: // Übergangsqualifizierung
                            NeueStufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                            break;
                    }
                    // The new stage is added both to the order stage's list and to the
                    // registration, so both sides refer to the same object.
                    NeueStufe!.TeilnahmeverlaufStufen.Add(neu);
                    reg.Qualifizierungsstufen.Add(neu);
                }
                else
                {
                    // This branch only changes the stage assignment when massnahmeeinstieg is
                    // marked as specified. The start date is reset either way.
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = reg.Zeitraum.Von;
                    if (bvb.bvbdaten.massnahmeeinstiegSpecified)
                    {
                        switch (bvb.bvbdaten.massnahmeeinstieg)
                        {
                            case MassnahmeEinstiegTyp.EA: // Eignungsanalyse
                                // Clearing GrundKeineStufe goes together with assigning a concrete
                                // order stage.
                                reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                                break;
                            case MassnahmeEinstiegTyp.GS: // Grundstufe
                                reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                                break;
                            case MassnahmeEinstiegTyp.UQ: // Übergangsqualifizierung
                                reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                                break;
                        }
                    }
                }
            }
        }
        else if (anmeldung is AnmeldungREHATyp rehat)
        {
            customer
                .GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.REHA);
            if (rehat.ansprechpartnerba is not null)
            {
                IntegrateKontaktTyp218(reg, rehat.ansprechpartnerba);
            }
            if (rehat.rehadaten is not null)
            {
                // Unlike BaE and BvB, this branch writes the support need even when it is null or
                // empty.
                reg.Massnahmeziele.Foerderbedarf = rehat.rehadaten.foerderbedarf;
            }
        }
        else if (anmeldung is AnmeldungAMPTyp ampt)
        {
            customer
                .GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AMP);
            if (ampt.ansprechpartnerba is not null)
            {
                IntegrateKontaktTyp218(reg, ampt.ansprechpartnerba);
            }
        }
    }

    /// <summary>
    /// Builds a birth date from the message's parts. A part that is missing, unparsable or out of
    /// range (the schema allows 0 for unknown) falls back to year 2000, month 1 or day 1.
    /// </summary>
    private static DateTime GeburtsdatumOderVorgabe(string Jahr, string Monat, string Tag)
    {
        var jahr = int.TryParse(Jahr, out var j) && j >= 1 && j <= 9999 ? j : 2000;
        var monat = int.TryParse(Monat, out var m) && m >= 1 && m <= 12 ? m : 1;
        // The day is checked against the real month length, so the parts "2001", "2", "29" give
        // day 1, that is 1 Feb 2001, while "2000", "2", "29" keeps 29 Feb 2000.
        return new DateTime(jahr, monat, int.TryParse(Tag, out var t) && t >= 1 && t <= DateTime.DaysInMonth(jahr, monat) ? t : 1);
    }

    /// <summary>
    /// Nothing happens when the commitment is null. In each pair, the "neu" value is used when it
    /// is present or specified; otherwise the original value is used.
    /// </summary>
    private static void IntegrateAghZusagedaten218(Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, AGHZusageTraegerTyp AghAnmeldedaten)
    {
        if (AghAnmeldedaten != null)
        {
            // Fördändauer berichtigen
            if (AghAnmeldedaten.foerderdauer != null)
            {
                // Writes the same bounds as the registration step does: the funding period and the
                // planned period of stage [0].
                reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
            }
            // Keeps an existing Maßnahmedaten object and creates one only when it is missing, so
            // the ABH values stay in place.
            reg.Maßnahmedaten ??= new();
            reg.Maßnahmedaten.AghZeitverteilung = (int)(AghAnmeldedaten.zeitverteilungneuSpecified
                                                        ? AghAnmeldedaten.zeitverteilungneu
                                                        : AghAnmeldedaten.zeitverteilung);
            // A new weekly-hours value takes precedence over the old one. If both are null, the
            // result is null rather than zero.
            reg.Maßnahmedaten.AghWochenstunden = (double?)(AghAnmeldedaten.individuellewochenstundenneu
                                                           ?? AghAnmeldedaten.individuellewochenstunden)?.ToDecimal();
            Arbeitszeiten Zeiten = null!;
            // Only the first working-time entry is updated or created; any further entries stay as
            // they are.
            if(reg.Arbeitszeiten.Count > 0)
            {
                Zeiten = reg.Arbeitszeiten.First();
            }
            else
            {
                Zeiten = new Arbeitszeiten();
                reg.Arbeitszeiten.Add(Zeiten);
            }
            Zeiten.ArbeitszeitForm = (int)(AghAnmeldedaten.arbeitszeitformneuSpecified
                                           ? AghAnmeldedaten.arbeitszeitformneu
                                           : AghAnmeldedaten.arbeitszeitform);
            Zeiten.Zeitverteilung = (int)(AghAnmeldedaten.zeitverteilungneuSpecified
                                          ? AghAnmeldedaten.zeitverteilungneu
                                          : AghAnmeldedaten.zeitverteilung);
            Zeiten.Bemerkungen = $"Import über EMAW";
            // The validity period starts at ed.Anmeldung.Datum, so ed.Anmeldung has to be filled
            // in first, as the registration step does.
            Zeiten.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum);
            Zeiten.HatRegelarbeitszeit = false;
            Zeiten.RegelmäßigeArbeitszeit = new ZeitraumType(new DateTime?(
                (AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitvon.ToDate()), new DateTime?(
                (AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitbis.ToDate()));
            List<int> Tage = new();
            // The new weekday list is used when present; otherwise the old one is used. Each
            // weekday is added at most once, and the list of numbers collects the target set.
            foreach(var Tag in AghAnmeldedaten.regelmaessigearbeitstageneu ?? AghAnmeldedaten.regelmaessigearbeitstage)
            {
                // Tags hinzufügen
                if(!Zeiten.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag))
                {
                    // Only newly added days get the regular time. A day that was already there
                    // keeps its earlier Zeit.
                    Zeiten.Tage.Add(new ArbeitszeitenTage { Wochentag = (int)Tag, IstAusnahme = false, Zeit = Zeiten.RegelmäßigeArbeitszeit });
                }
                Tage.Add((int)Tag);
            }
            // Fertig -> Tage entfernen
            foreach(var ZeitTag in Zeiten.Tage.Where(x => x.Wochentag.HasValue && !Tage.Contains(x.Wochentag.Value)).ToArray())
            {
                Zeiten.Tage.Remove(ZeitTag);
            }
        }
    }
}
