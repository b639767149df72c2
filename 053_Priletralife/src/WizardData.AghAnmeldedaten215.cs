/*
 * Maps EMAW 215 registration records onto a participant (Teilnehmer) and its participation history
 * (Teilnahmeverlauf) by writing directly into the passed objects. IntegrateAghAnmeldedaten215
 * covers AGH registration data: funding and planned periods, the real period on acceptance,
 * addresses and contact persons, birth date, an occupation entry, measure data, working times and
 * the deployment site. IntegrateKundeKontaktDatenTyp215 covers customer contact data: residence
 * and guardian addresses, rehab and boarding flags, funding period and waiting-list status. Both
 * build address records through CreateAdresse and hand them to AddAdresse. Neither method returns
 * anything.
 */
using System;
using System.Linq;
using System.Windows;

using DevExpress;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.Data.Filtering;


using Priletra.life.data.EntityClasses;
using Priletra.life.Types;
using seltania.controlsWPF;
using Priletra.life.Reporting;
using Priletra.emaw.Core;
using emaw215 = Priletra.emaw.Core.emaw215;

using Priletra.life.data.ValueTypeClasses;


namespace Priletra.life
{
    public partial class WizardData : DependencyObject, IDisposable, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Expects reg.Qualifizierungsstufen to hold at least one stage whenever foerderdauer is
        /// present or zusage is true, because stage [0] is indexed directly. Expects ed.Anmeldung
        /// to be set whenever kundendaten is present. zusage only affects the real period of that
        /// first stage.
        /// </summary>
        private static void IntegrateAghAnmeldedaten215(ImportTnClass Customer, Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, DateTime EreignisDatum, emaw215.AnmeldedatenAGHTyp AghAnmeldedaten, bool zusage)
        {
            // A null record leaves every passed object unchanged.
            if (AghAnmeldedaten != null)
            {
                if (AghAnmeldedaten.foerderdauer != null)
                {
                    // The same foerderdauer values go both to the overall funding period and to
                    // the planned period of the first qualification stage, so the two match after
                    // import.
                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                }
                // On acceptance, the real start is filled only if it is still empty, so a start
                // date already recorded survives a repeated import. The fallback order is planned
                // start first, then EreignisDatum.
                if (zusage)
                {
                    var Zeitraum = reg.Qualifizierungsstufen[0].RealerZeitraum;
                    // Reale Zeit
                    if (!Zeitraum.Von.HasValue)
                    {
                        DateTime date = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von ?? EreignisDatum;
                        Zeitraum.Von = date;
                    }
                    // The real end is copied only when the planned end already lies before today.
                    // A planned end today or in the future leaves RealerZeitraum.Bis as it was.
                    // The planned end here may have just been set from foerderdauer or may be
                    // older data.
                    if (reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis.HasValue && reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis < DateTime.Today)
                    {
                        reg.Qualifizierungsstufen[0].RealerZeitraum.Bis = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis;
                    }
                }
                
                if (AghAnmeldedaten.kundendaten != null)
                {
                    if (AghAnmeldedaten.kundendaten.adresse != null)
                    {
                        // The residence address is always the main address. It is the
                        // correspondence address only when no guardian data exists, because the
                        // guardian address is then added as the correspondence address. No
                        // communication data is passed in this path.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.adresse, null, EreignisDatum, true, AghAnmeldedaten.kundendaten.betreuerdaten == null, "Wohnort", null));
                    }
                    if (AghAnmeldedaten.kundendaten.betreuerdaten != null)
                    {
                        // The guardian contact block may be missing; the address then carries no
                        // communication data or name.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.betreuerdaten.adresse, AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, "Betreuer/Vormund", AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt));
                    }
                    if (AghAnmeldedaten.kontaktagtraegerteam != null)
                    {
                        // The salutation enum maps to "Frau" or "Herr", and any other value maps
                        // to an empty string. The same mapping is repeated for the team contact
                        // and in CreateAdresse.
                        ed.ApAnrede = AghAnmeldedaten.kontaktagtraegerteam.anrede == emaw215.AnredeTyp.Frau ? "Frau" : (AghAnmeldedaten.kontaktagtraegerteam.anrede == emaw215.AnredeTyp.Herr ? "Herr" : "");
                        if (AghAnmeldedaten.kontaktagtraegerteam.kommunikation != null)
                        {
                            ed.ApTelefon = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.telefon;
                            ed.ApEMail = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.email;
                        }
                        // In C#, concatenating a null name part yields an empty string. Trim then
                        // removes the leftover space, so a missing first name gives just the
                        // surname.
                        ed.ApName = (AghAnmeldedaten.kontaktagtraegerteam.vorname + " " + AghAnmeldedaten.kontaktagtraegerteam.name).Trim();
                    }
                    if (AghAnmeldedaten.kontaktbetreuerteam != null)
                    {
                        // The team contact address has communication data but no postal address,
                        // and it is neither the main nor the correspondence address. Name and
                        // display name are set afterwards on Adressen.Last(), which assumes
                        // AddAdresse has left the new entry at the end.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(null, AghAnmeldedaten.kontaktbetreuerteam.kommunikation, EreignisDatum, false, false, "Kontakt Betreuerteam", null));
                        var adr = Customer.Teilnehmer.Adressen.Last();
                        adr.Name = new NameType()
                        {
                            Vorname = AghAnmeldedaten.kontaktbetreuerteam.vorname,
                            Nachname = AghAnmeldedaten.kontaktbetreuerteam.name,
                            Anrede = AghAnmeldedaten.kontaktbetreuerteam.anrede == emaw215.AnredeTyp.Frau ? "Frau" : (AghAnmeldedaten.kontaktbetreuerteam.anrede == emaw215.AnredeTyp.Herr ? "Herr" : ""),
                        };
                        // The display name becomes "Kontakt Betreuerteam (Org.-Zeichen: X)". A
                        // null orgzeichen leaves the parentheses with nothing after the colon.
                        adr.Anzeigename += " (Org.-Zeichen: " + AghAnmeldedaten.kontaktbetreuerteam.orgzeichen +")";
                    }
                    if (AghAnmeldedaten.kundendaten.geburtsdatum != null)
                    {
                        // Unparsable year, month or day parts fall back to 2000, 1 and 1, so a
                        // missing year yields a birth date in 2000 rather than none. Values that
                        // parse but are out of range, such as month 13 or day 0, fall back too.
                        Customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(AghAnmeldedaten.kundendaten.geburtsdatum.jahr, AghAnmeldedaten.kundendaten.geburtsdatum.monat, AghAnmeldedaten.kundendaten.geburtsdatum.tag);
                    }

                    if (AghAnmeldedaten.kundendaten.teilnahme != null)
                    {
                        // Every call with teilnahme data appends a new occupation entry. Existing
                        // entries are not checked, so importing twice yields two entries.
                        var werdegang = new BerufsdatenWerdegang();
                        if (AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung != null)
                        {
                            werdegang.Tätigkeit = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                            // A period is only attached when an occupation title is present, since
                            // this check sits inside the berufsbezeichnung branch.
                            if (AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum != null)
                                werdegang.Zeitraum = new ZeitraumType()
                                {
                                    Von = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.von.ToDate(),
                                    Bis = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.bis.ToDate()
                                };
                        }
                        werdegang.Bemerkungen = "Import über EMAW";
                        
                        Customer.Teilnehmer.Berufsdaten.Werdegang.Add(werdegang);
                    }

                    // Maßnahmedaten is replaced as a whole, so values from earlier imports,
                    // including the deployment site, are dropped unless set again below. Enum
                    // values are stored as their integer codes.
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten {
                        AghZeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung,
                        AghFahrkosten = AghAnmeldedaten.kundendaten.individuellefahrkosten.ToDecimal(),
                        AghBetragMAE = AghAnmeldedaten.kundendaten.individuellemae.ToDecimal(),
                        AghWochenstunden = (double)AghAnmeldedaten.kundendaten.individuellewochenstunden.ToDecimal(),
                    };
                    if(AghAnmeldedaten.kundendaten.teilnahme?.berufsbezeichnung != null)
                        reg.Maßnahmedaten.AghBerufsbezeichnung = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                    Arbeitszeiten AZ;
                    // Only the first working-time record is updated. A new one is created and
                    // added only when the list is empty.
                    if(reg.Arbeitszeiten.Count > 0)
                        AZ = reg.Arbeitszeiten.First();
                    else
                    {
                        AZ = new Arbeitszeiten();
                        reg.Arbeitszeiten.Add(AZ);
                    }
                    AZ.ArbeitszeitForm = (int)AghAnmeldedaten.kundendaten.arbeitszeitform;
                    AZ.Zeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung;
                    AZ.Bemerkungen = "Import über EMAW";
                    // Validity starts at the registration date and has no end.
                    AZ.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum, null);
                    AZ.HatRegelarbeitszeit = false;
                    AZ.RegelmäßigeArbeitszeit = new ZeitraumType(AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.ToDate(), AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.ToDate());
                    // Weekdays are added only if no existing day has the same Wochentag. Days
                    // already present keep their previous Zeit, and repeated weekdays in the input
                    // are added once.
                    foreach (var Tag in AghAnmeldedaten.kundendaten.regelmaessigearbeitstage)
                    {
                        if(!AZ.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag))
                            AZ.Tage.Add(new ArbeitszeitenTage {
                                Wochentag = (int)Tag,
                                IstAusnahme = false,
                                Zeit = AZ.RegelmäßigeArbeitszeit
                            });

                    }

                    if (AghAnmeldedaten.kundendaten.teilnahme?.einsatzstelle != null)
                    {
                        reg.Maßnahmedaten.AghEinsatzstelle = (int)AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.ausgeuebtbei;
                        if (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse != null)
                        {
                            // Street and house number are joined with a space and trimmed. When
                            // ort is missing, Ort and Plz stay null.
                            reg.Maßnahmedaten.AghEsAdresse = new AdressenType
                            {
                                Ort = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.postort,
                                Plz = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.plz,
                                Strasse = (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.strasse + " " + AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.hausnummer).Trim()
                            };
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds an address record but does not add it to any list; callers pass it to AddAdresse.
        /// Validity starts at EreignisDatum with an open end. Each of Adresse, Kommunikation and
        /// Kontakt is optional. A null Adresse leaves Anschrift unset, which callers must check
        /// before touching it.
        /// </summary>
        private static PersonenAdressen CreateAdresse(
            emaw215.AdresseTyp Adresse,
            emaw215.KommunikationswegeTyp Kommunikation,
            DateTime EreignisDatum,
            bool Hauptanschrift,
            bool Korrespondenzanschrift,
            string Anzeigename,
            emaw215.KontaktTyp Kontakt)
        {
            var addr = new PersonenAdressen
            {
                IstHauptanschrift = Hauptanschrift,
                IstKorrespondenzanschrift = Korrespondenzanschrift,
                Anzeigename = Anzeigename,
                Gueltigkeit = new ZeitraumType
                {
                    Von = EreignisDatum
                }
            };
            if (Kontakt != null)
            {
                addr.Name = new NameType
                {
                    Anrede = Kontakt.anrede == emaw215.AnredeTyp.Frau ? "Frau" : (Kontakt.anrede == emaw215.AnredeTyp.Herr ? "Herr" : ""),
                    Nachname = Kontakt.name,
                    Vorname = Kontakt.vorname
                };
            }

            if (Adresse != null)
            {
                addr.Anschrift = new AdressenType();
                if (Adresse.ort != null)
                {
                    addr.Anschrift.Ort = Adresse.ort.postort;
                    addr.Anschrift.Plz = Adresse.ort.plz;
                }
                if (Adresse.str != null)
                {
                    addr.Anschrift.Straße = Adresse.str.strasse;
                    addr.Anschrift.HausNr = Adresse.str.hausnummer;
                }
            }
            if (Kommunikation != null)
            {
                addr.Kommunikation = new KommunikationType();
                // Null or empty channels are skipped, so the corresponding fields keep their
                // defaults rather than being set to empty strings.
                if (!string.IsNullOrEmpty(Kommunikation.email))
                {
                    addr.Kommunikation.EMail1 = Kommunikation.email;
                }
                if (!string.IsNullOrEmpty(Kommunikation.fax))
                {
                    addr.Kommunikation.Telefax = Kommunikation.fax;
                }
                if (!string.IsNullOrEmpty(Kommunikation.mobil))
                {
                    addr.Kommunikation.Mobil1 = Kommunikation.mobil;
                }
                if (!string.IsNullOrEmpty(Kommunikation.telefon))
                {
                    addr.Kommunikation.Telefon1 = Kommunikation.telefon;
                }
            }
            return addr;
        }

        /// <summary>
        /// EreignisDatumNeu dates the address validity. EreignisDatum is only used as the default
        /// date of the waiting status.
        /// </summary>
        private static void IntegrateKundeKontaktDatenTyp215(
            Teilnehmer Tn,
            Teilnahmeverlauf Tnv,
            emaw215.KundeKontaktdatenTyp Kundendaten,
            DateTime EreignisDatumNeu,
            DateTime EreignisDatum)
        {
            // An address is created if either a postal address or communication data is present.
            // Unlike the AGH path, communication data is attached to the residence address here.
            if ((Kundendaten.adresse != null) | (Kundendaten.kommunikation != null))
            {
                var addr = CreateAdresse(Kundendaten.adresse, Kundendaten.kommunikation, EreignisDatumNeu, true, Kundendaten.betreuerdaten == null, "Wohnort", null);
                AddAdresse(Tn.Adressen, addr);
                // The delivery note can only be stored when a postal address was given. With
                // communication data alone, Anschrift is null and the note is dropped.
                if (!string.IsNullOrEmpty(Kundendaten.adressezusatz))
                {
                    var pAdr = Tn.Adressen.Last();
                    if (pAdr.Anschrift != null)
                    {
                        pAdr.Anschrift.Zustellzusatz = Kundendaten.adressezusatz;
                    }
                }
            }

            // RehaFall is overwritten on every call. It is true only when the flag is specified
            // and not J, so an unspecified flag yields false.
            Tn.Zusatzinfos.RehaFall = Kundendaten.allgemeinerteilnehmerSpecified && Kundendaten.allgemeinerteilnehmer != emaw215.BooleanStringTyp.J;
            // Only J sets the accommodation form to 1. Any other value leaves the existing form
            // unchanged.
            if (Kundendaten.internatSpecified && Kundendaten.internat == emaw215.BooleanStringTyp.J)
            {
                Tn.Zusatzinfos.Unterbringungsform = 1;
            }
            if (Kundendaten.betreuerdaten != null)
            {
                AddAdresse(Tn.Adressen,
                    CreateAdresse(
                            Kundendaten.betreuerdaten.adresse,
                            Kundendaten.betreuerdaten.betreuerkontakt?.kommunikation,
                            EreignisDatumNeu,
                            false,
                            true,
                            "Betreuer/Vormund",
                            Kundendaten.betreuerdaten.betreuerkontakt));
            }
            // Unlike the AGH path, only the funding period is set here; the planned period of the
            // qualification stage is not touched.
            if (Kundendaten.foerderdauer != null)
            {
                Tnv.FoerderZeitraum.Von = Kundendaten.foerderdauer.von.ToDate();
                Tnv.FoerderZeitraum.Bis = Kundendaten.foerderdauer.bis.ToDate();
            }

            // The waiting status first takes EreignisDatum as its date. A recorded waiting-list
            // date replaces it and overwrites Bemerkungen entirely, formatted with the current
            // culture's short date pattern.
            if (Kundendaten.statuswartet == emaw215.BooleanStringTyp.J)
            {
                Tnv.Status = 4;
                Tnv.StatusSeit = EreignisDatum;
                //Prüfung, ob Datum gesetzt wurde
                if (Kundendaten.warteterfassungsdatum != null)
                {
                    Tnv.Bemerkungen = "Auf Warteliste erfasst seit dem " + Kundendaten.warteterfassungsdatum.ToDate().ToShortDateString();
                    Tnv.StatusSeit = Kundendaten.warteterfassungsdatum.ToDate();
                }
            }
        }
    }
}
