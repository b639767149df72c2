/*
 * Writes one registration record of the 211 interface into the customer's participation history,
 * personal data and EMAW master data. The method first sets the status fields, then copies each
 * optional customer section only when it is present. It then branches on the concrete registration
 * subtype (abH, BaE, BvB, REHA, AMP). Each branch calls GetRegistrierung again with a type
 * argument and copies the BA contact person and the data specific to that type. The generic
 * customer section must run before the branches, because the BvB branch picks its type from the
 * RehaFall value set there.
 */
using Priletra.emaw.Core.emaw211;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;


namespace Priletra.life;
public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged {
	/// <summary>
	/// Aufträge is passed by reference into every GetRegistrierung call, so whatever those calls do
	/// to the list reaches the caller. Lebenslauf and emawStamm are taken once near the start, and
	/// every subtype branch writes into them.
	/// </summary>
	private static void IntegrateEmawAnmeldung211(IEmawData emaw, AnmeldungTyp anmeldung, ImportTnClass customer,
			Ereignisse NeuesEreignis, ref List<Priletra.life.data.EntityClasses.Auftraege> Aufträge) {
		// The new event gets status 2, and the customer is flagged as registered as of the event
		// date carried by emaw.
		NeuesEreignis.Status = 2;
		customer.Anmeldung = true;
		customer.AnmeldungAm = emaw.EreignisDatum;
		Teilnahmeverlauf Lebenslauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger,
				emaw.Verfahrenszweig, ref Aufträge);
		// The history's status is set to 0, starting on the same event date used for AnmeldungAm.
		Lebenslauf.Status = 0;
		Lebenslauf.StatusSeit = emaw.EreignisDatum;
		// This needs at least one EMAW data entry in the history. Only the first entry receives
		// the registration event and, later, the contact person fields.
		TeilnehmerEmawDaten emawStamm = Lebenslauf.EmawDaten[0];
		// The registration is stored as already done, reusing the date and ID of the event passed
		// in rather than emaw.EreignisDatum.
		emawStamm.Anmeldung = new Ereignis {
			Datum = NeuesEreignis.EreignisDatum,
			ID = NeuesEreignis.EreignisID,
			Erledigt = true
		};
		emawStamm.BemerkungCoSach = anmeldung.bemerkungcosach;
		// The funding period goes into both the overall funding period and the planned period of
		// the first qualification stage, so the history must already hold at least one stage.
		if (anmeldung.foerderdauer != null) {
			Lebenslauf.FoerderZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
			Lebenslauf.FoerderZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
			Lebenslauf.Qualifizierungsstufen[0].GeplanterZeitraum.Von = anmeldung.foerderdauer.von.ToDate();
			Lebenslauf.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = anmeldung.foerderdauer.bis.ToDate();
		}
		// An empty target leaves any existing target untouched. The abH branch below may still
		// overwrite it with its own funding goal.
		if (!string.IsNullOrEmpty(anmeldung.massnahmeziel)) {
			Lebenslauf.Massnahmeziele.Ziel = anmeldung.massnahmeziel;
		}
		if (anmeldung.kundendaten != null) {
			// An address is built when either the address or the communication part is present.
			// The flag after true is true only when betreuer is N, so J or any other value gives
			// false.
			if (anmeldung.kundendaten.adresse != null || anmeldung.kundendaten.kommunikation != null) {
				AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(anmeldung.kundendaten.adresse,
						anmeldung.kundendaten.kommunikation, NeuesEreignis.EreignisDatum, true,
						anmeldung.kundendaten.betreuer == BooleanStringTyp.N, "Wohnort", null));
				if (!string.IsNullOrEmpty(anmeldung.kundendaten.adressezusatz)) {
					// The address suffix goes onto whatever entry is last in Adressen after
					// AddAdresse has run.
					PersonenAdressen LastAdr = customer.Teilnehmer.Adressen.Last();
					LastAdr.Anschrift.Zustellzusatz = anmeldung.kundendaten.adressezusatz;
				}
			}
			// Any value other than N, including J, makes this a rehab case. The BvB branch reads
			// this value later.
			customer.Teilnehmer.Zusatzinfos.RehaFall =
					anmeldung.kundendaten.allgemeinerteilnehmer != BooleanStringTyp.N;
			// A guardian address is added only for betreuer J with guardian data present. A
			// missing betreuerkontakt passes null communication through the null-conditional
			// operator.
			if (anmeldung.kundendaten.betreuer == BooleanStringTyp.J && anmeldung.kundendaten.betreuerdaten != null) {
				AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(anmeldung.kundendaten.betreuerdaten.adresse,
						anmeldung.kundendaten.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum,
						false, true,
						"Betreuer/Vormund", anmeldung.kundendaten.betreuerdaten.betreuerkontakt));
			}
			if (anmeldung.kundendaten.geburtsdatum != null) {
				// Each date part that does not parse falls back on its own. For example, jahr "x",
				// monat "5", tag "12" gives 12 May 2000. Parts that parse but lie out of range,
				// such as month 13, fall back the same way.
				customer.Teilnehmer.Geburtsdatum = GeburtsdatumOderVorgabe(anmeldung.kundendaten.geburtsdatum.jahr, anmeldung.kundendaten.geburtsdatum.monat, anmeldung.kundendaten.geburtsdatum.tag);
			}
			// Each import appends new training, qualification and school entries. Existing entries
			// are not searched or replaced.
			if (anmeldung.kundendaten.qualifikation != null) {
				if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.berufsausbildung)) {
					BerufsdatenAusbildungen Ausbildung = new BerufsdatenAusbildungen {
						Ausbildungsberuf = anmeldung.kundendaten.qualifikation.berufsausbildung,
						Bemerkungen = "Import über EMAW"
					};
					customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(Ausbildung);
				}
				if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.qualifikation)) {
					BerufsdatenQualifikationen Qualifikation = new BerufsdatenQualifikationen {
						Bezeichnung = anmeldung.kundendaten.qualifikation.qualifikation,
						Bemerkungen = "Import über EMAW"
					};
					customer.Teilnehmer.Berufsdaten.Qualifikationen.Add(Qualifikation);
				}
				if (!string.IsNullOrEmpty(anmeldung.kundendaten.qualifikation.schulabschluss)) {
					SchuldatenAllgemein Abschluss = new SchuldatenAllgemein {
						Bezeichnung = "Allgemeiner Abschluss",
						Bemerkungen = "Import über EMAW"
					};
					// The school leaving certificate is matched case-insensitively against
					// internal list entries only, so "ABC" matches "abc", and the first match
					// wins. Without a match, the entry is still added but SchulabschlussID is not
					// set.
					Priletra.life.Enumerations.Listings.Schulabschluss Schule = Priletra.life.Enumerations.Listings.Schulabschlüsse.Where(x => x.EmawBildungsabschluss != null
							&& x.EmawBildungsabschluss.ToLower() ==
							anmeldung.kundendaten.qualifikation.schulabschluss.ToLower() && x.IstIntern)
							.FirstOrDefault();
					if (Schule != null) {
						Abschluss.SchulabschlussID = Schule.ID;
					}
					customer.Teilnehmer.Schuldaten.Allgemein.Add(Abschluss);
				}
			}
			// This applies only when the legal basis was sent. SGBII maps to "SGB II", and every
			// other value maps to "SGB III".
			if (anmeldung.kundendaten.rechtskreisSpecified) {
				customer.Teilnehmer.Zusatzinfos.Rechtskreis = anmeldung.kundendaten.rechtskreis == RechtskreisTyp.SGBII
						? "SGB II"
						: "SGB III";
			}
			// The same social insurance number fills both the SV number and the pension insurance
			// number.
			if (!string.IsNullOrEmpty(anmeldung.kundendaten.svnummer)) {
				customer.Teilnehmer.Infos.SVNr = anmeldung.kundendaten.svnummer;
				customer.Teilnehmer.Infos.Rentenversicherungsnummer = anmeldung.kundendaten.svnummer;
			}
		}
		// Only the first matching subtype runs. A registration of any other type ends after the
		// generic part above.
		if (anmeldung is AnmeldungABHTyp abhAnmeldung) {
			// The returned history is discarded. Lebenslauf and emawStamm from the first
			// GetRegistrierung call stay the objects written to below.
			_ = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig,
					ref Aufträge, DefinedTypes.abH);
			if (abhAnmeldung.ansprechpartnerba != null) {
				// Frau and Herr map to their words, and any other salutation gives an empty
				// string. Trim removes the separator when a name part is missing: vorname null and
				// name "X" concatenate to " X", which becomes "X".
				emawStamm.ApAnrede = abhAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Frau
						? "Frau"
						: abhAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Herr
								? "Herr"
								: "";
				if (abhAnmeldung.ansprechpartnerba.kommunikation != null) {
					emawStamm.ApTelefon = abhAnmeldung.ansprechpartnerba.kommunikation.telefon;
					emawStamm.ApEMail = abhAnmeldung.ansprechpartnerba.kommunikation.email;
				}
				emawStamm.ApName = (abhAnmeldung.ansprechpartnerba.vorname + " " + abhAnmeldung.ansprechpartnerba.name)
						.Trim();
			}
			// Item clears the target, even one set earlier from massnahmeziel. Values not listed
			// here leave the target as it was.
			if (abhAnmeldung.foerderzielABHSpecified) {
				switch (abhAnmeldung.foerderzielABH) {
					case FoerderzielABHTyp.Item:
						Lebenslauf.Massnahmeziele.Ziel = string.Empty;
						break;
					case FoerderzielABHTyp.Item1IntegrationinAusbildung:
						Lebenslauf.Massnahmeziele.Ziel = "Integration in Ausbildung";
						break;
					case FoerderzielABHTyp.Item2VerbleibinAusbildung:
						Lebenslauf.Massnahmeziele.Ziel = "Verbleib in Ausbildung";
						break;
					case FoerderzielABHTyp.Item3WiederaufnahmederAusbildung:
						Lebenslauf.Massnahmeziele.Ziel = "Wiederaufnahme der Ausbildung";
						break;
					case FoerderzielABHTyp.Item4FestigungdesArbeitsverhältnisses:
						Lebenslauf.Massnahmeziele.Ziel = "Festigung des Arbeitsverhältnisses";
						break;
					case FoerderzielABHTyp.Item5ErfolgreicherVerlaufEinstiegsqualifizierung:
						Lebenslauf.Massnahmeziele.Ziel = "Erfolgreicher Verlauf der Einstiegsqualifizierung";
						break;
				}
			}
			// Any present abH data adds a training entry, using "keine Angabe" when the occupation
			// is blank or whitespace. The training company is appended to the remarks after a
			// blank line.
			if (abhAnmeldung.abhdaten != null) {
				BerufsdatenAusbildungen Ausbildung = new BerufsdatenAusbildungen {
					Ausbildungsberuf = string.IsNullOrWhiteSpace(abhAnmeldung.abhdaten.ausbildungsberuf)
							? "keine Angabe"
							: abhAnmeldung.abhdaten.ausbildungsberuf,
					Bemerkungen = "Import über EMAW"
				};
				if (!string.IsNullOrEmpty(abhAnmeldung.abhdaten.ausbildungsbetrieb)) {
					Ausbildung.Bemerkungen += Environment.NewLine + Environment.NewLine + "Ausbildungsbetrieb: "
							+ abhAnmeldung.abhdaten.ausbildungsbetrieb;
				}
				customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(Ausbildung);
				// Maßnahmedaten is replaced by a new object, so any values it held before this
				// import are dropped.
				Lebenslauf.Maßnahmedaten = new TeilnehmerMaßnahmedaten();
				Lebenslauf.Maßnahmedaten.AbhBerufspraktischeInhalte =
						abhAnmeldung.abhdaten.berufspraktische_inhalte == BooleanStringTyp.J;
				Lebenslauf.Maßnahmedaten.AbhSozPädBetreuung =
						abhAnmeldung.abhdaten.soz_paed_betreuung == BooleanStringTyp.J;
				Lebenslauf.Maßnahmedaten.AbhStundenFörderbereich = abhAnmeldung.abhdaten.stunden_foerderbereich;
				Lebenslauf.Maßnahmedaten.AbhStundenGesamt = abhAnmeldung.abhdaten.stunden_gesamt;
				Lebenslauf.Maßnahmedaten.AbhStundenLageVerteilung = abhAnmeldung.abhdaten.stunden_lage_verteilung;
			}
		} else if (anmeldung is AnmeldungBAETyp baeAnmeldung) {
			// The returned history is not used here either.
			customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge,
					DefinedTypes.BaE);
			if (baeAnmeldung.ansprechpartnerba != null) {
				emawStamm.ApAnrede = baeAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Frau
						? "Frau"
						: baeAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Herr
								? "Herr"
								: "";
				if (baeAnmeldung.ansprechpartnerba.kommunikation != null) {
					emawStamm.ApTelefon = baeAnmeldung.ansprechpartnerba.kommunikation.telefon;
					emawStamm.ApEMail = baeAnmeldung.ansprechpartnerba.kommunikation.email;
				}
				emawStamm.ApName = (baeAnmeldung.ansprechpartnerba.vorname + " " + baeAnmeldung.ansprechpartnerba.name)
						.Trim();
			}
			// The support need is copied only when it is non-empty, which keeps an existing value
			// otherwise.
			if (baeAnmeldung.baedaten != null
					&& !string.IsNullOrEmpty(baeAnmeldung.baedaten.foerderbedarf)) {
				Lebenslauf.Massnahmeziele.Foerderbedarf = baeAnmeldung.baedaten.foerderbedarf;
			}
			// The occupation entry also carries the DKZ code. A blank occupation name becomes
			// "keine Angabe".
			if (baeAnmeldung.berufsbezeichnung != null) {
				BerufsdatenAusbildungen Ausbildung = new BerufsdatenAusbildungen {
					Ausbildungsberuf = string.IsNullOrWhiteSpace(baeAnmeldung.berufsbezeichnung.beruf)
							? "keine Angabe"
							: baeAnmeldung.berufsbezeichnung.beruf,
					DKZ = baeAnmeldung.berufsbezeichnung.dkz,
					Bemerkungen = "Import über EMAW"
				};
				customer.Teilnehmer.Berufsdaten.Ausbildungen.Add(Ausbildung);
			}
		} else if (anmeldung is AnmeldungBVBTyp bvbAnmeldung) {
			// RehaFall == true treats null as not rehab. When kundendaten was missing, RehaFall
			// keeps whatever value it had before this import.
			customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge,
					customer.Teilnehmer.Zusatzinfos.RehaFall == true ? DefinedTypes.BvBReha : DefinedTypes.BvB);
			if (bvbAnmeldung.ansprechpartnerba != null) {
				emawStamm.ApAnrede = bvbAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Frau
						? "Frau"
						: bvbAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Herr
								? "Herr"
								: "";
				if (bvbAnmeldung.ansprechpartnerba.kommunikation != null) {
					emawStamm.ApTelefon = bvbAnmeldung.ansprechpartnerba.kommunikation.telefon;
					emawStamm.ApEMail = bvbAnmeldung.ansprechpartnerba.kommunikation.email;
				}
				emawStamm.ApName = (bvbAnmeldung.ansprechpartnerba.vorname + " " + bvbAnmeldung.ansprechpartnerba.name)
						.Trim();
			}
			if (bvbAnmeldung.bvbdaten != null) {
				if (!string.IsNullOrEmpty(bvbAnmeldung.bvbdaten.foerderbedarf)) {
					Lebenslauf.Massnahmeziele.Foerderbedarf = bvbAnmeldung.bvbdaten.foerderbedarf;
					// The complex support flag is read only when a support need was sent and the
					// flag itself is marked as specified.
					if (bvbAnmeldung.bvbdaten.komplexerfoerderbedarfSpecified) {
						Lebenslauf.Massnahmeziele.KomplexerFoerderbedarf =
								bvbAnmeldung.bvbdaten.komplexerfoerderbedarf == BooleanStringTyp.J;
					}
				}
				// This checks whether any qualification stage already has status 0.
				bool IsBvBAnsfrrrrEintragDa = Lebenslauf.Qualifizierungsstufen.Any(s => s.Status == 0);
				if (!IsBvBAnsfrrrrEintragDa) {
					// The new stage starts at the history's own start date rather than at the
					// funding period.
					TeilnahmeverlaufsStufen Stufe = new TeilnahmeverlaufsStufen {
						Status = 0,
						GeplanterZeitraum = new ZeitraumType(Lebenslauf.Zeitraum.Von)
					};
					AuftraegeStufen stf = null;
					// The entry stage is found by its short code in the order's stages. First
					// throws InvalidOperationException if the order has no stage with that code;
					// MassnahmeEinstiegTyp.UQ maps to the code "ÜQ".
					switch (bvbAnmeldung.bvbdaten.massnahmeeinstieg) {
						case MassnahmeEinstiegTyp.EA:
							stf = Lebenslauf.Auftrag.Stufen.Where(a => a.Kuerzel == "EA").First();
							break;
						case MassnahmeEinstiegTyp.GS:
							stf = Lebenslauf.Auftrag.Stufen.Where(a => a.Kuerzel == "GS").First();
							break;
						case MassnahmeEinstiegTyp.UQ:
							stf = Lebenslauf.Auftrag.Stufen.Where(a => a.Kuerzel == "ÜQ").First();
							break;
					}
					// The stage is linked in both directions, under the order stage and in the
					// history's stage list.
					stf.TeilnahmeverlaufStufen.Add(Stufe);
					Lebenslauf.Qualifizierungsstufen.Add(Stufe);
				} else {
					// The first stage in the list is reused. Its planned start is reset, and its
					// order stage is set from the entry code.
					Lebenslauf.Qualifizierungsstufen[0].GeplanterZeitraum.Von = Lebenslauf.Zeitraum.Von;
					switch (bvbAnmeldung.bvbdaten.massnahmeeinstieg) {
						case MassnahmeEinstiegTyp.EA:
							// GrundKeineStufe is cleared whenever an order stage is assigned.
							Lebenslauf.Qualifizierungsstufen[0].GrundKeineStufe = null;
							Lebenslauf.Qualifizierungsstufen[0].Auftragsstufe = Lebenslauf.Auftrag.Stufen
									.Where(a => a.Kuerzel == "EA").First();
							break;
						case MassnahmeEinstiegTyp.GS:
							Lebenslauf.Qualifizierungsstufen[0].GrundKeineStufe = null;
							Lebenslauf.Qualifizierungsstufen[0].Auftragsstufe = Lebenslauf.Auftrag.Stufen
									.Where(a => a.Kuerzel == "GS").First();
							break;
						case MassnahmeEinstiegTyp.UQ:
							Lebenslauf.Qualifizierungsstufen[0].GrundKeineStufe = null;
							Lebenslauf.Qualifizierungsstufen[0].Auftragsstufe = Lebenslauf.Auftrag.Stufen
									.Where(a => a.Kuerzel == "ÜQ").First();
							break;
					}
				}
			}
		} else if (anmeldung is AnmeldungREHATyp rehaAnmeldung) {
			_ = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig,
					ref Aufträge, DefinedTypes.REHA);
			if (rehaAnmeldung.ansprechpartnerba != null) {
				emawStamm.ApAnrede = rehaAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Frau
						? "Frau"
						: rehaAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Herr
								? "Herr"
								: "";
				if (rehaAnmeldung.ansprechpartnerba.kommunikation != null) {
					emawStamm.ApTelefon = rehaAnmeldung.ansprechpartnerba.kommunikation.telefon;
					emawStamm.ApEMail = rehaAnmeldung.ansprechpartnerba.kommunikation.email;
				}
				emawStamm.ApName = (rehaAnmeldung.ansprechpartnerba.vorname + " " + rehaAnmeldung.ansprechpartnerba.name)
						.Trim();
			}
			if (rehaAnmeldung.rehadaten != null) {
				// Unlike the BaE and BvB branches, the support need is copied even when it is null
				// or empty, overwriting any earlier value.
				Lebenslauf.Massnahmeziele.Foerderbedarf = rehaAnmeldung.rehadaten.foerderbedarf;
			}
		} else if (anmeldung is AnmeldungAMPTyp ampAnmeldung) {
			// AMP registrations take the same contact person handling as the other subtypes and
			// copy no further type-specific data.
			_ = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig,
					ref Aufträge, DefinedTypes.AMP);
			if (ampAnmeldung.ansprechpartnerba != null) {
				emawStamm.ApAnrede = ampAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Frau
						? "Frau"
						: ampAnmeldung.ansprechpartnerba.anrede == AnredeTyp.Herr
								? "Herr"
								: "";
				if (ampAnmeldung.ansprechpartnerba.kommunikation != null) {
					emawStamm.ApTelefon = ampAnmeldung.ansprechpartnerba.kommunikation.telefon;
					emawStamm.ApEMail = ampAnmeldung.ansprechpartnerba.kommunikation.email;
				}
				emawStamm.ApName = (ampAnmeldung.ansprechpartnerba.vorname + " " + ampAnmeldung.ansprechpartnerba.name)
						.Trim();
			}
		}
	}
}
