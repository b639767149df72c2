/*
 * Imports an EMAW registration (Anmeldung) into a participant's records and fills in AGH
 * commitment data on that registration. IntegrateEmawAnmeldung215 first marks the incoming event
 * as done and activates the registration found by GetRegistrierung. It then copies the common
 * customer data, such as address, guardian, birth date, qualifications, legal area and SV number.
 * Finally it applies the fields of whichever subtype the message has: abH, BaE, BvB, REHA or AMP.
 * IntegrateAghZusagedaten215 reads ed.Anmeldung.Datum, so it needs the EMAW data record whose
 * Anmeldung the first method sets.
 */
#region Using

using System;
using EreignisStatus = Raldero.Types.Enums.EreignisStatus;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Grid;
using Priletra.ai.Lebenslauf;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw215;
using Priletra.life.Components;
using Priletra.life.Components.MessageBox;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Extensions;
using Priletra.life.Infrastructure;
using Priletra.life.Types;
using Priletra.life.Types.AddressTypes;
using Priletra.life.ViewModels.AdressViewModel;
using Priletra.life.ViewModels.WindowViewModel;

#endregion

// ReSharper disable once CheckNamespace
namespace Priletra.life
{
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Changes the event, the customer and the registration in place and returns nothing;
        /// Aufträge is passed by ref to every GetRegistrierung call. Common data is applied before
        /// the subtype branch because the BvB branch reads RehaFall, which is set in the common
        /// part.
        /// </summary>
        private static void IntegrateEmawAnmeldung215(emawUi.IEmawData emaw, AnmeldungTyp anmeldung, ImportTnClass customer, Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            // The event is recorded as carried out and the customer as registered on the EMAW
            // event date, before any data is copied.
            NeuesEreignis.Status = (byte) EreignisStatus.Durchgeführt;
            customer.Anmeldung = true;
            customer.AnmeldungAm = emaw.EreignisDatum;

            // The registration from this first lookup is the one all later writes in this method
            // go to, including those inside the subtype branches.
            var reg = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            reg.Status = (byte) Raldero.Types.Enums.Teilnahmestatus.Aktiv;
            reg.StatusSeit = emaw.EreignisDatum;

            // Needs at least one EMAW data entry on the registration; the Anmeldung event written
            // here copies date and ID from NeuesEreignis and is already marked done.
            var ed = reg.EmawDaten[0];
            ed.Anmeldung = new Ereignis
            {
                Datum = NeuesEreignis.EreignisDatum,
                ID = NeuesEreignis.EreignisID,
                Erledigt = true
            };
            ed.BemerkungCoSach = anmeldung.bemerkungcosach;
            // The same from/to dates go to both the funding period and the planned period of the
            // first qualification stage, so the registration must already have a stage at index 0.
            if (anmeldung.foerderdauer != null)
            {
                reg.FoerderZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
                reg.FoerderZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();

                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
            }
            // An empty or null goal keeps the existing Ziel; the abH branch further down may
            // overwrite this value again.
            if (!string.IsNullOrEmpty(anmeldung.massnahmeziel))
            {
                reg.Massnahmeziele.Ziel = anmeldung.massnahmeziel;
            }
            if (anmeldung.kundendaten != null)
            {
                // A new address is added when either the address or the communication data is
                // present, so communication data alone still yields an address entry.
                if (anmeldung.kundendaten.adresse != null || anmeldung.kundendaten.kommunikation != null)
                {
                    AddAdresse(customer.Teilnehmer.Adressen,
                        CreateAdresse(anmeldung.kundendaten.adresse, anmeldung.kundendaten.kommunikation, NeuesEreignis.EreignisDatum, true, anmeldung.kundendaten.betreuer == BooleanStringTyp.N, "Wohnort", null));
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                    {
                        // The delivery note goes to the last entry of Adressen, which relies on
                        // AddAdresse having left the new address at the end of the list.
                        var addr = customer.Teilnehmer.Adressen.Last();
                        if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz))
                        {
                            addr.Anschrift.Zustellzusatz = anmeldung.kundendaten.adressezusatz;
                        }
                    }
                }

                // Any value other than N, including J, sets RehaFall to true; this value later
                // chooses between BvBReha and BvB.
                customer.Teilnehmer.Zusatzinfos.RehaFall = anmeldung.kundendaten.allgemeinerteilnehmer != BooleanStringTyp.N;

                // In this method BooleanStringTyp.J is read as "yes" for guardian flags and
                // the ABH/BVB booleans, and the guardian gets its own, non-primary address entry.
                if (anmeldung.kundendaten.betreuer == BooleanStringTyp.J && anmeldung.kundendaten.betreuerdaten != null)
                {
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(anmeldung.kundendaten.betreuerdaten.adresse, anmeldung.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund", anmeldung.kundendaten.betreuerdaten.betreuerkontakt));
                }

                if (anmeldung.kundendaten.geburtsdatum != null)
                {
                    // Each date part that fails to parse falls back on its own: year to 2000,
                    // month and day to 1. For example, jahr "1990", monat "x", tag "15" gives
                    // 15.01.1990. Parts that parse but are out of range, such as monat "13" or
                    // tag "0", fall back the same way.
                    customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(anmeldung.kundendaten.geburtsdatum.jahr, anmeldung.kundendaten.geburtsdatum.monat, anmeldung.kundendaten.geburtsdatum.tag);
                }

                // Each of the three qualification fields adds its own entry only when non-empty,
                // and every imported entry is tagged with the same import remark.
                if (anmeldung.kundendaten.qualifikation != null)
                {
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.berufsausbildung))
                    {
                        var b = new BerufsdatenAusbildungen
                        {
                            Ausbildungsberuf = anmeldung.kundendaten.qualifikation.berufsausbildung,
                            Bemerkungen = "Import über EMAW"
                        };
                        customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(b);
                    }
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.qualifikation))
                    {
                        var b = new BerufsdatenQualifikationen
                        {
                            Bezeichnung = anmeldung.kundendaten.qualifikation.qualifikation,
                            Bemerkungen = "Import über EMAW"
                        };
                        customer.Teilnehmer.Berufsdaten.Qualifikationen.Add(b);
                    }
                    if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.schulabschluss))
                    {
                        var s = new SchuldatenAllgemein
                        {
                            Bezeichnung = "Allgemeiner Abschluss",
                            Bemerkungen = "Import über EMAW"
                        };
                        // Matches the school leaving certificate case-insensitively against
                        // EmawBildungsabschluss, and only against internal entries; for example
                        // "HAUPTSCHULE" matches "Hauptschule". With no match the entry is still
                        // added, just without a SchulabschlussID.
                        var bil = Schulabschlüsse.Where(x => x.EmawBildungsabschluss != null
                                                             && x.EmawBildungsabschluss.ToLower() == anmeldung.kundendaten.qualifikation.schulabschluss.ToLower()
                                                             && x.IstIntern).FirstOrDefault();
                        if (bil != null)
                        {
                            s.SchulabschlussID = bil.ID;
                        }
                        customer.Teilnehmer.Schuldaten.Allgemein.Add(s);
                    }
                }

                // Only an explicitly specified legal area is copied; SGBII gives "SGB II" and
                // every other value gives "SGB III".
                if (anmeldung.kundendaten.rechtskreisSpecified)
                {
                    customer.Teilnehmer.Zusatzinfos.Rechtskreis = (anmeldung.kundendaten.rechtskreis == RechtskreisTyp.SGBII ? "SGB II" : "SGB III");
                }

                if (!string.IsNullOrEmpty(anmeldung.kundendaten.svnummer))
                {
                    // The one SV number is stored both as social insurance and as pension
                    // insurance number.
                    customer.Teilnehmer.Infos.SVNr = anmeldung.kundendaten.svnummer;
                    customer.Teilnehmer.Infos.Rentenversicherungsnummer = anmeldung.kundendaten.svnummer;
                }
            }
            // The type checks form a chain, so at most one subtype branch runs; a plain
            // AnmeldungTyp gets only the common data above.
            if (anmeldung is AnmeldungABHTyp abh)
            {
                // Looks up the registration with the abH measure type; the fields below are
                // written to reg from the first lookup.
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.abH);

                if (abh.ansprechpartnerba != null)
                {
                    IntegrateKontaktTyp215(reg, abh.ansprechpartnerba);
                }
                if (abh.foerderzielABHSpecified)
                {
                    // Item maps to an empty goal and any unlisted value keeps the current Ziel. A
                    // specified abH goal therefore replaces the massnahmeziel set earlier.
                    reg.Massnahmeziele.Ziel = abh.foerderzielABH switch
                    {
                        FoerderzielABHTyp.Item => string.Empty,
                        FoerderzielABHTyp.Item1IntegrationinAusbildung => "Integration in Ausbildung",
                        FoerderzielABHTyp.Item2VerbleibinAusbildung => "Verbleib in Ausbildung",
                        FoerderzielABHTyp.Item3WiederaufnahmederAusbildung => "Wiederaufnahme der Ausbildung",
                        FoerderzielABHTyp.Item4FestigungdesArbeitsverhältnisses => "Festigung des Arbeitsverhältnisses",
                        FoerderzielABHTyp.Item5ErfolgreicherVerlaufEinstiegsqualifizierung => "Erfolgreicher Verlauf der Einstiegsqualifizierung",
                        _ => reg.Massnahmeziele.Ziel
                    };
                }
                if (abh.abhdaten != null)
                {
                    // A missing or blank occupation becomes "keine Angabe" so the training entry
                    // is still created.
                    var ab = new BerufsdatenAusbildungen
                    {
                        Ausbildungsberuf = string.IsNullOrWhiteSpace(abh.abhdaten.ausbildungsberuf)
                            ? "keine Angabe"
                            : abh.abhdaten.ausbildungsberuf,
                        Bemerkungen = "Import über EMAW"
                    };
                    if (!string.IsNullOrEmpty(abh.abhdaten.ausbildungsbetrieb))
                    {
                        // The training company is appended to the remark after a blank line, for
                        // example "Import über EMAW", empty line, "Ausbildungsbetrieb: Muster
                        // GmbH".
                        ab.Bemerkungen += Environment.NewLine + Environment.NewLine + "Ausbildungsbetrieb: " + abh.abhdaten.ausbildungsbetrieb;
                    }
                    customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(ab);

                    // Replaces any existing measure data with a new object; the two flags are true
                    // only for J, and the hour fields are copied as they are.
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten
                    {
                        AbhBerufspraktischeInhalte = abh.abhdaten.berufspraktische_inhalte == BooleanStringTyp.J,
                        AbhSozPädBetreuung = abh.abhdaten.soz_paed_betreuung == BooleanStringTyp.J,
                        AbhStundenFörderbereich = abh.abhdaten.stunden_foerderbereich,
                        AbhStundenGesamt = abh.abhdaten.stunden_gesamt,
                        AbhStundenLageVerteilung = abh.abhdaten.stunden_lage_verteilung,
                    };
                }
            }
            else
            {
                if (anmeldung is AnmeldungBAETyp bae)
                {
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.BaE);

                    if (bae.ansprechpartnerba != null)
                    {
                        IntegrateKontaktTyp215(reg, bae.ansprechpartnerba);
                    }
                    // An empty Förderbedarf keeps the existing value.
                    if (bae.baedaten != null && !string.IsNullOrEmpty(bae.baedaten.foerderbedarf))
                    {
                        reg.Massnahmeziele.Foerderbedarf = bae.baedaten.foerderbedarf;
                    }
                    if (bae.berufsbezeichnung != null)
                    {
                        // DKZ is copied as given, while a blank occupation falls back to "keine
                        // Angabe".
                        var ab = new BerufsdatenAusbildungen
                        {
                            Ausbildungsberuf = string.IsNullOrWhiteSpace(bae.berufsbezeichnung.beruf)
                                ? "keine Angabe"
                                : bae.berufsbezeichnung.beruf,
                            DKZ = bae.berufsbezeichnung.dkz,
                            Bemerkungen = "Import über EMAW"
                        };
                        customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(ab);
                    }
                }
                else
                {
                    if (anmeldung is AnmeldungBVBTyp bvb)
                    {
                        // RehaFall, set from allgemeinerteilnehmer above, picks the type: true
                        // gives BvBReha, false or null gives BvB.
                        customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge,
                            customer.Teilnehmer.Zusatzinfos.RehaFall == true ? DefinedTypes.BvBReha : DefinedTypes.BvB);

                        if (bvb.ansprechpartnerba != null)
                        {
                            IntegrateKontaktTyp215(reg, bvb.ansprechpartnerba);
                        }
                        if (bvb.bvbdaten != null)
                        {
                            if (!string.IsNullOrEmpty(bvb.bvbdaten.foerderbedarf))
                            {
                                reg.Massnahmeziele.Foerderbedarf = bvb.bvbdaten.foerderbedarf;
                                // The complex-need flag is only read when a Förderbedarf was
                                // supplied and the flag was specified; J gives true, anything else
                                // false.
                                if (bvb.bvbdaten.komplexerfoerderbedarfSpecified)
                                {
                                    reg.Massnahmeziele.KomplexerFoerderbedarf = bvb.bvbdaten.komplexerfoerderbedarf == BooleanStringTyp.J;
                                }
                            }

                            // Without a planned stage, one is created that starts at the
                            // registration start and is open-ended. It is attached both to the
                            // matching order stage and to the registration's stage list.
                            if (!reg.Qualifizierungsstufen.Any(s => s.Status == (byte) Raldero.Types.Enums.Teilnahmestatus.Geplant))
                            {
                                var st = new TeilnahmeverlaufsStufen
                                {
                                    Status = (byte) Raldero.Types.Enums.Teilnahmestatus.Geplant,
                                    GeplanterZeitraum = new ZeitraumType(reg.Zeitraum.Von, null)
                                };
                                AuftraegeStufen stufe = null;
                                // The entry point chooses the order stage by its Kuerzel, UQ being
                                // looked up as "ÜQ". First throws if the order has no stage with
                                // that Kuerzel.
                                switch (bvb.bvbdaten.massnahmeeinstieg)
                                {
                                    case MassnahmeEinstiegTyp.EA:
                                        stufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
                                        break;
                                    case MassnahmeEinstiegTyp.GS:
                                        stufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
                                        break;
                                    case MassnahmeEinstiegTyp.UQ:
                                        stufe = reg.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
                                        break;
                                }

                                stufe.TeilnahmeverlaufStufen.Add(st);
                                reg.Qualifizierungsstufen.Add(st);
                            }
                            else
                            {
                                // With a planned stage already present, the first stage is moved
                                // to the registration start instead. Its order stage is only
                                // reassigned when an entry point was specified.
                                reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = reg.Zeitraum.Von;
                                if (bvb.bvbdaten.massnahmeeinstiegSpecified)
                                {
                                    switch (bvb.bvbdaten.massnahmeeinstieg)
                                    {
                                        case MassnahmeEinstiegTyp.EA:
                                            // Choosing an order stage clears GrundKeineStufe, so
                                            // the stage no longer carries a reason for having no
                                            // stage.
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
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (anmeldung is AnmeldungREHATyp reha)
                        {
                            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.REHA);

                            if (reha.ansprechpartnerba != null)
                            {
                                IntegrateKontaktTyp215(reg, reha.ansprechpartnerba);
                            }
                            if (reha.rehadaten != null)
                            {
                                // Unlike the BaE and BvB branches, Förderbedarf is copied without
                                // an emptiness check, so an empty value replaces the existing one.
                                reg.Massnahmeziele.Foerderbedarf = reha.rehadaten.foerderbedarf;
                            }
                        }
                        else
                        {
                            // AMP registrations only get the BA contact; no further measure data
                            // is read.
                            if (anmeldung is AnmeldungAMPTyp amp)
                            {
                                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AMP);

                                if (amp.ansprechpartnerba != null)
                                {
                                    IntegrateKontaktTyp215(reg, amp.ansprechpartnerba);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when AghAnmeldedaten is null. Throughout, each "neu" field wins over its
        /// older counterpart when it is specified or non-null. ed.Anmeldung must be set, because
        /// its date starts the working-time validity.
        /// </summary>
        private static void IntegrateAghZusagedaten215(Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, AGHZusageTraegerTyp AghAnmeldedaten)
        {
            if (AghAnmeldedaten != null)
            {
                if (AghAnmeldedaten.foerderdauer != null)
                {
                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();

                    // As in the registration import, the funding dates are also written to the
                    // planned period of stage 0, which must exist.
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                }

                // Existing measure data is kept and only the AGH fields are overwritten; a new
                // object is created only when none exists.
                reg.Maßnahmedaten ??= new TeilnehmerMaßnahmedaten();
                reg.Maßnahmedaten.AghZeitverteilung = (int?) (AghAnmeldedaten.zeitverteilungneuSpecified ? AghAnmeldedaten.zeitverteilungneu : AghAnmeldedaten.zeitverteilung);
                // The new weekly hours take precedence over the old ones and are converted to
                // decimal and then double. If both are null the result is null.
                reg.Maßnahmedaten.AghWochenstunden = (double?) ((AghAnmeldedaten.individuellewochenstundenneu ?? AghAnmeldedaten.individuellewochenstunden)?.ToDecimal());

                Arbeitszeiten a;
                // Only the first working-time entry is updated, or one is created, so repeated
                // imports do not stack further entries.
                if (reg.Arbeitszeiten.Count > 0)
                {
                    a = reg.Arbeitszeiten.First();
                }
                else
                {
                    a = new Arbeitszeiten();
                    reg.Arbeitszeiten.Add(a);
                }
                a.ArbeitszeitForm = (int) (AghAnmeldedaten.arbeitszeitformneuSpecified ? AghAnmeldedaten.arbeitszeitformneu : AghAnmeldedaten.arbeitszeitform);
                a.Zeitverteilung = (int) (AghAnmeldedaten.zeitverteilungneuSpecified ? AghAnmeldedaten.zeitverteilungneu : AghAnmeldedaten.zeitverteilung);
                a.Bemerkungen = "Import über EMAW";
                // Validity starts at the registration date and stays open-ended; the regular
                // working time takes its from/to from the new value when present, else from the
                // old.
                a.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum, null);
                a.HatRegelarbeitszeit = false;
                a.RegelmäßigeArbeitszeit = new ZeitraumType(
                    (AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitvon.ToDate(),
                    (AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitbis.ToDate());
                var Tage = new List<int>();
                // Adds each listed weekday that is not yet present, using the regular working
                // time, and records every listed day. Days already present keep their existing
                // Zeit.
                foreach (var Tag in AghAnmeldedaten.regelmaessigearbeitstageneu ?? AghAnmeldedaten.regelmaessigearbeitstage)
                {
                    if (!a.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int) Tag))
                    {
                        a.Tage.Add(new ArbeitszeitenTage
                        {
                            Wochentag = (int) Tag,
                            IstAusnahme = false,
                            Zeit = a.RegelmäßigeArbeitszeit
                        });
                    }
                    Tage.Add((int) Tag);
                }
                // Removes weekdays that are no longer listed; days without a Wochentag are kept.
                // For example, existing Mon and Wed with new Mon and Fri leaves Mon and Fri.
                // ToArray takes a snapshot so the loop does not remove from the collection it is
                // iterating over.
                foreach (var TagZuLöschen in a.Tage
                    .Where(x => x.Wochentag.HasValue && !Tage.Contains(x.Wochentag.Value))
                    .ToArray())
                {
                    a.Tage.Remove(TagZuLöschen);
                }
            }
        }
    }
}
