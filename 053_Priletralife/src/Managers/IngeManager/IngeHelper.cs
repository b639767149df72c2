/*
 * Connects the application's data to the BAMF InGe interface. It turns a server transaction's
 * messages into user dialogs and admission-status updates, and it builds the outgoing person,
 * nationality and address structures from stored records and lookup listings. It also computes the
 * billing-relevant attendance for a course section. The attendance path runs from
 * GetAbrechnungsrelevanteAnwesenheiten through GetNächstenKurstag and CalcTnAw, which classify
 * each recorded day through GetEmawSchlüssel and GetBamfAnwesenheitErsterTag. Both the first-day
 * search and the hour sums look up a weekday-to-hours map with GetWochentagIndex, so the map's
 * keys and that index must share one numbering.
 */
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.Components.Dialogs;
using Priletra.Resources;
using Priletra.emaw.Core;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedListClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.IngeManager;
using Helper = Priletra.emaw.Core.Helper;
using Strings = Priletra.life.Resources.Strings;

public static class IngeHelper
{
	/// <summary>
	/// Shows one dialog per server message and, for the two registration procedures, writes the
	/// admission status into Daten in place. ergebnis is overwritten by each dialog, so the caller
	/// receives the result of the last dialog shown. It stays None when there are no messages or
	/// none produced a dialog. A message that shows nothing, such as an unknown kind or
	/// COMPLETE_ASYNC/COMPLETE_SYNC, keeps the previous result.
	/// </summary>
	public static MsgResult AnalyzeTransaction(Transaktionsdaten Transaktion, BamfDatentypen Verfahren, Schuldaten Daten)
	{
		MsgResult ergebnis = MsgResult.None;
		// Messages are handled in ascending sequenz, so when several of them set the status, the
		// last one in that order wins.
		foreach (Meldung item in Transaktion.meldung.OrderBy((Meldung m) => m.sequenz).ToList())
		{
			string kennung = item.kennung;
			// Missing parts become empty strings. Example: kennung "B-X-Y-04016" yields art "B",
			// zusatz "X", code "Y" and fehlernummer "04016", while "SUCCESS" alone yields art
			// "SUCCESS" and three empty parts.
			string[] array = kennung.Split('-');
			string art = array[0];
			string zusatz = ((array.Length >= 2) ? array[1] : string.Empty);
			string code = ((array.Length >= 3) ? array[2] : string.Empty);
			string fehlernummer = ((array.Length >= 4) ? array[3] : string.Empty);
			string beschreibung = item.beschreibung;
			string fehlerTitel = "Fehler bei der Verarbeitung";
			switch (art)
			{
			case "SUCCESS":
				ergebnis = Msg.Show("BAMF-Schnittstelle", "Anmeldung erfolgreich", "Der Teilnehmer wurde erfolgreich angemeldet und ist für das " + ((Verfahren == BamfDatentypen.AnmeldungErstverfahren) ? "Erstverfahren" : "Wiederholerverfahren") + " zugelassen.", MsgButtons.Ok, MsgIcons.Success, MsgResult.None);
				break;
			case "VALIDATE":
				ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, "Es trat ein Validierungsfehler auf. Es handelt sich hierbei um ein technisches Problem. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;" + beschreibung + "&quote;<br /><br />Vergewissern Sie sich, dass alle Daten korrekt sind und wenden Sie sich ggfs. an die Priletra.life-Hotline.", MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok);
				break;
			case "SEC":
				ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, "Es trat ein Sicherheitsfehler auf. Benutzername und/oder Kennwort sind falsch oder der Benutzer ist nicht für den Datenaustausch zugelassen. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;" + beschreibung + "&quote;<br /><br />Vergewissern Sie sich, dass alle Daten korrekt sind und wenden Sie sich ggfs. an Ihren Administrator.", MsgButtons.Ok, MsgIcons.Security, MsgResult.None);
				break;
			case "A":
				// Only the third part decides the wording here. Code NOT_AVAILABLE shows the
				// server text alone with a retry hint, and any other code shows the generic
				// category-A text around it.
				ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, ((code == "NOT_AVAILABLE") ? (beschreibung + "<br /><br />Übermitteln Sie die Nachricht später noch einmal.") : ("Es trat ein Fehler der Kategorie A auf. Es handelt sich hierbei um ein technisches Problem beim BAMF. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;" + beschreibung + "&quote;<br /><br />Übermitteln Sie die Nachricht später noch einmal oder wenden Sie sich direkt die zuständige Regionalstelle des BAMF.")), MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok);
				break;
			case "B":
				// Fehlernummer 04016 gets the plain server text here. Further down it is the one B
				// case that sets status 3 instead of 5.
				if (fehlernummer == "04016")
				{
					ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, beschreibung + "<br /><br />Wenden Sie sich an Ihren Ansprechpartner oder die zuständige Regionalstelle des BAMF.", MsgButtons.Ok, MsgIcons.Warning, MsgResult.Ok);
				}
				else
				{
					// Uses the overload that takes an icon resource name, "BAMF_Logo", instead of
					// a MsgIcons value. The same overload is used for category C.
					ergebnis = Msg.Show("BAMF-Schnittstelle", "Nachricht vom BAMF", "Es trat ein fachliches Problem auf:<br /><br />" + beschreibung + "<br /><br />Wenden Sie sich an Ihren Ansprechpartner oder die zuständige Regionalstelle des BAMF.", MsgButtons.Ok, "BAMF_Logo", MsgResult.Ok);
				}
				break;
			case "C":
				ergebnis = Msg.Show("BAMF-Schnittstelle", "Nachricht vom BAMF", "Es trat ein behebbares, fachliches Problem auf:<br /><br />" + beschreibung + "<br /><br />Korrigieren Sie die Daten und übermitteln Sie die Nachricht erneut.", MsgButtons.Ok, "BAMF_Logo", MsgResult.Ok);
				break;
			case "D":
				// With zusatz VALID the message is treated as a validation acknowledgement. The
				// break leaves the outer switch at once, so the code part is never evaluated.
				if (zusatz == "VALID")
				{
					ergebnis = Msg.Show(Strings.TopError, "Daten erfolgreich validiert", "Der Server des BAMF gibt an, dass die gesendeten Daten korrekt sind. Diese Meldung sollte nur erscheinen, wenn Sie in den Mandanteneinstellungen die Validierung eingeschaltet haben. Diese Funktion liefert keine Ergebnisse. Sollte die Meldung unabsichtlich erscheinen, wenden Sie sich an Ihren Administrator oder ggfs. an den Support.", MsgButtons.Ok, MsgIcons.Success, MsgResult.Cancel);
					break;
				}
				switch (code)
				{
				case "COMPLETE_ASYNC":
				// Completion messages show no dialog and leave ergebnis as it was.
				case "COMPLETE_SYNC":
					break;
				case "START_ASYNC":
					ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, beschreibung + "<br /><br />Sie können den Status der Verarbeitung jederzeit in den Programmbereichen \"Einstufungstest/Kursanmeldung\" bzw. \"BAMF InGe-Online\" nachverfolgen.", MsgButtons.Ok, MsgIcons.Information, MsgResult.None);
					break;
				case "RUN_ASYNC":
					ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, beschreibung + "<br /><br />Sie können den Status der Verarbeitung jederzeit in den Programmbereichen \"Einstufungstest/Kursanmeldung\" bzw. \"BAMF InGe-Online\" nachverfolgen.", MsgButtons.Ok, MsgIcons.Information, MsgResult.None);
					break;
				case "ERROR_ASYNC":
					ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, beschreibung + "<br /><br />Kontrollieren Sie die übermittelten Daten oder wenden Sie sich die zuständige Regionalstelle des BAMF.", MsgButtons.Ok, MsgIcons.Stop, MsgResult.None);
					break;
				case "ERROR_SYNC":
					ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, beschreibung + "<br /><br />Kontrollieren Sie die übermittelten Daten oder wenden Sie sich die zuständige Regionalstelle des BAMF.", MsgButtons.Ok, MsgIcons.Stop, MsgResult.None);
					break;
				case "NOT_FOUND":
					ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, beschreibung + "<br /><br />Dies kann nur vorkommen, wenn die Transaktion beim BAMF gelöscht wurde oder ein technischer Fehler vorliegt. Wenden Sie sich ggfs. die zuständige Regionalstelle des BAMF.", MsgButtons.Ok, MsgIcons.Stop, MsgResult.None);
					break;
				default:
					// Any D code not listed above is shown with the full kennung and an attached
					// Exception, so the dialog can be sent on as an error report.
					ergebnis = Msg.Show("BAMF-Schnittstelle", fehlerTitel, "Die Antwort des Servers wurde jedoch von Priletra.life nicht verstanden, da diese zum Entwicklungszeitpunkt nicht bekannt war. Folgende Meldung wurde zurückgegeben:<br /><br />&quote;" + item.beschreibung + "&quote;<br /><br />Bitte informieren Sie auch den Support, damit diese Antwort zukünftig implementiert wird. Sie können diese Nachricht einfach als Fehlerbericht senden.<br />Code: " + kennung, MsgButtons.Ok, MsgIcons.Warning, MsgResult.None, new Exception("Neue BAMF-Meldung"));
					break;
				}
				break;
			}
			// Status is written only for the two registration procedures.
			// AbrechnungAbschnittMelden or any other procedure leaves Daten untouched, and so do D
			// messages and unknown kinds during registration.
			switch (Verfahren)
			{
			case BamfDatentypen.AnmeldungErstverfahren:
			case BamfDatentypen.AnmeldungWiederholverfahren:
				switch (art)
				{
				case "SUCCESS":
					// Status 3 is set on success and for B-04016. Status 5 is set for VALIDATE,
					// SEC, A, C and every other B message.
					Daten.BamfZulassungsstatus = 3;
					break;
				case "VALIDATE":
				case "SEC":
				case "A":
				case "C":
					Daten.BamfZulassungsstatus = 5;
					break;
				case "B":
					if (fehlernummer == "04016")
					{
						Daten.BamfZulassungsstatus = 3;
					}
					else
					{
						Daten.BamfZulassungsstatus = 5;
					}
					break;
				}
				break;
			case BamfDatentypen.AbrechnungAbschnittMelden:
				break;
			}
		}
		return ergebnis;
	}

	/// <summary>
	/// Maps a person record into the InGe person structure. A null Source throws, while missing
	/// addresses become null fields through GetAdresse. The birth date is formatted with
	/// ToShortDateString, so its text follows the current culture.
	/// </summary>
	public static Personendaten CreatePersonendaten<T>(T Source, PersonenAdressen Wohnadresse, PersonenAdressen Postadresse) where T : PersonenBase
	{
		if (Source == null)
		{
			throw new ArgumentNullException("Source");
		}
		return new Personendaten
		{
			geschlecht = GetGeschlecht((Geschlecht?)Source.Geschlecht),
			vorname = Source.Name.Vorname,
			familienname = Source.Name.Nachname,
			geburtsdatum = Source.Geburtsdatum?.ToShortDateString(),
			geburtsort = Source.Geburtsort,
			wohnadresse = GetAdresse(Wohnadresse),
			postadresse = GetAdresse(Postadresse),
			staatsangehoerigkeit = GetStaatsangehörigkeit(Source.Staatsangehörigkeiten?.ToArray())
		};
	}

	/// <summary>
	/// Keeps only nationalities that are not deleted, are valid today, and whose country has an
	/// InGe code in the listing. Both period bounds are inclusive, and an open bound is accepted.
	/// The Any filter guarantees that a matching entry with a code exists, but Single then requires
	/// exactly one listing entry per LandId and throws otherwise.
	/// </summary>
	public static Staat[] GetStaatsangehörigkeit(Staatsangehörigkeiten[] SourceStaat)
	{
		return SourceStaat.Where((Staatsangehörigkeiten a) => !a.TechDaten.Geloescht && (!a.Zeitraum.Bis.HasValue || a.Zeitraum.Bis >= DateTime.Now.Date) && (!a.Zeitraum.Von.HasValue || a.Zeitraum.Von <= DateTime.Now.Date) && Listings.Staatsangehörigkeiten.Any((Staatsangehörigkeit s) => s.LandId == a.LandID && s.IngeCode.HasValue)).Select((Staatsangehörigkeiten x) => new Staat
		{
			code = Listings.Staatsangehörigkeiten.Single((Staatsangehörigkeit s) => s.LandId == x.LandID).IngeCode.ToString()
		})
			.ToArray();
	}

	/// <summary>
	/// Returns null when the address or its Anschrift is missing, or when the postcode or town is
	/// empty, so callers can treat null as "no usable address".
	/// </summary>
	public static Adresse GetAdresse(PersonenAdressen Adresse)
	{
		if (((AdressenBase?)Adresse)?.Anschrift == (AdressenType)null || string.IsNullOrEmpty(Adresse.Anschrift.Plz) || string.IsNullOrEmpty(Adresse.Anschrift.Ort))
		{
			return null;
		}
		// bundesland takes the first listing entry with this ID and a non-empty Schlüssel, and
		// staat takes the first country with this ID and an InGe code. Either field becomes null
		// when no such entry exists or the ID is unset.
		return new Adresse
		{
			plz = Adresse.Anschrift.Plz,
			ort = Adresse.Anschrift.Ort,
			careOf = Adresse.Anschrift.Zustellzusatz,
			postfach = Adresse.Anschrift.Postfach,
			strasse = Adresse.Anschrift.Straße,
			hausnummer = Adresse.Anschrift.HausNr,
			bundesland = ((!Adresse.BundeslandID.HasValue) ? null : Listings.Bundesländer.FirstOrDefault((Bundeslaender a) => a.ID == Adresse.BundeslandID.Value && !string.IsNullOrEmpty(a.Schlüssel))?.Schlüssel),
			staat = (Adresse.LandID.HasValue ? Listings.Länder.Where((Listings.Land a) => a.ID == Adresse.LandID.Value && a.InGeCode.HasValue).Select((Listings.Land a) => new Staat
			{
				code = a.InGeCode.ToString()
			}).FirstOrDefault() : null)
		};
	}

	/// <summary>
	/// A null value maps to "u". Any enum value other than the three handled ones throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	private static string GetGeschlecht(Geschlecht? Gender)
	{
		Geschlecht? geschlecht = Gender;
		if (geschlecht.HasValue)
		{
			return geschlecht.GetValueOrDefault() switch
			{
				Geschlecht.Männlich => "m", 
				Geschlecht.Weiblich => "w", 
				Geschlecht.Divers => "d", 
				_ => throw new ArgumentOutOfRangeException("Gender", Gender, null), 
			};
		}
		return "u";
	}

	/// <summary>Ermittelt die abrechnungsrelevanten Anwesenheiten der Teilnahmen eines Kurses im Zeitraum eines Kursabschnitts.</summary>
	public static TnAbrAwModel[] GetAbrechnungsrelevanteAnwesenheiten(Priletra.life.data.QlDataContext DB, int[] tnIds, int auftragId, ZeitraumType zeitraum)
	{
		// Maps each weekday index to the order's scheduled hours. A null Stundenzahl counts as 0,
		// and two rows for the same Wochentag make ToDictionary throw.
		Dictionary<int, int> stundenNachWochentag = DB.AuftraegeInGeDatenUnterrichtszeiten.Where((AuftraegeInGeDatenUnterrichtszeiten x) => x.InGeDatenAuftragID == auftragId).ToDictionary((AuftraegeInGeDatenUnterrichtszeiten x) => x.Wochentag, (AuftraegeInGeDatenUnterrichtszeiten x) => x.Stundenzahl.GetValueOrDefault());
		DateTime von = zeitraum.Von.GetValueOrDefault().Date;
		// bis is an exclusive bound one day after the section end, so the last day is included. A
		// missing Bis gives a one-day range starting at von, and a missing Von starts at
		// DateTime's minimum date.
		DateTime bis = (zeitraum.Bis ?? von).Date.AddDays(1.0);
		DateTime? startDate = GetNächstenKurstag(von, bis, stundenNachWochentag);
		if (!startDate.HasValue)
		{
			// When no day in the range has teaching hours, every participant gets a model that
			// carries only its TnId.
			return tnIds.Select((int id) => new TnAbrAwModel { TnId = id }).ToArray();
		}
		// Loads all attendance rows for all participants in one query, together with their key.
		// The rows are then split per participant in memory below.
		AnwesenheitTnLetzteÄnderung[] tage = Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include(DB.AnwesenheitTnLetzteÄnderung, (AnwesenheitTnLetzteÄnderung x) => x.Anwesenheitsschluessel).Where((AnwesenheitTnLetzteÄnderung x) => tnIds.Contains(x.TeilnahmeverlaufID) && x.Datum >= von && x.Datum < bis).ToArray();
		return tnIds.Select((int id) => CalcTnAw(id, startDate.Value, stundenNachWochentag, tage.Where((AnwesenheitTnLetzteÄnderung x) => x.TeilnahmeverlaufID == id).ToArray())).ToArray();
	}

	/// <summary>Sucht den ersten Veranstaltungstag (ab startDate) mit Unterrichtsstunden heraus.</summary>
	private static DateTime? GetNächstenKurstag(DateTime startDate, DateTime endDate, Dictionary<int, int> stundenNachWochentag)
	{
		// Scans the range day by day and returns the first date whose weekday has more than 0
		// scheduled hours.
		for (DateTime datum = startDate; datum < endDate; datum = datum.AddDays(1.0))
		{
			int wochentagIndex = GetWochentagIndex(datum);
			if (stundenNachWochentag.TryGetValue(wochentagIndex, out var value) && value > 0)
			{
				return datum;
			}
		}
		return null;
	}

	/// <summary>Berechnet die Anwesenheitsdaten eines Teilnehmers ausgehend vom angegebenen Starttag.</summary>
	private static TnAbrAwModel CalcTnAw(int tnId, DateTime startDate, Dictionary<int, int> stundenNachWochentag, AnwesenheitTnLetzteÄnderung[] tage)
	{
		// The first-day status comes from the row whose Datum equals startDate exactly, so stored
		// dates must carry no time part. Without such a row, or when its key maps to no first-day
		// value, the participant is returned with all counts at 0.
		AnwesenheitTnLetzteÄnderung anwesenheitTnLetzteÄnderung = tage.FirstOrDefault((AnwesenheitTnLetzteÄnderung x) => x.Datum == startDate);
		BamfAnwesenheitErsterTag? bamfAnwesenheitErsterTag = ((anwesenheitTnLetzteÄnderung != null) ? GetBamfAnwesenheitErsterTag(anwesenheitTnLetzteÄnderung.Anwesenheitsschluessel) : null);
		BamfAnwesenheitErsterTag? anwesenheitErsterTag = bamfAnwesenheitErsterTag;
		if (!anwesenheitErsterTag.HasValue)
		{
			return new TnAbrAwModel
			{
				TnId = tnId,
				AnwesenheitErsterTag = null
			};
		}
		int ueUnentschuldigt = 0;
		int ueEntschuldigt = 0;
		int ueParagraph14 = 0;
		int tagePräsentOderEntschuldigt = 0;
		// Counts every row in the range, the first day included, but only on weekdays with
		// scheduled hours. Each counted day adds that weekday's scheduled hours, not any recorded
		// hours. Example: Monday has 4 h and Wednesday 3 h scheduled; a Monday row
		// FehlzeitEntschuldigt and a Wednesday row FehlzeitErfolgt give ueEntschuldigt 4,
		// ueUnentschuldigt 3 and one day present or excused.
		foreach (AnwesenheitTnLetzteÄnderung item in tage)
		{
			Anwesenheitsschluessel anwesenheitsschluessel = item.Anwesenheitsschluessel;
			if (anwesenheitsschluessel == null)
			{
				continue;
			}
			int wochentagIndex = GetWochentagIndex(item.Datum);
			if (!stundenNachWochentag.TryGetValue(wochentagIndex, out var value) || value <= 0)
			{
				continue;
			}
			// A Paragraph-14 key adds only to ueParagraph14 and skips every other classification
			// for that day.
			if (anwesenheitsschluessel.IstBamfParagraph14)
			{
				ueParagraph14 += value;
				continue;
			}
			AnwesendEmawSchluessel? emawSchlüssel = GetEmawSchlüssel(anwesenheitsschluessel);
			// The three sets are disjoint, so a day adds to at most one hour total. Keys outside
			// all three sets add nothing to the totals.
			bool unentschuldigt = emawSchlüssel == AnwesendEmawSchluessel.FehlzeitErfolgt || emawSchlüssel == AnwesendEmawSchluessel.FehlzeitNichtErfolgt;
			bool entschuldigt = emawSchlüssel == AnwesendEmawSchluessel.FehlzeitEntschuldigt || emawSchlüssel == AnwesendEmawSchluessel.FehlzeitErst || emawSchlüssel == AnwesendEmawSchluessel.FehlzeitFolge || emawSchlüssel == AnwesendEmawSchluessel.FehlzeitKind || emawSchlüssel == AnwesendEmawSchluessel.FehlzeitEltern;
			bool präsent = emawSchlüssel == AnwesendEmawSchluessel.AnwesenheitPraesenz || emawSchlüssel == AnwesendEmawSchluessel.AnwesenheitOnline;
			bool präsentOderEntschuldigt = entschuldigt || präsent;
			if (unentschuldigt)
			{
				ueUnentschuldigt += value;
			}
			if (entschuldigt)
			{
				ueEntschuldigt += value;
			}
			if (präsentOderEntschuldigt)
			{
				tagePräsentOderEntschuldigt++;
			}
		}
		return new TnAbrAwModel
		{
			TnId = tnId,
			AnwesenheitErsterTag = anwesenheitErsterTag,
			AnzahlUEUnentschuldigtFehlend = ueUnentschuldigt,
			AnzahlUEEntschuldigtFehlend = ueEntschuldigt,
			AnzahlUEFehlendParagraph14 = ueParagraph14,
			AnzahlTagePräsentOderEntschuldigt = tagePräsentOderEntschuldigt
		};
	}

	/// <summary>
	/// Resolves the key's emaw name through Helper.GetEmawName. It passes the
	/// AnwesenheitsschluesselID of an AnwesenheitsschluesselMassnahmen or
	/// AnwesenheitsschluesselMandanten key when that ID is set, and the key's own ID otherwise. A
	/// blank result yields null; any other text is converted to the enum through
	/// EnumFunctions.GetEnumFromDescription.
	/// </summary>
	private static AnwesendEmawSchluessel? GetEmawSchlüssel(Anwesenheitsschluessel schlüssel)
	{
		if (schlüssel == null)
		{
			return null;
		}
		string text = schlüssel.emawName;
		switch (schlüssel)
		{
		case AnwesenheitsschluesselMassnahmen anwesenheitsschluesselMassnahmen when anwesenheitsschluesselMassnahmen.AnwesenheitsschluesselID.HasValue:
			text = Helper.GetEmawName(text, anwesenheitsschluesselMassnahmen.AnwesenheitsschluesselID);
			break;
		case AnwesenheitsschluesselMandanten anwesenheitsschluesselMandanten when anwesenheitsschluesselMandanten.AnwesenheitsschluesselID.HasValue:
			text = Helper.GetEmawName(text, anwesenheitsschluesselMandanten.AnwesenheitsschluesselID);
			break;
		default:
			text = Helper.GetEmawName(text, schlüssel.ID);
			break;
		}
		if (string.IsNullOrWhiteSpace(text))
		{
			return null;
		}
		return EnumFunctions.GetEnumFromDescription<AnwesendEmawSchluessel>(text);
	}

	private static BamfAnwesenheitErsterTag? GetBamfAnwesenheitErsterTag(Anwesenheitsschluessel schlüssel)
	{
		if (schlüssel == null)
		{
			return null;
		}
		// The Paragraph-14 flag is checked before the key's emaw meaning, so it overrides any
		// mapping below.
		if (schlüssel.IstBamfParagraph14)
		{
			return BamfAnwesenheitErsterTag.PRAESENZ_BENOTIGT_PARAGRAPH_14;
		}
		switch (GetEmawSchlüssel(schlüssel))
		{
		case AnwesendEmawSchluessel.Anwesenheit:
		case AnwesendEmawSchluessel.AnwesenheitPraesenz:
		case AnwesendEmawSchluessel.AnwesenheitOnline:
			return BamfAnwesenheitErsterTag.ANWESEND;
		case AnwesendEmawSchluessel.FehlzeitEntschuldigt:
		case AnwesendEmawSchluessel.FehlzeitErst:
		case AnwesendEmawSchluessel.FehlzeitFolge:
		case AnwesendEmawSchluessel.FehlzeitKind:
		case AnwesendEmawSchluessel.FehlzeitEltern:
			return BamfAnwesenheitErsterTag.ABWESEND_ENTSCHULDIGT;
		// Both unexcused-absence keys also map to PRAESENZ_BENOTIGT_PARAGRAPH_14. Keys that
		// resolve to nothing, or to any other value, give null, which CalcTnAw treats as "no
		// first-day status".
		case AnwesendEmawSchluessel.FehlzeitErfolgt:
			return BamfAnwesenheitErsterTag.PRAESENZ_BENOTIGT_PARAGRAPH_14;
		case AnwesendEmawSchluessel.FehlzeitNichtErfolgt:
			return BamfAnwesenheitErsterTag.PRAESENZ_BENOTIGT_PARAGRAPH_14;
		default:
			return null;
		}
	}

	/// <summary>Liefert den Index des Wochentags (Mo=0 … So=6).</summary>
	private static int GetWochentagIndex(DateTime datum)
	{
		// DayOfWeek numbers the days from Sunday 0 to Saturday 6. Sunday is raised to 7, so
		// subtracting 1 turns Monday 1 into 0, Saturday 6 into 5 and Sunday 7 into 6.
		int num = (int)datum.DayOfWeek;
		if (datum.DayOfWeek == DayOfWeek.Sunday)
		{
			num = 7;
		}
		return num - 1;
	}
}
