/*
 * Transfers EMAW registration data into a participant's import objects. Nothing is returned; every
 * result is written into the objects passed in. IntegrateAghAnmeldedaten216 handles an AGH
 * registration: funding and stage periods, addresses, contact person fields, birth date, a career
 * entry, measure data, working hours and the placement address. IntegrateKundeKontaktDatenTyp216
 * handles a customer contact record: residence and carer addresses, rehabilitation and boarding
 * flags, funding period and waiting-list status. Both build address entries through CreateAdresse
 * and pass them to AddAdresse. Where code afterwards needs the new entry, it takes the last
 * element of the address list.
 */
using NLog;
using Priletra.ai.KI;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw216;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Window = System.Windows.Window;

namespace Priletra.life { 
    public partial class WizardData : DependencyObject,IDisposable, INotifyPropertyChanged {
        /// <summary>
        /// Does nothing when AghAnmeldedaten is null. reg.Qualifizierungsstufen must already hold
        /// at least one stage, because index 0 is read and written without a check.
        /// </summary>
        private static void IntegrateAghAnmeldedaten216(ImportTnClass Customer, Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, DateTime EreignisDatum, AnmeldedatenAGHTyp AghAnmeldedaten, bool zusage)
        {
            if (AghAnmeldedaten != null)
            {
                // The funding period is written twice: once to the registration and once as the
                // planned period of the first qualification stage. Both therefore always match
                // after an import that carries foerderdauer.
                if (AghAnmeldedaten.foerderdauer != null)
                {
                    reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
                    reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
                }
                // With a commitment, an existing actual start is kept. An empty one takes the
                // planned start, or EreignisDatum if no planned start exists. The actual end is
                // copied only once the planned end has passed. For example, a planned end of
                // yesterday sets the actual end, while a planned end next month leaves it
                // unchanged.
                if (zusage)
                {
                    if (!reg.Qualifizierungsstufen[0].RealerZeitraum.Von.HasValue)
                        reg.Qualifizierungsstufen[0].RealerZeitraum.Von = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von.GetValueOrDefault(EreignisDatum);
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
                        // correspondence address only when no carer data exist, since the carer
                        // entry below takes that role.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.adresse, null, EreignisDatum, true, AghAnmeldedaten.kundendaten.betreuerdaten == null, "Wohnort"));
                    }
                    if (AghAnmeldedaten.kundendaten.betreuerdaten != null)
                    {
                        // Carer data without a contact yields an entry without communication and
                        // name.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.betreuerdaten.adresse, AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, "Betreuer/Vormund", AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt));
                    }
                    // This check sits inside the kundendaten block, so the contact person fields
                    // stay untouched when kundendaten is missing. Any salutation other than Frau
                    // or Herr becomes an empty string.
                    if (AghAnmeldedaten.kontaktagtraegerteam != null)
                    {
                        ed.ApAnrede = ((AghAnmeldedaten.kontaktagtraegerteam.anrede == AnredeTyp.Frau) ? "Frau" : ((AghAnmeldedaten.kontaktagtraegerteam.anrede == AnredeTyp.Herr ? "Herr" : "")));
                        if (AghAnmeldedaten.kontaktagtraegerteam.kommunikation != null)
                        {
                            ed.ApTelefon = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.telefon;
                            ed.ApEMail = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.email;
                        }
                        // Trim removes the joining space when one part is missing. For example,
                        // with no first name only the last name remains, and with neither part the
                        // result is an empty string.
                        ed.ApName = (AghAnmeldedaten.kontaktagtraegerteam.vorname + " " + AghAnmeldedaten.kontaktagtraegerteam.name).Trim();
                    }
                    if (AghAnmeldedaten.kontaktbetreuerteam != null)
                    {
                        // The carer team entry has no postal address, only communication data. It
                        // is marked as neither main nor correspondence address.
                        AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(null, AghAnmeldedaten.kontaktbetreuerteam.kommunikation, EreignisDatum, false, false, "Kontakt Betreuerteam"));
                        // This takes the last list element as the entry just added, then sets its
                        // name and extends its display name.
                        var f = Customer.Teilnehmer.Adressen.Last();
                        f.Name = new NameType()
                        {
                            Vorname = AghAnmeldedaten.kontaktbetreuerteam.vorname,
                            Nachname = AghAnmeldedaten.kontaktbetreuerteam.name,
                            Anrede = ((AghAnmeldedaten.kontaktbetreuerteam.anrede == AnredeTyp.Frau) ? "Frau" : ((AghAnmeldedaten.kontaktbetreuerteam.anrede == AnredeTyp.Herr ? "Herr" : "")))
                        };
                        // A null orgzeichen still appends the bracket text, leaving it empty after
                        // the colon.
                        f.Anzeigename += " (Org.-Zeichen: "+ AghAnmeldedaten.kontaktbetreuerteam.orgzeichen +")";
                    }
                    if (AghAnmeldedaten.kundendaten.geburtsdatum != null)
                    {
                        // Unparsable birth date parts fall back to year 2000, month 1, day 1
                        // independently, so a bad year alone gives e.g. 2000-05-17. Numbers that
                        // parse but are out of range (month 13, day 31 in April) fall back too.
                        Customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(AghAnmeldedaten.kundendaten.geburtsdatum.jahr, AghAnmeldedaten.kundendaten.geburtsdatum.monat, AghAnmeldedaten.kundendaten.geburtsdatum.tag);
                    }
                    if (AghAnmeldedaten.kundendaten.teilnahme != null)
                    {
                        // A new career entry is added on every call that has teilnahme data.
                        // Tätigkeit stays unset without a job title. Zeitraum needs both a job
                        // title and dkzzeitraum.
                        var bd = new BerufsdatenWerdegang();
                        if (AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung != null)
                        {
                            bd.Tätigkeit = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                            if (AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum != null)
                                bd.Zeitraum = new ZeitraumType()
                                {
                                    Von = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.von.ToDate(),
                                    Bis = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.bis.ToDate()
                                };
                        }
                        bd.Bemerkungen = "Import über EMAW";
                        Customer.Teilnehmer.Berufsdaten.Werdegang.Add(bd);
                    }
                    // Maßnahmedaten is replaced as a whole, so values from an earlier import are
                    // discarded. The job title and placement fields are only refilled below when
                    // their source data exist. Enum values are stored as their int values.
                    reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten
                    {
                        AghZeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung,
                        AghFahrkosten = AghAnmeldedaten.kundendaten.individuellefahrkosten.ToDecimal(),
                        AghBetragMAE = AghAnmeldedaten.kundendaten.individuellemae.ToDecimal(),
                        AghWochenstunden = (double)AghAnmeldedaten.kundendaten.individuellewochenstunden.ToDecimal()
                    };
                    if (AghAnmeldedaten.kundendaten.teilnahme?.berufsbezeichnung != null)
                    {
                        reg.Maßnahmedaten.AghBerufsbezeichnung = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
                    }
                    // Only the first working-time record is updated; a new one is created only if
                    // the list is empty. Any further records are left as they are.
                    Arbeitszeiten arbeitszeiten;
                    if (reg.Arbeitszeiten.Count > 0) arbeitszeiten = reg.Arbeitszeiten.First();
                    else
                    {
                        arbeitszeiten = new Arbeitszeiten();
                        reg.Arbeitszeiten.Add(arbeitszeiten);
                    }
                    arbeitszeiten.ArbeitszeitForm = (int)AghAnmeldedaten.kundendaten.arbeitszeitform;
                    arbeitszeiten.Zeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung;
                    arbeitszeiten.Bemerkungen = "Import über EMAW";
                    // Validity starts at the registration date and is left open-ended.
                    arbeitszeiten.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum, null);
                    arbeitszeiten.HatRegelarbeitszeit = false;
                    arbeitszeiten.RegelmäßigeArbeitszeit = new ZeitraumType(AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.ToDate(), AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.ToDate());
                    // A weekday is added only if it is not already present. Repeated imports
                    // therefore create no duplicate days, but days that already exist keep their
                    // earlier time even when the regular time has changed.
                    foreach (var Tag in AghAnmeldedaten.kundendaten.regelmaessigearbeitstage)
                    {
                        if (!arbeitszeiten.Tage.Any(x => x.Wochentag == (int)Tag))
                        {
                            arbeitszeiten.Tage.Add(new ArbeitszeitenTage
                            {
                                Wochentag = (int)Tag,
                                IstAusnahme = false,
                                Zeit = arbeitszeiten.RegelmäßigeArbeitszeit,
                            });
                        }
                    }
                    // The placement type is stored as an int.
                    if (AghAnmeldedaten.kundendaten.teilnahme?.einsatzstelle != null)
                    { 
                        reg.Maßnahmedaten.AghEinsatzstelle = (int) AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.ausgeuebtbei;
                        if ( AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse != null)
                        {
                            // Street and house number are joined into one string and trimmed. For
                            // example, a missing house number gives just the street, and a missing
                            // str part gives an empty string. CreateAdresse, by contrast, keeps
                            // the two in separate fields.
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
        /// Builds one address entry that is valid from EreignisDatum with no end date. Each part is
        /// optional: the name is set only with a Kontakt, the postal address only with an Adresse,
        /// and the communication data only with Kommunikation.
        /// </summary>
        private static PersonenAdressen CreateAdresse(AdresseTyp Adresse, KommunikationswegeTyp Kommunikation, DateTime EreignisDatum, bool Hauptanschrift, bool Korrespondenzanschrift, string Anzeigename, KontaktTyp Kontakt = null)
        {
            var neu = new PersonenAdressen
            {
                IstHauptanschrift = Hauptanschrift,
                IstKorrespondenzanschrift = Korrespondenzanschrift,
                Anzeigename = Anzeigename,
                Gueltigkeit = new ZeitraumType { Von = EreignisDatum }
            };
            if (Kontakt != null)
            {
                neu.Name = new NameType 
                {
                    Anrede = Kontakt.anrede == AnredeTyp.Frau ? "Frau" : Kontakt.anrede == AnredeTyp.Herr ? "Herr" : "", 
                    Nachname = Kontakt.name, 
                    Vorname = Kontakt.vorname
                };
            }
            // Anschrift is created whenever Adresse is non-null, even if both ort and str are
            // null, in which case it stays empty.
            if (Adresse != null)
            {
                neu.Anschrift = new AdressenType();
                if (Adresse.ort != null)
                {
                    neu.Anschrift.Ort = Adresse.ort.postort;
                    neu.Anschrift.Plz = Adresse.ort.plz;
                }
                if (Adresse.str != null)
                {
                    neu.Anschrift.Straße = Adresse.str.strasse;
                    neu.Anschrift.HausNr = Adresse.str.hausnummer;
                }
            }
            // A communication object is created whenever Kommunikation is given, but only
            // non-empty values are copied, and only into the first slot of each kind. If all
            // values are empty, the object is created but left empty.
            if (Kommunikation != null)
            {
                neu.Kommunikation = new KommunikationType();
                if (!string.IsNullOrEmpty(Kommunikation.email))
                {
                    neu.Kommunikation.EMail1 = Kommunikation.email;
                }
                if (!string.IsNullOrEmpty(Kommunikation.fax))
                {
                    neu.Kommunikation.Telefax = Kommunikation.fax;
                }
                if (!string.IsNullOrEmpty(Kommunikation.mobil))
                {
                    neu.Kommunikation.Mobil1 = Kommunikation.mobil;
                }
                if (!string.IsNullOrEmpty(Kommunikation.telefon))
                {
                    neu.Kommunikation.Telefon1 = Kommunikation.telefon;
                }
            }
            return neu;
        }
        /// <summary>
        /// EreignisDatumNeu sets the validity of the new addresses. EreignisDatum is the default
        /// start of the waiting status.
        /// </summary>
        private static void IntegrateKundeKontaktDatenTyp216(Teilnehmer Tn, Teilnahmeverlauf Tnv, KundeKontaktdatenTyp Kundendaten, DateTime EreignisDatumNeu, DateTime EreignisDatum)
        {
            // The non-short-circuit | compares two plain null checks, so the result equals ||. An
            // entry is created when either the address or the communication data exist.
            if ((Kundendaten.adresse != null) | (Kundendaten.kommunikation != null))
            {
                AddAdresse(Tn.Adressen, CreateAdresse(Kundendaten.adresse, Kundendaten.kommunikation, EreignisDatumNeu, true, Kundendaten.betreuerdaten == null, "Wohnort"));
                // The delivery note goes onto the entry just added. That entry only has an
                // Anschrift when Kundendaten.adresse was non-null, so a note arriving with
                // communication data alone is dropped.
                if (!string.IsNullOrEmpty(Kundendaten.adressezusatz))
                {
                    var z = Tn.Adressen.Last();
                    if (z.Anschrift != null)
                    {
                        z.Anschrift.Zustellzusatz = Kundendaten.adressezusatz;
                    }
                }
            }
            // This overwrites the flag on every call. An unspecified value gives false, and a
            // specified value gives true unless it is J.
            Tn.Zusatzinfos.RehaFall = Kundendaten.allgemeinerteilnehmerSpecified && Kundendaten.allgemeinerteilnehmer != BooleanStringTyp.J;
            // Unterbringungsform is set only for an explicit J; otherwise the previous value is
            // kept.
            if (Kundendaten.internatSpecified && Kundendaten.internat == BooleanStringTyp.J)
            {
                Tn.Zusatzinfos.Unterbringungsform = 1;
            }
            if (Kundendaten.betreuerdaten != null)
            {
                AddAdresse(Tn.Adressen, CreateAdresse(Kundendaten.betreuerdaten.adresse, Kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatumNeu, false, true, "Betreuer/Vormund", Kundendaten.betreuerdaten.betreuerkontakt));
            }
            // Unlike the AGH path, only the registration's funding period is set here, not the
            // planned stage period.
            if (Kundendaten.foerderdauer != null)
            {
                Tnv.FoerderZeitraum.Von = Kundendaten.foerderdauer.von.ToDate();
                Tnv.FoerderZeitraum.Bis = Kundendaten.foerderdauer.bis.ToDate();
            }
            // With a waiting status, StatusSeit defaults to EreignisDatum. When a capture date
            // exists, it overrides StatusSeit and replaces Bemerkungen with a text containing that
            // date in the current culture's short date format.
            if (Kundendaten.statuswartet == BooleanStringTyp.J)
            {
                Tnv.Status = 4;
                Tnv.StatusSeit = EreignisDatum;
                if (Kundendaten.warteterfassungsdatum != null)
                {
                    Tnv.Bemerkungen = "Auf Warteliste erfasst seit dem " + Kundendaten.warteterfassungsdatum.ToDate().ToShortDateString();
                    Tnv.StatusSeit = Kundendaten.warteterfassungsdatum.ToDate();
                }
            }
        }
    }
}
