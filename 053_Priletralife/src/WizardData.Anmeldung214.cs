/*
 * Copies the fields of an incoming AnmeldungTyp message onto an ImportTnClass customer and the
 * course record (Teilnahmeverlauf) that GetRegistrierung returns for it, and separately copies AGH
 * commitment data onto such a record. IntegrateEmawAnmeldung214 marks the event and customer as
 * registered, then writes shared fields such as funding period, goal, addresses, birth date,
 * qualifications, Rechtskreis and insurance number. After that it branches once on the concrete
 * message subtype for programme-specific data. The BVB branch reads RehaFall, which the shared
 * customer-data section sets earlier in the same call. IntegrateAghZusagedaten214 reads
 * ed.Anmeldung.Datum, so ed must already carry an Anmeldung, as the first method sets one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using DevExpress.Xpf.Dialogs;

using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw214;
using Priletra.Contracts;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.Setup.Helper;


namespace Priletra.life;

public partial class WizardData
{
    /// <summary>
    /// Aufträge is passed by ref into each GetRegistrierung call, so any order list change made
    /// there reaches the caller.
    /// </summary>
    private static void IntegrateEmawAnmeldung214(IEmawData emaw, AnmeldungTyp anmeldung, ImportTnClass customer, Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
    {
        NeuesEreignis.Status = 2;
        customer.Anmeldung = true;
        customer.AnmeldungAm = emaw.EreignisDatum;

        // Every later write in this method goes to this record, including the writes inside the
        // subtype branches below.
        var reg = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
        reg.Status = 0;
        reg.StatusSeit = emaw.EreignisDatum;

        // Takes the first EmawDaten entry, so the record must already hold at least one; an empty
        // list throws here.
        var ed = reg.EmawDaten[0];
        // The new entry carries the event's date and ID and is already flagged Erledigt.
        ed.Anmeldung = new()
        {
            Datum = NeuesEreignis.EreignisDatum,
            ID = NeuesEreignis.EreignisID,
            Erledigt = true
        };

        ed.BemerkungCoSach = anmeldung.bemerkungcosach;

        // Writes the same from/to dates to both the funding period and the planned period of the
        // first qualification stage, so Qualifizierungsstufen must not be empty when foerderdauer
        // is sent.
        if (anmeldung.foerderdauer != null)
        {
            reg.FoerderZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
            reg.FoerderZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
            reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
            reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
        }

        // An empty or null goal leaves the stored goal as it is; the ABH branch below may still
        // overwrite it.
        if (!string.IsNullOrEmpty(anmeldung.massnahmeziel))
        {
            reg.Massnahmeziele.Ziel = anmeldung.massnahmeziel;
        }

        #region Kundendaten
        if (anmeldung.kundendaten != null)
        {
            // A home address is built when either the postal part or the communication part is
            // present, so one may be null when passed on.
            if (anmeldung.kundendaten.adresse != null || anmeldung.kundendaten.kommunikation != null)
            {
                var wohnortAdresse = CreateAdresse(anmeldung.kundendaten.adresse, anmeldung.kundendaten.kommunikation, NeuesEreignis.EreignisDatum, true,
                    anmeldung.kundendaten.betreuer == BooleanStringTyp.N, "Wohnort", null);
                AddAdresse(customer!.Teilnehmer!.Adressen, wohnortAdresse);
                // The delivery extra is written to whichever address is last in the list once
                // AddAdresse has run.
                if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                {
                    var newAdresse = customer.Teilnehmer.Adressen.Last();
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                        newAdresse.Anschrift.Zustellzusatz = anmeldung.kundendaten.adressezusatz;
                }
            }

            // Any value other than N, including an unset one, marks the participant as a rehab
            // case; the BVB branch later uses this flag to pick BvBReha or BvB.
            customer.Teilnehmer!.Zusatzinfos!.RehaFall = anmeldung.kundendaten.allgemeinerteilnehmer != BooleanStringTyp.N;

            // The guardian address is added only when betreuer is @false. betreuerkontakt is
            // optional.
            if (anmeldung.kundendaten.betreuer == BooleanStringTyp.J && anmeldung.kundendaten.betreuerdaten != null)
            {
                // The contact is optional, so ?. hands a null kommunikation to CreateAdresse when
                // betreuerkontakt is missing.
                var customerAdresse = CreateAdresse(anmeldung.kundendaten.betreuerdaten.adresse, anmeldung.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true,
                    "Betreuer/Vormund", anmeldung.kundendaten.betreuerdaten.betreuerkontakt);
                AddAdresse(customer.Teilnehmer.Adressen, customerAdresse);
            }

            if (anmeldung.kundendaten.geburtsdatum != null)
            {
                // Any part that fails to parse, is 0 or is out of range (such as month 13) is
                // replaced by a default. For example, an empty year with month "5" and day "" gives
                // 1 May 2000.
                customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(anmeldung.kundendaten.geburtsdatum.jahr, anmeldung.kundendaten.geburtsdatum.monat, anmeldung.kundendaten.geburtsdatum.tag);
            }

            // Each non-empty field adds a new entry without checking what is already stored, so
            // importing the same message twice gives duplicate entries.
            if (anmeldung.kundendaten.qualifikation != null)
            {
                if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.berufsausbildung))
                {
                    var newBerufsausbildung = new BerufsdatenAusbildungen { Ausbildungsberuf = anmeldung.kundendaten.qualifikation.berufsausbildung, Bemerkungen = "Import über EMAW" };
                    customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(newBerufsausbildung);
                }

                if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.qualifikation))
                {
                    var newBerufsQual = new BerufsdatenQualifikationen { Bezeichnung = anmeldung.kundendaten.qualifikation.qualifikation, Bemerkungen = "Import über EMAW" };
                    customer.Teilnehmer.Berufsdaten.Qualifikationen.Add(newBerufsQual);
                }
                if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.schulabschluss))
                {
                    var newSchulabschluss = new SchuldatenAllgemein { Bezeichnung = "Allgemeiner Abschluss", Bemerkungen = "Import über EMAW" };
                    // Matches case-insensitively through ToLower on both sides and only among
                    // entries flagged IstIntern; the first match wins. With no match the entry is
                    // still added, only without a SchulabschlussID.
                    var schulab = Enumerations.Listings.Schulabschlüsse.Where(x => x.EmawBildungsabschluss != null && x.EmawBildungsabschluss.ToLower() == anmeldung.kundendaten.qualifikation.schulabschluss.ToLower() && x.IstIntern).FirstOrDefault();
                    if (schulab != null)
                    {
                        newSchulabschluss.SchulabschlussID = schulab.ID;
                    }

                    customer.Teilnehmer.Schuldaten.Allgemein.Add(newSchulabschluss);
                }
            }

            // The Specified flag tells whether the enum was sent at all; when it was, SGBII maps
            // to "SGB II" and every other value maps to "SGB III".
            if (anmeldung.kundendaten.rechtskreisSpecified)
            {
                customer.Teilnehmer.Zusatzinfos.Rechtskreis = anmeldung.kundendaten.rechtskreis == RechtskreisTyp.SGBII ? "SGB II" : "SGB III";
            }
            if (!string.IsNullOrEmpty(anmeldung.kundendaten.svnummer))
            {
                // The same number is stored in both SVNr and Rentenversicherungsnummer.
                customer.Teilnehmer.Infos.SVNr = anmeldung.kundendaten.svnummer;
                customer.Teilnehmer.Infos.Rentenversicherungsnummer = anmeldung.kundendaten.svnummer;
            }
        }
        #endregion

        // At most one branch runs, tested in the order written; a message of none of these types
        // gets only the shared handling above.
        if (anmeldung is AnmeldungABHTyp anmeldungABH)
        {
            // Asks GetRegistrierung again, this time passing DefinedTypes.abH as the extra
            // argument.
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.abH);
            if (anmeldungABH.ansprechpartnerba != null)
            {
                IntegrateKontaktTyp214(reg, anmeldungABH.ansprechpartnerba);
            }

            if (anmeldungABH.foerderzielABHSpecified)
            {
                // The enum's zero value clears the goal to an empty string, while a value outside
                // the five named goals keeps the goal currently stored.
                reg.Massnahmeziele.Ziel = anmeldungABH.foerderzielABH switch
                {
                    default(FoerderzielABHTyp) => string.Empty,
                    FoerderzielABHTyp.Item1IntegrationinAusbildung => "Integration in Ausbildung",
                    FoerderzielABHTyp.Item2VerbleibinAusbildung => "Verbleib in Ausbildung",
                    FoerderzielABHTyp.Item3WiederaufnahmederAusbildung => "Wiederaufnahme der Ausbildung",
                    FoerderzielABHTyp.Item4FestigungdesArbeitsverhältnisses => "Festigung des Arbeitsverhältnisses",
                    FoerderzielABHTyp.Item5ErfolgreicherVerlaufEinstiegsqualifizierung => "Erfolgreicher Verlauf der Einstiegsqualifizierung",
                    _ => reg.Massnahmeziele.Ziel,
                };
            }

            if (anmeldungABH.abhdaten is ABHDatenTyp abhdaten)
            {
                // A blank or whitespace-only profession is saved as "keine Angabe" so the training
                // entry is never left without a profession.
                var newBerufsquali = new BerufsdatenAusbildungen { Ausbildungsberuf = string.IsNullOrWhiteSpace(abhdaten.ausbildungsberuf) ? "keine Angabe" : abhdaten.ausbildungsberuf, Bemerkungen = "Import über EMAW" };
                if (!string.IsNullOrEmpty(abhdaten.ausbildungsbetrieb))
                {
                    // A company name goes after a blank line below the import note, giving two
                    // paragraphs in Bemerkungen.
                    newBerufsquali.Bemerkungen += Environment.NewLine + Environment.NewLine + $"Ausbildungsbetrieb: {abhdaten.ausbildungsbetrieb}";
                }

                customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(newBerufsquali);

                // Replaces Maßnahmedaten with a fresh object, so values stored there before are
                // lost; each flag is true only for J.
                reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten
                {
                    AbhBerufspraktischeInhalte = abhdaten.berufspraktische_inhalte == BooleanStringTyp.J,
                    AbhSozPädBetreuung = abhdaten.soz_paed_betreuung == BooleanStringTyp.J,
                    AbhStundenFörderbereich = abhdaten.stunden_foerderbereich,
                    AbhStundenGesamt = abhdaten.stunden_gesamt,
                    AbhStundenLageVerteilung = abhdaten.stunden_lage_verteilung
                };
            }
        }
        else if (anmeldung is AnmeldungBAETyp anmeldungBAE)
        {
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.BaE);
            if (anmeldungBAE.ansprechpartnerba != null)
            {
                IntegrateKontaktTyp214(reg, anmeldungBAE.ansprechpartnerba);
            }

            if (anmeldungBAE.baedaten != null)
            {
                if (!string.IsNullOrEmpty(anmeldungBAE.baedaten.foerderbedarf))
                {
                    // An empty or null need leaves the stored Foerderbedarf as it is.
                    reg.Massnahmeziele.Foerderbedarf = anmeldungBAE.baedaten.foerderbedarf;
                }
            }

            if (anmeldungBAE.berufsbezeichnung is BerufsbezeichnungTyp berufsbezeichnung)
            {
                // Same blank-profession rule as in the ABH branch, with the DKZ from the message
                // kept as well.
                var newBerufsquali = new BerufsdatenAusbildungen { Ausbildungsberuf = string.IsNullOrWhiteSpace(berufsbezeichnung.beruf) ? "keine Angabe" : berufsbezeichnung.beruf, DKZ = berufsbezeichnung.dkz, Bemerkungen = "Import über EMAW" };
                customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(newBerufsquali);
            }
        }
        else if (anmeldung is AnmeldungBVBTyp anmeldungBVB)
        {
            // Uses the RehaFall value set above, or the stored one when kundendaten was missing,
            // to choose between BvBReha and BvB.
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, customer.Teilnehmer.Zusatzinfos.RehaFall == true ? DefinedTypes.BvBReha : DefinedTypes.BvB);
            if (anmeldungBVB.ansprechpartnerba != null)
            {
                IntegrateKontaktTyp214(reg, anmeldungBVB.ansprechpartnerba);
            }

            if (anmeldungBVB.bvbdaten is BVBDatenTyp bvbdaten)
            {
                if (!string.IsNullOrEmpty(bvbdaten.foerderbedarf))
                {
                    reg.Massnahmeziele.Foerderbedarf = bvbdaten.foerderbedarf;

                    // The complex-need flag is read only when a need text is present, and only
                    // when it was actually sent.
                    if (bvbdaten.komplexerfoerderbedarfSpecified)
                    {
                        reg.Massnahmeziele.KomplexerFoerderbedarf = bvbdaten.komplexerfoerderbedarf == BooleanStringTyp.J;
                    }
                }

                // When no stage has Status 0, a new one is created with an open end. It starts at
                // reg.Zeitraum.Von and is linked both to the order stage for the entry point and
                // to the record.
                if (!reg.Qualifizierungsstufen.Any(s => s.Status == 0))
                {
                    var ts = new TeilnahmeverlaufsStufen { Status = 0, GeplanterZeitraum = new ZeitraumType(reg.Zeitraum.Von, null) };
                    AuftraegeStufen aufträgeStufen = null!;
                    switch (bvbdaten.massnahmeeinstieg)
                    {
                        case MassnahmeEinstiegTyp.EA:
                            // First throws when the order has no stage with this Kuerzel, so the
                            // order's stages must include the one for each entry point sent.
                            aufträgeStufen = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                            break;
                        case MassnahmeEinstiegTyp.GS:
                            aufträgeStufen = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                            break;
                        case MassnahmeEinstiegTyp.UQ:
                            // The UQ entry point maps to the stage whose Kuerzel is written "ÜQ".
                            aufträgeStufen = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                            break;
                        default:
                            break;
                    }
                    aufträgeStufen.TeilnahmeverlaufStufen.Add(ts);
                    reg.Qualifizierungsstufen.Add(ts);
                }
                else
                {
                    // Updates the first stage in the list, which need not be the stage with Status
                    // 0 found above. Its planned start follows the record's period.
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = reg.Zeitraum.Von;
                    switch (bvbdaten.massnahmeeinstieg)
                    {
                        case MassnahmeEinstiegTyp.EA:
                            // Setting an order stage clears GrundKeineStufe, so the stage no
                            // longer carries a reason for having none.
                            reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                            reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                            break;
                        case MassnahmeEinstiegTyp.GS:
                            reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                            reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                            break;
                        case MassnahmeEinstiegTyp.UQ:
                            reg.Qualifizierungsstufen[0].GrundKeineStufe = null;
                            reg.Qualifizierungsstufen[0].Auftragsstufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        else if (anmeldung is AnmeldungREHATyp anmeldungREHA)
        {
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.REHA);
            if (anmeldungREHA.ansprechpartnerba != null)
            {
                IntegrateKontaktTyp214(reg, anmeldungREHA.ansprechpartnerba);
            }

            if (anmeldungREHA.rehadaten != null)
            {
                // Unlike the BAE and BVB branches, the need is copied even when it is null or
                // empty, so it can clear a stored value.
                reg.Massnahmeziele.Foerderbedarf = anmeldungREHA.rehadaten.foerderbedarf;
            }
        }
        else if (anmeldung is AnmeldungAMPTyp anmeldungAMP)
        {
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AMP);
            if (anmeldungAMP.ansprechpartnerba != null)
            {
                IntegrateKontaktTyp214(reg, anmeldungAMP.ansprechpartnerba);
            }
        }
    }

    /// <summary>
    /// A null AghAnmeldedaten changes nothing. Where a field comes in both a plain and a neu form,
    /// the neu form wins: enums are chosen by their Specified flag and object fields by ??.
    /// </summary>
    private static void IntegrateAghZusagedaten214(Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, AGHZusageTraegerTyp AghAnmeldedaten)
    {
        if (AghAnmeldedaten != null)
        {
            if (AghAnmeldedaten.foerderdauer != null)
            {
                reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                // As in the registration method, this needs at least one entry in
                // Qualifizierungsstufen.
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
            }

            // Creates Maßnahmedaten only when it is missing, so fields set earlier, such as the
            // ABH values, stay in place.
            if (reg.Maßnahmedaten is null)
            {
                reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten();
            }

            // For example, zeitverteilungneuSpecified false with zeitverteilung set takes the old
            // value; the enum is stored as its int.
            reg.Maßnahmedaten.AghZeitverteilung = AghAnmeldedaten.zeitverteilungneuSpecified ? (int)AghAnmeldedaten.zeitverteilungneu : (int)AghAnmeldedaten.zeitverteilung;
            // Falls back to the old hours when the new ones are null; when both are null the
            // stored hours become null rather than zero.
            reg.Maßnahmedaten.AghWochenstunden = (double?)(AghAnmeldedaten.individuellewochenstundenneu ?? AghAnmeldedaten.individuellewochenstunden)?.ToDecimal();
            Arbeitszeiten arbeitszeit;
            // Reuses the first working-time entry so that repeated imports update one entry
            // instead of adding more; any further entries are left alone.
            if (reg.Arbeitszeiten.Count > 0)
            {
                arbeitszeit = reg.Arbeitszeiten.First();
            }
            else
            {
                arbeitszeit = new Arbeitszeiten();
                reg.Arbeitszeiten.Add(arbeitszeit);
            }

            arbeitszeit.ArbeitszeitForm = AghAnmeldedaten.arbeitszeitformneuSpecified ? (int)AghAnmeldedaten.arbeitszeitformneu : (int)AghAnmeldedaten.arbeitszeitform;
            arbeitszeit.Zeitverteilung = AghAnmeldedaten.zeitverteilungneuSpecified ? (int)AghAnmeldedaten.zeitverteilungneu : (int)AghAnmeldedaten.zeitverteilung;
            arbeitszeit.Bemerkungen = "Import über EMAW";
            // Validity starts at the registration date in ed.Anmeldung and stays open-ended.
            arbeitszeit.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum, null);
            arbeitszeit.HatRegelarbeitszeit = false;
            // At least one of the two regular-time objects must be present, or the member access
            // throws.
            arbeitszeit.RegelmäßigeArbeitszeit = new ZeitraumType((AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitvon.ToDate(),
                                                                  (AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitbis.ToDate());
            // Collects the weekday numbers from the message so that days no longer listed can be
            // removed afterwards.
            var Tage = new List<int>();
            // The day list also follows the neu-over-old rule, and at least one of the two lists
            // must be non-null.
            foreach (var Tag in AghAnmeldedaten.regelmaessigearbeitstageneu ?? AghAnmeldedaten.regelmaessigearbeitstage)
            {
                // Only days not yet stored are added; a day that already exists keeps its old Zeit
                // and is not updated to the new regular time.
                if (!arbeitszeit.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag))
                {
                    arbeitszeit.Tage.Add(new ArbeitszeitenTage
                    {
                        Wochentag = (int)Tag,
                        IstAusnahme = false,
                        Zeit = arbeitszeit.RegelmäßigeArbeitszeit
                    });
                }
                Tage.Add((int)Tag);
            }


            // Days whose number is missing from the message are removed, while entries without a
            // Wochentag stay. For example, stored days 1, 2, 3 with message days 2, 4 end as 2
            // (unchanged) and 4 (new).
            var removeDays = arbeitszeit.Tage.Where(x => x.Wochentag.HasValue && !Tage.Contains(x.Wochentag.Value)).ToArray();
            // ToArray above takes a snapshot first, so removing from arbitszeit.Tage does not
            // disturb the query being enumerated.
            foreach (var item in removeDays)
            {
                arbeitszeit.Tage.Remove(item);
            }
        }

    }
}
