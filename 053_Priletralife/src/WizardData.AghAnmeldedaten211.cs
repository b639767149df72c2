/*
 * Merges AGH registration and commitment data and monthly attendance from EMAW messages into a
 * participant's registration (Teilnahmeverlauf), customer record and stored EMAW data. Both AGH
 * methods copy the funding period into the registration and into the first qualification stage.
 * They fill the measure data (Maßnahmedaten) and reuse or create the first working-time entry,
 * whose weekdays come from the message. The registration method builds addresses through
 * CreateAdresse and hands them to AddAdresse. The attendance method first resolves the
 * registration through GetRegistrierung, then walks the month's day array and records every day
 * that has an appointment.
 */
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw211;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Enumerations;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using emaw211 = Priletra.emaw.Core.emaw211;
using emaw212 = Priletra.emaw.Core.emaw212;



namespace Priletra.life
{
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Applies a commitment message. For each field it takes the "neu" variant when that
        /// variant was sent, otherwise the original. Unlike IntegrateAghAnmeldedaten211, it keeps
        /// existing measure data and makes the stored weekdays match the message. A null message
        /// changes nothing. When foerderdauer is set, reg.Qualifizierungsstufen needs at least one
        /// entry.
        /// </summary>
        private static void IntegrateAghZusagedaten211(ImportTnClass Customer, Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, Priletra.emaw.Core.emaw211.AGHZusageTraegerTyp AghAnmeldedaten)
        {
            if (AghAnmeldedaten != null)
            {
                if (AghAnmeldedaten.foerderdauer != null)
                {
                    // The funding period goes both to the registration and to the planned period
                    // of the first stage, so the two stay equal after import.
                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                }
                // Measure data is created only when missing, so fields this message does not
                // carry, such as travel costs or the deployment site, survive.
                if (reg.Maßnahmedaten == null)
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten();
                // The enum fields are value types and cannot be null, so the serializer's
                // Specified flag shows whether zeitverteilungneu was sent. With the flag false,
                // the original zeitverteilung is used.
                reg.Maßnahmedaten.AghZeitverteilung = (int)(AghAnmeldedaten.zeitverteilungneuSpecified ? AghAnmeldedaten.zeitverteilungneu : AghAnmeldedaten.zeitverteilung);
                // The new hours win when not null. The ?. makes the result null when neither value
                // is present, and the nullable cast keeps AghWochenstunden null in that case.
                reg.Maßnahmedaten.AghWochenstunden = (double?)(AghAnmeldedaten.individuellewochenstundenneu ?? AghAnmeldedaten.individuellewochenstunden)?.ToDecimal();
                Arbeitszeiten arbeitszeiten;
                // Only the first working-time entry is updated. One is created when the list is
                // empty so the following writes have a target.
                if (reg.Arbeitszeiten.Count > 0)
                    arbeitszeiten = reg.Arbeitszeiten.First();
                else
                {
                    arbeitszeiten = new Arbeitszeiten();
                    reg.Arbeitszeiten.Add(arbeitszeiten);
                }
                arbeitszeiten.ArbeitszeitForm = (int)(AghAnmeldedaten.arbeitszeitformneuSpecified ? AghAnmeldedaten.arbeitszeitformneu : AghAnmeldedaten.arbeitszeitform);
                arbeitszeiten.Zeitverteilung = (int)(AghAnmeldedaten.zeitverteilungneuSpecified ? AghAnmeldedaten.zeitverteilungneu : AghAnmeldedaten.zeitverteilung);
                arbeitszeiten.Bemerkungen = "Import über EMAW";
                // Validity starts at the registration date, so ed.Anmeldung must be set.
                arbeitszeiten.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum);
                arbeitszeiten.HatRegelarbeitszeit = false;
                // Start and end both come from the same chosen block, so new and old times are
                // never mixed.
                arbeitszeiten.RegelmäßigeArbeitszeit = new ZeitraumType((AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitvon.ToDate(),
                       (AghAnmeldedaten.regelmaessigearbeitszeitneu ?? AghAnmeldedaten.regelmaessigearbeitszeit).zeitbis.ToDate());
                // Collects every weekday number in the message for the removal pass below.
                List<int> Tage = new List<int>();
                foreach (var Tag in AghAnmeldedaten.regelmaessigearbeitstageneu ?? AghAnmeldedaten.regelmaessigearbeitstage)
                {
                    // A day is added only when no stored entry has that weekday, so repeated
                    // imports create no duplicates. Entries that already exist keep their earlier
                    // Zeit. Example: with weekdays A and C stored and A, B in the message, B is
                    // added, A stays unchanged and C is removed below.
                    if (!arbeitszeiten.Tage.Where(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag).Any())
                    {
                        arbeitszeiten.Tage.Add(new ArbeitszeitenTage()
                        {
                            Wochentag = (int)Tag,
                            IstAusnahme = false,
                            Zeit = arbeitszeiten.RegelmäßigeArbeitszeit
                        });
                    }
                    // Recorded even when the weekday already existed, so the removal pass keeps
                    // it.
                    Tage.Add((int)Tag);
                }
                // Weekdays kept on the existing Arbeitszeiten but absent from this message are
                // removed, so the weekdays end up matching the message exactly. A stored day
                // with no weekday is left in place.
                foreach (var item in arbeitszeiten.Tage.Where(x => x.Wochentag.HasValue && !Tage.Contains(x.Wochentag.Value)).ToArray())
                {
                    // Removal runs over the ToArray snapshot, because changing Tage while its own
                    // query is enumerating would throw.
                    arbeitszeiten.Tage.Remove(item);
                }
            }
        }
        /// <summary>
        /// Applies a registration message. Apart from the funding period and the zusage step, all
        /// updates need kundendaten. Unlike IntegrateAghZusagedaten211, it replaces the measure
        /// data wholesale and only ever adds weekdays.
        /// </summary>
        private static void IntegrateAghAnmeldedaten211(ImportTnClass Customer, Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, DateTime EreignisDatum, Priletra.emaw.Core.emaw211.AnmeldedatenAGHTyp AghAnmeldedaten, bool zusage)
        {
            if (AghAnmeldedaten != null)
            {
                if (AghAnmeldedaten.foerderdauer != null)
                {
                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                }
                // For a commitment, the real start keeps an existing value, else takes the planned
                // start, else the event date. Example: real and planned start both null gives
                // EreignisDatum.
                if (zusage)
                {
                    reg.Qualifizierungsstufen[0].RealerZeitraum.Von = reg.Qualifizierungsstufen[0].RealerZeitraum.Von ?? reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von ?? EreignisDatum;
                    // The real end is filled only when the planned end is strictly before today. A
                    // planned end of today or later leaves the real end open.
                    if (reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis != null && reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis < DateTime.Today)
                        reg.Qualifizierungsstufen[0].RealerZeitraum.Bis = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis;
                }
                if (AghAnmeldedaten.kundendaten != null)
                {
                    // The customer's address is the main address. It is the correspondence address
                    // only when no guardian data is sent; otherwise the guardian's address below
                    // is marked for correspondence.
                    if (AghAnmeldedaten.kundendaten.adresse != null)
                    { AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.adresse, null, EreignisDatum, true, AghAnmeldedaten.kundendaten.betreuerdaten == null, "Wohnort", null)); }
                    if (AghAnmeldedaten.kundendaten.betreuerdaten != null)
                    {
                        // betreuerkontakt may be missing, in which case no communication and no
                        // contact are passed on.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.betreuerdaten.adresse, AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, "Betreuer/Vormund", AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt));
                    }
                    // The contact of the job-centre team goes into the EMAW data fields, not into
                    // the address list. Any salutation other than Frau or Herr becomes an empty
                    // string.
                    if (AghAnmeldedaten.kontaktagtraegerteam != null)
                    {
                        ed.ApAnrede = AghAnmeldedaten.kontaktagtraegerteam.anrede == emaw212.AnredeTyp.Frau ? "Frau" : AghAnmeldedaten.kontaktagtraegerteam.anrede == emaw212.AnredeTyp.Herr ? "Herr" : "";
                        // Phone and e-mail are overwritten only when communication data is
                        // present; otherwise earlier values remain.
                        if (AghAnmeldedaten.kontaktagtraegerteam.kommunikation != null)
                        {
                            ed.ApTelefon = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.telefon;
                            ed.ApEMail = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.email;
                        }
                        // Trim drops the separator when a part is missing. With both names null
                        // the result is " ", trimmed to "".
                        ed.ApName = (AghAnmeldedaten.kontaktagtraegerteam.vorname + " " + AghAnmeldedaten.kontaktagtraegerteam.name).Trim();
                    }
                    if (AghAnmeldedaten.kontaktbetreuerteam != null)
                    {
                        // This entry carries communication only, with no postal address, and is
                        // neither main nor correspondence address. The code then takes the last
                        // entry of Adressen as the one just added, and sets its name and
                        // display-name suffix there.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(null, AghAnmeldedaten.kontaktbetreuerteam.kommunikation, EreignisDatum, false, false, "Kontakt Betreuerteam", null));
                        var adrneu = Customer.Teilnehmer.Adressen.Last();
                        adrneu.Name = new NameType();
                        adrneu.Name.Vorname = AghAnmeldedaten.kontaktbetreuerteam.vorname;
                        adrneu.Name.Nachname = AghAnmeldedaten.kontaktbetreuerteam.name;
                        adrneu.Name.Anrede = AghAnmeldedaten.kontaktbetreuerteam.anrede == emaw212.AnredeTyp.Frau ? "Frau" : AghAnmeldedaten.kontaktbetreuerteam.anrede == emaw212.AnredeTyp.Herr ? "Herr" : "";
                        // Example: an orgzeichen of "123" turns the display name into "Kontakt
                        // Betreuerteam (OrgZ: 123)".
                        adrneu.Anzeigename = adrneu.Anzeigename + " (OrgZ: " + AghAnmeldedaten.kontaktbetreuerteam.orgzeichen + ")";
                    }
                    // The birth date is replaced only when the message carries one, built from its
                    // year, month and day parts.
                    if (AghAnmeldedaten.kundendaten.geburtsdatum != null)
                        Customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(AghAnmeldedaten.kundendaten.geburtsdatum.jahr, AghAnmeldedaten.kundendaten.geburtsdatum.monat, AghAnmeldedaten.kundendaten.geburtsdatum.tag);
                    if (AghAnmeldedaten.kundendaten.teilnahme != null)
                    {
                        // Each message with teilnahme appends a new career entry with no check
                        // against existing ones. Without berufsbezeichnung, the entry holds only
                        // the remark.
                        BerufsdatenWerdegang werdegang = new BerufsdatenWerdegang();
                        if (AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung != null)
                        {
                            werdegang.Tätigkeit = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                            {
                                // The period is read only when a job title is present.
                                if (AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum != null)
                                {
                                    werdegang.Zeitraum = new ZeitraumType();
                                    werdegang.Zeitraum.Von = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.von.ToDate();
                                    werdegang.Zeitraum.Bis = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.bis.ToDate();
                                }
                            }
                        }
                        werdegang.Bemerkungen = "Import über EMAW";
                        Customer.Teilnehmer.Berufsdaten.Werdegang.Add(werdegang);
                    }
                    // Replacing the measure data discards earlier values. For example, a
                    // deployment site stored earlier is lost when this message has no
                    // einsatzstelle.
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten();
                    reg.Maßnahmedaten.AghZeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung;
                    reg.Maßnahmedaten.AghFahrkosten = AghAnmeldedaten.kundendaten.individuellefahrkosten.ToDecimal();
                    reg.Maßnahmedaten.AghBetragMAE = AghAnmeldedaten.kundendaten.individuellemae.ToDecimal();
                    reg.Maßnahmedaten.AghWochenstunden = (double)AghAnmeldedaten.kundendaten.individuellewochenstunden.ToDecimal();
                    if (AghAnmeldedaten.kundendaten.teilnahme != null)
                        if (AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung != null)
                            reg.Maßnahmedaten.AghBerufsbezeichnung = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                    Arbeitszeiten arbeitszeiten;
                    // Same first-entry reuse as in the commitment import.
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
                    arbeitszeiten.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum);
                    arbeitszeiten.HatRegelarbeitszeit = false;
                    arbeitszeiten.RegelmäßigeArbeitszeit = new ZeitraumType(AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.ToDate(), AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.ToDate());
                    // Weekdays are only added here. Stored days missing from the message remain.
                    foreach (var Tag in AghAnmeldedaten.kundendaten.regelmaessigearbeitstage)
                    {
                        if (!arbeitszeiten.Tage.Where(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag).Any())
                            arbeitszeiten.Tage.Add(new ArbeitszeitenTage()
                            {
                                Wochentag = (int)Tag,
                                IstAusnahme = false,
                                Zeit = arbeitszeiten.RegelmäßigeArbeitszeit
                            });
                    }
                    // The deployment-site fields stay at their defaults unless both teilnahme and
                    // einsatzstelle are present.
                    if (AghAnmeldedaten.kundendaten.teilnahme != null && AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle != null)
                    {
                        reg.Maßnahmedaten.AghEinsatzstelle = (int)AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.ausgeuebtbei;
                        if (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse != null)
                        {
                            reg.Maßnahmedaten.AghEsAdresse = new AdressenType();
                            reg.Maßnahmedaten.AghEsAdresse.Ort = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.postort;
                            reg.Maßnahmedaten.AghEsAdresse.Plz = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.plz;
                            // Example: street "Hauptstr" and number "5" give "Hauptstr 5". When
                            // str is null the concatenation is " ", which trims to "".
                            reg.Maßnahmedaten.AghEsAdresse.Strasse = (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.strasse + " " + AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.hausnummer).Trim();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds a new address entry valid from the event date, with no end set. Adresse,
        /// Kommunikation and Kontakt are each optional: a null leaves Anschrift, Kommunikation or
        /// Name unset. A Kontakt gives a name, and an Adresse gives street and place only for the
        /// parts sent.
        /// </summary>
        private static PersonenAdressen CreateAdresse(Priletra.emaw.Core.emaw211.AdresseTyp Adresse, Priletra.emaw.Core.emaw211.KommunikationswegeTyp Kommunikation, DateTime EreignisDatum, bool Hauptanschrift, bool Korrespondenzanschrift, string Anzeigename, Priletra.emaw.Core.emaw211.KontaktTyp Kontakt)
        {
            PersonenAdressen ersteads = new PersonenAdressen();
            ersteads.IstHauptanschrift = Hauptanschrift;
            ersteads.IstKorrespondenzanschrift = Korrespondenzanschrift;
            ersteads.Anzeigename = Anzeigename;
            ersteads.Gueltigkeit = new ZeitraumType();
            ersteads.Gueltigkeit.Von = EreignisDatum;
            if (Kontakt != null)
            {
                ersteads.Name = new NameType();
                // Salutations other than Frau or Herr map to an empty string.
                ersteads.Name.Anrede = Kontakt.anrede == AnredeTyp.Frau ? "Frau" : Kontakt.anrede == AnredeTyp.Herr ? "Herr" : "";
                ersteads.Name.Nachname = Kontakt.name;
                ersteads.Name.Vorname = Kontakt.vorname;
            }
            if (Adresse != null)
            {
                ersteads.Anschrift = new AdressenType();
                if (Adresse.ort != null)
                {
                    ersteads.Anschrift.Ort = Adresse.ort.postort;
                    ersteads.Anschrift.Plz = Adresse.ort.plz;
                }
                if (Adresse.str != null)
                {
                    ersteads.Anschrift.Straße = Adresse.str.strasse;
                    ersteads.Anschrift.HausNr = Adresse.str.hausnummer;
                }
            }
            if (Kommunikation != null)
            {
                ersteads.Kommunikation = new KommunikationType();
                // Null or empty values are skipped so those fields stay unset. Only the first slot
                // of each kind is filled.
                if (!string.IsNullOrEmpty(Kommunikation.email))
                {
                    ersteads.Kommunikation.EMail1 = Kommunikation.email;
                }
                if (!string.IsNullOrEmpty(Kommunikation.fax))
                {
                    ersteads.Kommunikation.Telefax = Kommunikation.fax;
                }
                if (!string.IsNullOrEmpty(Kommunikation.mobil))
                {
                    ersteads.Kommunikation.Mobil1 = Kommunikation.mobil;
                }
                if (!string.IsNullOrEmpty(Kommunikation.telefon))
                {
                    ersteads.Kommunikation.Telefon1 = Kommunikation.telefon;
                }
            }

            return ersteads;
        }

        /// <summary>
        /// Records one month of attendance. Item holds one of three day-array types, for 28/29, 30
        /// or 31 days. Each is walked from day 1 to the calendar length of the month, and every day
        /// with an appointment is stored on the resolved registration. Aufträge is passed by
        /// reference into GetRegistrierung.
        /// </summary>
        private static void IntegrateEmawAnwesenheit212(IEmawData emaw, Priletra.emaw.Core.emaw212.AnwesenheitMonatTyp anwesenheit, ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege>Aufträge)
        {
            // The status is set before any processing, and NeuesEreignis is passed by reference,
            // so the caller sees it even if a later step throws.
            NeuesEreignis.Status = 13;
            Teilnahmeverlauf reg = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, true);
            if (anwesenheit.Item != null)
            {
                Priletra.emaw.Core.emaw212.AnwesenheitMonat28Oder29Typ a28t29 = anwesenheit.Item as Priletra.emaw.Core.emaw212.AnwesenheitMonat28Oder29Typ;
                if (a28t29 != null)
                {
                    // The loop bound comes from the calendar, not from the array. The Length check
                    // turns missing days into null. Example: February 2024 has 29 days, so with 28
                    // entries day 29 is skipped. int.Parse throws on a non-numeric year.
                    for (int day = 1, days = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); day <= days; day++)
                    {
                        var tag = a28t29.tag.Length >= day ? a28t29.tag[day - 1] : null;
                        if (tag != null)
                        {
                            // Days without an appointment are skipped, so no attendance is written
                            // for them.
                            if (tag.auspraegung != Priletra.emaw.Core.emaw212.AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                // The attendance value handed over is the text that EnumFunctions
                                // derives from the enum member, together with the day's date.
                                Aw.Anwesenheiten.SetAnwesenheitImport(reg, EnumFunctions.GetXMLEnumDescription(tag.auspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, day), false);
                            }
                        }
                    }
                }
                else
                {
                    // Tried only after the 28/29-day cast failed, with the same per-day handling.
                    Priletra.emaw.Core.emaw212.AnwesenheitMonat30Typ a30 = anwesenheit.Item as Priletra.emaw.Core.emaw212.AnwesenheitMonat30Typ;
                    if (a30 != null)
                    {
                        for (int day = 1, days = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); day <= days; day++)
                        {
                            var tag = a30.tag.Length >= day ? a30.tag[day - 1] : null;
                            if (tag != null)
                            {
                                if (tag.auspraegung != Priletra.emaw.Core.emaw212.AnwesenheitAuspraegungTyp.keinTermin)
                                {
                                    Aw.Anwesenheiten.SetAnwesenheitImport(reg, EnumFunctions.GetXMLEnumDescription(tag.auspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, day), false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // When Item is none of the three types, nothing is recorded and no
                        // exception is raised. Only a null Item throws.
                        Priletra.emaw.Core.emaw212.AnwesenheitMonat31Typ a31 = anwesenheit.Item as Priletra.emaw.Core.emaw212.AnwesenheitMonat31Typ;
                        if (a31 != null)
                        {
                            for (int day = 1, days = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); day <= days; day++)
                            {
                                var tag = a31.tag.Length >= day ? a31.tag[day - 1] : null;
                                if (tag != null)
                                {
                                    if (tag.auspraegung != Priletra.emaw.Core.emaw212.AnwesenheitAuspraegungTyp.keinTermin)
                                    {
                                        Aw.Anwesenheiten.SetAnwesenheitImport(reg, EnumFunctions.GetXMLEnumDescription(tag.auspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, day), false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
                throw new Exception("AnwesenheitMonatTyp konnte nicht ermittelt werden. Das Schema ist inkompatibel.");
        }
    }
}
