/*
 * Merges an incoming AGH registration record into a participant, their participation history
 * (`Teilnahmeverlauf`) and their EMAW data, changing the passed objects in place.
 * `IntegrateAghAnmeldedaten214` copies several kinds of data: the funding period, the planned and
 * actual period of the first qualification stage, address and contact entries, birth date,
 * occupational history, measure data, working times and the place of work.
 * `IntegrateKundeKontaktDatenTyp214` takes customer contact data and fills in the home and
 * guardian addresses, the rehab and boarding flags, the funding period and the waiting-list
 * status. Both build address entries through `CreateAdresse` and hand each one to `AddAdresse`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using Priletra.ai.Desktop;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw214;
using Priletra.life.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using Priletra.life.Windows;
using Priletra.Navigator;
using Priletra.Resources;

namespace Priletra.life
{
    /// <summary>
    /// Enthält Daten und Methoden für den Wizard
    /// </summary>
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
    {
		/// <summary>
		/// Reads `reg.Qualifizierungsstufen[0]`, so the history needs at least one qualification
		/// stage. Nothing happens when `AghAnmeldedaten` is null.
		/// </summary>
		private static void IntegrateAghAnmeldedaten214(ImportTnClass Customer, Teilnahmeverlauf reg, TeilnehmerEmawDaten ed, DateTime EreignisDatum, AnmeldedatenAGHTyp AghAnmeldedaten, bool zusage)
		{
			if (AghAnmeldedaten != null)
			{
				if (AghAnmeldedaten.foerderdauer != null)
				{
					reg.FoerderZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
					reg.FoerderZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();

					// The planned period of the first stage gets the same dates as the funding
					// period.
					reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von = AghAnmeldedaten.foerderdauer.von.ToDate();
					reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = AghAnmeldedaten.foerderdauer.bis.ToDate();
				}

				// The actual period is touched only on acceptance (`zusage`).
				if (zusage)
				{
					ZeitraumType tn = reg.Qualifizierungsstufen[0].RealerZeitraum;

					// An actual start already recorded is kept. Only an empty start is filled.
					if (!tn.Von.HasValue)
					{
						// The planned start is used if present; otherwise the event date. With no
						// planned start and an event date of 3 March, the actual start becomes 3
						// March.
						var von = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Von.GetValueOrDefault(EreignisDatum);
						tn.Von = von;
					}

					// The actual end is set only once the planned end has passed. A planned end of
					// yesterday is copied, while one next month leaves the actual end as it was.
					if (reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis.HasValue && reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis < DateTime.Today)
					{
						reg.Qualifizierungsstufen[0].RealerZeitraum.Bis = reg.Qualifizierungsstufen[0].GeplanterZeitraum.Bis;
					}
				}

				if (AghAnmeldedaten.kundendaten != null)
				{
					if (AghAnmeldedaten.kundendaten.adresse != null)
					{
						// The home address is always the main address. It is the correspondence
						// address only when no guardian data exists, because otherwise the
						// guardian entry takes that role.
						AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(AghAnmeldedaten.kundendaten.adresse, null, EreignisDatum, true, AghAnmeldedaten.kundendaten.betreuerdaten == null, "Wohnort", null));
					}

					if (AghAnmeldedaten.kundendaten.betreuerdaten != null)
					{
						// The guardian's entry always becomes the correspondence address.
						// betreuerkontakt is optional; without it the entry has no communication
						// data and no name.
						AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(
							AghAnmeldedaten.kundendaten.betreuerdaten.adresse,
							AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, 
							"Betreuer/Vormund", 
							AghAnmeldedaten.kundendaten.betreuerdaten.betreuerkontakt
							));
					}

					// This sits inside the `kundendaten` check, so the contact person is ignored
					// when `kundendaten` is null.
					if (AghAnmeldedaten.kontaktagtraegerteam != null)
					{
						// Any salutation other than Frau or Herr becomes an empty string.
						ed.ApAnrede = AghAnmeldedaten.kontaktagtraegerteam.anrede == AnredeTyp.Frau ? "Frau" : AghAnmeldedaten.kontaktagtraegerteam.anrede == AnredeTyp.Herr ? "Herr" : "";
						if (AghAnmeldedaten.kontaktagtraegerteam.kommunikation != null)
						{
							ed.ApTelefon = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.telefon;
							ed.ApEMail = AghAnmeldedaten.kontaktagtraegerteam.kommunikation.email;
						}
						// `Trim` drops the separating space when a part is missing. A null first
						// name and the surname "Meier" give "Meier".
						ed.ApName = $"{AghAnmeldedaten.kontaktagtraegerteam.vorname} {AghAnmeldedaten.kontaktagtraegerteam.name}".Trim();
					}

					if (AghAnmeldedaten.kontaktbetreuerteam != null)
					{
						// This entry carries only communication data, with no postal address and
						// neither main nor correspondence flag. Its name is set right after.
						AddAdresse(Customer.Teilnehmer.Adressen, CreateAdresse(null, AghAnmeldedaten.kontaktbetreuerteam.kommunikation, EreignisDatum, false, false, 
							"Kontakt Betreuerteam", 
							null
							));

						// Assumes the entry just handed to `AddAdresse` is the last one in the
						// list.
						var ak = Customer.Teilnehmer.Adressen.Last();
						ak.Name = new NameType()
						{
							Vorname = AghAnmeldedaten.kontaktbetreuerteam.vorname,
							Nachname = AghAnmeldedaten.kontaktbetreuerteam.name,
							Anrede = AghAnmeldedaten.kontaktbetreuerteam.anrede == AnredeTyp.Frau ? "Frau" : AghAnmeldedaten.kontaktbetreuerteam.anrede == AnredeTyp.Herr ? "Herr" : ""
						};
						// Yields "Kontakt Betreuerteam (Org.-Zeichen: …)". A null `orgzeichen`
						// leaves the parentheses with nothing after the colon.
						ak.Anzeigename += $" (Org.-Zeichen: {AghAnmeldedaten.kontaktbetreuerteam.orgzeichen})";
					}

					if (AghAnmeldedaten.kundendaten.geburtsdatum != null)
					{
						// Parts that cannot be parsed or lie out of range, such as month 13 or
						// day 0, fall back to year 2000, month 1 and day 1.
						Customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(AghAnmeldedaten.kundendaten.geburtsdatum.jahr, AghAnmeldedaten.kundendaten.geburtsdatum.monat, AghAnmeldedaten.kundendaten.geburtsdatum.tag);
					}

					if (AghAnmeldedaten.kundendaten.teilnahme != null)
					{
						// A new career entry is added on every call, with no check for an existing
						// one.
						var t = new BerufsdatenWerdegang();
						if (AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung != null)
						{
							t.Tätigkeit = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
							if (AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum != null)
							{
								t.Zeitraum = new ZeitraumType()
								{
									Von = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.von.ToDate(),
									Bis = AghAnmeldedaten.kundendaten.teilnahme.dkzzeitraum.bis.ToDate(),
								};
							}
						}
						t.Bemerkungen = "Import über EMAW";

						Customer.Teilnehmer.Berufsdaten.Werdegang.Add(t);
					}

					// Replaces any previous measure data completely. The job title and place of
					// work are filled in afterwards.
					reg.Maßnahmedaten = new TeilnehmerMaßnahmedaten()
					{
						AghZeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung,
						AghFahrkosten = AghAnmeldedaten.kundendaten.individuellefahrkosten.ToDecimal(),
						AghBetragMAE = AghAnmeldedaten.kundendaten.individuellemae.ToDecimal(),
						AghWochenstunden = (double)AghAnmeldedaten.kundendaten.individuellewochenstunden.ToDecimal(),
					};
					// A missing `teilnahme` or job title leaves `AghBerufsbezeichnung` unset.
					if (AghAnmeldedaten.kundendaten.teilnahme?.berufsbezeichnung != null)
					{
						reg.Maßnahmedaten.AghBerufsbezeichnung = AghAnmeldedaten.kundendaten.teilnahme.berufsbezeichnung.beruf;
					}

					// Reuses the first working-time entry, so repeated imports update it instead
					// of adding another.
					Arbeitszeiten ar;
					if (reg.Arbeitszeiten.Count > 0)
					{
						ar = reg.Arbeitszeiten.First();
					}
					else
					{
						ar = new Arbeitszeiten();
						reg.Arbeitszeiten.Add(ar);
					}
					ar.ArbeitszeitForm = (int)AghAnmeldedaten.kundendaten.arbeitszeitform;
					ar.Zeitverteilung = (int)AghAnmeldedaten.kundendaten.zeitverteilung;
					ar.Bemerkungen = "Import über EMAW";

					// Validity starts at the registration date and has no end.
					ar.Gültigkeitszeitraum = new ZeitraumType(ed.Anmeldung.Datum, null);
					ar.HatRegelarbeitszeit = false;
					// The regular start and end times come from `zeitvon` and `zeitbis` of the
					// record.
					ar.RegelmäßigeArbeitszeit = new ZeitraumType(AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitvon.ToDate(), AghAnmeldedaten.kundendaten.regelmaessigearbeitszeit.zeitbis.ToDate());
					// Weekdays already present are skipped. If Monday exists, its time stays as it
					// was, and only new days get the regular time.
					foreach (var Tag in AghAnmeldedaten.kundendaten.regelmaessigearbeitstage)
					{
						if (!ar.Tage.Any(x => x.Wochentag.HasValue && x.Wochentag.Value == (int)Tag))
						{
							ar.Tage.Add(new ArbeitszeitenTage()
							{
								Wochentag = (int)Tag,
								IstAusnahme = false,
								Zeit = ar.RegelmäßigeArbeitszeit,
							});
						}
					}

					if (AghAnmeldedaten.kundendaten.teilnahme?.einsatzstelle != null)
					{
						reg.Maßnahmedaten.AghEinsatzstelle = (int)AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.ausgeuebtbei;

						if (AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse != null)
						{
							reg.Maßnahmedaten.AghEsAdresse = new AdressenType()
							{
								Ort = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.postort,
								Plz = AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.ort?.plz,
								Strasse = $"{AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.strasse} {AghAnmeldedaten.kundendaten.teilnahme.einsatzstelle.adresse.str?.hausnummer}".Trim()
							};
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds one address entry valid from the event date with no end. `Kontakt`, `Adresse` and
		/// `Kommunikation` are each optional; a null one leaves `Name`, `Anschrift` or
		/// `Kommunikation` unset.
		/// </summary>
		private static PersonenAdressen CreateAdresse(AdresseTyp Adresse, KommunikationswegeTyp Kommunikation, DateTime EreignisDatum, bool Hauptanschrift, bool Korrespondenzanschrift, string Anzeigename, KontaktTyp Kontakt)
		{
			var a = new PersonenAdressen
			{
				IstHauptanschrift = Hauptanschrift,
				IstKorrespondenzanschrift = Korrespondenzanschrift,
				Anzeigename = Anzeigename,
				Gueltigkeit = new ZeitraumType() { Von = EreignisDatum }
			};

			if (Kontakt != null)
			{
				a.Name = new NameType()
				{
					Anrede = Kontakt.anrede == AnredeTyp.Frau ? "Frau" : Kontakt.anrede == AnredeTyp.Herr ? "Herr" : "",
					Nachname = Kontakt.name,
					Vorname = Kontakt.vorname
				};
			}

			if (Adresse != null)
			{
				a.Anschrift = new AdressenType();
				if (Adresse.ort != null)
				{
					a.Anschrift.Ort = Adresse.ort.postort;
					a.Anschrift.Plz = Adresse.ort.plz;
				}
				if (Adresse.str != null)
				{
					a.Anschrift.Straße = Adresse.str.strasse;
					a.Anschrift.HausNr = Adresse.str.hausnummer;
				}
			}

			if (Kommunikation != null)
			{
				a.Kommunikation = new KommunikationType();
				// Null or empty channels are skipped, so only supplied values are written.
				if (!string.IsNullOrEmpty(Kommunikation.email))
				{
					a.Kommunikation.EMail1 = Kommunikation.email;
				}
				if (!string.IsNullOrEmpty(Kommunikation.fax))
				{
					a.Kommunikation.Telefax = Kommunikation.fax;
				}
				if (!string.IsNullOrEmpty(Kommunikation.mobil))
				{
					a.Kommunikation.Mobil1 = Kommunikation.mobil;
				}
				if (!string.IsNullOrEmpty(Kommunikation.telefon))
				{
					a.Kommunikation.Telefon1 = Kommunikation.telefon;
				}
			}

			return a;
		}

		/// <summary>
		/// `Kundendaten` must not be null. `EreignisDatumNeu` dates the address entries, while
		/// `EreignisDatum` dates the status.
		/// </summary>
		private static void IntegrateKundeKontaktDatenTyp214(Teilnehmer Tn, Teilnahmeverlauf Tnv, KundeKontaktdatenTyp Kundendaten, DateTime EreignisDatumNeu, DateTime EreignisDatum)
		{
			// An entry is created when either the address or the communication data is present.
			// Its main and correspondence flags follow the same rule as in the AGH import.
			if (Kundendaten.adresse != null || Kundendaten.kommunikation != null)
			{
				AddAdresse(Tn.Adressen, CreateAdresse(Kundendaten.adresse, Kundendaten.kommunikation, EreignisDatumNeu, true, Kundendaten.betreuerdaten == null, "Wohnort", null));

				if (!string.IsNullOrEmpty(Kundendaten.adressezusatz))
				{
					// The address suffix goes to the entry just added, but only if it has a postal
					// address, which means `adresse` was supplied.
					var t = Tn.Adressen.Last();
					if (t.Anschrift != null)
					{
						t.Anschrift.Zustellzusatz = Kundendaten.adressezusatz;
					}
				}
			}
			// True only when specified and not N. An unspecified flag sets false, overwriting any
			// earlier value.
			Tn.Zusatzinfos.RehaFall = Kundendaten.allgemeinerteilnehmerSpecified && Kundendaten.allgemeinerteilnehmer != BooleanStringTyp.N;
			// Boarding form 1 is set only for J. Otherwise the value is left unchanged.
			if (Kundendaten.internatSpecified && Kundendaten.internat == BooleanStringTyp.J)
			{
				Tn.Zusatzinfos.Unterbringungsform = 1;
			}
			if (Kundendaten.betreuerdaten != null)
			{
				AddAdresse(Tn.Adressen, CreateAdresse(
					Kundendaten.betreuerdaten.adresse,
					Kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatumNeu, false, true, 
					"Betreuer/Vormund", 
					Kundendaten.betreuerdaten.betreuerkontakt
					));
			}

			if (Kundendaten.foerderdauer != null)
			{
				Tnv.FoerderZeitraum.Von = Kundendaten.foerderdauer.von.ToDate();
				Tnv.FoerderZeitraum.Bis = Kundendaten.foerderdauer.bis.ToDate();
			}

			// A waiting participant gets status 4, dated at the event date. If a capture date
			// exists, it replaces that date and overwrites the remarks.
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
