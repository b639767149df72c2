/*
 * Merges an EMAW 2.12 registration message into a participant's record and its registration
 * (Teilnahmeverlauf). IntegrateEmawAnmeldung212 first applies the fields that every registration
 * type shares: the event and registration date, funding period, goal and customer data. It then
 * checks the runtime type of the message and adds the ABH, BAE, BVB, REHA or AMP specific part;
 * only the first matching subtype is handled, and any other type gets the shared fields alone.
 * Both methods write to the registration's first Qualifizierungsstufen entry, and the first method
 * also reads the first EmawDaten entry. IntegrateAghZusagedaten212 reads ed.Anmeldung.Datum, which
 * IntegrateEmawAnmeldung212 sets, so ed.Anmeldung must already hold a value when it is called.
 */
using Microsoft.Extensions.DependencyInjection;
using seltania.controlsWPF;
using Priletra.emaw.Core;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.emawUi;
using Priletra.life.Infrastructure.Components;
using Priletra.life.Infrastructure.Models;
using Priletra.life.Types;
using Priletra.Resources;
using Priletra.Setup.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Shell;
using System.Windows.Threading;
using System.Xml.Serialization;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using emaw212 = Priletra.emaw.Core.emaw212;
using Priletra.life.subwin.CaGhHelper;

namespace Priletra.life {
    public partial class WizardData : System.Windows.DependencyObject, System.IDisposable, System.ComponentModel.INotifyPropertyChanged {
        static void IntegrateEmawAnmeldung212(Priletra.life.emawUi.IEmawData emaw, Priletra.emaw.Core.emaw212.AnmeldungTyp anmeldung, ImportTnClass customer, Priletra.life.data.EntityClasses.Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge) {
            // The event and the customer are marked as registered before any message field is
            // read, so this happens even when the message carries no further data.
            NeuesEreignis.Status = 2;
            customer.Anmeldung = true;
            customer.AnmeldungAm = emaw.EreignisDatum;
            // Every later step writes to this registration, including the type-specific branches
            // at the end; Aufträge is passed by ref, so the call may replace the caller's list.
            var reg = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            
            reg.Status = (int)Raldero.Types.Enums.Teilnahmestatus.OhneStatus;
            reg.StatusSeit = emaw.EreignisDatum;
            // Index 0 relies on the registration having at least one EMAW data entry.
            var ed = reg.EmawDaten[0];
            ed.Anmeldung = new Ereignis {Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            
            ed.BemerkungCoSach = anmeldung.bemerkungcosach;
            
            //Förderzeitraum
            if (anmeldung.foerderdauer != null) {
                // Both dates also go into the planned period of the first qualification stage, so
                // the two periods match; the BvB branch below may later move that stage's start
                // again.
                reg.FoerderZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
                reg.FoerderZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
            }
            //Zielsetzung

            if (!string.IsNullOrEmpty(anmeldung.massnahmeziel)) {
                reg.Massnahmeziele.Ziel = anmeldung.massnahmeziel;
            }

            //Kundendaten
            if (anmeldung.kundendaten != null) {
                // The single | evaluates both null checks, and either block alone is enough to
                // create the residence address; CreateAdresse then receives the other block, which
                // may be null.
                if (anmeldung.kundendaten.adresse != null | anmeldung.kundendaten.kommunikation != null) {
                    AddAdresse(customer.Teilnehmer.Adressen,
                      CreateAdresse(
                        anmeldung.kundendaten.adresse,
                        anmeldung.kundendaten.kommunikation,
                        NeuesEreignis.EreignisDatum,
                        true,
                        anmeldung.kundendaten.betreuer == emaw212.BooleanStringTyp.N, "Wohnort", null
                        )
                      );
                    
                    //Adresszusatz in die neue Wohnortadresse übernehmen
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                    {
                        // The delivery note goes onto whichever address is last in the list after
                        // AddAdresse, and only inside this block, so a note that arrives without
                        // adresse or kommunikation is dropped.
                        var PersAdr = customer.Teilnehmer.Adressen.Last();
                        if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                        {
                            PersAdr.Anschrift!.Zustellzusatz = anmeldung.kundendaten.adressezusatz;
                        }
                    }
                }                
                // Any value other than N, not only J, marks a rehab case; the BvB branch below
                // reads this flag to choose REHA over BvB.
                customer.Teilnehmer.Zusatzinfos.RehaFall = anmeldung.kundendaten.allgemeinerteilnehmer != emaw212.BooleanStringTyp.N;
                if (anmeldung.kundendaten.betreuer == emaw212.BooleanStringTyp.J) {
                    if (anmeldung.kundendaten.betreuerdaten != null) {
                        // The guardian address is added only when both the guardian flag is ja and
                        // guardian data is present. Its contact block is optional.
                        AddAdresse(customer.Teilnehmer.Adressen,
                            CreateAdresse(
                                anmeldung.kundendaten.betreuerdaten.adresse,
                                anmeldung.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation,
                                NeuesEreignis.EreignisDatum,
                                false, true,
                                "Betreuer/Vormund",
                                anmeldung.kundendaten.betreuerdaten.betreuerkontakt
                                )
                            );
                    }
                }
                if (anmeldung.kundendaten.geburtsdatum != null) {
                    // Parts that are missing or cannot be parsed fall back to 2000, 1 and 1. For
                    // example, a message with only the year "1999" gives 1 January 1999. An
                    // out-of-range value such as month "13" falls back the same way.
                    customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(anmeldung.kundendaten.geburtsdatum.jahr, anmeldung.kundendaten.geburtsdatum.monat, anmeldung.kundendaten.geburtsdatum.tag);
                }
                if (anmeldung.kundendaten.qualifikation != null) {
                    if(!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.berufsausbildung)) {
                        // Each of the three qualification fields adds its own entry when it is
                        // non-empty; entries are appended without checking for existing ones.
                        var Priletra = new BerufsdatenAusbildungen {Ausbildungsberuf = anmeldung.kundendaten.qualifikation.berufsausbildung, Bemerkungen = "Import über EMAW"};
                        customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(Priletra);
                    }
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.qualifikation)) {
                        var priletra = new BerufsdatenQualifikationen { Bezeichnung = anmeldung.kundendaten.qualifikation.qualifikation, Bemerkungen = "Import über EMAW" };
                        customer.Teilnehmer.Berufsdaten.Qualifikationen.Add(priletra);
                    }
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.schulabschluss)) {
                        var priletra = new SchuldatenAllgemein {Bezeichnung = "Allgemeiner Abschluss", Bemerkungen = "Import über EMAW"};
                        // The match ignores case (ToLower on both sides), considers only entries
                        // with IstIntern set and a non-null EMAW code, and takes the first hit.
                        // Without a hit the school entry is still added, just without a
                        // SchulabschlussID.
                        var Schulabschluss = Schulabschlüsse.Where(x => x.EmawBildungsabschluss != null && x.EmawBildungsabschluss.ToLower() == anmeldung.kundendaten.qualifikation.schulabschluss.ToLower() && x.IstIntern).FirstOrDefault();
                        if (Schulabschluss != null) {
                            priletra.SchulabschlussID = Schulabschluss.ID;
                        }
                        customer.Teilnehmer.Schuldaten.Allgemein.Add(priletra);
                    }
                }
                if (anmeldung.kundendaten.rechtskreisSpecified) {
                    // This is set only when the Specified flag is true; SGBII gives "SGB II" and
                    // every other enum value gives "SGB III".
                    customer.Teilnehmer.Zusatzinfos.Rechtskreis = anmeldung.kundendaten.rechtskreis == emaw212.RechtskreisTyp.SGBII ? "SGB II" : "SGB III";
                }
                if (!string.IsNullOrEmpty(anmeldung.kundendaten.svnummer)) {
                    // The same number fills both the social insurance and the pension insurance
                    // fields.
                    customer.Teilnehmer.Infos.SVNr = anmeldung.kundendaten.svnummer;
                    customer.Teilnehmer.Infos.Rentenversicherungsnummer = anmeldung.kundendaten.svnummer;
                }
            }
            
            //am Ende kommt der MaßnahmespecificPart
            if (anmeldung is emaw212.AnmeldungABHTyp AbhAnmeldung) {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.abH);
                //Ansprechpartner
                if (AbhAnmeldung.ansprechpartnerba != null) {
                    // The agency contact is passed on only when present, and every branch does the
                    // same for its own subtype.
                    IntegrateKontaktTyp212(reg, AbhAnmeldung.ansprechpartnerba);
                }
                //Ziele bilden
                if (AbhAnmeldung.foerderzielABHSpecified) {
                    // Item gives an empty goal, which clears a goal taken from massnahmeziel
                    // above; an unlisted value keeps the current goal. This runs after the shared
                    // goal step, so the ABH goal takes precedence.
                    reg.Massnahmeziele.Ziel = AbhAnmeldung.foerderzielABH switch {
                        emaw212.FoerderzielABHTyp.Item => string.Empty,
                        emaw212.FoerderzielABHTyp.Item1IntegrationinAusbildung => "Integration in Ausbildung",
                        emaw212.FoerderzielABHTyp.Item2VerbleibinAusbildung => "Verbleib in Ausbildung",
                        emaw212.FoerderzielABHTyp.Item3WiederaufnahmederAusbildung => "Wiederaufnahme der Ausbildung",
                        emaw212.FoerderzielABHTyp.Item4FestigungdesArbeitsverhältnisses => "Festigung des Arbeitsverhältnisses",
                        emaw212.FoerderzielABHTyp.Item5ErfolgreicherVerlaufEinstiegsqualifizierung => "Erfolgreicher Verlauf der Einstiegsqualifizierung",
                        _ => reg.Massnahmeziele!.Ziel,
                    };
                }
                //Ausbildungsdaten
                if (AbhAnmeldung.abhdaten != null) {
                    // A blank occupation becomes "keine Angabe". A given training company is
                    // appended after an empty line, so the remarks read "Import über EMAW", an
                    // empty line, then "Ausbildungsbetrieb: " and the company name.
                    var Priletra = new BerufsdatenAusbildungen {Ausbildungsberuf = string.IsNullOrWhiteSpace(AbhAnmeldung.abhdaten.ausbildungsberuf)? "keine Angabe" : AbhAnmeldung.abhdaten.ausbildungsberuf, Bemerkungen = "Import über EMAW"};
                    if(!string.IsNullOrEmpty(AbhAnmeldung.abhdaten.ausbildungsbetrieb)) {
                        Priletra.Bemerkungen += System.Environment.NewLine + System.Environment.NewLine + "Ausbildungsbetrieb: " + AbhAnmeldung.abhdaten.ausbildungsbetrieb;
                    }
                    customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(Priletra);
                    // Maßnahmedaten is replaced by a new object, so values set earlier, for
                    // example by IntegrateAghZusagedaten212, are lost; the two yes/no fields are
                    // true only for J.
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten() {
                        AbhBerufspraktischeInhalte = AbhAnmeldung.abhdaten.berufspraktische_inhalte == emaw212.BooleanStringTyp.J,
                        AbhSozPädBetreuung = AbhAnmeldung.abhdaten.soz_paed_betreuung == emaw212.BooleanStringTyp.J,
                        AbhStundenFörderbereich = AbhAnmeldung.abhdaten.stunden_foerderbereich,
                        AbhStundenGesamt = AbhAnmeldung.abhdaten.stunden_gesamt,
                        AbhStundenLageVerteilung = AbhAnmeldung.abhdaten.stunden_lage_verteilung
                    };
                }
            } else if (anmeldung is emaw212.AnmeldungBAETyp BaeAnmeldung) {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.BaE);
                //Ansprechpartner
                if (BaeAnmeldung.ansprechpartnerba != null) {
                    IntegrateKontaktTyp212(reg, BaeAnmeldung.ansprechpartnerba);
                }
                // The requirement is set only when baedaten exists and foerderbedarf is non-empty.
                if (BaeAnmeldung.baedaten != null && !string.IsNullOrEmpty(BaeAnmeldung.baedaten.foerderbedarf)) {
                    reg.Massnahmeziele.Foerderbedarf = BaeAnmeldung.baedaten.foerderbedarf;
                }
                if (BaeAnmeldung.berufsbezeichnung != null)
                {
                    // DKZ is copied as it arrives, even when the occupation name falls back to
                    // "keine Angabe".
                    var Priletra = new BerufsdatenAusbildungen {Ausbildungsberuf = string.IsNullOrWhiteSpace(BaeAnmeldung.berufsbezeichnung.beruf) ? "keine Angabe" : BaeAnmeldung.berufsbezeichnung.beruf, DKZ = BaeAnmeldung.berufsbezeichnung.dkz, Bemerkungen = "Import über EMAW"};
                    customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(Priletra);
                }
            } else if (anmeldung is emaw212.AnmeldungBVBTyp BvbAnmeldung) {
                // REHA is chosen when RehaFall is true, which the kundendaten block above sets;
                // without kundendaten the flag keeps the participant's earlier value.
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, customer.Teilnehmer.Zusatzinfos.RehaFall == true ? DefinedTypes.REHA : DefinedTypes.BvB);
                //Ansprechpartner
                if (BvbAnmeldung.ansprechpartnerba != null) {
                    IntegrateKontaktTyp212(reg, BvbAnmeldung.ansprechpartnerba);
                }
                if (BvbAnmeldung.bvbdaten != null) {
                    if (!string.IsNullOrEmpty(BvbAnmeldung.bvbdaten.foerderbedarf)) {
                        reg.Massnahmeziele.Foerderbedarf = BvbAnmeldung.bvbdaten.foerderbedarf;
                        // KomplexerFoerderbedarf changes only when a requirement text is present
                        // and its Specified flag is set, and then it is true only for J.
                        if (BvbAnmeldung.bvbdaten.komplexerfoerderbedarfSpecified) {
                            reg.Massnahmeziele.KomplexerFoerderbedarf = BvbAnmeldung.bvbdaten.komplexerfoerderbedarf == emaw212.BooleanStringTyp.J;
                        }
                    }
                    // Without an active stage a new one is created. For example, if every stage
                    // has OhneStatus, a new Aktiv stage starts at reg.Zeitraum.Von with an open
                    // end and is linked to the order stage for the entry point.
                    if (!reg.Qualifizierungsstufen.Any(s => s.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv)) {
                        var Stufe = new TeilnahmeverlaufsStufen {
                            Status = (int)(Raldero.Types.Enums.Teilnahmestatus.Aktiv),
                            GeplanterZeitraum = new ZeitraumType(reg.Zeitraum.Von, null)
                        };
                        AuftraegeStufen aufstufe = null;
                        // The entry point UQ maps to the order stage with Kuerzel "ÜQ". First()
                        // throws when the order has no stage with the wanted Kuerzel.
                        switch (BvbAnmeldung.bvbdaten.massnahmeeinstieg) {
                            case emaw212.MassnahmeEinstiegTyp.EA:
                                aufstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                                break;
                            case emaw212.MassnahmeEinstiegTyp.GS:
                                aufstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                                break;
                            case emaw212.MassnahmeEinstiegTyp.UQ:
                                aufstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                                break;
                        }
                        // The new stage is added both to the order stage and to the registration,
                        // so it can be reached from either side.
                        aufstufe.TeilnahmeverlaufStufen.Add(Stufe);
                        reg.Qualifizierungsstufen.Add(Stufe);
                    } else {
                        // Index 0 is updated, and it need not be the active stage found above. Its
                        // planned start moves to reg.Zeitraum.Von even when the entry point
                        // matches no case; the stage link and GrundKeineStufe then stay as they
                        // were.
                        reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = reg.Zeitraum.Von;
                        switch (BvbAnmeldung.bvbdaten.massnahmeeinstieg) {
                            case emaw212.MassnahmeEinstiegTyp.EA:
                                reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                                break;
                            case emaw212.MassnahmeEinstiegTyp.GS:
                                reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                                break;
                            case emaw212.MassnahmeEinstiegTyp.UQ:
                                reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                                reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                                break;
                            default:
                                break;
                        }
                    }
                }
            } else if (anmeldung is emaw212.AnmeldungREHATyp RehaAnmeldung) {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.REHA);
                //Ansprechpartner
                if (RehaAnmeldung.ansprechpartnerba != null) {
                    IntegrateKontaktTyp212(reg, RehaAnmeldung.ansprechpartnerba);
                }
                if (RehaAnmeldung.rehadaten != null) {
                    // Unlike BaE and BvB there is no emptiness check, so an empty or missing value
                    // replaces an existing requirement.
                    reg.Massnahmeziele.Foerderbedarf = RehaAnmeldung.rehadaten.foerderbedarf;
                }
            } else if (anmeldung is emaw212.AnmeldungAMPTyp AmpAnmeldung) {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AMP);
                //Ansprechpartner
                if (AmpAnmeldung.ansprechpartnerba != null) {
                    // AMP carries nothing specific beyond the agency contact.
                    IntegrateKontaktTyp212(reg, AmpAnmeldung.ansprechpartnerba);
                }
            }
        }
        /// <summary>
        /// A null commitment changes nothing. In each pair of fields the one ending in neu wins
        /// when present, through its Specified flag or by being non-null, and the older field is
        /// the fallback.
        /// </summary>
        static void IntegrateAghZusagedaten212(Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, Priletra.emaw.Core.emaw212.AGHZusageTraegerTyp AghAnmeldedaten) {
            if (AghAnmeldedaten != null) {
                if (AghAnmeldedaten.foerderdauer != null) {
                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                    // As in the registration method, the first stage's planned period is set to
                    // the same dates as the funding period.
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                }
                // Existing Maßnahmedaten are kept and only the AGH fields are overwritten, unlike
                // the ABH branch, which replaces the whole object.
                reg.Maßnahmedaten ??= new TeilnehmerMaßnahmedaten();
                reg.Maßnahmedaten.AghZeitverteilung = AghAnmeldedaten.zeitverteilungneuSpecified ? (int)AghAnmeldedaten.zeitverteilungneu : (int)AghAnmeldedaten.zeitverteilung;
                // The hours pass through ToDecimal and become a double?; when both fields are null
                // the result is null, which clears hours from an earlier import.
                reg.Maßnahmedaten.AghWochenstunden = (double?)(AghAnmeldedaten.individuellewochenstundenneu ?? AghAnmeldedaten.individuellewochenstunden)?.ToDecimal();
                Arbeitszeiten Zeit;
                // Only the first working-time record is reused; any further records stay as they
                // are.
                if (reg.Arbeitszeiten.Count > 0) {
                    Zeit = reg.Arbeitszeiten.First();
                } else {
                    Zeit = new Arbeitszeiten();
                    reg.Arbeitszeiten.Add(Zeit);
                }

                Zeit.ArbeitszeitForm = AghAnmeldedaten.arbeitszeitformneuSpecified ? (int)AghAnmeldedaten.arbeitszeitformneu : (int)AghAnmeldedaten.arbeitszeitform;
                Zeit.Zeitverteilung = AghAnmeldedaten.zeitverteilungneuSpecified ? (int)AghAnmeldedaten.zeitverteilungneu : (int)AghAnmeldedaten.zeitverteilung;
                Zeit.Bemerkungen = "Import über EMAW";
                // Validity begins at the registration date stored in ed.Anmeldung and has no end.
                Zeit.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum, null);
                Zeit.HatRegelarbeitszeit = false;
                // One of the two regular-time objects must be present, because the result of ?? is
                // dereferenced directly; the weekday loop below has the same need for its day
                // list.
                Zeit.RegelmäßigeArbeitszeit = new ZeitraumType((AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitvon.ToDate(), (AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitbis.ToDate());

                // Collects every weekday number in the message so that stale days can be removed
                // afterwards.
                List<int> Tage = new List<int>();
                foreach (var Tag in AghAnmeldedaten.regelmaessigearbeitstageneu ?? AghAnmeldedaten.regelmaessigearbeitstage) {
                    // A weekday is added only if no day with that number exists yet, so existing
                    // days keep their earlier Zeit instead of the new regular time.
                    if (!Zeit.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag)) {
                        Zeit.Tage.Add(new ArbeitszeitenTage
                        {
                            Wochentag = (int)Tag,
                            IstAusnahme = false,
                            Zeit = Zeit.RegelmäßigeArbeitszeit
                        });
                    }
                    Tage.Add((int)Tag);
                }
                // Days whose weekday is missing from the message are removed, and days without a
                // weekday are kept. ToArray copies the selection so that removing does not change
                // the collection being enumerated. Example: existing days 1 and 3, message days 1
                // and 5; day 5 is added, day 3 is removed, and day 1 keeps its old time.
                foreach (ArbeitszeitenTage item in Zeit.Tage.Where(x => x.Wochentag.HasValue && !Tage.Contains(x.Wochentag.Value)).ToArray()) {
                    Zeit.Tage.Remove(item);
                }
            }
        }
    }
}
