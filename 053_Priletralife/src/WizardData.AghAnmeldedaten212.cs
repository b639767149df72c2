/*
 * Copies data from incoming emaw212 message blocks into a participant's records. The AGH
 * registration block goes into the participation history, the EMAW data and the participant. The
 * customer contact block updates addresses, extra info, the funding period and the waiting status.
 * Both integrate methods build address entries through CreateAdresse and pass them to AddAdresse,
 * and in some cases they then edit the last entry of the participant's address list. Every method
 * changes the passed objects in place, and the registration method indexes the first qualification
 * stage directly, so at least one stage must exist.
 */
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using Priletra.ai.Desktop;
using Priletra.connect.core;
using Priletra.emaw.Core.emaw212;
using Priletra.life.api;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Priletra.Navigator;
using System;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using emaw212 = Priletra.emaw.Core.emaw212;

namespace Priletra.life
{
    public partial class WizardData
    {
        /// <summary>
        /// Writes into reg, ed and Customer.Teilnehmer, and a null AghAnmeldedaten leaves all three
        /// unchanged. Most sub-blocks are checked for null before use. The working time fields,
        /// however, read regelmaessigearbeitszeit and regelmaessigearbeitstage directly whenever
        /// kundendaten is present, so those must be set.
        /// </summary>
        private static void IntegrateAghAnmeldedaten212(ImportTnClass Customer, Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, DateTime EreignisDatum, emaw.Core.emaw212.AnmeldedatenAGHTyp AghAnmeldedaten, bool zusage)
        {
            if (AghAnmeldedaten != null)
            {
                // The funding period is copied both to the funding range and to the planned period
                // of the first qualification stage, so the two get the same bounds.
                if (AghAnmeldedaten.foerderdauer != null)
                {
                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                }
                // On a commitment, the real start is filled only when it is still empty, taking
                // the planned start or, failing that, the event date.
                if (zusage)
                {
                    var r = reg.Qualifizierungsstufen[0].RealerZeitraum;
                    if (r.Von == null)
                        r.Von = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von ?? EreignisDatum;
                    // The real end is set only when the planned end already lies before today. A
                    // missing planned end becomes DateTime.Now, which is never before today, so
                    // nothing is set. For example, a planned end three days ago is copied, while a
                    // planned end tomorrow leaves the real end as it was.
                    if ((reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis ?? DateTime.Now) < DateTime.Today)
                        reg.Qualifizierungsstufen[0].RealerZeitraum.Bis = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis;
                }
                if (AghAnmeldedaten.kundendaten != null)
                {
                    // The residence is the main address, and it is the correspondence address only
                    // when no guardian block exists. Otherwise the guardian entry added below
                    // takes that role.
                    if (AghAnmeldedaten.kundendaten.adresse != null)
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.adresse, null, EreignisDatum, true, AghAnmeldedaten.kundendaten.betreuerdaten == null, "Wohnort"));
                    if (AghAnmeldedaten.kundendaten.betreuerdaten != null)
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.betreuerdaten.adresse, AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, "Betreuer/Vormund", AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt));
                    // The provider team contact is read only inside the kundendaten check, so it
                    // is ignored when kundendaten is missing.
                    if (AghAnmeldedaten.kontaktagtraegerteam != null)
                    {
                        // Any salutation other than Frau or Herr maps to an empty string.
                        ed.ApAnrede = AghAnmeldedaten.kontaktagtraegerteam.anrede == emaw.Core.emaw212.AnredeTyp.Frau ? "Frau" : AghAnmeldedaten.kontaktagtraegerteam.anrede == emaw.Core.emaw212.AnredeTyp.Herr ? "Herr" : "";
                        if (AghAnmeldedaten.kontaktagtraegerteam.kommunikation != null)
                        {
                            ed.ApTelefon = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.telefon;
                            ed.ApEMail = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.email;
                        }
                        // The trim drops the separator when a part is null, so a missing first
                        // name yields just the last name, without a leading space.
                        ed.ApName = (AghAnmeldedaten.kontaktagtraegerteam.vorname + " " + AghAnmeldedaten.kontaktagtraegerteam.name).Trim();
                    }
                    if (AghAnmeldedaten.kontaktbetreuerteam != null)
                    {
                        // Creates an entry that has communication data but no postal address, and
                        // that is neither the main nor the correspondence address.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(null, AghAnmeldedaten.kontaktbetreuerteam.kommunikation, EreignisDatum, false, false, "Kontakt Betreuerteam"));
                        // Takes the last list entry as the one just added, names it, and appends
                        // the org sign to its display name. For example, sign 123 gives "Kontakt
                        // Betreuerteam (Org.-Zeichen: 123)", and an empty sign still leaves the
                        // parentheses.
                        var a = Customer.Teilnehmer.Adressen.Last();
                        a.Name = new NameType { Vorname = AghAnmeldedaten.kontaktbetreuerteam.vorname, Nachname = AghAnmeldedaten.kontaktbetreuerteam.name, Anrede = AghAnmeldedaten.kontaktbetreuerteam.anrede == emaw.Core.emaw212.AnredeTyp.Frau ? "Frau" : AghAnmeldedaten.kontaktbetreuerteam.anrede == emaw.Core.emaw212.AnredeTyp.Herr ? "Herr" : "" };
                        a.Anzeigename = $"{a.Anzeigename} (Org.-Zeichen: {AghAnmeldedaten.kontaktbetreuerteam.orgzeichen})";
                    }
                    // Each birth date part that fails to parse falls back to year 2000, January or
                    // day 1, so a partial date still yields a value. Parsed values outside the
                    // calendar range fall back the same way.
                    if (AghAnmeldedaten.kundendaten.geburtsdatum != null)
                        Customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(AghAnmeldedaten.kundendaten.geburtsdatum.jahr, AghAnmeldedaten.kundendaten.geburtsdatum.monat, AghAnmeldedaten.kundendaten.geburtsdatum.tag);
                    if (AghAnmeldedaten.kundendaten.teilnahme != null)
                    {
                        // A new career entry is added on every call that has a participation
                        // block, even one without a job title. The period is set only when both
                        // the job title and the period are present.
                        var wb = new BerufsdatenWerdegang();
                        if (AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung != null)
                        {
                            wb.Tätigkeit = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                            if (AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum != null)
                                wb.Zeitraum = new ZeitraumType { Von = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.von.ToDate(), Bis = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.bis.ToDate() };
                        }
                        wb.Bemerkungen = "Import über EMAW";
                        Customer.Teilnehmer.Berufsdaten.Werdegang.Add(wb);
                    }
                    // Replaces the whole measure data object, so earlier values on this
                    // registration are dropped. The job title and the placement site are filled in
                    // afterwards, only when present.
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten
                    {
                        AghZeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung,
                        AghFahrkosten = AghAnmeldedaten.kundendaten.individuellefahrkosten.ToDecimal(),
                        AghBetragMAE = AghAnmeldedaten.kundendaten.individuellemae.ToDecimal(),
                        AghWochenstunden = (double)AghAnmeldedaten.kundendaten.individuellewochenstunden.ToDecimal()
                    };
                    // The null-conditional guards a missing participation block, as it does in the
                    // placement site check below.
                    if (AghAnmeldedaten.kundendaten.teilnahme?.berufsbezeichnung != null)
                        reg.Maßnahmedaten.AghBerufsbezeichnung = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                    Arbeitszeiten arbeitszeiten;
                    // Reuses the first existing working time record, so a repeated import updates
                    // it instead of adding another.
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

                    // Validity starts at the registration date held in ed and stays open-ended, so
                    // ed.Anmeldung must be set.
                    arbeitszeiten.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum, null);
                    arbeitszeiten.HatRegelarbeitszeit = false;
                    arbeitszeiten.RegelmäßigeArbeitszeit = new ZeitraumType(AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.ToDate(), AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.ToDate());
                    // Weekdays already in Tage, matched by their integer value, are kept as they
                    // are. Repeated imports therefore add no duplicate days and do not overwrite
                    // existing times.
                    foreach (var Tag in AghAnmeldedaten.kundendaten.regelmaessigearbeitstage)
                    {
                        if (!arbeitszeiten.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag))
                            arbeitszeiten.Tage.Add(new ArbeitszeitenTage { Wochentag = (int)Tag, IstAusnahme = false, Zeit = arbeitszeiten.RegelmäßigeArbeitszeit });
                    }
                    if (AghAnmeldedaten.kundendaten.teilnahme?.einsatzstelle != null)
                    {
                        reg.Maßnahmedaten.AghEinsatzstelle = (int)AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.ausgeuebtbei;
                        if (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse != null)
                            reg.Maßnahmedaten.AghEsAdresse = new AdressenType { Ort = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.postort, Plz = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.plz, Strasse = (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.strasse + " " + AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.hausnummer).Trim() };
                    }
                }
            }
        }

        /// <summary>
        /// Builds an address entry valid from the event date with an open end. The name, postal
        /// address and communication parts are each filled only when their input is non-null, which
        /// lets callers create a communication-only entry by passing a null address.
        /// </summary>
        private static PersonenAdressen CreateAdresse(emaw.Core.emaw212.AdresseTyp Adresse, emaw.Core.emaw212.KommunikationswegeTyp Kommunikation, DateTime EreignisDatum, bool Hauptanschrift, bool Korrespondenzanschrift, string Anzeigename, emaw.Core.emaw212.KontaktTyp Kontakt = null)
        {
            var result = new PersonenAdressen
            {
                IstHauptanschrift = Hauptanschrift,
                IstKorrespondenzanschrift = Korrespondenzanschrift,
                Anzeigename = Anzeigename,
                Gueltigkeit = new ZeitraumType { Von = EreignisDatum }
            };
            if (Kontakt != null)
                result.Name = new NameType
                {
                    Anrede = Kontakt.anrede == emaw.Core.emaw212.AnredeTyp.Frau ? "Frau" : Kontakt.anrede == emaw.Core.emaw212.AnredeTyp.Herr ? "Herr" : "",
                    Nachname = Kontakt.name,
                    Vorname = Kontakt.vorname
                };
            if (Adresse != null)
            {
                result.Anschrift = new AdressenType();
                if (Adresse.ort != null)
                {
                    result.Anschrift.Ort = Adresse.ort.postort;
                    result.Anschrift.Plz = Adresse.ort.plz;
                }
                if (Adresse.str != null)
                {
                    result.Anschrift.Straße = Adresse.str.strasse;
                    result.Anschrift.HausNr = Adresse.str.hausnummer;
                }
            }
            if (Kommunikation != null)
            {
                result.Kommunikation = new KommunikationType();
                // Only non-empty values are copied, and each other field of the new communication
                // object keeps its default.
                if (!string.IsNullOrEmpty(Kommunikation.email))
                    result.Kommunikation.EMail1 = Kommunikation.email;
                if (!string.IsNullOrEmpty(Kommunikation.fax))
                    result.Kommunikation.Telefax = Kommunikation.fax;
                if (!string.IsNullOrEmpty(Kommunikation.mobil))
                    result.Kommunikation.Mobil1 = Kommunikation.mobil;
                if (!string.IsNullOrEmpty(Kommunikation.telefon))
                    result.Kommunikation.Telefon1 = Kommunikation.telefon;
            }
            return result;
        }

        /// <summary>
        /// Applies the customer contact block, and Kundendaten must not be null. Address entries
        /// are valid from EreignisDatumNeu, while the waiting status dates from EreignisDatum.
        /// </summary>
        private static void IntegrateKundeKontaktDatenTyp212(Teilnehmer Tn, Teilnahmeverlauf Tnv, emaw.Core.emaw212.KundeKontaktdatenTyp Kundendaten, DateTime EreignisDatumNeu, DateTime EreignisDatum)
        {
            // The non-short-circuit operator evaluates both null checks and gives the same result
            // as ||. A residence entry is created when either an address or communication data
            // exists.
            if (Kundendaten.adresse != null | Kundendaten.kommunikation != null)
            {
                AddAdresse(Tn.Adressen, CreateAdresse(Kundendaten.adresse, Kundendaten.kommunikation, EreignisDatumNeu, true, Kundendaten.betreuerdaten == null, "Wohnort"));
                // The address supplement goes onto the last entry only if that entry has a postal
                // address, so a communication-only entry gets none.
                if (!string.IsNullOrEmpty(Kundendaten.adressezusatz))
                {
                    var a = Tn.Adressen.Last();
                    if (a.Anschrift != null)
                        a.Anschrift.Zustellzusatz = Kundendaten.adressezusatz;
                }
            }
            // RehaFall is true only when the flag is specified and is not J. An unspecified flag
            // sets it to false and replaces any earlier value.
            Tn.Zusatzinfos.RehaFall = (Kundendaten.allgemeinerteilnehmerSpecified && Kundendaten.allgemeinerteilnehmer != emaw.Core.emaw212.BooleanStringTyp.J);
            // The accommodation form is only ever set to 1 here and is never reset.
            if (Kundendaten.internatSpecified && Kundendaten.internat == emaw.Core.emaw212.BooleanStringTyp.J)
                Tn.Zusatzinfos.Unterbringungsform = 1;
            if (Kundendaten.betreuerdaten != null)
            {
                // A guardian block may come without a contact; the entry then has no communication
                // data and no name.
                AddAdresse(Tn.Adressen, CreateAdresse(Kundendaten.betreuerdaten.adresse, Kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatumNeu, false, true, "Betreuer/Vormund", Kundendaten.betreuerdaten.betreuerkontakt));
            }
            // Unlike the registration method, this sets only the funding range and leaves the
            // qualification stage periods unchanged.
            if (Kundendaten.foerderdauer != null)
            {
                Tnv.FoerderZeitraum.Von = Kundendaten.foerderdauer.von.ToDate();
                Tnv.FoerderZeitraum.Bis = Kundendaten.foerderdauer.bis.ToDate();
            }
            // On a waiting status, the status becomes 4, dated from the event date. When a capture
            // date is given, that date replaces it, and the remarks field is overwritten with a
            // text holding the date in the current culture's short format.
            if (Kundendaten.statuswartet == emaw.Core.emaw212.BooleanStringTyp.J)
            {
                Tnv.Status = 4;
                Tnv.StatusSeit = EreignisDatum;
                if (Kundendaten.warteterfassungsdatum != null)
                {
                    Tnv.Bemerkungen = $"Auf Warteliste erfasst seit dem {Kundendaten.warteterfassungsdatum.ToDate().ToShortDateString()}";
                    Tnv.StatusSeit = Kundendaten.warteterfassungsdatum.ToDate();
                }
            }
        }
    }
}
