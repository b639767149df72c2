/*
 * Builds the print data for a contact. SdKontaktPrintModel wraps the contact in a
 * KontaktPrintModel. It converts trainings and activities into models that resolve the minimum
 * school certificate to its name. It builds relationship models from a lookup of relationship
 * kinds by ID, and keeps the preselected notes as given. KontaktPrintModel turns missing
 * collections into empty arrays and converts notes, contact persons and addresses. Every sequence
 * is copied into an array in the constructors, so later changes to the input sequences do not
 * reach the print models.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.SdKontakt.Models.Printing
{
	public class AnsprechpartnerPrintModel
	{
		/// <summary>
		/// Name and Adressen are get-only, so an instance built this way keeps both null.
		/// </summary>
		public AnsprechpartnerPrintModel() { }

		/// <summary>
		/// dbItem and its Adressen must not be null; each address becomes a
		/// PersonenAdressePrintModel.
		/// </summary>
		public AnsprechpartnerPrintModel(PersonenBase dbItem)
		{
			Name = new(dbItem.Name);
			Adressen = dbItem.Adressen.Select(x => new PersonenAdressePrintModel(x)).ToArray();
		}

		public global::Priletra.life.Printing.PrintModels.NameTypePrintModel Name { get; }

		public PersonenAdressePrintModel[] Adressen { get; }
	}

	public class AusbildungPrintModel
	{
		public AusbildungPrintModel(BetriebeAusbildungsberufe dbItem)
		{
			Ausbildungsberuf = dbItem;
			// Resolves MinSchulabschluss to the Bezeichnung of the listing entry with that ID. If
			// no entry has that ID, for example an ID of 0 with no such entry, the result is null.
			minSchulAbschluss = Priletra.life.Enumerations.Listings.Schulabschlüsse
				.Where(x => x.ID == dbItem.MinSchulabschluss)
				.Select(x => x.Bezeichnung)
				.FirstOrDefault();
		}

		public BetriebeAusbildungsberufe Ausbildungsberuf { get; }
		public string minSchulAbschluss { get; }
	}

	public class GesprächsnotizPrintModel
	{
		public GesprächsnotizPrintModel(KontakteGesprächsnotizen item)
		{
			ReadValues(item);
		}

		public string Thema { get; private set; }

		public string Inhalt { get; private set; }

		public global::Priletra.life.Printing.PrintModels.NameTypePrintModel AnsprechpartnerName { get; set; }

		public ValueTypes.ZeitraumTypePrintModel Zeitraum { get; private set; }

		public DateTime? Beginn { get; private set; }

		public DateTime? Ende { get; private set; }

		/// <summary>
		/// Zeitraum, Beginn and Ende stay null when the note has no time span. AnsprechpartnerName
		/// stays null unless both the person and its name exist.
		/// </summary>
		private void ReadValues(KontakteGesprächsnotizen item)
		{
			Thema = item.Thema;

			if (item.Zeitraum != null)
			{
				Zeitraum = new ValueTypes.ZeitraumTypePrintModel(item.Zeitraum);
				// Beginn and Ende repeat the span's dates as flat properties next to the Zeitraum
				// object.
				Beginn = Zeitraum.Von;
				Ende = Zeitraum.Bis;
			}
			
			Inhalt = item.Inhalt;

			var person = item.Person?.Name;

			if (person != null)
			{
				AnsprechpartnerName = new(person);
			}
		}
	}

	public class KontaktPrintModel
	{
		/// <summary>
		/// Only reference numbers and addresses are passed on. Staff name, notes and contact
		/// persons are null, so the Mitarbeiter fields stay null and those arrays are empty. item
		/// may be null.
		/// </summary>
		public KontaktPrintModel(Kontakte item)
			: this(item, item?.Referenznummern, null, null, null, item?.Adressen)
		{
		}

		public KontaktPrintModel(Kontakte dbKontakt,
			IEnumerable<Referenznummern> dbRefNum, 
			NameType? mitarbeiterName, 
			IEnumerable<KontakteGesprächsnotizen>? gesprächsNotizen, 
			IEnumerable<KontakteAnsprechpartner>? ansprechpartner, 
			IEnumerable<FirmenAdressen>? adressen)
		{
			// With a null contact, these strings are null and the name models are built from null
			// values.
			Anzeigename = dbKontakt?.Anzeigename;
			Bemerkungen = dbKontakt?.Bemerkungen;
			Firmenname = new(dbKontakt?.Firmenname);
			Name = new(dbKontakt?.Name);

			// Company and staff fields are filled only when the contact has a Betrieb; otherwise
			// mitarbeiterName is ignored even if it is given.
			if (dbKontakt?.Betrieb != null)
			{
				var item = dbKontakt.Betrieb;
				Betrieb_RankingWert = item.RankingWert;
				Betrieb_BerufsfeldPrimaer = item.BerufsfeldPrimaer;
				Betrieb_BerufsfeldSekundaer = item.BerufsfeldSekundaer;
				Betrieb_IstAusbildungsbetrieb = item.IstAusbildungsbetrieb;
				Betrieb_IstPraktikumsbetrieb = item.IstPraktikumsbetrieb;

				if (mitarbeiterName != null)
				{
					Mitarbeiter_Anrede = mitarbeiterName.Anrede;
					Mitarbeiter_Titel = mitarbeiterName.Titel;
					Mitarbeiter_Vorname = mitarbeiterName.Vorname;
					Mitarbeiter_Nachname = mitarbeiterName.Nachname;
				}
			}

			// Null sequences become empty arrays, so printing can iterate over every collection
			// without null checks.
			Referenznummern = dbRefNum != null ? dbRefNum.Select(x => new Priletra.life.Printing.PrintModels.ReferenznummerPrintModel(x)).ToArray() : Array.Empty<global::Priletra.life.Printing.PrintModels.ReferenznummerPrintModel>();

			Gesprächsnotizen = gesprächsNotizen != null ? gesprächsNotizen.Select(x => new GesprächsnotizPrintModel(x)).ToArray() : [];

			Ansprechpartner = ansprechpartner != null ? ansprechpartner.Select(x => new AnsprechpartnerPrintModel(x)).ToArray() : [];

			Adressen = adressen != null ? adressen.Select(x => new FirmenAdressePrintModel(x)).ToArray() : [];
		}
		
		public global::Priletra.life.Printing.PrintModels.NameTypePrintModel Name { get; set; }

		public ValueTypes.FirmennameTypePrintModel Firmenname { get; set; }

		public string Anzeigename { get; }

		public string Bemerkungen { get; }

		public double? Betrieb_RankingWert { get; }

		public int? Betrieb_BerufsfeldPrimaer { get; }

		public int? Betrieb_BerufsfeldSekundaer { get; }
		
		public bool? Betrieb_IstAusbildungsbetrieb { get; }
		
		public bool? Betrieb_IstPraktikumsbetrieb { get; }

		public string Mitarbeiter_Anrede { get; }

		public string Mitarbeiter_Titel { get; }

		public string Mitarbeiter_Vorname { get; }

		public string Mitarbeiter_Nachname { get; }

		public FirmenAdressePrintModel[] Adressen { get; }

		public AnsprechpartnerPrintModel[] Ansprechpartner { get; }

		public GesprächsnotizPrintModel[] Gesprächsnotizen { get; }

		public global::Priletra.life.Printing.PrintModels.ReferenznummerPrintModel[] Referenznummern { get; }
	}

	public class SdKontaktPrintModel
	{
		public SdKontaktPrintModel(Kontakte dbKontakt,
			IEnumerable<Referenznummern> dbRefNum,
			NameType mitarbeiterName,
			IEnumerable<Priletra.life.Content.ViewModels.Items.BeziehungData> beziehungen,
			IEnumerable<KontakteGesprächsnotizen> gesprächsNotizen,
			IEnumerable<GesprächsnotizPrintModel> ausgewählteNotizen,
			IEnumerable<KontakteAnsprechpartner> ansprechpartner,
			IEnumerable<FirmenAdressen> adressen,
			IEnumerable<BetriebeAusbildungsberufe> ausbildungen,
			IEnumerable<BetriebeTätigkeiten> tätigkeiten)
		{
			ActKontakt = new KontaktPrintModel(dbKontakt, dbRefNum, mitarbeiterName, gesprächsNotizen, ansprechpartner, adressen);
			// Unlike in KontaktPrintModel, these sequences get no null fallback and must be
			// non-null.
			AusbildungenmitSchulabschlüssen = ausbildungen.Select(x => new AusbildungPrintModel(x)).ToArray();
			TätigkeitenmitSchulabschlüssen = tätigkeiten.Select(x => new TätigkeitPrintModel(x)).ToArray();

			// The lookup is built once and shared by every relationship model. ToDictionary throws
			// if two relationship kinds share an ID.
			var beziehungsarten = Priletra.life.Enumerations.Listings.Beziehungsarten.ToDictionary(x => x.ID);

			Beziehungen = beziehungen.Select(x => new Priletra.life.Printing.PrintModels.BeziehungPrintModel(dbKontakt, x, beziehungsarten)).ToArray();

			// The selected notes are already print models and are only copied into an array.
			GewählteGesprächsnotizen = ausgewählteNotizen.ToArray();
		}

		public KontaktPrintModel ActKontakt { get; }

		public AusbildungPrintModel[] AusbildungenmitSchulabschlüssen { get; }

		public TätigkeitPrintModel[] TätigkeitenmitSchulabschlüssen { get; }

		public global::Priletra.life.Printing.PrintModels.BeziehungPrintModel[] Beziehungen { get; }

		public GesprächsnotizPrintModel[] GewählteGesprächsnotizen { get; }
	}

	public class TätigkeitPrintModel
	{
		public TätigkeitPrintModel(BetriebeTätigkeiten dbItem)
		{
			Tätigkeit = dbItem;
			// Same certificate lookup as in AusbildungPrintModel: no entry with a matching ID
			// gives null.
			minSchulAbschluss = Priletra.life.Enumerations.Listings.Schulabschlüsse
				.Where(x => x.ID == dbItem.MinSchulabschluss)
				.Select(x => x.Bezeichnung)
				.FirstOrDefault();
		}

		public BetriebeTätigkeiten Tätigkeit { get; }
		public string minSchulAbschluss { get; }
	}
}
