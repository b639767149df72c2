/*
 * Applies an emaw 216 registration message to a participant import record. The main method first
 * fills the fields every registration shares: the event, status, funding period, goal, addresses,
 * birth date, qualifications, legal sphere and SV number. It then branches on the concrete
 * registration subtype (abH, BaE, BvB, REHA, AMP) to add subtype data. Each branch calls
 * GetRegistrierung again with a subtype-specific DefinedTypes, but all writes go to the record
 * obtained at the start. The second method writes AGH confirmation data into a registration
 * record, preferring the "neu" fields over the originals, and brings the weekday list into line
 * with the message. The order list travels by ref through every GetRegistrierung call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Priletra.emaw.Core;
using emaw216 = Priletra.emaw.Core.emaw216;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Infrastructure;
using Priletra.life.emawUi;

namespace Priletra.life {
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged {
        /// <summary>
        /// Fills the registration from a generic AnmeldungTyp and then from whichever subtype it
        /// actually is. The code indexes EmawDaten[0] unconditionally, and indexes
        /// Qualifizierungsstufen[0] whenever a funding period is sent, so the registration returned
        /// by GetRegistrierung must already hold those entries.
        /// </summary>
        private static void IntegrateEmawAnmeldung216(Priletra.life.emawUi.IEmawData emaw, Priletra.emaw.Core.emaw216.AnmeldungTyp anmeldung, ImportTnClass customer, Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge) {
            NeuesEreignis.Status = 2;
            customer.Anmeldung = true;
            customer.AnmeldungAm = emaw.EreignisDatum;
            // This first lookup uses DefinedTypes.none. The subtype branches below call
            // GetRegistrierung again with a concrete type but discard the result, so every later
            // write targets this reg.
            Teilnahmeverlauf reg = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);
            reg.Status = 0;
            reg.StatusSeit = emaw.EreignisDatum;
            TeilnehmerEmawDaten ed = reg.EmawDaten[0];
            // Stores the event's date and ID on the emaw data, already marked as done.
            ed.Anmeldung = new Ereignis() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            ed.BemerkungCoSach = anmeldung.bemerkungcosach;
            // The funding period is copied twice: once to the registration and once as the planned
            // span of its first qualification stage.
            if (anmeldung.foerderdauer != null) {
                reg.FoerderZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
                reg.FoerderZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
            }
            // Only a non-empty goal overwrites the current one. The abH branch below may overwrite
            // it again.
            if (!string.IsNullOrEmpty(anmeldung.massnahmeziel)) {
                reg.Massnahmeziele.Ziel = anmeldung.massnahmeziel;
            }
            if (anmeldung.kundendaten != null) {
                // A home address is created when either the address or the communication block is
                // present. The flag after the date is true here and false for the guardian address
                // below. The next flag is true only when betreuer is N.
                if (anmeldung.kundendaten.adresse != null || anmeldung.kundendaten.kommunikation != null) {
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(
                    anmeldung.kundendaten.adresse, anmeldung.kundendaten.kommunikation,
                    NeuesEreignis.EreignisDatum,
                    true,
                    anmeldung.kundendaten.betreuer == emaw216.BooleanStringTyp.N,
                    "Wohnort"
                    ));
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz)) {
                        // Takes the last entry in the list, relying on AddAdresse having placed
                        // the new address at the end.
                        var a = customer.Teilnehmer.Adressen.Last();
                        if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz)) {
                            a.Anschrift.Zustellzusatz = anmeldung.kundendaten.adressezusatz;
                        }
                    }
                }
                // Every value other than N yields true, so J gives RehaFall true. This must run
                // before the BvB branch, which reads RehaFall to choose its registration type.
                customer.Teilnehmer.Zusatzinfos.RehaFall = anmeldung.kundendaten.allgemeinerteilnehmer != emaw216.BooleanStringTyp.N;
                // Guardian data is imported only when betreuer is Item0 and the guardian details
                // are present. betreuerkontakt is optional.
                if (anmeldung.kundendaten.betreuer == emaw216.BooleanStringTyp.J && anmeldung.kundendaten.betreuerdaten != null) {
                    // The null-conditional means a guardian without a betreuerkontakt block still
                    // gets an address, with null communication. The contact object itself is also
                    // handed to CreateAdresse.
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(
                        anmeldung.kundendaten.betreuerdaten.adresse, anmeldung.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation,
                        NeuesEreignis.EreignisDatum,
                        false, true, "Betreuer/Vormund", anmeldung.kundendaten.betreuerdaten.betreuerkontakt
                        ));
                }
                if (anmeldung.kundendaten.geburtsdatum != null) {
                    // Unparsable parts fall back to year 2000, month 1 and day 1. A non-numeric
                    // day in "1985-02-xx", for example, becomes 1 Feb 1985. Parts that parse but
                    // are out of range fall back the same way.
                    customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(anmeldung.kundendaten.geburtsdatum.jahr, anmeldung.kundendaten.geburtsdatum.monat, anmeldung.kundendaten.geburtsdatum.tag);
                }
                // Each non-empty qualification field appends a new entry without looking for an
                // existing one, so importing the same message twice adds the entries twice.
                if (anmeldung.kundendaten.qualifikation != null) {
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.berufsausbildung)) {
                        BerufsdatenAusbildungen n = new BerufsdatenAusbildungen() { Ausbildungsberuf = anmeldung.kundendaten.qualifikation.berufsausbildung, Bemerkungen = "Import über EMAW" };
                        customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(n);
                    }
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.qualifikation)) {
                        BerufsdatenQualifikationen n = new BerufsdatenQualifikationen() { Bezeichnung = anmeldung.kundendaten.qualifikation.qualifikation, Bemerkungen = "Import über EMAW" };
                        customer.Teilnehmer.Berufsdaten.Qualifikationen.Add(n);
                    }
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.schulabschluss)) {
                        SchuldatenAllgemein n = new SchuldatenAllgemein() { Bezeichnung = "Allgemeiner Abschluss", Bemerkungen = "Import über EMAW" };
                        // Matches case-insensitively by lowering both sides, and only against
                        // internal entries that have an emaw code; the first match wins. With no
                        // match the entry is still added, just without a SchulabschlussID.
                        var sa = Schulabschlüsse.Where(x => x.EmawBildungsabschluss != null && x.EmawBildungsabschluss.ToLower() == anmeldung.kundendaten.qualifikation.schulabschluss.ToLower() && x.IstIntern).FirstOrDefault();
                        if (sa != null) n.SchulabschlussID = sa.ID;
                        customer.Teilnehmer.Schuldaten.Allgemein.Add(n);
                    }
                }
                // Applied only when the value was actually sent. Any value other than SGBII maps
                // to "SGB III".
                if (anmeldung.kundendaten.rechtskreisSpecified) {
                    customer.Teilnehmer.Zusatzinfos.Rechtskreis = anmeldung.kundendaten.rechtskreis == Priletra.emaw.Core.emaw216.RechtskreisTyp.SGBII ? "SGB II" : "SGB III";
                }
                // The same number is stored as both the SV number and the pension insurance
                // number.
                if (!string.IsNullOrEmpty(anmeldung.kundendaten.svnummer)) {
                    customer.Teilnehmer.Infos.SVNr = anmeldung.kundendaten.svnummer;
                    customer.Teilnehmer.Infos.Rentenversicherungsnummer = anmeldung.kundendaten.svnummer;
                }
            }

            // The type checks run in order and at most one branch applies. A message of any other
            // type keeps only the common data set above.
            if (anmeldung is Priletra.emaw.Core.emaw216.AnmeldungABHTyp abh) {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.abH);
                if (abh.ansprechpartnerba != null) {
                    IntegrateKontaktTyp216(reg, abh.ansprechpartnerba);
                }

                if (abh.foerderzielABHSpecified) {
                    // Item clears the goal to an empty string. Unlisted values keep the current
                    // goal, which may be the massnahmeziel set earlier.
                    reg.Massnahmeziele.Ziel = abh.foerderzielABH switch {
                        emaw216.FoerderzielABHTyp.Item => string.Empty,
                        emaw216.FoerderzielABHTyp.Item1IntegrationinAusbildung => "Integration in Ausbildung",
                        emaw216.FoerderzielABHTyp.Item2VerbleibinAusbildung => "Verbleib in Ausbildung",
                        emaw216.FoerderzielABHTyp.Item3WiederaufnahmederAusbildung => "Wiederaufnahme der Ausbildung",
                        emaw216.FoerderzielABHTyp.Item4FestigungdesArbeitsverhältnisses => "Festigung des Arbeitsverhältnisses",
                        emaw216.FoerderzielABHTyp.Item5ErfolgreicherVerlaufEinstiegsqualifizierung => "Erfolgreicher Verlauf der Einstiegsqualifizierung",
                        _ => reg.Massnahmeziele.Ziel
                    };

                }

                if (abh.abhdaten != null) {
                    // A blank profession becomes "keine Angabe". The training company, if present,
                    // is appended to the remarks after an empty line.
                    BerufsdatenAusbildungen a = new BerufsdatenAusbildungen() { Ausbildungsberuf = string.IsNullOrWhiteSpace(abh.abhdaten.ausbildungsberuf) ? "keine Angabe" : abh.abhdaten.ausbildungsberuf, Bemerkungen = "Import über EMAW" };
                    if (!string.IsNullOrEmpty(abh.abhdaten.ausbildungsbetrieb)) {
                        a.Bemerkungen += Environment.NewLine + Environment.NewLine + "Ausbildungsbetrieb: " + abh.abhdaten.ausbildungsbetrieb;
                    }
                    customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(a);
                    // Replaces Maßnahmedaten with a new object, dropping any values it held
                    // before. The J flags become booleans and the hour fields are copied
                    // unchanged.
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten() {AbhBerufspraktischeInhalte = abh.abhdaten.berufspraktische_inhalte == emaw216.BooleanStringTyp.J, AbhSozPädBetreuung = abh.abhdaten.soz_paed_betreuung == emaw216.BooleanStringTyp.J, AbhStundenFörderbereich = abh.abhdaten.stunden_foerderbereich, AbhStundenGesamt = abh.abhdaten.stunden_gesamt, AbhStundenLageVerteilung = abh.abhdaten.stunden_lage_verteilung};
                }
            } else if (anmeldung is Priletra.emaw.Core.emaw216.AnmeldungBAETyp bae) {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.BaE);

                if (bae.ansprechpartnerba != null) {
                    IntegrateKontaktTyp216(reg, bae.ansprechpartnerba);
                }
                // Foerderbedarf is written only when it is non-empty.
                if (bae.baedaten != null && !string.IsNullOrEmpty(bae.baedaten.foerderbedarf)) {
                    reg.Massnahmeziele.Foerderbedarf = bae.baedaten.foerderbedarf;
                }

                if (bae.berufsbezeichnung != null) {
                    // The DKZ is copied as sent, even when the profession falls back to "keine
                    // Angabe".
                    BerufsdatenAusbildungen a = new BerufsdatenAusbildungen() { Ausbildungsberuf = string.IsNullOrWhiteSpace(bae.berufsbezeichnung.beruf) ? "keine Angabe" : bae.berufsbezeichnung.beruf, DKZ = bae.berufsbezeichnung.dkz, Bemerkungen = "Import über EMAW" };
                    customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(a);
                }
            } else if (anmeldung is Priletra.emaw.Core.emaw216.AnmeldungBVBTyp bvb) {
                // The type depends on the RehaFall value set from kundendaten above. Anything but
                // true selects plain BvB.
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, customer.Teilnehmer.Zusatzinfos.RehaFall == true ? DefinedTypes.BvBReha : DefinedTypes.BvB);

                if (bvb.ansprechpartnerba != null) {
                    IntegrateKontaktTyp216(reg, bvb.ansprechpartnerba);
                }
                if (bvb.bvbdaten != null) {
                    if (!string.IsNullOrEmpty(bvb.bvbdaten.foerderbedarf)) {
                        reg.Massnahmeziele.Foerderbedarf = bvb.bvbdaten.foerderbedarf;
                        // The complex-need flag is considered only when a Foerderbedarf was sent,
                        // and only if the flag itself was specified.
                        if (bvb.bvbdaten.komplexerfoerderbedarfSpecified) {
                            reg.Massnahmeziele.KomplexerFoerderbedarf = bvb.bvbdaten.komplexerfoerderbedarf == emaw216.BooleanStringTyp.J;
                        }
                    }

                    // Case 1 applies when no stage has Status 0. A new open stage is created,
                    // starting at the registration start and having no end. Unlike case 2,
                    // massnahmeeinstiegSpecified is not checked here, so the field's current value
                    // chooses the stage. The order must contain a stage with the matching Kuerzel,
                    // or First() throws.
                    if (!reg.Qualifizierungsstufen.Any(s => s.Status == 0)) { //Fall 1: ursprüngliche MAS war beendet bzw. es war vorher noch keine
                        var regstufen = new TeilnahmeverlaufsStufen() { Status = 0, GeplanterZeitraum = new ZeitraumType(reg.Zeitraum.Von, null) };
                        AuftraegeStufen? st = null;
                        switch (bvb.bvbdaten.massnahmeeinstieg) {
                            case emaw216.MassnahmeEinstiegTyp.EA: // "EA":
                                st = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                                break;
                            case emaw216.MassnahmeEinstiegTyp.GS: //"GS":
                                st = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                                break;
                            case emaw216.MassnahmeEinstiegTyp.UQ: // "ÜQ":
                                st = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                                break;
                        }
                        // The new stage is linked both to the order stage and to the registration,
                        // so both sides see it.
                        st.TeilnahmeverlaufStufen.Add(regstufen);
                        reg.Qualifizierungsstufen.Add(regstufen);
                    } else { //Fall2: es ist bereits eine Qualifizerungsstufe vorhanden, die noch nicht abgeschlossen wurde (wurde vom TT erfasst)
                        // Case 2 works on the first stage in the list, which is realigned to the
                        // registration start. The entry stage changes only when massnahmeeinstieg
                        // was specified.
                        reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = reg.Zeitraum.Von;
                        if (bvb.bvbdaten.massnahmeeinstiegSpecified) {
                            switch (bvb.bvbdaten.massnahmeeinstieg) {
                                case emaw216.MassnahmeEinstiegTyp.EA: // "EA": Eignungsanalytik
                                    // Assigning a real order stage clears GrundKeineStufe, so the
                                    // stage no longer carries a reason for having no stage.
                                    reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                    reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                                    break;
                                case emaw216.MassnahmeEinstiegTyp.GS: //"GS": Grundstufe
                                    reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                    reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                                    break;
                                case emaw216.MassnahmeEinstiegTyp.UQ: // "ÜQ": Übergang in Qualifizierung
                                    reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                    reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                                    break;
                            }
                        }
                    }
                }

            } else if (anmeldung is Priletra.emaw.Core.emaw216.AnmeldungREHATyp reha) {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.REHA);
                if (reha.ansprechpartnerba != null) {
                    IntegrateKontaktTyp216(reg, reha.ansprechpartnerba);
                }
                if (reha.rehadaten != null) {
                    // Unlike BaE and BvB, the value is copied even when it is null or empty.
                    reg.Massnahmeziele.Foerderbedarf = reha.rehadaten.foerderbedarf;
                }

            } else if (anmeldung is Priletra.emaw.Core.emaw216.AnmeldungAMPTyp amp) {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AMP);

                if (amp.ansprechpartnerba != null) {
                    IntegrateKontaktTyp216(reg, amp.ansprechpartnerba);
                }
            }
        }

        /// <summary>
        /// Writes AGH confirmation data into the registration and does nothing when the data is
        /// null. It reads ed.Anmeldung.Datum, so ed.Anmeldung must already be set.
        /// Qualifizierungsstufen[0] must exist whenever a funding period is sent.
        /// </summary>
        private static void IntegrateAghZusagedaten216(Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, emaw216.AGHZusageTraegerTyp AghAnmeldedaten) {
            if (AghAnmeldedaten != null) {
                if (AghAnmeldedaten.foerderdauer != null) {
                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                }
                // Creates Maßnahmedaten only when it is missing, so values already stored, such as
                // the abH fields, survive.
                reg.Maßnahmedaten ??= new TeilnehmerMaßnahmedaten();
                // The "neu" value wins whenever its Specified flag is set. Otherwise the original
                // enum value is used, stored as its integer.
                reg.Maßnahmedaten.AghZeitverteilung = (int)(AghAnmeldedaten.zeitverteilungneuSpecified ? AghAnmeldedaten.zeitverteilungneu : AghAnmeldedaten.zeitverteilung);
                reg.Maßnahmedaten.AghWochenstunden = ((AghAnmeldedaten.individuellewochenstundenneu ?? AghAnmeldedaten.individuellewochenstunden)?.ToDecimal()).ToDouble();

                Arbeitszeiten Arbeitszeit;
                // Only the first working-time entry is reused and updated; one is created if the
                // list is empty.
                if (reg.Arbeitszeiten.Count > 0)
                    Arbeitszeit = reg.Arbeitszeiten.First();
                else {
                    Arbeitszeit = new Arbeitszeiten();
                    reg.Arbeitszeiten.Add(Arbeitszeit);
                }
                Arbeitszeit.ArbeitszeitForm = (int)(AghAnmeldedaten.arbeitszeitformneuSpecified ? AghAnmeldedaten.arbeitszeitformneu : AghAnmeldedaten.arbeitszeitform);
                Arbeitszeit.Zeitverteilung = (int)(AghAnmeldedaten.zeitverteilungneuSpecified ? AghAnmeldedaten.zeitverteilungneu : AghAnmeldedaten.zeitverteilung);
                Arbeitszeit.Bemerkungen = "Import über EMAW";
                // The validity starts at the registration date and has no end.
                Arbeitszeit.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum, null);
                Arbeitszeit.HatRegelarbeitszeit = false;
                // The newer regular working time wins when present. One of the two blocks must be
                // non-null.
                Arbeitszeit.RegelmäßigeArbeitszeit = new ZeitraumType((AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitvon.ToDate(), (AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitbis.ToDate());
                // Collects every imported weekday so the removal pass below can find days that are
                // no longer sent.
                List<int> Tage = new List<int>();
                foreach (emaw216.WochentagTyp Tag in (AghAnmeldedaten.regelmaessigearbeitstageneu ?? AghAnmeldedaten.regelmaessigearbeitstage)) {
                    // Only missing days are added, and existing days keep their old time. For
                    // example, with stored days A and C and imported days A and B: B is added with
                    // the regular time, A keeps its previous time, and C is removed below.
                    if (!Arbeitszeit.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag)) {
                        Arbeitszeit.Tage.Add(new ArbeitszeitenTage() {Wochentag = (int)Tag, IstAusnahme = false, Zeit = Arbeitszeit.RegelmäßigeArbeitszeit});
                    }
                    Tage.Add((int)Tag);

                }

                // ToArray takes a snapshot first, because removing entries while enumerating Tage
                // itself would break the enumeration. Days with no Wochentag value are never
                // removed.
                foreach (var tag in Arbeitszeit.Tage.Where(x => x.Wochentag.HasValue && !Tage.Contains(x.Wochentag.Value)).ToArray()) {
                    Arbeitszeit.Tage.Remove(tag);
                }

            }
        }
    }
}
