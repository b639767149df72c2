/*
 * Keeps a private list of contract rows and shows a filtered copy through VerträgeInView. Every
 * add, remove or clear, and every change of the expired toggle, raises a change notice for that
 * view. Two static loaders query the database: one for the list-visible filter field columns, one
 * for contract entities with their related data. NewVertrag turns one entity into a row that is
 * parented to this view model. An extension method fills a CleverReach view model's recipients
 * from rows that have an info mail.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components;
using Raldero.Components.UI;
using Priletra.life.Images;

using System;
using System.Collections.Generic;
using System.Linq;


namespace Priletra.life {

	public class VerträgePageViewModel : ViewModelBase {

		public System.Collections.ObjectModel.ObservableCollection<VertragViewModel> SelectedItems { get; private set; } = [];
		/// <summary>
		/// The list is never exposed directly. A plain List raises no change events, so each
		/// mutator below raises the VerträgeInView notice itself.
		/// </summary>
		private readonly System.Collections.Generic.List<VertragViewModel> Verträge = [];
		public System.Collections.ObjectModel.ObservableCollection<FilterFeldColumn> Merkmale { get; private set; } = [];

		public CleverReachViewModel<Pages.Verträge_und_Support.Vertragsverwaltung.CrRecieverModel> CleverReachVM { get; set; } = new();

		private bool _ShowExpiredVerträge;
		public bool ShowExpiredVerträge {
			get => _ShowExpiredVerträge;
			// The VerträgeInView notice is raised as well, because the view's filter reads this
			// flag. Both notices fire even when the value is unchanged.
			set {
				_ShowExpiredVerträge = value;
				Changed(nameof(VerträgeInView));
				Changed(nameof(ShowExpiredVerträge));
			}
		}
		/// <summary>
		/// Builds a new list on every read, so a binding gets a fresh snapshot each time. With the
		/// flag off, a row stays if its period has no end, or if Bis is at or after the current
		/// local time. For example, Bis null keeps the row, but Bis set to today at midnight drops
		/// it once the day has begun.
		/// </summary>
		public List<VertragViewModel> VerträgeInView
			=> ShowExpiredVerträge ? Verträge.ToList() : Verträge.Where(x => x.Vertragszeitraum.Bis == null || x.Vertragszeitraum.Bis.Value >= DateTime.Now).ToList();

		private VertragViewModel _SelectedEntry;
		public VertragViewModel SelectedEntry {
			get => _SelectedEntry;
			set {
				_SelectedEntry = value;
				Changed(nameof(SelectedEntry));
			}
		}

		public void ClearVerträge() {
			Verträge.Clear();
			Changed(nameof(VerträgeInView));
		}

		public void AddVertrag(VertragViewModel Entry) {
			Verträge.Add(Entry);
			Changed(nameof(VerträgeInView));
		}

		/// <summary>
		/// The whole batch raises a single notice rather than one per entry.
		/// </summary>
		public void AddVerträge(IEnumerable<VertragViewModel> Entrys) {
			Verträge.AddRange(Entrys);
			Changed(nameof(VerträgeInView));


		}

		/// <summary>
		/// List.Remove drops only the first equal occurrence. When the entry is absent nothing is
		/// removed, but the notice is still raised.
		/// </summary>
		public void RemoveVertrag(VertragViewModel Entry) {
			Verträge.Remove(Entry);
			Changed(nameof(VerträgeInView));
		}

		protected override bool ChangeTrackingEnabled => false;

		/// <summary>
		/// The columns of the client's contract filter fields shown in lists, by field name.
		/// </summary>
		internal static FilterFeldColumn[] LoadMerkmale(data.QlDataContext db, int ClientId)
			=> db.Filterfelder.Where(x => x.InListenSichtbar && x.IstVerträgefilter && !x.TechDaten.Geloescht && x.MandantID == ClientId)
				.OrderBy(x => x.Feldname ?? x.Bezeichnung)
				.Select(x => new FilterFeldColumn() { ID = x.ID, StandardWert = x.Standardwert, Header = string.IsNullOrWhiteSpace(x.Kurzname) ? x.Bezeichnung : x.Kurzname, HeaderToolTip = x.Bezeichnung, DatenType = x.Datentyp, DatenTypeIsLink = x.DatentypIsLink ?? false })
				.ToArray();

		/// <summary>
		/// Every version of the contracts, newest first, neither deleted nor archived nor among
		/// ExceptIDs, with customer (reference numbers, addresses), product, kind, payment terms,
		/// filter values, databases and the info-mail responsibilities with their persons' addresses.
		/// </summary>
		internal static data.EntityClasses.Verträge[] LoadVerträge(data.QlDataContext db, IEnumerable<int> ExceptIDs)
			=> db.Verträge.Where(x => !x.TechDaten.Geloescht && !x.TechDaten.Archiviert && !ExceptIDs.Contains(x.VertragsNr))
				.Include(x => x.Kunde).ThenInclude(x => x.Referenznummern.Where(r => !r.TechDaten.Geloescht)).ThenInclude(x => x.Art)
				.Include(x => x.Kunde).ThenInclude(x => x.Adressen.Where(a => !a.TechDaten.Geloescht))
				.Include(x => x.Produkt).Include(x => x.Vertragsart).Include(x => x.Zahlungsbedingung).Include(x => x.Merkmale)
				.Include(x => x.PriletraDatenbanken.Where(d => !d.TechDaten.Geloescht))
				.Include(x => x.Zuständigkeiten.Where(z => !z.TechDaten.Geloescht && z.Zustaendigkeit.InternArt == (int)Raldero.Types.Enums.Zuständigkeitsarten.Seltania_Verträge_Infomail))
					.ThenInclude(x => x.Person).ThenInclude(x => x.Adressen.Where(a => !a.TechDaten.Geloescht))
				.OrderByDescending(x => x.VertragsNr).ThenByDescending(x => x.Version).AsSplitQuery().ToArray();

		/// <summary>
		/// A contract's row: customer with its customer, tax and VAT numbers, product, kind, payment
		/// terms, filter values, the number of its databases and the info-mail contacts.
		/// </summary>
		internal VertragViewModel NewVertrag(data.EntityClasses.Verträge v)
		{
			// Returns the value of the first customer reference number whose kind has the given
			// enum ID. It returns null when the customer, its numbers or a matching kind is
			// missing. Deleted numbers were already filtered out by the Include in LoadVerträge.
			string RefNr(Raldero.Types.Enums.RefNrArten Art) => v.Kunde?.Referenznummern?.FirstOrDefault(k => k.Art?.EnumID == (int)Art)?.Wert;
			// Sorting the bool descending puts a main address first; without one, the first loaded
			// address is used. This address becomes the KontaktAdresse of every info-mail contact
			// below.
			var KundeAdresse = v.Kunde?.Adressen?.OrderByDescending(a => a.IstHauptanschrift).FirstOrDefault()?.Anschrift;
			// FilterFelderWerte is keyed by filter field ID. If a contract holds several values
			// for one field, grouping keeps only the first in loaded order, so duplicates cannot
			// make ToDictionary throw. Responsibilities without a person are skipped.
			var Vertrag = new VertragViewModel
			{
				KundeId = v.KundeID,
				Kunde = v.Kunde?.Firmenname?.Name1,
				KundeAnzeigename = v.Kunde?.Anzeigename,
				Kundennummer = RefNr(Raldero.Types.Enums.RefNrArten.KundenNr),
				KundeSteuerNr = RefNr(Raldero.Types.Enums.RefNrArten.SteuerNr),
				KundeUstId = RefNr(Raldero.Types.Enums.RefNrArten.UStIdNr),
				ProduktBezeichnung = v.Produkt?.Kurzbezeichnung,
				ProduktNr = v.Produkt?.ProduktNr ?? "N/A",
				VertragsNr = v.VertragsNr,
				VertragVersion = v.Version,
				IstRahmenvertrag = v.IstRahmenvertrag,
				RahmenvertragsNr = v.RahmenvertragsNr,
				Tarifbezeichnung = v.Tarifbezeichnung,
				Vertragszeitraum = v.Vertragszeitraum,
				Vertragsart = v.Vertragsart?.Bezeichnung,
				TechDaten = v.TechDaten,
				Zahlungsbedingung = v.Zahlungsbedingung?.Bezeichnung ?? string.Empty,
				ZahlungsbedingungId = v.ZahlungsbedingungID,
				Rechnungsform = v.Rechnungsform,
				DbCount = v.PriletraDatenbanken.Count,
				FilterFelderWerte = v.Merkmale.GroupBy(x => x.FilterfeldID).ToDictionary(x => x.Key, x => x.First().Eintrag),
				InfoMails = v.Zuständigkeiten.Where(z => z.Person != null).Select(z =>
				{
					// Picks the person's main address in the same way, falling back to the first
					// loaded address or null. A null address leaves Mail and Addresse null.
					var Adresse = z.Person.Adressen.OrderByDescending(a => a.IstHauptanschrift).FirstOrDefault();
					return new VertragViewModel.MailData { VertragVertragsNr = v.VertragsNr, VertragVersion = v.Version, Mail = Adresse?.Kommunikation?.EMail1, Name = z.Person.Name, Addresse = Adresse?.Anschrift, KontaktAdresse = KundeAdresse };
				}).ToArray(),
			};
			// Links the row to this view model before it is handed back.
			Vertrag.SetParent(this);
			return Vertrag;
		}
	}

	public static class VerträgeCleverReach {
		/// <summary>
		/// The contracts' info-mail contacts as the mailing's recipients (name, address and mail of
		/// the contact, customer and contract number); contracts without an info mail are left out.
		/// </summary>
		public static System.Threading.Tasks.Task LoadReceiverAsync(this CleverReachViewModel<Pages.Verträge_und_Support.Vertragsverwaltung.CrRecieverModel> CleverReach, IEnumerable<VertragViewModel> Verträge) {
			// Replaces ReceiverSource with an array that is built at once. Rows whose InfoMail is
			// null, empty or whitespace are left out, and missing name or address parts become
			// null fields.
			CleverReach.ReceiverSource = Verträge.Where(v => !string.IsNullOrWhiteSpace(v.InfoMail)).Select(v => new Pages.Verträge_und_Support.Vertragsverwaltung.CrRecieverModel {
				EmailAddress = v.InfoMail, Salutation = v.InfoName?.Anrede, Title = v.InfoName?.Titel, Firstname = v.InfoName?.Vorname, Lastname = v.InfoName?.Nachname,
				Zip = v.InfoAdresse?.Plz, City = v.InfoAdresse?.Ort, Company = v.KundeAnzeigename, Kundennummer = v.Kundennummer, VNr = v.VertragsNrV,
			}).ToArray();
			// The work is synchronous; a completed task is returned so callers can still await it.
			return System.Threading.Tasks.Task.CompletedTask;
		}
	}
}
