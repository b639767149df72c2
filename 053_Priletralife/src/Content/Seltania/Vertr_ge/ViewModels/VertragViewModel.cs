/*
 * Presents one contract record (Verträge) for editing. ReadValues copies the entity's columns into
 * observable properties, and WriteValues copies back only the values that differ, adding a
 * timestamped, user-tagged entry to VersionsHistory for most changes. The history is stored in the
 * entity as newline-separated text: it is parsed into HistoryLog objects on read and joined again
 * on write. LoadAdditionalDataAsync then fills the lookup lists and related rows by querying the
 * given data context, keyed on the VertragsNummer and Version that ReadValues sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Priletra.life.Content.Seltania.Verträge.Models;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Seltania;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.svc.ServiceReference1;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Ql;
using Priletra.life.data;
using Priletra.life.Content.Seltania.Verträge.ViewModels;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Seltania.Verträge.ViewModels
{
	public class VertragViewModel : SingleDbDataItemViewModel<Priletra.life.data.EntityClasses.Verträge>
	{
		public VertragViewModel(VertragBearbeitenPageViewModel parent, Priletra.life.data.EntityClasses.Verträge vertrag) : base(vertrag)
		{
			Parent = parent;
		}

		/// <summary>
		/// Besides being exposed to the view, this is handed to every
		/// PriletraVertragsBedingungViewModel created in GetPriletraConditions.
		/// </summary>
		public VertragBearbeitenPageViewModel Parent
		{
			get => GetValue<VertragBearbeitenPageViewModel>();
			set => SetValue(value);
		}

		public VertragViewModel RvVertrag
		{
			get => GetValue<VertragViewModel>();
			set => SetValue(value);
		}

		public int VertragsNummer
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public int Version
		{
			get => GetValue<int>();
			// Setting Version also raises a change for VersionAnzeige, so the displayed number
			// follows the stored one.
			set => SetValue(value, () => RaisePropertiesChanged(nameof(VersionAnzeige)));
		}

		/// <summary>
		/// The display is one below the stored version, so a stored Version of 3 is shown as 2.
		/// </summary>
		public int VersionAnzeige => Version - 1;

		/// <summary>
		/// True only for a contract that is not itself a framework contract but names one.
		/// IstRahmenvertrag true gives false whatever the number; false with RahmenvertragsNr null
		/// also gives false.
		/// </summary>
		public bool HatRahmenvertrag => !IstRahmenvertrag ? RahmenvertragsNr.HasValue : false;

		public int KundeId
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public int ProduktId
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public int? ZahlungsbedingungId
		{
			get => GetValue<int?>();
			set => SetValue(value);
		}
		public Intervall? ZahlPeriode
		{
			get => GetValue<Intervall?>();
			set => SetValue(value);
		}
		public RechnungVersandarten? Rechnungsform
		{
			get => GetValue<RechnungVersandarten?>();
			set => SetValue(value);
		}

		public int? LaufzeitMonate
		{
			get => GetValue<int?>();
			set => SetValue(value);
		}

		/// <summary>
		/// The setters of IstRahmenvertrag, RahmenvertragsNr and RahmenvertragVersion each raise
		/// HatRahmenvertrag, because that value is computed from them.
		/// </summary>
		public int? RahmenvertragsNr
		{
			get => GetValue<int?>();
			set => SetValue(value, () => RaisePropertiesChanged(nameof(HatRahmenvertrag)));
		}

		public int? RahmenvertragVersion
		{
			get => GetValue<int?>();
			set => SetValue(value, () => RaisePropertiesChanged(nameof(HatRahmenvertrag)));
		}

		public int VertragsartID
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public IEnumerable<RechnungenZahlungsbedingungen> Zahlungsbedingungen
		{
			get => GetValue<IEnumerable<RechnungenZahlungsbedingungen>>();
			set => SetValue(value);
		}

		public IEnumerable<string> Tarifbezeichnungen
		{
			get => GetValue<IEnumerable<string>>();
			set => SetValue(value);
		}

		public ObservableCollection<PriletraVertragsBedingungViewModel> PriletraBedingungen
		{
			get => GetValue<ObservableCollection<PriletraVertragsBedingungViewModel>>();
			set => SetValue(value);
		}

		public ObservableCollection<VertragsBedingungViewModel> Bedingungen
		{
			get => GetValue<ObservableCollection<VertragsBedingungViewModel>>();
			set => SetValue(value);
		}

		public IEnumerable<PriletraVerträgeDatenbanken> Datenbanken
		{
			get => GetValue<IEnumerable<PriletraVerträgeDatenbanken>>();
			set => SetValue(value);
		}
		public IEnumerable<VerträgeStandorte> Standorte
		{
			get => GetValue<IEnumerable<VerträgeStandorte>>();
			set => SetValue(value);
		}

		public IEnumerable<VertragListEntryViewModel> Unterverträge
		{
			get => GetValue<IEnumerable<VertragListEntryViewModel>>();
			set => SetValue(value);
		}

		public string WebBenutzername
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string WebPasswort
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string Präamble
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string BedingungenText
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string Bemerkungen
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string Änderungsgrund
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public string Tarifbezeichnung
		{
			get => GetValue<string>();
			set => SetValue(value);
		}
		public ZeitraumType GeplanterZeitraum
		{
			get => GetValue<ZeitraumType>();
			set => SetValue(value);
		}

		public ObservableCollection<HistoryLog> VersionsHistory
		{
			get => GetValue<ObservableCollection<HistoryLog>>();
			set => SetValue(value);
		}

		public ZeitraumType Vertragszeitraum
		{
			get => GetValue<ZeitraumType>();
			set => SetValue(value);
		}
		public DateTime Auftragsdatum
		{
			get => GetValue<DateTime>();
			set => SetValue(value);
		}
		public bool IstRahmenvertrag
		{
			get => GetValue<bool>();
			set => SetValue(value, () => RaisePropertiesChanged(nameof(HatRahmenvertrag)));
		}

		public Kontakte Kunde
		{
			get => GetValue<Kontakte>();
			set => SetValue(value);
		}

		public bool IsLocked
		{
			get => GetValue<bool>();
			set => SetValue(value);
		}

		protected override bool ChangeTrackingEnabled => true;

		public override void ReadValues(Priletra.life.data.EntityClasses.Verträge item)
		{
			GeplanterZeitraum = item.GeplanterZeitraum;

			Präamble = item.Präamble;
			BedingungenText = item.BedingungenText;
			// The null-forgiving operator only silences the compiler warning, so a null column
			// still arrives here as null.
			Bemerkungen = item.Bemerkungen!;
			Änderungsgrund = item.Änderungsgrund!;
			ZahlungsbedingungId = item.ZahlungsbedingungID;
			// The stored int is cast directly to the enum. A null column stays null rather than
			// becoming the enum's zero value.
			ZahlPeriode = item.ZahlPeriode is null ? (Intervall?)null : (Intervall)item.ZahlPeriode.Value;
			// GetValueOrDefault is reached only after the null check, so it always returns the
			// stored number.
			Rechnungsform = item.Rechnungsform is null ? null : (RechnungVersandarten)item.Rechnungsform.GetValueOrDefault();
			LaufzeitMonate = item.LaufzeitMonate;
			Vertragszeitraum = item.Vertragszeitraum;

			KundeId = item.KundeID;
			ProduktId = item.ProduktID;
			VertragsartID = item.VertragsartID;
			IstRahmenvertrag = item.IstRahmenvertrag;
			RahmenvertragsNr = item.RahmenvertragsNr;
			Tarifbezeichnung = item.Tarifbezeichnung;
			Auftragsdatum = item.Auftragsdatum;
            WebBenutzername = item.WebBenutzername;
            WebPasswort = item.WebbPasswort;
            Version = item.Version;
            VertragsNummer = item.VertragsNr;

			// The history is rebuilt from the stored text on every read. Any entries added by
			// AddLogEntry but not yet written are replaced.
			VersionsHistory = ParseHistoryLog(item.Versionshistory);
        }

		/// <summary>
		/// Each field is compared with object.Equals, so two nulls count as equal and nothing is
		/// logged. Only differing values are written, which keeps unchanged columns untouched. Log
		/// entries are added newest-first, in the order the checks run.
		/// </summary>
		public override void WriteValues(Priletra.life.data.EntityClasses.Verträge item)
		{
			if (!Equals(item.Präamble, Präamble))
			{
				AddLogEntry("Hat die Präamble geändert.");
				item.Präamble = Präamble;
			}
			if (!Equals(item.BedingungenText, BedingungenText))
			{
				AddLogEntry("Hat den Bedingungstext geändert.");
				item.BedingungenText = BedingungenText;
			}
			if (!Equals(item.Bemerkungen, Bemerkungen))
			{
				AddLogEntry("Hat die Bemerkung geändert.");
				item.Bemerkungen = Bemerkungen;
			}
			// The change reason is copied over without a log entry of its own.
			if (!Equals(item.Änderungsgrund, Änderungsgrund))
			{
				item.Änderungsgrund = Änderungsgrund;
			}
			if (!Equals(item.ZahlungsbedingungID, ZahlungsbedingungId))
			{
				AddLogEntry("Hat die Zahlungsbedingung angepasst.");
				item.ZahlungsbedingungID = ZahlungsbedingungId;
			}
			// Enum properties are cast to int? before comparing. The boxed values then have the
			// same type as the int? columns; a boxed enum would never equal a boxed int.
			if (!Equals(item.ZahlPeriode, (int?)ZahlPeriode))
			{
				AddLogEntry("Hat die Zahlperiode geändert.");
				item.ZahlPeriode = (int?)ZahlPeriode;
			}
			if (!Equals(item.Rechnungsform, (int?)Rechnungsform))
			{
				AddLogEntry("Hat die Rechnungsform geändert.");
				item.Rechnungsform = (int?)Rechnungsform;
			}
			if (!Equals(item.LaufzeitMonate, LaufzeitMonate))
			{
				AddLogEntry("Hat die Laufzeit geändert.");
				item.LaufzeitMonate = LaufzeitMonate;
			}
			if (!Equals(item.Vertragszeitraum, Vertragszeitraum))
			{
				AddLogEntry("Hat den Vertragszeitraum geändert.");
				item.Vertragszeitraum = Vertragszeitraum;
			}
			if (!Equals(item.KundeID, KundeId))
			{
				AddLogEntry("Hat den Kunden geändert.");
				item.KundeID = KundeId;
			}
			if (!Equals(item.ProduktID, ProduktId))
			{
				AddLogEntry($"Hat das Produkt geändert ({item.ProduktID} -> {ProduktId}.");
				item.ProduktID = ProduktId;
			}
			if (!Equals(item.VertragsartID, VertragsartID))
			{
				AddLogEntry($"Hat die Vertragszeitraum geändert. ({item.VertragsartID} -> {VertragsartID})");
				item.VertragsartID = VertragsartID;
			}
			if (!Equals(item.Tarifbezeichnung, Tarifbezeichnung))
			{
				AddLogEntry($"Hat die Tarifbezeichnung angepasst. ({item.Tarifbezeichnung} -> {Tarifbezeichnung})");
				item.Tarifbezeichnung = Tarifbezeichnung;
			}
			if (!Equals(item.RahmenvertragsNr, RahmenvertragsNr))
			{
				AddLogEntry($"RahmenvertragsNr wurde angepasst. ({item.RahmenvertragsNr} -> {RahmenvertragsNr})");
				item.RahmenvertragsNr = RahmenvertragsNr;
			}
			if (!Equals(item.Auftragsdatum, Auftragsdatum))
			{
				AddLogEntry($"Hat das Auftragsdatum angepasst. ({item.Auftragsdatum} -> {Auftragsdatum})");
				item.Auftragsdatum = Auftragsdatum;
			}
			// Each HistoryLog is joined through its string form. ParseHistoryLog reads back only
			// lines matching its pattern, so the round trip depends on that string form producing
			// the "timestamp (User: name) - message" layout.
			var history = string.Join(Environment.NewLine, VersionsHistory);
			if (!Equals(item.Versionshistory, history))
			{
				item.Versionshistory = history;
			}
		}

        /// <summary>
        /// Turns the stored history text into objects, one per line, keeping the stored order.
        /// </summary>
        private ObservableCollection<HistoryLog> ParseHistoryLog(string dbDataVersionshistory)
        {
			string[] entries = dbDataVersionshistory.Split(Environment.NewLine);
			var logs = new ObservableCollection<HistoryLog>();

			// A line must look like "dd.MM.yyyy HH:mm:ss (User: name) - message". The user name
			// may not contain ")", and the message takes the rest of the line.
			var pattern = @"^(?<timestamp>\d{2}\.\d{2}\.\d{4} \d{2}:\d{2}:\d{2}) \(User: (?<user>[^)]+)\) - (?<message>.+)$";
			var regex = new Regex(pattern);

			foreach (var entry in entries)
			{
				var match = regex.Match(entry);
				// Lines that do not match, including empty ones, are dropped without error.
				if (match.Success)
				{
					var log = new HistoryLog
					{
						Timestamp = DateTime.ParseExact(match.Groups["timestamp"].Value, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture),
						Username = match.Groups["user"].Value,
						Message = match.Groups["message"].Value
					};
					logs.Add(log);
				}
			}

			return logs;
		}

		/// <summary>
		/// The queries run one after another on the same context, since an EF Core context does not
		/// allow concurrent operations. ConfigureAwait(false) means the property setters after each
		/// await may run on a thread-pool thread rather than the caller's.
		/// </summary>
		public async Task LoadAdditionalDataAsync(QlDataContext db)
		{
			var contracts = (await GetPaymentConditionsAsync(db).ConfigureAwait(false));
			Zahlungsbedingungen = contracts;
			var descriptions = await GetContractDescriptions(db).ConfigureAwait(false);
			Tarifbezeichnungen = descriptions;
			var priletraBedingungen = await GetPriletraConditions(db).ConfigureAwait(false);
			PriletraBedingungen = priletraBedingungen;
			var datenbanken = await GetContractDatabases(db).ConfigureAwait(false);
			Datenbanken = datenbanken;
			var bedingungen = new ObservableCollection<VertragsBedingungViewModel>();
			// The array result is copied into an ObservableCollection so the view can track later
			// additions and removals.
			foreach (var item in await GetGeneralConditions(db).ConfigureAwait(false))
			{
				bedingungen.Add(item);
			}
			Bedingungen = bedingungen;
			var standorte = await GetLocations(db).ConfigureAwait(false);
			Standorte = standorte;
			var unterverträge = await GetSubContracts(db).ConfigureAwait(false);
			Unterverträge = unterverträge;
			var kontakt = await GetCustomer(db).ConfigureAwait(false);
			Kunde = kontakt;
		}

		private async Task<VertragListEntryViewModel[]> GetSubContracts(QlDataContext db)
		{
			// Sub-contracts exist only for a framework contract; every other contract gets an
			// empty array.
			if (IstRahmenvertrag)
			{
				// All versions of every contract pointing at this number are loaded. Kundennummer
				// is the value of the customer's first non-deleted debtor reference number.
				var rows = await db.Verträge.Where(x => x.RahmenvertragsNr != null && x.RahmenvertragsNr == VertragsNummer)	
					.Select(x => new VertragListEntryViewModel
					{
						VertragsNr = x.VertragsNr,
						VertragVersion = x.Version,
						KundeAnzeigename = x.Kunde.Anzeigename,
						ProduktNr = x.Produkt.ProduktNr,
						Kundennummer = x.Kunde.Referenznummern.FirstOrDefault(y => y.Art.EnumID == (int)Raldero.Types.Enums.RefNrArten.DebitorNr && y.TechDaten.Geloescht == false).Wert
					}).ToArrayAsync();
				// Grouping happens in memory and keeps only the highest version per contract: rows
				// (5 v1), (5 v2), (7 v1) become (5 v2), (7 v1).
				return rows.GroupBy(x => x.VertragsNr).Select(g => g.OrderByDescending(y => y.VertragVersion).FirstOrDefault()).ToArray();
			}
			return [];
		}

		private async Task<Kontakte> GetCustomer(QlDataContext db)
		{
			// SingleAsync throws if no contact, or more than one, has KundeId.
			return await db.Kontakte.AsNoTracking().SingleAsync(x => x.ID == KundeId);
		}

		private Task<VerträgeStandorte[]> GetLocations(QlDataContext db)
		{
			// Sites are read without tracking. The condition and database rows below are tracked,
			// so they stay attached to the context they came from.
			return db.VerträgeStandorte.AsNoTracking().Where(x => x.VertragsNr == VertragsNummer && x.VertragVersion == Version && x.TechDaten.Geloescht == false).ToArrayAsync();
		}

		private Task<VertragsBedingungViewModel[]> GetGeneralConditions(QlDataContext db)
		{
			return db.VerträgeBedingungen.Where(x => x.VertragsNr == VertragsNummer && x.VertragVersion == Version && x.TechDaten.Geloescht == false).Select(x => new VertragsBedingungViewModel(x)).ToArrayAsync();
		}

		private Task<PriletraVerträgeDatenbanken[]> GetContractDatabases(QlDataContext db)
		{
			return db.PriletraVerträgeDatenbanken.Where(x => x.VertragsNr == VertragsNummer && x.VertragVersion == Version && x.TechDaten.Geloescht == false).ToArrayAsync();
		}

		/// <summary>
		/// Loads the responsibility rows of this contract version and resolves each one's type and
		/// person in memory. This avoids a query per row.
		/// </summary>
		internal async Task<ObservableCollection<VertragResponsibilityViewModel>> GetContractResponsibilities(QlDataContext db)
		{
			var rows = await db.VerträgeZuständigkeiten.AsNoTracking()
				.Where(x => x.VertragVertragsNr == VertragsNummer && x.VertragVersion == Version)
				.ToArrayAsync();

			// Only non-deleted responsibility types are loaded. If a row's type is missing from
			// this list, the Single call below throws.
			var types = await db.Zustaendigkeiten.AsNoTracking().Where(x => !x.TechDaten.Geloescht).ToArrayAsync();

			// Person IDs go into a Contains filter, which EF Core turns into an IN list. Null IDs
			// are included in the list but never matched.
			var personIds = rows.Select(x => x.PersonID).ToArray();

			var personen = await db.PersonenBase.AsNoTracking()
				.Where(x => personIds.Contains(x.ID))
				.ToDictionaryAsync(x => x.ID, x => new PersonViewModelBase<PersonenBase>(x));

			// A row without PersonID gets a null person. A PersonID with no matching PersonenBase
			// row makes the dictionary lookup throw.
			return new ObservableCollection<VertragResponsibilityViewModel>(rows
				.Select(x => new VertragResponsibilityViewModel(x, new ResponsibilityTypeViewModel(types.Single(y => y.ID == x.ZustaendigkeitID)), x.PersonID.HasValue ? personen[x.PersonID.Value] : null))
				);
		}

		private async Task<ObservableCollection<PriletraVertragsBedingungViewModel>> GetPriletraConditions(QlDataContext db)
		{
			// Include loads each condition's Datenbank navigation in the same query. The
			// view-model construction happens after ToArrayAsync, in memory.
			var rows = (await db.PriletraVerträgeBedingungen.Include(x => x.Datenbank)
				.Where(x => x.VertragsNr == VertragsNummer && x.VertragVersion == Version && !x.TechDaten.Geloescht)
				.ToArrayAsync())
				.Select(x => new PriletraVertragsBedingungViewModel(this.Parent, x)).ToArray();
			var bedingungen = new ObservableCollection<PriletraVertragsBedingungViewModel>();
			foreach (var item in rows)
			{
				bedingungen.Add(item);
			}
			return bedingungen;
		}

		private Task<string[]> GetContractDescriptions(QlDataContext db)
		{
			// Distinct tariff names of non-deleted contracts whose period has no end or ends now
			// or later. DateTime.Now is taken when the query runs.
			return db.Verträge.AsNoTracking()
				.Where(x => x.TechDaten.Geloescht == false && (x.Vertragszeitraum.Bis.HasValue == false || x.Vertragszeitraum.Bis.Value >= DateTime.Now))
				.Select(x => x.Tarifbezeichnung)
				.Distinct()
				.ToArrayAsync();
		}

		private Task<RechnungenZahlungsbedingungen[]> GetPaymentConditionsAsync(QlDataContext db)
		{
			return db.RechnungenZahlungsbedingungen.AsNoTracking()
				.Where(x => x.TechDaten.Geloescht == false)
				.ToArrayAsync();
		}

		/// <summary>
		/// VersionsHistory must already be set, normally by ReadValues, before this is called.
		/// </summary>
		public void AddLogEntry(string text)
		{
			var now = DateTime.Now;
			// Inserting at index 0 keeps the newest entry first. WriteValues joins in that order,
			// so the stored text is newest-first too.
			VersionsHistory.Insert(0, new HistoryLog
			{
				Message = text,
				Timestamp = now,
				Username = MainModule.ActUser.Acronym,
			});
		}

		public override bool SupportsTechDaten => true;
	}
}
