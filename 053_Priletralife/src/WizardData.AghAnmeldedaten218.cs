/*
 * Maps emaw registration data onto a participant (Teilnehmer) and its enrolment history
 * (Teilnahmeverlauf) by changing the passed objects in place. IntegrateAghAnmeldedaten218 copies
 * the funding period, the stage periods, addresses, the contact person, the birth date, the last
 * job, measure data, working times and the place of work, then saves the participant.
 * CreateAdresse turns emaw address and communication parts into a PersonenAdressen record, which
 * both integrate methods pass to AddAdresse. IntegrateKundeKontaktDatenTyp218 handles customer
 * contact data: addresses, rehab and boarding flags, the funding period and waiting-list status.
 */
using Priletra.emaw.Core.emaw218;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life
{
    public partial class WizardData
    {

        /// <summary>
        /// Does nothing when AghAnmeldedaten is null. zusage marks an acceptance and controls
        /// whether the real stage period gets filled. Only the participant is saved at the end;
        /// changes to reg and ed are left for the caller to persist.
        /// </summary>
        private static void IntegrateAghAnmeldedaten218(ImportTnClass Customer, Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, DateTime EreignisDatum, emaw.Core.emaw218.AnmeldedatenAGHTyp AghAnmeldedaten, bool zusage)
        {
            //Wenn es die AG-Hilfe war, dann Felder aus der AG-Azeige eintragen  
            if (AghAnmeldedaten != null)
            {

                if (AghAnmeldedaten.foerderdauer != null)
                {

                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate(); ;
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();


                    // The planned period of the first qualification stage copies the funding
                    // period, so Qualifizierungsstufen must already hold at least one entry.
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate(); ;
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();


                }

                //Wenn zugesagt wird, dann den aktuellen qstufenzeitraum  mit dem geplanten Zeitraum belegen, sofern der reale nicht schon gesetzt ist
                if (zusage)
                {
                    // An existing real start is kept. Otherwise the planned start is used, or
                    // EreignisDatum if there is no planned start.
                    if (reg.Qualifizierungsstufen[0].RealerZeitraum.Von is not DateTime)
                        reg.Qualifizierungsstufen[0].RealerZeitraum.Von = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von ?? EreignisDatum;
                    // The real end is filled only when the planned end already lies before today,
                    // so a stage whose planned end is yesterday is closed and one ending next
                    // month stays open.
                    if (reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis is DateTime && reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis < DateTime.Today)
                    {
                        reg.Qualifizierungsstufen[0].RealerZeitraum.Bis = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis;
                    }
                }

                // Everything below, including both team contacts, is skipped when kundendaten is
                // null.
                if (AghAnmeldedaten.kundendaten != null)
                {

                    if (AghAnmeldedaten?.kundendaten?.adresse != null)
                    {
                        // The home address becomes the main address. It is the correspondence
                        // address only when no guardian data exist, because in that case the
                        // guardian entry below takes that role.
                        AddAdresse(Customer.Teilnehmer.Adressen,
                            CreateAdresse(AghAnmeldedaten.kundendaten.adresse, null, EreignisDatum, true, AghAnmeldedaten.kundendaten.betreuerdaten == null, "Wohnort", null));
                    }
                    if (AghAnmeldedaten?.kundendaten?.betreuerdaten != null)
                    {
                        AddAdresse(Customer.Teilnehmer.Adressen,

                            CreateAdresse(AghAnmeldedaten.kundendaten.betreuerdaten.adresse, AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, "Betreuer/Vormund", AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt));
                    }

                    if (AghAnmeldedaten.kontaktagtraegerteam != null)
                    {
                        // Only Frau and Herr map to a salutation text; any other value gives an
                        // empty string.
                        ed.ApAnrede = ((KontaktTyp)AghAnmeldedaten.kontaktagtraegerteam).anrede == AnredeTyp.Frau ? "Frau" : ((KontaktTyp)AghAnmeldedaten.kontaktagtraegerteam).anrede == AnredeTyp.Herr ? "Herr" : "";
                        if (((KontaktTyp)AghAnmeldedaten.kontaktagtraegerteam).kommunikation != null)
                        {
                            ed.ApTelefon = ((KontaktTyp)AghAnmeldedaten.kontaktagtraegerteam).kommunikation.telefon;
                            ed.ApEMail = ((KontaktTyp)AghAnmeldedaten.kontaktagtraegerteam).kommunikation.email;
                        }
                        // Trim removes the joining space when a part is missing: vorname null and
                        // name "Meier" give " Meier", which ends as "Meier".
                        ed.ApName = (((KontaktTyp)AghAnmeldedaten.kontaktagtraegerteam).vorname + " " + ((KontaktTyp)AghAnmeldedaten.kontaktagtraegerteam).name).Trim();

                    }

                    if (AghAnmeldedaten.kontaktbetreuerteam != null)
                    {

                        // The support-team contact is stored as a communication-only entry with no
                        // postal address, and it is neither the main nor the correspondence
                        // address.
                        AddAdresse(Customer.Teilnehmer.Adressen,
                            CreateAdresse(null, ((KontaktTyp)AghAnmeldedaten.kontaktbetreuerteam).kommunikation, EreignisDatum, false, false, "Kontakt Betreuerteam", null));
                        // This takes the last entry of Adressen, so the name and display-name
                        // changes apply to whatever AddAdresse left at the end of the list.
                        var k = Customer.Teilnehmer.Adressen.Last();
                        k.Name = new() { Vorname = ((KontaktTyp)AghAnmeldedaten.kontaktbetreuerteam).vorname, Nachname = ((KontaktTyp)AghAnmeldedaten.kontaktbetreuerteam).name, Anrede = ((KontaktTyp)AghAnmeldedaten.kontaktbetreuerteam).anrede == AnredeTyp.Frau ? "Frau" : ((KontaktTyp)AghAnmeldedaten.kontaktbetreuerteam).anrede == AnredeTyp.Herr ? "Herr" : "" };
                        // The org mark is appended to the display name, for example "Kontakt
                        // Betreuerteam (Org.-Zeichen: …)".
                        k.Anzeigename += " (Org.-Zeichen: " + AghAnmeldedaten.kontaktbetreuerteam.orgzeichen + ")";
                    }

                    if (AghAnmeldedaten.kundendaten.geburtsdatum != null)
                    {
                        // Missing or unparsable date parts default to year 2000, month 1 and day
                        // 1. Example: jahr "1985", monat "", tag "x" gives 1 January 1985. Parts
                        // that parse but are out of range (for example monat "13") default too.
                        Customer.Teilnehmer.Geburtsdatum =
                            GeburtsdatumOderVorgabe(AghAnmeldedaten.kundendaten.geburtsdatum.jahr, AghAnmeldedaten.kundendaten.geburtsdatum.monat, AghAnmeldedaten.kundendaten.geburtsdatum.tag);

                    }
                    if (AghAnmeldedaten.kundendaten.letzteberufstaetigkeit != null)
                    {
                        // A history entry is added even when beruf is null. In that case it
                        // carries only the remark.
                        BerufsdatenWerdegang Werdegang = new();
                        if (AghAnmeldedaten.kundendaten.letzteberufstaetigkeit.beruf != null)
                        {
                            Werdegang.Tätigkeit = AghAnmeldedaten.kundendaten.letzteberufstaetigkeit.beruf;

                            if (AghAnmeldedaten.kundendaten.letzteberufstaetigkeit.zeitpunkt != null)
                            {
                                // menge is parsed as a TimeSpan in the current culture. "30"
                                // parses as 30 days, which gives a period from 30 days before
                                // EreignisDatum up to EreignisDatum. If parsing fails, no period
                                // is set.
                                if (TimeSpan.TryParse(AghAnmeldedaten.kundendaten.letzteberufstaetigkeit.zeitpunkt.menge, CultureInfo.CurrentCulture, out var span))
                                {
                                    Werdegang.Zeitraum = new() { Von = EreignisDatum - span, Bis = EreignisDatum };
                                }
                            }
                        }
                        Werdegang.Bemerkungen = "Import über EMAW";
                        Customer.Teilnehmer.Berufsdaten.Werdegang.Add(Werdegang);
                    }

                    // Maßnahmedaten is replaced as a whole, so values it held before are dropped.
                    // Enum values are stored as their ints.
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten() { AghZeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung, AghFahrkosten = AghAnmeldedaten.kundendaten.individuellefahrkosten.ToDecimal(), AghBetragMAE = AghAnmeldedaten.kundendaten.individuellemae.ToDecimal(), AghWochenstunden = (double)AghAnmeldedaten.kundendaten.individuellewochenstunden.ToDecimal() };
                    if (AghAnmeldedaten.kundendaten?.teilnahme?.berufsbezeichnung?.beruf != null)
                        reg.Maßnahmedaten.AghBerufsbezeichnung = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                  

                    // The first existing working-time entry is reused, so repeated imports update
                    // one entry instead of adding more.
                    Arbeitszeiten arbeitszeiten;
                    if (reg.Arbeitszeiten.Count > 0)
                        arbeitszeiten = reg.Arbeitszeiten.First();
                    else
                    {
                        arbeitszeiten = new Arbeitszeiten();
                        reg.Arbeitszeiten.Add(arbeitszeiten);
                    }
                    arbeitszeiten.ArbeitszeitForm = (int)AghAnmeldedaten.kundendaten.arbeitszeitform;
                    arbeitszeiten.Zeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung;
                    arbeitszeiten.Bemerkungen = "Import über EMAW";
                    // Validity starts at the registration date in ed.Anmeldung and has no end.
                    arbeitszeiten.Gültigkeitszeitraum = new(ed.Anmeldung.Datum , null);
                    arbeitszeiten.HatRegelarbeitszeit = false;
                    arbeitszeiten.RegelmäßigeArbeitszeit = new(AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.ToDate(), AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.ToDate());
                    // A weekday is added only if no day entry with that weekday exists. With
                    // Monday already present and input Monday and Tuesday, only Tuesday is added,
                    // and Monday keeps its earlier time. A weekday repeated in the input is added
                    // once.
                    foreach (var Tag in AghAnmeldedaten.kundendaten.regelmaessigearbeitstage)
                    {
                        if (!arbeitszeiten.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag))
                        {
                            arbeitszeiten.Tage.Add(new ArbeitszeitenTage { Wochentag = (int)Tag, IstAusnahme = false, Zeit = arbeitszeiten.RegelmäßigeArbeitszeit });
                        }
                    }

                    if (AghAnmeldedaten.kundendaten.teilnahme?.einsatzstelle != null)
                    {

                        reg.Maßnahmedaten.AghEinsatzstelle = (int)AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.ausgeuebtbei;
                        if (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse != null)
                        {
                            // When str is null, both parts concatenate to " ", which Trim reduces
                            // to an empty street.
                            reg.Maßnahmedaten.AghEsAdresse = new()
                            {
                                Ort = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.postort,
                                Plz = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.plz,
                                Strasse = (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.strasse + " " + AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.hausnummer).Trim()
                            };
                        }
                    }


                    // The participant is saved only after all address, birth-date and job changes
                    // above, and only when kundendaten was present.
                    Customer.TeilnehmerPersistence.Update(Customer.Teilnehmer);
                }
            }
        }

        /// <summary>
        /// Validity starts at EreignisDatum with no end set. Anschrift and Kommunikation are
        /// created only when their source is given, and Name only when a contact is given. Empty
        /// communication strings are not copied, so those fields keep their defaults.
        /// </summary>
        private static PersonenAdressen CreateAdresse(AdresseTyp Adresse, KommunikationswegeTyp Kommunikation, DateTime EreignisDatum, bool Hauptanschrift, bool Korrespondenzanschrift, string Anzeigename, KontaktTyp Kontakt)
        {
            PersonenAdressen pa = new()
            {
                IstHauptanschrift = Hauptanschrift,
                IstKorrespondenzanschrift = Korrespondenzanschrift,
                Anzeigename = Anzeigename,
                Gueltigkeit = new() { Von = EreignisDatum }
            };

            if (Kontakt != null)
            {
                pa.Name = new()
                {
                    Anrede = Kontakt.anrede == AnredeTyp.Frau ? "Frau" : Kontakt.anrede == AnredeTyp.Herr ? "Herr" : "",
                    Nachname = Kontakt.name,
                    Vorname = Kontakt.vorname
                };
            }

            if (Adresse != null)
            {
                pa.Anschrift = new();
                if (Adresse.ort != null)
                {
                    pa.Anschrift.Ort = Adresse.ort.postort;
                    pa.Anschrift.Plz = Adresse.ort.plz;
                }
                if (Adresse.str != null)
                {
                    pa.Anschrift.Straße = Adresse.str.strasse;
                    pa.Anschrift.HausNr = Adresse.str.hausnummer;
                }
            }
            if (Kommunikation != null)
            {
                pa.Kommunikation = new();

                if (!string.IsNullOrEmpty(Kommunikation.email))
                {
                    pa.Kommunikation.EMail1 = Kommunikation.email;
                }
                if (!string.IsNullOrEmpty(Kommunikation.fax))
                {
                    pa.Kommunikation.Telefax = Kommunikation.fax;
                }
                if (!string.IsNullOrEmpty(Kommunikation.mobil))
                {
                    pa.Kommunikation.Mobil1 = Kommunikation.mobil;
                }
                if (!string.IsNullOrEmpty(Kommunikation.telefon))
                {
                    pa.Kommunikation.Telefon1 = Kommunikation.telefon;
                }

            }

            return pa;
        }

        /// <summary>
        /// EreignisDatumNeu dates the new address records, while EreignisDatum is used as the
        /// default start of the waiting status.
        /// </summary>
        private static void IntegrateKundeKontaktDatenTyp218(Teilnehmer Tn, Teilnahmeverlauf Tnv, emaw.Core.emaw218.KundeKontaktdatenTyp Kundendaten, DateTime EreignisDatumNeu, DateTime EreignisDatum)
        {
            // A home address is created when either the postal address or the communication data
            // exist. Correspondence goes to it only when no guardian data exist.
            if (Kundendaten.adresse != null || Kundendaten.kommunikation != null)
            {
                AddAdresse(Tn.Adressen,
                    CreateAdresse(Kundendaten.adresse, Kundendaten.kommunikation, EreignisDatumNeu, true, Kundendaten.betreuerdaten == null, "Wohnort", null));

                //Bei einem Kuratorium wird der "Antragsteller" beschrieben --> das wird in emaw bei den Stammdaten des Kunden eingegeben --> landet im Feld Adresszusatz
                if (!string.IsNullOrEmpty(Kundendaten.adressezusatz))
                {
                    var ad = Tn.Adressen.Last();
                    // The supplement is written only when the new entry has an Anschrift, which
                    // CreateAdresse creates only when kundendaten.adresse was non-null.
                    if (!string.IsNullOrEmpty(Kundendaten.adressezusatz) && ad.Anschrift != null)
                    {
                        ad.Anschrift.Zustellzusatz = Kundendaten.adressezusatz;
                    }
                }

            }
            // This is overwritten on every call. It is true only when allgemeinerteilnehmer was
            // specified and is not J, so an unspecified value gives false.
            Tn.Zusatzinfos.RehaFall = Kundendaten.allgemeinerteilnehmerSpecified && Kundendaten.allgemeinerteilnehmer != BooleanStringTyp.J;

            // Only a specified J sets boarding form 1; any other value leaves the current value
            // unchanged.
            if (Kundendaten.internatSpecified && Kundendaten.internat == BooleanStringTyp.J)
            {
                Tn.Zusatzinfos.Unterbringungsform = 1;
            }

            if (Kundendaten.betreuerdaten != null)
            {
                // The guardian entry is never the main address but is always the correspondence
                // address, and it takes its name from betreuerkontakt when that is present.
                AddAdresse(Tn.Adressen,
                                CreateAdresse(Kundendaten.betreuerdaten.adresse, Kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatumNeu, false, true, "Betreuer/Vormund", Kundendaten.betreuerdaten.betreuerkontakt));
            }
            if (Kundendaten.foerderdauer != null)
            {
                Tnv.FoerderZeitraum.Von = Kundendaten.foerderdauer.von.ToDate(); ;
                Tnv.FoerderZeitraum.Bis = Kundendaten.foerderdauer.bis.ToDate();
            }


            // Waiting status is 4. StatusSeit starts as EreignisDatum and is replaced by the
            // recorded waiting date when one exists.
            if (Kundendaten.statuswartet == emaw.Core.emaw218.BooleanStringTyp.J)
            {
                Tnv.Status = 4;
                Tnv.StatusSeit = EreignisDatum;
                if (Kundendaten.warteterfassungsdatum != null)
                {
                    // This overwrites any existing Bemerkungen. The date is formatted in the
                    // current culture's short date format.
                    Tnv.Bemerkungen = "Auf Warteliste erfasst seit dem " + Kundendaten.warteterfassungsdatum.ToDate().ToShortDateString();
                    Tnv.StatusSeit = Kundendaten.warteterfassungsdatum.ToDate();
                }
            }

        }

    }
}
